/*
 * Checks start-up and menu navigation through the test host. It covers the loaded save and ad
 * setup after boot, the screens opened by the main screen's buttons, grid and difficulty
 * selection, the exit popup, and how back moves between them. The grid and difficulty tests read
 * the chosen level from the game model's play level after each click. The last two tests build
 * screen and persistent objects by hand to check what fading out destroys and what happens to a
 * second persistent copy.
 */
using Assets.External_Assets.Utils.components;
using Assets.Main.src.app.components;
using Assets.Main.src.app.utils.timeManager;
using Assets.NordeDor.Unity.Framework.MonoBehaviours;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Assets.Scripts.src.app.model;
using Assets.Scripts.src.game.ai;
using Tests.Support;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>Boot, the main screen, grid selection and difficulty selection, through the host.</summary>
    public class MenuTests
    {
        [Fact]
        public void BootLoadsTheSaveSetsUpAdsAndShowsTheMainScreen()
        {
            TestGame.Start();

            Assert.Equal(ScreenIds.BaseAppScreen._ScreenId, TestGame.Screen);
            // A new save carries the default player name.
            Assert.Equal("PLAYER", GameModel.Instance._GameState._PlayerName);
            Assert.NotNull(TimeManager.Instance);
            // Three interstitial entries are set up. The first entry of the interstitial list and
            // the first of the rewarded list each have their expected network, and the first
            // interstitial has the priority type.
            Assert.Equal(3, AdsHelper.Instance._InterestList.Count);
            Assert.Equal(AdNetwork.AdMob, AdsHelper.Instance._InterestList[0]._AdNetwork);
            Assert.Equal(AdType.PriorityInterest, AdsHelper.Instance._InterestList[0]._AdType);
            Assert.Equal(AdNetwork.AppLovin, AdsHelper.Instance._RewardedVideoList[0]._AdNetwork);

            // Two seconds after boot, the banner has reached the loaded state.
            TestGame.Run("wait 2");
            Assert.Equal(AdViewState.Loaded, AdsHelper.Instance._AdMobBannerState._AdState);
        }

        [Fact]
        public void MainScreenOpensGridSelectionForEachGameTypeAndTheExitPopup()
        {
            TestGame.Start();
            TestGame.Run("click MainScreen.SingleplayerClick", "wait 1", "click GridSelectionScreen.SelectGrid 3");
            // Choosing a grid from single-player marks the level as AI play; the multiplayer path
            // below clears that mark.
            Assert.True(GameModel.Instance._GameState._TicTacToeGameState._PlayLevel._AiPlay);

            // Two backs go from difficulty selection through grid selection to the main screen
            // before multiplayer is opened.
            TestGame.Run("wait 1", "back", "wait 1", "back", "wait 1", "click MainScreen.MultiplayerClick", "wait 1");
            Assert.Equal(ScreenIds.GridSelectionScreen._ScreenId, TestGame.Screen);
            TestGame.Run("click GridSelectionScreen.SelectGrid 3");
            Assert.False(GameModel.Instance._GameState._TicTacToeGameState._PlayLevel._AiPlay);

            // A fresh start, so that the exit checks begin on the main screen.
            TestGame.Start();
            TestGame.Run("click MainScreen.QuitClick");
            Assert.Equal(ScreenIds.ExitGamePopup._ScreenId, TestGame.Top);
            // Back closes the exit popup, and back on the main screen opens it again. Quitting is
            // requested only by the popup's own quit button.
            TestGame.Run("back");
            Assert.Equal(ScreenIds.BaseAppScreen._ScreenId, TestGame.Top);
            TestGame.Run("back");
            Assert.Equal(ScreenIds.ExitGamePopup._ScreenId, TestGame.Top);
            Assert.False(Application.QuitRequested);
            TestGame.Run("click ExitGamePopup.QuitClick");
            Assert.True(Application.QuitRequested);
        }

        /// <summary>
        /// Each board size maps to a run needed to win: 3 to 3, 6 to 4, 9 to 5 and 11 to 6.
        /// </summary>
        [Theory]
        [InlineData(3, 3)]
        [InlineData(6, 4)]
        [InlineData(9, 5)]
        [InlineData(11, 6)]
        public void GridSelectionSetsTheBoardAndSymbolsToWin(int size, int symbolsToWin)
        {
            TestGame.Start();
            TestGame.Run("click MainScreen.SingleplayerClick", "wait 1", "click GridSelectionScreen.SelectGrid " + size, "wait 1");

            var level = GameModel.Instance._GameState._TicTacToeGameState._PlayLevel._LevelDefinition;
            Assert.Equal(new Vector2(size, size), level._BoardDimension);
            Assert.Equal(symbolsToWin, level._SymbolsToWin);
            Assert.Equal(ScreenIds.DifficultySelectionScreen._ScreenId, TestGame.Screen);

            // Back steps one screen at a time, from difficulty selection to grid selection to the
            // main screen.
            TestGame.Run("back", "wait 1");
            Assert.Equal(ScreenIds.GridSelectionScreen._ScreenId, TestGame.Screen);
            TestGame.Run("back", "wait 1");
            Assert.Equal(ScreenIds.BaseAppScreen._ScreenId, TestGame.Screen);
        }

        /// <summary>
        /// Buttons 0, 1 and 2 each pick from a band of difficulties, and each band shares its upper
        /// end with the next band's lower end.
        /// </summary>
        [Theory]
        [InlineData(0, Difficulty.UltraEasy, Difficulty.EasyMedium)]
        [InlineData(1, Difficulty.EasyMedium, Difficulty.MediumHard)]
        [InlineData(2, Difficulty.MediumHard, Difficulty.Nightmare)]
        public void DifficultySelectionPicksADifficultyInItsBandAndOpensTheGrid(int button, Difficulty lowest, Difficulty highest)
        {
            TestGame.Start();
            TestGame.Run("click MainScreen.SingleplayerClick", "wait 1", "click GridSelectionScreen.SelectGrid 3", "wait 1");
            for (var i = 0; i < 10; i++)
            {
                // SelectDifficulty is called directly ten times, and the level's difficulty must
                // land inside the band after every call. After the loop, the grid screen opens.
                TestGame.Active<DifficultySelectionScreen>().SelectDifficulty(button);
                var difficulty = GameModel.Instance._GameState._TicTacToeGameState._PlayLevel._LevelDefinition._Difficulty;
                Assert.InRange(difficulty, lowest, highest);
            }

            TestGame.Run("wait 1");
            Assert.Equal(ScreenIds.GridScreen._ScreenId, TestGame.Screen);
            // A fresh start reaches difficulty selection again, and back from it returns to grid
            // selection.
            TestGame.Start();
            TestGame.Run("click MainScreen.SingleplayerClick", "wait 1", "click GridSelectionScreen.SelectGrid 3", "wait 1", "back", "wait 1");
            Assert.Equal(ScreenIds.GridSelectionScreen._ScreenId, TestGame.Screen);
        }

        [Fact]
        public void AScreenFadingOutDestroysOnlyTheBackgroundItRendered()
        {
            TestGame.Start();
            // art stands for a sprite the scene supplied, while shot is the sprite that
            // RenderBackground produces below.
            var art = new Sprite();
            var screen = new GameObject("Screen", typeof(Image)).AddComponent<ScreenView>();
            screen._BackgroundImage.sprite = art;
            // FadeOut runs before any background is rendered, and also on a screen with no sprite
            // at all. Later it runs twice more after the rendered one, with a frame between.
            screen.FadeOut();
            new GameObject("Empty", typeof(Image)).AddComponent<ScreenView>().FadeOut();
            screen.RenderBackground();
            var shot = screen._BackgroundImage.sprite;
            screen.FadeOut();
            TestGame.Run("wait 0.1");
            screen.FadeOut();
            // Only the rendered sprite and its texture are destroyed; Unity's bool conversion
            // treats a destroyed object as false.
            Assert.True(art && art.texture);
            Assert.False(shot || shot.texture);
        }

        [Fact]
        public void AScenePersistentObjectLoadedAgainKeepsOneCopy()
        {
            TestGame.Start();
            // Two objects of the persistent type are added. After a frame, the first is still the
            // static instance and the second's game object is destroyed.
            var first = new GameObject("Persistent").AddComponent<ScenePersistenObject>();
            var second = new GameObject("Persistent").AddComponent<ScenePersistenObject>();
            TestGame.Run("wait 0.1");
            Assert.Same(first, ScenePersistenObject._Instance);
            Assert.False(second.gameObject);
        }
    }
}
