/*
 * A campaign level's grid screen. Init stores the campaign type, and score text and game progress
 * read the current level's win target. Each result first updates the win counters in
 * PreDrawGridResult. ProcessWin then checks whether the target is met, marks the level completed,
 * unlocks what follows and grants the level's boosts.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.src;
using Assets.Scripts.src.app.model;
using Assets.Scripts.src.app.screens.screen;
using Assets.Scripts.src.app.ui.Boosts;
using Assets.Scripts.src.game;
using Assets.Scripts.src.game.def;
using Assets.NordeDor.Unity.Framework.Screen.engine;

/// <summary>
/// A campaign level (GameModel's _PlayLevel) on the grid: counts the player's wins toward the level's _WinsRequired;
/// reaching them completes the level, opens the next one (or the next mission) and unlocks the level's boosts.
/// </summary>
public class CampaignGridScreen : GridScreen
{
    public override void Init(params object[] initParams)
    {
        // The cast throws unless the eighth init parameter is a CampaignType. It is stored before
        // base.Init runs.
        GameModel.Instance._GameState._TicTacToeGameState._CampaingType = (CampaignType)initParams[7];
        base.Init(initParams);
    }

    public override ScreenItem GetBackScreen()
    {
        return ScreenIds.NewCampaignScreen;
    }

    private int WinsRequired
    {
        get { return GameModel.Instance._GameState._TicTacToeGameState._PlayLevel._LevelDefinition._WinsRequired; }
    }

    protected override void ProcessGameProgeress(bool newGame, int winsRequired = 0)
    {
        // The winsRequired argument is ignored; the level's own target is always passed on.
        base.ProcessGameProgeress(newGame, WinsRequired);
    }

    protected override void RefreshScoreText()
    {
        _WinScorePanelScript.ProcessScore(m_wins, WinsRequired);
    }

    protected override void PreDrawGridResult(GameResult result)
    {
        // A win adds m_RewardFromLevel experience and extends the streak; a draw changes nothing.
        if (result == GameResult.Win)
        {
            GameModel.Instance._GameState.Experience += m_RewardFromLevel;
            m_wins++;
            GameModel.Instance._GameState._Statistics._CampainSinglePlayerWins++;
        }
        if (result == GameResult.Lose)
        {
            // A loss ends the streak: after two wins, m_previousWinsCount becomes 2 and m_wins
            // becomes 0.
            m_previousWinsCount = m_wins;
            m_wins = 0;
        }
    }

    protected override void ProcessWin(GameOverPopupParams gameOverParams)
    {
        base.ProcessWin(gameOverParams);

        var state = GameModel.Instance._GameState._TicTacToeGameState;
        // For example, with 2 of 3 wins, nothing is unlocked yet.
        if (m_wins < WinsRequired)
        {
            return;
        }
        // First throws if no mission stats match the level's mission.
        var mission = state._MissionStats.First(x => x._ID == state._PlayLevel._Mission);
        var levelIndex = mission._Levels.FindIndex(x => x.ID == state._PlayLevel._LevelDefinition._LevelId);
        mission._Levels[levelIndex]._Completed = true;
        if (levelIndex + 1 < mission._Levels.Count)
        {
            mission._Levels[levelIndex + 1]._IsLocked = false;
        }
        else
        {
            // After a mission's last level, the mission with the next ID and its first level are
            // unlocked; if there is none, nothing is.
            var nextMission = state._MissionStats.FirstOrDefault(x => x._ID == mission._ID + 1);
            if (nextMission != null)
            {
                nextMission._IsLocked = false;
                nextMission._Levels.First()._IsLocked = false;
            }
        }

        List<BoostType> boosts;
        // Boosts are looked up by level number and merged into the unlocked set.
        if (GameSettings._UnlockedBoostTypes.TryGetValue(state._PlayLevel.GetLevelNumber(), out boosts))
        {
            state._BoostTypesUnlocked.UnionWith(boosts);
        }
    }
}
