/*
 * Single-player board where the human always plays circle and the AI the opposite symbol. The
 * overrides fill the game-over popup, build boost actions and format the score for the base grid
 * view. After a game ends, the popup gets replay, next-stage and back callbacks, and an AdMob
 * interstitial attempt follows. The tutorial popup is scheduled with a delay of 1 after Init when
 * the model flag is set.
 */
using Assets.Scripts.src.app.model;
using Assets.Scripts.src.app.screens.popup;
using Assets.Scripts.src.app.screens.screen;
using Assets.Scripts.src.app.ui.Boosts;
using Assets.Scripts.src.game;
using Assets.NordeDor.Unity.Framework.MonoBehaviours;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using UnityEngine;
using Assets.Main.src.app.utils.timeoutManager;
using Assets.Main.src.app.components;

public class GridScreen : BaseGridView
{
    protected override void LogStart()
    {
    }

    public override void Init(params object[] initParams)
    {
        // Both symbols are assigned before base.Init, so they are already set while the base
        // initialization runs.
        m_PlayerSymbol = Tile.TYPE_CIRCLE;
        m_AISymbol = InGameCore.Instace._GameLogic.ReverseSymbol(m_PlayerSymbol);

        base.Init(initParams);

        if (GameModel.Instance._GameState._TriggerTutarialPopup)
        {
            TimeoutSingleton.Add(1, () => {
                ScreenHolder.Instance.ShowScreen(ScreenIds.TutorialPopup);
            });
        }
    }

    public override ScreenItem GetBackScreen()
    {
        return ScreenIds.BaseAppScreen;
    }

    protected override void ProcessWin(GameOverPopupParams gameOverParams)
    {
        gameOverParams._GameResult = GameResult.Win;
        // Win shows the player's symbol and lose the AI's, so the popup pictures the winner; a
        // draw uses a separate sprite.
        gameOverParams._WinGraphic = DynamicSpritesHolder._Instance.GetPlaySymbol(m_PlayerSymbol);
    }

    protected override void ProcessDraw(GameOverPopupParams gameOverParams)
    {
        gameOverParams._GameResult = GameResult.Draw;
        gameOverParams._WinGraphic = DynamicSpritesHolder._Instance.GetDrawSprite();
    }

    protected override void ProcessLose(GameOverPopupParams gameOverParams)
    {
        gameOverParams._GameResult = GameResult.Lose;
        gameOverParams._WinGraphic = DynamicSpritesHolder._Instance.GetPlaySymbol(m_AISymbol);
    }

    protected override void ProcessAditionalParams(GameOverPopupParams gameOverParams, WIN win)
    {
        gameOverParams._CanShowRateUs = true;
    }

    protected override UnityEngine.Events.UnityAction GetBoostAction(BoostType boost)
    {
        switch (boost)
        {
            case BoostType.Rewind:
                // Rewind() and BlackOut() run only when the returned action is invoked, after the
                // effect has started; any boost other than these three gets null.
                return () =>
                {
                    _BoostsEffects.PlayEffect(BoostType.Rewind);
                    _BoostsEffects.AnimateAffectedTiles(BoostType.Rewind, Rewind());
                };
            case BoostType.BlackOut:
                return () =>
                {
                    _BoostsEffects.PlayEffect(BoostType.BlackOut);
                    _BoostsEffects.AnimateAffectedTiles(BoostType.BlackOut, BlackOut());
                };
            case BoostType.Inspector:
                return InspectorTurnOn;
        }
        return null;
    }

    protected override void RefreshScoreText()
    {
        // Circle wins come first, so the human's count is on the left; for example, 2 circle wins
        // and 1 cross win give "2:1".
        _WinScorePanelScript._WinsScore.text = InGameCore.Instace._GameLogic._CircleWin.ToString() + ":" + InGameCore.Instace._GameLogic._CrossWin;
    }

    protected override void ShowScreen(GameOverPopupParams gameOverParams)
    {
        GameOverPopupView gameOverPopupView = (GameOverPopupView)ScreenHolder.Instance.ShowScreen(ScreenIds.GameOverPopup, GetBackScreen(), gameOverParams, m_LevelStats);
        // Replay calls NewGame(false), and back fades to the screen from GetBackScreen,
        // BaseAppScreen.
        gameOverPopupView.Setlisteners(() => { NewGame(false); }, NextStageListener(), () => {
            ScreenHolder.Instance.FadeScreen(GetBackScreen());
        });

        AdsHelper.Instance.TryToShowAdMobInterest(70, true, "POSITION_INTERESTIAL_BASIC", true);
    }
}
