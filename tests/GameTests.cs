/*
 * Plays whole games through the test host with scripted taps, clicks and waits, then checks the
 * board, the game-over popup, the win counters, the winning line and the saved state. The
 * single-player test taps the first empty cell each turn and lets the AI answer during the waits.
 * It takes the expected result from the engine's own result instead of assuming an outcome. The
 * two-player tests tap both sides in turn on a 3x3 grid. One of them sets a non-square level by
 * hand before proceeding, to check that the board takes both of its dimensions.
 */
using System.Linq;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Assets.Scripts.src.app.model;
using Assets.Scripts.src.app.screens.popup;
using Assets.Scripts.src.game;
using Assets.Scripts.src.game.def;
using I2.Loc;
using Tests.Support;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>Single-player and two-player games, played by taps through the host.</summary>
    public class GameTests
    {
        [Fact]
        public void SinglePlayerGamePlaysToItsResultAndPlaysAgain()
        {
            TestGame.Start();
            TestGame.StartSinglePlayer(3, 0);
            Assert.Equal(ScreenIds.GridScreen._ScreenId, TestGame.Screen);
            Assert.Equal(3, TestGame.Board().GetLength(0));

            // The AI may already have placed a cross when the game opens, so the starting count is
            // 0 or 1 and later counts are taken relative to it.
            var crosses = TestGame.Count(Tile.TYPE_CROSS);
            Assert.InRange(crosses, 0, 1);
            var cell = FirstEmpty();
            // The player places circles. With no wait after the tap, the AI has not yet answered,
            // so the cross count is unchanged.
            TestGame.Run("tap " + cell.x + " " + cell.y);
            Assert.Equal(Tile.TYPE_CIRCLE, TestGame.Board()[cell.x, cell.y]);
            Assert.Equal(crosses, TestGame.Count(Tile.TYPE_CROSS));

            var other = FirstEmpty();
            // While the AI's answer is pending, a tap on another cell places nothing, and the
            // repeated tap on the first cell hits an occupied cell.
            TestGame.Run("tap " + other.x + " " + other.y, "tap " + cell.x + " " + cell.y);
            Assert.Equal(Tile.TYPE_NONE, TestGame.Board()[other.x, other.y]);
            // After 1.5 seconds the AI has answered with exactly one cross, and the extra taps
            // have left a single circle.
            TestGame.Run("wait 1.5");
            Assert.Equal(crosses + 1, TestGame.Count(Tile.TYPE_CROSS));
            Assert.Equal(1, TestGame.Count(Tile.TYPE_CIRCLE));

            // Plays at most nine more turns and stops once the game-over popup is on top. When the
            // board has no empty cell, FirstEmpty gives -1 and the turn only waits.
            for (var turn = 0; turn < 9 && TestGame.Top != ScreenIds.GameOverPopup._ScreenId; turn++)
            {
                cell = FirstEmpty();
                if (cell.x >= 0) TestGame.Run("tap " + cell.x + " " + cell.y);
                TestGame.Run("wait 2.5");
            }

            Assert.Equal(ScreenIds.GameOverPopup._ScreenId, TestGame.Top);
            // The result is read back from the engine with a run of 3, so the expected label
            // follows whoever won: a circle win is a victory, a cross win a loss, and otherwise a
            // draw.
            var result = InGameCore.Instace._GameEngine.GetResault(3);
            var winner = result._Completed ? result._Tiles[0]._Type : Tile.TYPE_NONE;
            var expected = winner == Tile.TYPE_CIRCLE ? ScriptLocalization.GameResult.VICTORY
                : winner == Tile.TYPE_CROSS ? ScriptLocalization.GameResult.LOSE : ScriptLocalization.GameResult.DRAW;
            Assert.Equal(expected, TestGame.Active<GameOverPopupView>()._VictoryLabel.text);
            var logic = InGameCore.Instace._GameLogic;
            // Only the winner's counter is 1. Only the winner's line is shown, blue for circles
            // and red for crosses, and with a draw neither line shows.
            Assert.Equal(winner == Tile.TYPE_CIRCLE ? 1 : 0, logic._CircleWin);
            Assert.Equal(winner == Tile.TYPE_CROSS ? 1 : 0, logic._CrossWin);
            var view = InGameCore.Instace._GridSpaceView;
            Assert.Equal(winner == Tile.TYPE_CIRCLE, view.Line2DBlue.gameObject.activeSelf);
            Assert.Equal(winner == Tile.TYPE_CROSS, view.Line2DRed.gameObject.activeSelf);
            // By the end of the game the game state has been written to PlayerPrefs under this
            // key.
            Assert.True(PlayerPrefs.HasKey("GameState"));

            // Restart clears the circles, and the score panel shows circle wins, a colon, then
            // cross wins.
            TestGame.Run("click GameOverPopupView.RestartClick", "wait 3");
            Assert.Equal(ScreenIds.GridScreen._ScreenId, TestGame.Top);
            Assert.Equal(0, TestGame.Count(Tile.TYPE_CIRCLE));
            Assert.Equal(logic._CircleWin + ":" + logic._CrossWin, TestGame.Active<GridScreen>()._WinScorePanelScript._WinsScore.text);

            TestGame.Run("back", "wait 1");
            Assert.Equal(ScreenIds.BaseAppScreen._ScreenId, TestGame.Screen);
        }

        [Fact]
        public void TwoPlayerTapsAlternateAndAWinOrADrawEndsTheGame()
        {
            TestGame.Start();
            TestGame.Run("click MainScreen.MultiplayerClick", "wait 1", "click GridSelectionScreen.SelectGrid 3", "wait 2");
            Assert.Equal(ScreenIds.MultiplayerGridScreen._ScreenId, TestGame.Screen);

            // The second tap on (1,0) hits a filled cell and places nothing, so circle moves next.
            // The circles then fill column x = 0 at (0,0), (0,1) and (0,2) and win.
            TestGame.Run("tap 0 0", "tap 1 0", "tap 1 0");
            Assert.Equal(Tile.TYPE_CIRCLE, TestGame.Board()[0, 0]);
            Assert.Equal(Tile.TYPE_CROSS, TestGame.Board()[1, 0]);
            TestGame.Run("tap 0 1", "tap 1 1", "tap 0 2", "wait 2.5");
            Assert.Equal(ScreenIds.GameOverPopup._ScreenId, TestGame.Top);
            // In two-player mode the popup shows the localized Game Over text instead of a victory
            // or loss.
            Assert.Equal(ScriptLocalization.Get("Game Over"), TestGame.Active<GameOverPopupView>()._VictoryLabel.text);
            Assert.Equal(1, InGameCore.Instace._GameLogic._CircleWin);

            TestGame.Run("click GameOverPopupView.RestartClick", "wait 1");
            Assert.Equal(0, TestGame.Board().Cast<int>().Count(t => t != Tile.TYPE_NONE));
            // The first player after a restart is read instead of assumed. The nine alternating
            // moves fill the board with no line, so (0,0) holds that player's type and the game
            // ends in a draw.
            var first = InGameCore.Instace._GameLogic.GetCurrentTurn();
            foreach (var move in new[] { "0 0", "1 0", "2 0", "1 1", "0 1", "2 1", "1 2", "0 2", "2 2" })
            {
                TestGame.Run("tap " + move);
            }
            Assert.Equal(first, TestGame.Board()[0, 0]);
            TestGame.Run("wait 2.5");
            Assert.Equal(ScriptLocalization.GameResult.DRAW, TestGame.Active<GameOverPopupView>()._VictoryLabel.text);
        }

        [Fact]
        public void TwoPlayerGridTakesItsWidthAndHeightFromALevelThatIsNotSquare()
        {
            TestGame.Start();
            TestGame.Run("click MainScreen.MultiplayerClick", "wait 1");
            // The level is set after the multiplayer click and before Proceed, so the grid screen
            // is built from this 4-wide, 3-high level and not from a chosen grid size.
            GameModel.Instance._GameState._TicTacToeGameState._PlayLevel = new TicTacToeGameLevelSetup
            {
                _LevelDefinition = new LevelDefVO { _BoardDimension = new Vector2(4, 3), _SymbolsToWin = 3 }
            };
            TestGame.Run("click GridSelectionScreen.Proceed", "wait 2");

            // The board is indexed [x, y], so length 0 is the width and length 1 the height. The
            // engine's grid must have the same height.
            Assert.Equal(new[] { 4, 3 }, new[] { TestGame.Board().GetLength(0), TestGame.Board().GetLength(1) });
            Assert.Equal(3, InGameCore.Instace._GameEngine.m_Grid.GetLength(1));
        }

        /// <summary>
        /// Scans the rows from top to bottom and each row from left to right, and returns (-1, -1)
        /// once the board is full.
        /// </summary>
        private static (int x, int y) FirstEmpty()
        {
            var board = TestGame.Board();
            for (var y = 0; y < board.GetLength(1); y++)
            {
                for (var x = 0; x < board.GetLength(0); x++)
                {
                    if (board[x, y] == Tile.TYPE_NONE) return (x, y);
                }
            }
            return (-1, -1);
        }
    }
}
