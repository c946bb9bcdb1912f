/*
 * The tests open the campaign map from the main screen, after editing the mission stats in
 * GameModel to choose which missions and levels are locked, completed or starred. They read back
 * the mission and level components in the scene and play levels through the level popup. Result
 * forces a finished line and calls the grid view's private CheckWin through reflection, and Field
 * reads the view's private counters, so results can be set without playing whole games.
 */
using System.Linq;
using System.Reflection;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Assets.Scripts.src.app.model;
using Assets.Scripts.src.app.screens.screen.NewCampaingScreen;
using Assets.Scripts.src.app.ui.Boosts;
using Assets.Scripts.src.app.screens.screen;
using Assets.Scripts.src.app.ui;
using Assets.Scripts.src.app.ui.scroller;
using Assets.Scripts.src.game;
using Assets.Scripts.src.game.ai;
using Assets.Scripts.src.game.def;
using Tests.Support;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>The campaign map opened from the main screen, its missions and levels, and a level played from its popup.</summary>
    public class CampaignTests
    {
        [Fact]
        public void TheMapShowsMissionsLevelsStarsAndLocksAndALevelPlaysWithItsDefinition()
        {
            TestGame.Start();
            var stats = GameModel.Instance._GameState._TicTacToeGameState._MissionStats;
            // Mission 1 is all completed with three stars, except that its second level has two
            // stars; mission 2 is unlocked with its first three levels open.
            stats[0]._Levels.ForEach(l => { l._IsLocked = false; l._Completed = true; l._Stars = 3; });
            stats[0]._Levels[1]._Stars = 2;
            stats[1]._IsLocked = false;
            stats[1]._Levels.Take(3).ToList().ForEach(l => l._IsLocked = false);
            TestGame.Run("click MainScreen.CampaignClick", "wait 1");
            Assert.Equal(ScreenIds.NewCampaignScreen._ScreenId, TestGame.Screen);

            // Missions are sorted by id so their titles can be compared with the order of
            // GameSettings' keys.
            var missions = Object.FindObjectsOfType<TicTacToeMission>().OrderBy(m => m._MisionId).ToList();
            Assert.Equal(GameSettings._TicTacToeMissionLevels.Keys.Select(m => m._MissionTitle), missions.Select(m => m._Title.text));
            Assert.Equal(new[] { false, false, true }, missions.Take(3).Select(m => m._LockedPanel.activeSelf));
            // A locked mission shows no level buttons.
            Assert.Empty(Levels(missions[2]));
            Assert.Equal(new[] { "starOn", "starOn", "starOn" }, Stars(Levels(missions[0])[0]));
            Assert.Equal(new[] { "starOn", "starOn", "starOff" }, Stars(Levels(missions[0])[1]));
            var levels = Levels(missions[1]);
            Assert.Equal(5, levels.Length);
            // The third level, the last unlocked one, has the selected star.
            Assert.True(levels[2]._SelectedStar.activeSelf);
            Assert.Equal(new[] { false, false, false, true, true }, levels.Select(l => l._LockedPanel.activeSelf));

            // Clicking a locked level must not set a level to play.
            missions[1].LevelClick(levels[3]);
            Assert.Null(GameModel.Instance._GameState._TicTacToeGameState._PlayLevel);
            missions[1].LevelClick(levels[2]);
            TestGame.Run("click LevelPopupScript.PlayLevel", "wait 2", "back");
            Assert.Equal(ScreenIds.CampaignGridScreen._ScreenId, TestGame.Screen);
            // The level's definition gives a board four wide, three to win, Easy difficulty and a
            // reward of 5.
            Assert.Equal(4, TestGame.Board().GetLength(0));
            Assert.Equal(3, InGameCore.Instace._GameLogic._SymbolToWin);
            var grid = TestGame.Active<CampaignGridScreen>();
            Assert.Equal(Difficulty.Easy, Field<Difficulty>(grid, "m_BaseDiff"));
            Assert.Equal(5, Field<int>(grid, "m_RewardFromLevel"));
        }

        [Fact]
        public void AWonLevelRecordsTheRewardAndOpensTheNextLevelAndMissionAndALossStartsTheCountAgain()
        {
            // A new data folder lets the later Start reload what this session saved.
            var folder = TestGame.NewDataFolder();
            TestGame.Start(folder);
            var state = GameModel.Instance._GameState;
            TestGame.Run("click MainScreen.CampaignClick", "wait 1", "click TicTacToeMission.LevelClick Level-1", "wait 1");
            var popup = TestGame.Active<LevelPopupScript>();
            // The popup shows level number, size, reward and wins so far out of the wins needed.
            Assert.Equal("1 3x3 1 0/1", string.Join(" ", popup._LevelNumber.text, popup._Size.text, popup._Reward.text, popup._Win.text));
            Assert.Equal(1f, popup.transform.localScale.x);

            // The player taps (0,0), (1,0) and (2,0), with the AI answering in between, and
            // completes row 0.
            TestGame.Run("click LevelPopupScript.PlayLevel", "wait 2", "back", "tap 0 0", "wait 2", "tap 1 0", "wait 2", "tap 2 0", "wait 2");
            Assert.Equal(1, state.Experience);
            Assert.Equal(1, state._Statistics._CampainSinglePlayerWins);
            TestGame.Run("click GameOverPopupView.RestartClick", "wait 2");
            var grid = TestGame.Active<CampaignGridScreen>();
            // A line of crosses counts as a loss here, which clears the win count and keeps the
            // earlier total in m_previousWinsCount.
            Result(Tile.TYPE_CROSS);
            Assert.Equal(0, Field<int>(grid, "m_wins"));
            Assert.Equal(1, Field<int>(grid, "m_previousWinsCount"));
            TestGame.Run("back", "wait 2");
            Assert.Equal(ScreenIds.NewCampaignScreen._ScreenId, TestGame.Screen);
            var missions = state._TicTacToeGameState._MissionStats;
            Assert.True(missions[0]._Levels[0]._Completed);
            Assert.False(missions[0]._Levels[1]._IsLocked);
            // One completed level opens the next level but not the next mission.
            Assert.True(missions[1]._IsLocked);

            TestGame.Run("click TicTacToeMission.LevelClick Level-1", "wait 1");
            Assert.Equal("1/1", TestGame.Active<LevelPopupScript>()._Win.text);
            TestGame.Run("click TicTacToeMission.LevelClick Level-2", "click LevelPopupScript.PlayLevel", "wait 2",
                "tap 0 0", "wait 2", "tap 1 0", "wait 2", "tap 2 0", "wait 2", "back", "wait 2");
            // Restarting from the same folder proves that the experience and the unlocks were
            // saved.
            TestGame.Start(folder);
            missions = GameModel.Instance._GameState._TicTacToeGameState._MissionStats;
            // Experience adds up over both won levels: 1 from the first level and 2 from the
            // second.
            Assert.Equal(3, GameModel.Instance._GameState.Experience);
            Assert.True(missions[0]._Levels.All(l => l._Completed));
            Assert.Equal(new[] { false, false, true }, new[] { missions[1]._IsLocked, missions[1]._Levels[0]._IsLocked, missions[1]._Levels[1]._IsLocked });
        }

        [Fact]
        public void CompletingLevelSevenUnlocksTheRewindBoostWhoseButtonOpensTheShop()
        {
            TestGame.Start();
            var missions = GameModel.Instance._GameState._TicTacToeGameState._MissionStats;
            missions[0]._Levels.ForEach(l => { l._IsLocked = false; l._Completed = true; });
            missions[1]._IsLocked = false;
            // In mission 2 every level is unlocked and those with ID below 5 are completed.
            missions[1]._Levels.ForEach(l => { l._IsLocked = false; l._Completed = l.ID < 5; });
            TestGame.Run("click MainScreen.CampaignClick", "wait 1", "click Mission2/TicTacToeMission.LevelClick Level-5", "wait 1",
                "click LevelPopupScript.PlayLevel", "wait 2", "back");
            // Three wins with circles are needed; the boost list must stay empty before each one,
            // and the last is followed by back instead of a restart.
            for (var win = 1; win <= 3; win++)
            {
                Assert.Empty(GameModel.Instance._GameState._TicTacToeGameState._BoostTypesUnlocked);
                Result(Tile.TYPE_CIRCLE);
                TestGame.Run(win < 3 ? "click GameOverPopupView.RestartClick" : "back", "wait 2");
            }
            Assert.Equal(new[] { BoostType.Rewind }, GameModel.Instance._GameState._TicTacToeGameState._BoostTypesUnlocked);
            Assert.False(missions[2]._IsLocked);

            TestGame.Run("back", "wait 1");
            // A single-player game now shows the Rewind boost, and pressing it opens the shop.
            TestGame.StartSinglePlayer(3, 0);
            Assert.Equal(BoostType.Rewind, TestGame.Active<BoostButtonScript>()._BoostType);
            TestGame.Run("click BoostButtonScript.ClickBoost", "wait 1");
            Assert.Equal(ScreenIds.ShopScreen._ScreenId, TestGame.Screen);
        }

        [Fact]
        public void ScrollingTheMapTwoMissionsOnTurnsItsBackgroundTwoSteps()
        {
            TestGame.Start();
            TestGame.Run("click MainScreen.CampaignClick", "wait 1");
            var scroller = TestGame.Active<TicTacToeMissionScroller>();
            // The scroller is moved two missions on, and the wait lets the background finish
            // turning.
            scroller.OnIndexChanged(new Vector2(0, 2));
            TestGame.Run("wait 3");
            var step = 360f / GameSettings._TicTacToeMissionLevels.Count;
            // The angle plus two steps is wrapped into -180 to 180, so a turn that lands near 0 or
            // near 360 both read close to 0; for example, with a 30 degree step, 300 + 60 wraps to
            // 0.
            var off = ((scroller._ScrollBackground.transform.localEulerAngles.z + 2 * step) % 360f + 540f) % 360f - 180f;
            Assert.InRange(off, -1.5f, 1.5f);
        }

        [Fact]
        public void TheLevelListScrollsToTheSamePlaceEachTimeALevelIsSelected()
        {
            TestGame.Start();
            // A bare scroller with only a panel attached is enough to check positioning.
            var scroller = new GameObject("LevelList").AddComponent<ItemButtonuScroller>();
            scroller.panel = new GameObject("Panel").AddComponent<RectTransform>();
            scroller.SelectItem(2);
            var first = scroller.panel.anchoredPosition;
            scroller.SelectItem(2);
            // Selecting the same item again must leave the panel where the first selection put it.
            Assert.Equal(first, scroller.panel.anchoredPosition);
        }

        /// <summary>Lines up the symbol in the first column and lets the grid screen check the board, as after a move.</summary>
        private static void Result(int symbol)
        {
            // Column 0 is filled from y = 0 for as many cells as the game needs to win, on both
            // the engine and the view, so the two agree.
            for (var y = 0; y < InGameCore.Instace._GameLogic._SymbolToWin; y++)
            {
                InGameCore.Instace._GameEngine.SetGrid(0, y, symbol);
                InGameCore.Instace._GridSpaceView.SetType(0, y, symbol);
            }
            // CheckWin is private, so it is called through reflection with a null argument.
            typeof(BaseGridView).GetMethod("CheckWin", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(TestGame.Active<BaseGridView>(), new object[] { null });
            TestGame.Run("wait 2");
        }

        private static TicTacToeLevel[] Levels(TicTacToeMission mission)
        {
            // Levels are sorted by _Id so that array indices match the level order.
            return mission.GetComponentsInChildren<TicTacToeLevel>().OrderBy(l => l._Id).ToArray();
        }

        private static string[] Stars(TicTacToeLevel level)
        {
            // Inactive images are included, and each star is read by its sprite name.
            return level.transform.Find("Stars").GetComponentsInChildren<Image>(true).Select(i => i.sprite.name).ToArray();
        }

        private static T Field<T>(BaseGridView grid, string name)
        {
            // Reads a private field of BaseGridView by name, cast to the type the caller asks for.
            return (T)typeof(BaseGridView).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(grid);
        }
    }
}
