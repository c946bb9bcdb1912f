/*
 * Plays single-player and two-player games through the test host to check undo, the three boosts,
 * onboarding with the tutorial popup, and saved progress. It often restarts on one data folder to
 * prove that state was written. Most tests rely on two helpers. Unlock restarts with all three
 * boosts unlocked and set counts, and Play taps a circle move chosen by a fixed preference and
 * waits for the AI's answer. The last tests put animated components on plain objects and step the
 * engine loop by hand to check their motion, frames and material setup.
 */
using System;
using System.Linq;
using Assets.DORDELIX;
using Assets.Main.src.app.utils.timeManager;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Assets.NordeDor.Unity.Framework.UI.ParticleEffects;
using Assets.Scripts.src.app.model;
using Assets.Scripts.src.app.ui.Boosts;
using Assets.Scripts.src.game;
using Assets.Scripts.src.game.ai;
using Assets.Scripts.src.game.def;
using Tests.Support;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>Undo, boosts, the onboarding and tutorial popup, and saved progress, through the host.</summary>
    public class ProgressTests
    {
        [Fact]
        public void UndoIsFreeFirstThenRunsOnItsTimerAndARewardedVideoUnlocksItAgain()
        {
            TestGame.Start();
            TestGame.StartSinglePlayer(3, 0);
            var crosses = TestGame.Count(Tile.TYPE_CROSS);
            // One player move plus the AI's answer adds one cross.
            Play(1);
            Assert.Equal(crosses + 1, TestGame.Count(Tile.TYPE_CROSS));

            // The first undo is free. It takes back both the player's circle and the AI's cross,
            // marks undo as active and starts the undo timer.
            TestGame.Run("click GridScreen.UndoClick");
            Assert.Equal(0, TestGame.Count(Tile.TYPE_CIRCLE));
            Assert.Equal(crosses, TestGame.Count(Tile.TYPE_CROSS));
            Assert.True(GameModel.Instance._GameState._IsUndoActive);
            var timer = TimeManager.Instance.GetTimerInfo(GameConstants.UNDO_BUTTON_TIMER_KEY);
            // The timer's remaining time lies between 410 and 420, which leaves room for the time
            // that passed since it started.
            Assert.InRange(TimeManager.GetTimerInfoExpireteTime(timer), 410, 420);

            Play(1);
            // Moving the expiry one second into the past lets the timer run out without waiting.
            timer._ExpirateDateTime = DateTime.UtcNow.AddSeconds(-1);
            // After expiry, the first click leaves the circle on the board. Half a second later a
            // second click takes it back, and the undo timer is running again.
            TestGame.Run("wait 0.1", "click GridScreen.UndoClick");
            Assert.Equal(1, TestGame.Count(Tile.TYPE_CIRCLE));
            TestGame.Run("wait 0.5", "click GridScreen.UndoClick");
            Assert.True(TimeManager.Instance.IsRunning(GameConstants.UNDO_BUTTON_TIMER_KEY));
            Assert.Equal(0, TestGame.Count(Tile.TYPE_CIRCLE));
        }

        [Fact]
        public void UndoReopensAFinishedGameWithItsScoreTakenBack()
        {
            TestGame.Start();
            TestGame.StartSinglePlayer(3, 0);
            var grid = TestGame.Active<GridScreen>();
            // Plays with short waits until the game ends. The inner loop waits in steps of 0.1 s,
            // up to 12 of them, for the AI's turn to pass, so each Play starts on the circle's
            // turn.
            while (grid._GameInProgress)
            {
                Play(1, 0.1f);
                for (var i = 0; i < 12 && grid._GameInProgress && InGameCore.Instace._GameLogic.GetCurrentTurn() != Tile.TYPE_CIRCLE; i++)
                {
                    TestGame.Run("wait 0.1");
                }
            }
            // The tile count at the end of the game, to compare with the count after undo.
            var tiles = TestGame.Count(Tile.TYPE_CIRCLE) + TestGame.Count(Tile.TYPE_CROSS);

            // Undo on a finished game reopens play with the grid screen on top. It resets the
            // score to 0:0 and experience to 0, takes back one or two tiles, and leaves circle to
            // move.
            TestGame.Run("click GridScreen.UndoClick", "wait 3");
            Assert.True(grid._GameInProgress);
            Assert.Equal(ScreenIds.GridScreen._ScreenId, TestGame.Top);
            Assert.Equal("0:0", grid._WinScorePanelScript._WinsScore.text);
            Assert.Equal(0, GameModel.Instance._GameState.Experience);
            Assert.InRange(TestGame.Count(Tile.TYPE_CIRCLE) + TestGame.Count(Tile.TYPE_CROSS), tiles - 2, tiles - 1);
            Assert.Equal(Tile.TYPE_CIRCLE, InGameCore.Instace._GameLogic.GetCurrentTurn());
        }

        [Fact]
        public void TwoPlayerUndoTakesBackTheLastMoveAndItsPanelHasNoInspector()
        {
            // Even with all three boosts unlocked, the two-player panel offers only Rewind and
            // BlackOut.
            Unlock(TestGame.NewDataFolder(), 1, 1, 1);
            TestGame.Run("click MainScreen.MultiplayerClick", "wait 1", "click GridSelectionScreen.SelectGrid 3", "wait 2");
            var panel = TestGame.Active<MultiplayerGridScreen>()._BoostPanel;
            Assert.Equal(new[] { BoostType.Rewind, BoostType.BlackOut }, panel._Boosts.Select(b => b._BoostType));

            // Two-player undo takes back only the cross at (1,0). The next tap is again a cross,
            // placed at (2,0).
            TestGame.Run("tap 0 0", "tap 1 0", "click MultiplayerGridScreen.UndoClick");
            Assert.Equal(Tile.TYPE_NONE, TestGame.Board()[1, 0]);
            Assert.Equal(Tile.TYPE_CIRCLE, TestGame.Board()[0, 0]);
            TestGame.Run("tap 2 0");
            Assert.Equal(Tile.TYPE_CROSS, TestGame.Board()[2, 0]);
        }

        [Fact]
        public void BoostsShowTheirCountsAndEachUseTakesOneOffAndIsSavedUntilTheShopOpens()
        {
            var folder = TestGame.NewDataFolder();
            Unlock(folder, 2, 0, 1);
            TestGame.StartSinglePlayer(3, 0);
            var panel = TestGame.Active<GridScreen>()._BoostPanel;
            // The panel lists Rewind, Inspector and BlackOut in that order. BoostButtonScript#1,
            // #2 and #3 below refer to these positions.
            Assert.Equal(new[] { "2", "0", "1" }, panel._Boosts.Select(b => b._BoostRemainingText.text));

            // Tile totals are read after two moves, so that a Rewind can be seen taking exactly
            // two tiles away.
            Play(2);
            var tiles = TestGame.Count(Tile.TYPE_CIRCLE) + TestGame.Count(Tile.TYPE_CROSS);
            // Rewind removes the last circle and cross, two tiles in all.
            TestGame.Run("click BoostButtonScript#1.ClickBoost", "wait 1");
            Assert.Equal(tiles - 2, TestGame.Count(Tile.TYPE_CIRCLE) + TestGame.Count(Tile.TYPE_CROSS));
            Play(1);
            var circles = TestGame.Count(Tile.TYPE_CIRCLE);
            var crosses = TestGame.Count(Tile.TYPE_CROSS);
            // BlackOut clears some tiles of each side but leaves at least one of each.
            TestGame.Run("click BoostButtonScript#3.ClickBoost", "wait 2");
            Assert.InRange(TestGame.Count(Tile.TYPE_CIRCLE), 1, circles - 1);
            Assert.InRange(TestGame.Count(Tile.TYPE_CROSS), 1, crosses - 1);
            // Rewind falls to 1 and Inspector stays at 0, while BlackOut at zero shows a plus
            // instead of a count.
            Assert.Equal(new[] { "1", "0", "+" }, panel._Boosts.Select(b => b._BoostRemainingText.text));

            // Starting on a fresh folder before the saved one makes the counts come from the save
            // rather than from the last start's memory.
            TestGame.Start(TestGame.NewDataFolder());
            TestGame.Start(folder);
            Assert.Equal(1, GameModel.Instance._GameState._TicTacToeGameState._Boosts[BoostType.Rewind]);
            Assert.Equal(0, GameModel.Instance._GameState._TicTacToeGameState._Boosts[BoostType.BlackOut]);
            TestGame.StartSinglePlayer(3, 0);
            // With Inspector at 0, its button opens the shop instead of using a boost.
            TestGame.Run("click BoostButtonScript#2.ClickBoost", "wait 1");
            Assert.Equal(ScreenIds.ShopScreen._ScreenId, TestGame.Screen);
        }

        [Fact]
        public void ABoostShowingPlusShowsItsCountAgainOnceItHasUsesBack()
        {
            Unlock(TestGame.NewDataFolder(), 0, 0, 1);
            TestGame.StartSinglePlayer(3, 0);
            // The third button, BlackOut, is kept so that the test can check the same object is
            // reused when the grid opens again.
            var button = TestGame.Active<GridScreen>()._BoostPanel._Boosts[2];
            Play(2);
            TestGame.Run("click BoostButtonScript#3.ClickBoost", "wait 2");
            Assert.Equal("+", button._BoostRemainingText.text);

            // Clicking the empty boost and going back leave the game; the count is then set
            // directly in the model before a new game.
            TestGame.Run("click BoostButtonScript#3.ClickBoost", "wait 1", "back", "wait 1");
            GameModel.Instance._GameState._TicTacToeGameState._Boosts[BoostType.BlackOut] = 2;
            TestGame.StartSinglePlayer(3, 0);
            Assert.Same(button, TestGame.Active<GridScreen>()._BoostPanel._Boosts[2]);
            // The reused button shows the new count in place of the plus.
            Assert.Equal("2", button._BoostRemainingText.text);
        }

        [Fact]
        public void InspectorMarksThePlayersWinningCellsFromTheAi()
        {
            Unlock(TestGame.NewDataFolder(), 0, 2, 0);
            TestGame.StartSinglePlayer(3, 0);
            var grid = TestGame.Active<GridScreen>();
            // Two clicks in a row take only one Inspector off the count and do not open the shop.
            TestGame.Run("click BoostButtonScript#2.ClickBoost", "click BoostButtonScript#2.ClickBoost");
            Assert.Equal(1, GameModel.Instance._GameState._TicTacToeGameState._Boosts[BoostType.Inspector]);
            Assert.NotEqual(ScreenIds.ShopScreen._ScreenId, TestGame.Screen);

            // Plays up to 40 moves, restarting any finished game, until circle has at least one
            // winning cell while a game is in progress.
            for (var move = 0; move < 40; move++)
            {
                var winning = Enumerable.Range(0, 9).Count(i => Winning(TestGame.Board(), i, Tile.TYPE_CIRCLE));
                if (winning > 0 && grid._GameInProgress)
                {
                    // Of the trail effects, only those tinted green or red count as marks. There
                    // must be one green mark for each winning cell and no red one.
                    var marks = UnityEngine.Object.FindObjectsOfType<ParticlesTrailEffectScript>().Select(t => t._BaseTrailParticles.main.startColor.color)
                        .Where(c => c == Color.green || c == Color.red).ToList();
                    Assert.Equal(Enumerable.Repeat(Color.green, winning), marks);
                    return;
                }
                if (!grid._GameInProgress)
                {
                    TestGame.Run("wait 2.5", "click GameOverPopupView.RestartClick", "wait 3");
                }
                Play(1);
            }
            Assert.Fail("the player never had a winning cell");
        }

        [Fact]
        public void NewPlayerIsLedThroughOnBoardingToTheTutorialAndAWinClearsBoth()
        {
            var folder = TestGame.NewDataFolder();
            // After this start on a new folder, escape clicks are blocked while onboarding runs.
            TestGame.Start(folder, true);
            Assert.True(ScreenHolder.Instance._PreventEscapeClick);
            // Each onboarding click moves on one step: first to grid selection, then through
            // difficulty to a 3x3 game with the tutorial popup on top and an easy difficulty.
            TestGame.Run("click OnBoarding.Click", "wait 1");
            Assert.Equal(ScreenIds.GridSelectionScreen._ScreenId, TestGame.Screen);
            TestGame.Run("click OnBoarding.Click", "wait 1", "click OnBoarding.Click", "wait 2");
            Assert.Equal(ScreenIds.TutorialPopup._ScreenId, TestGame.Top);
            Assert.Equal(3, TestGame.Board().GetLength(0));
            Assert.InRange(GameModel.Instance._GameState._TicTacToeGameState._PlayLevel._LevelDefinition._Difficulty, Difficulty.UltraEasy, Difficulty.EasyMedium);
            // Back closes the tutorial popup and leaves the grid screen on top.
            TestGame.Run("back", "wait 0.5");
            Assert.Equal(ScreenIds.GridScreen._ScreenId, TestGame.Top);

            var logic = InGameCore.Instace._GameLogic;
            var grid = TestGame.Active<GridScreen>();
            // Plays up to 30 games until circle wins once; that win clears the tutorial flag.
            for (var game = 0; game < 30 && logic._CircleWin == 0; game++)
            {
                while (grid._GameInProgress) Play(1);
                TestGame.Run("wait 2.5");
                if (logic._CircleWin == 0) TestGame.Run("click GameOverPopupView.RestartClick", "wait 3");
            }
            Assert.False(GameModel.Instance._GameState._TriggerTutarialPopup);

            // The same start on the same folder no longer blocks escape, and the normal menu path
            // reaches the game with no tutorial popup on top.
            TestGame.Start(folder, true);
            Assert.False(ScreenHolder.Instance._PreventEscapeClick);
            TestGame.Run("click MainScreen.SingleplayerClick", "wait 1", "click GridSelectionScreen.SelectGrid 3", "wait 1",
                "click DifficultySelectionScreen.SelectDifficulty 0", "wait 2");
            Assert.Equal(ScreenIds.GridScreen._ScreenId, TestGame.Top);
        }

        [Fact]
        public void SavedProgressComesBackAfterARestartAndClearWipesIt()
        {
            var folder = TestGame.NewDataFolder();
            TestGame.Start(folder);
            var state = GameModel.Instance._GameState;
            // Sets one value of each kind of saved progress: experience, single-player and
            // multiplayer statistics, level stats, a boost count and a mission level's lock.
            state.Experience = 120;
            state._Statistics._SingleplayerDifficultyRecord[Difficulty.Easy] = new WinRecordCollection { new WinRecord { _Board = new Vector2(3, 3), _Win = 4 } };
            // The helper records one multiplayer win for Hard on a 6x6 board, which is the count
            // checked after the restart.
            StatisticsHelper.SaveMultiplayerDifficultyStatistics(Difficulty.Hard, new Vector2(6, 6), 4, GameResult.Win);
            state.LevelStats.Add(new LevelStatsVO(3) { _Wins = 2, _Locked = false });
            state._TicTacToeGameState._Boosts[BoostType.BlackOut] = 5;
            state._TicTacToeGameState._MissionStats[1]._Levels[2]._IsLocked = false;
            TestGame.StartSinglePlayer(3, 0);
            Play(1);
            // The free undo starts the undo timer, which is saved with the rest and must still be
            // running after the restart.
            TestGame.Run("click GridScreen.UndoClick");

            // A start on a fresh folder comes first, so that everything checked below is loaded
            // from the saved folder.
            TestGame.Start(TestGame.NewDataFolder());
            TestGame.Start(folder);
            state = GameModel.Instance._GameState;
            Assert.Equal(120, state.Experience);
            Assert.Equal(4, state._Statistics._SingleplayerDifficultyRecord[Difficulty.Easy]._Wins);
            Assert.Equal(1, state._Statistics._MultiplayerDifficultyRecord[Difficulty.Hard]._Wins);
            Assert.Equal(2, state.LevelStats.Single(x => x._LevelId == 3)._Wins);
            Assert.Equal(5, state._TicTacToeGameState._Boosts[BoostType.BlackOut]);
            Assert.False(state._TicTacToeGameState._MissionStats[1]._Levels[2]._IsLocked);
            Assert.True(TimeManager.Instance.IsRunning(GameConstants.UNDO_BUTTON_TIMER_KEY));
            TestGame.StartSinglePlayer(3, 0);
            Play(1);
            // Undo is clicked with its timer still running after the restart and still removes the
            // circle.
            TestGame.Run("wait 0.1", "click GridScreen.UndoClick");
            Assert.Equal(0, TestGame.Count(Tile.TYPE_CIRCLE));

            TestGame.Start(folder);
            // Clear wipes the save; after a restart, experience, level stats and the undo timer
            // are all gone.
            TestGame.Run("click MainContext.Clear");
            TestGame.Start(folder);
            Assert.Equal(0, GameModel.Instance._GameState.Experience);
            Assert.Empty(GameModel.Instance._GameState.LevelStats);
            Assert.False(TimeManager.Instance.IsExist(GameConstants.UNDO_BUTTON_TIMER_KEY));
        }

        [Fact]
        public void ABoostCountdownStoppedWhileItsPanelIsHiddenStaysStoppedWhenThePanelShowsAgain()
        {
            TestGame.Start();
            TestGame.StartSinglePlayer(3, 0);
            var panel = TestGame.Active<GridScreen>()._BoostPanel;
            var finished = false;
            // A countdown stopped while its panel is inactive must not resume or call back once
            // the panel has been active again for a second.
            panel.SetCountdown(5, () => finished = true);
            panel.gameObject.SetActive(false);
            panel.StopCountdown();
            panel.gameObject.SetActive(true);
            TestGame.Run("wait 1");
            Assert.False(finished);
        }

        // The boost and tile effects' animated components, on plain objects.
        [Fact]
        public void AMoveOfUnequalSizesRunsToItsFullVerticalSize()
        {
            TestGame.Start();
            // moveSize differs in x and y. A move bounded by the x size of 10 could not reach the
            // 15 to 20 range checked after 0.75 seconds, so the y size must drive the vertical
            // move.
            var scale = new GameObject("Moved", typeof(RectTransform)).AddComponent<ScaleComponent>();
            scale.animateMove = true;
            scale.moveSize = new Vector2(10f, 20f);
            EngineLoop.RunFor(0.75f);
            Assert.InRange(scale.target.localPosition.y, 15f, 20f);
        }

        [Fact]
        public void ASpriteSheetThatClearsItsLastFramePlaysOnce()
        {
            TestGame.Start();
            var image = new GameObject("Sheet", typeof(Image)).GetComponent<Image>();
            var sheet = image.gameObject.AddComponent<SpriteSheet>();
            // Three frames with no looping, and the image is cleared on the last frame.
            sheet.m_Sprites = new[] { new Sprite(), new Sprite(), new Sprite() };
            sheet._Loop = false;
            sheet._EndFrameDisable = true;
            sheet.GotoAndPlay(0);
            // After 0.2 seconds the sheet has played through. Thirty more frames must keep the
            // sprite null, so the sheet does not start again.
            EngineLoop.RunFor(0.2f);
            for (var frame = 0; frame < 30; frame++)
            {
                EngineLoop.Frame(1f / 30f);
                Assert.Null(image.sprite);
            }
        }

        [Fact]
        public void APathThatStartsAtItsLastPointSnapsThereAndEnds()
        {
            TestGame.Start();
            var mover = new GameObject("Mover");
            mover.SetActive(false);
            var move = mover.AddComponent<PointsMove>();
            // Three points, with the start index on the last one.
            move._Positions = new[] { Vector3.zero, new Vector3(100f, 0f), new Vector3(100f, 100f) }
                .Select(p => new GameObject("Point") { transform = { position = p } }).ToArray();
            move._FistPositionSet = true;
            move._IndexStart = 2;
            move._Speed = 100f;
            mover.SetActive(true);
            // Activating the object snaps it to the starting point at once, and a second of
            // movement leaves it there because no point follows.
            Assert.Equal(new Vector3(100f, 100f), mover.transform.position);
            EngineLoop.RunFor(1f);
            Assert.Equal(new Vector3(100f, 100f), mover.transform.position);
        }

        [Fact]
        public void AFireSheetEnabledAgainGivesItsNewMaterialTheAtlasCoordinates()
        {
            TestGame.Start();
            var image = new GameObject("Fire", typeof(Image)).GetComponent<Image>();
            // A 32x32 rect on a 64x64 texture gives atlas coordinates of offset 0,0 and size
            // 0.5,0.5.
            image.sprite = Sprite.Create(new Texture2D(64, 64), new Rect(0f, 0f, 32f, 32f), Vector2.zero);
            var fire = image.gameObject.AddComponent<FireSpriteSheet>();
            EngineLoop.Frame(1f / 30f);
            // After disabling and enabling again, the image's material must hold the atlas
            // coordinates by the next frame.
            fire.enabled = false;
            fire.enabled = true;
            EngineLoop.Frame(1f / 30f);
            Assert.Equal(new Vector4(0f, 0f, 0.5f, 0.5f), image.material.GetVector("_TexcoordAtlas"));
        }

        /// <summary>Starts on folder a player who has unlocked the three boosts and owns these counts.</summary>
        private static void Unlock(string folder, int rewind, int inspector, int blackOut)
        {
            // State is edited on a started game, saved, then loaded by a second start, so the
            // counts the test sees come from the save.
            TestGame.Start(folder);
            var state = GameModel.Instance._GameState._TicTacToeGameState;
            // UnionWith keeps any boost that was already unlocked.
            state._BoostTypesUnlocked.UnionWith(new[] { BoostType.Rewind, BoostType.Inspector, BoostType.BlackOut });
            state._Boosts[BoostType.Rewind] = rewind;
            state._Boosts[BoostType.Inspector] = inspector;
            state._Boosts[BoostType.BlackOut] = blackOut;
            GameModel.Instance.Save();
            TestGame.Start(folder);
        }

        /// <summary>Taps moves of the player (win, block, centre, corners, edges) and lets the AI answer each.</summary>
        private static void Play(int moves, float wait = 1.2f)
        {
            for (var i = 0; i < moves; i++)
            {
                var board = TestGame.Board();
                // Cell c maps to (c % 3, c / 3). Empty cells are ranked so that a circle win comes
                // first, then a block of a cross win, then the order centre, corners, edges. For
                // example, with circles at 0 and 1 and cell 2 empty, cell 2 is chosen.
                var cell = Enumerable.Range(0, 9).Where(c => board[c % 3, c / 3] == Tile.TYPE_NONE)
                    .OrderBy(c => Winning(board, c, Tile.TYPE_CIRCLE) ? 0 : Winning(board, c, Tile.TYPE_CROSS) ? 1 : 2)
                    .ThenBy(c => Array.IndexOf(new[] { 4, 0, 2, 6, 8, 1, 3, 5, 7 }, c)).First();
                // Each move waits for the AI's answer before the next board is read.
                TestGame.Run("tap " + cell % 3 + " " + cell / 3, "wait " + wait);
            }
        }

        /// <summary>Whether type completes a line of three on the 3x3 board by taking the empty cell.</summary>
        private static bool Winning(int[,] board, int cell, int type)
        {
            // A cell wins for type when it is empty and some line through it already holds two
            // tiles of that type. For cell 2 with the type at cells 0 and 1, the row 0, 1, 2
            // counts two.
            return board[cell % 3, cell / 3] == Tile.TYPE_NONE && new[] { new[] { 0, 1, 2 }, new[] { 3, 4, 5 }, new[] { 6, 7, 8 },
                new[] { 0, 3, 6 }, new[] { 1, 4, 7 }, new[] { 2, 5, 8 }, new[] { 0, 4, 8 }, new[] { 2, 4, 6 } }
                .Any(line => line.Contains(cell) && line.Count(c => board[c % 3, c / 3] == type) == 2);
        }
    }
}
