/*
 * The tests play the AI opponents through a small Match harness, which drives them the way the
 * grid view does. For each player move it puts the symbol down, starts the AI's calculation, runs
 * forty 0.1 second frames of engine and timeout updates, and expects exactly one completion
 * signal. It then checks the AI's move, its draw verdict and its can-win verdict against
 * brute-force checks on the board. Other tests probe the scoring pieces directly: BoardHelper's
 * run values, the percent-range queries, the defending strategy, MinMax node children, and the
 * line engine's board, reached through reflection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Main.src.app.utils.timeoutManager;
using Assets.Scripts.src.game;
using Assets.Scripts.src.game.ai;
using Assets.Scripts.src.game.ai.Strategy;
using Assets.Scripts.src.game.ai.Strategy.MinMax;
using Tests.Support;
using UnityEngine;
using Xunit;
using TaldaDor = Assets.Scripts.src.game.ai.TaldaDor;

namespace Tests
{
    /// <summary>The AI opponents, driven as BaseGridView drives them (InitAI, FirstAiMove, OnClick, AI_Completed, CheckWin).</summary>
    public class AiTests
    {
        /// <summary>
        /// The AI always plays crosses and the human side circles, in every Match and in Grid.
        /// </summary>
        private static readonly int AI = Tile.TYPE_CROSS, PLAYER = Tile.TYPE_CIRCLE;

        [Theory]
        [InlineData(Difficulty.UltraEasy)]
        [InlineData(Difficulty.Easy)]
        [InlineData(Difficulty.EasyMedium)]
        [InlineData(Difficulty.Medium)]
        [InlineData(Difficulty.MediumHard)]
        [InlineData(Difficulty.Hard)]
        [InlineData(Difficulty.HardCore)]
        [InlineData(Difficulty.Nightmare)]
        public void EveryDifficultyPlaysLegalGamesToTheirEnd(Difficulty difficulty)
        {
            // The seed is fixed, so the random replies, and so the games, repeat on each run.
            var random = new System.Random(1);
            // A 3x3 board with three to win and a 9x9 board with five to win.
            foreach (var (size, toWin) in new[] { (3, 3), (9, 5) })
            {
                for (var game = 0; game < 4; game++)
                {
                    var match = new Match(size, toWin, difficulty);
                    // In even games the AI opens; in odd ones the player's first Reply is the
                    // opening move.
                    if (game % 2 == 0) match.Opening();
                    while (!match.Over)
                    {
                        // The player takes its own winning cell first, otherwise blocks the AI's;
                        // FirstOrDefault gives null when neither exists, and the player then picks
                        // a random cell near the play.
                        var cell = match.WinningCells(PLAYER).Concat(match.WinningCells(AI)).FirstOrDefault();
                        match.Reply(cell ?? match.NearCell(random));
                    }
                }
            }
        }

        [Fact]
        public void NightmareTakesItsWinningCell()
        {
            var match = new Match(3, 3, Difficulty.Nightmare);
            match.Opening();
            while (!match.Over)
            {
                var winning = match.WinningCells(AI);
                // The player always avoids the AI's winning cells, so any completed line after the
                // AI's answer has to come from the AI taking one of them.
                match.Reply(match.Board.GetEmptyTiles().First(t => !winning.Contains(t)));
                if (winning.Count > 0) Assert.True(match.Board.GetResault(3)._Completed);
            }
            Assert.Equal(AI, match.Board.GetResault(3)._Tiles[0]._Type);
        }

        [Fact]
        public void NightmareBlocksAnOpenFourAndTheHintNamesThePlayersWinningCell()
        {
            var match = new Match(9, 5, Difficulty.Nightmare);
            // For x = 2, 3 and 4 the player plays (x,4) and the AI's reply is undone on both the
            // board and the engine, leaving only the player's three stones in row 4.
            for (var x = 2; x < 5; x++)
            {
                match.Reply(match.Board.m_Grid[x, 4]);
                var reply = match.Board.Undo();
                match.Ai.Undo(new Position { _X = reply._X, _Y = reply._Y, _Type = reply._Type });
            }
            // The fourth stone makes an open four from x = 2 to 5, so the AI must block at x = 1
            // or x = 6.
            match.Reply(match.Board.m_Grid[5, 4]);
            Assert.True(match.Board.m_Grid[1, 4]._Type == AI || match.Board.m_Grid[6, 4]._Type == AI);

            var hint = match.Ai.GetInspectorMoves();
            Assert.True(hint._PlayerTurnHint);
            // After one end is blocked, the other end is the player's only winning cell, and the
            // hint must list exactly that, in the same order.
            Assert.Equal(match.WinningCells(PLAYER).Select(t => (t._X, t._Y)), hint._PossibleWinningPos.Select(p => (p._X, p._Y)));
        }

        [Theory]
        [InlineData("AIEasy")]
        [InlineData("AIMedium")]
        [InlineData("AIHard")]
        [InlineData("AINightmare")]
        [InlineData("MinMaxAi")]
        public void EnginesNothingCreatesYetAnswerLegalMoves(string engine)
        {
            // AIEngine reads InGameCore (the symbols' logic, the grid's tile views), so a grid is shown first.
            TestGame.Start();
            TestGame.Run("click MainScreen.MultiplayerClick", "wait 1", "click GridSelectionScreen.SelectGrid 3", "wait 2");
            var board = new GameEngine();
            board.NewGrid(3, 3);
            // The engine type is looked up by name in the AI assembly and built through a
            // constructor taking three ints and the board.
            var type = typeof(AIEngine).Assembly.GetType("Assets.Scripts.src.game.ai." + engine);
            var match = new Match(board, 3, b => (IAIEngine)Activator.CreateInstance(type, 3, 3, 3, b));
            match.Opening();
            match.Reply(board.GetEmptyTiles().First());
            match.Reply(board.GetEmptyTiles().Last());
            // The AI opens and then answers each of the two player moves, so three crosses are
            // recorded.
            Assert.Equal(3, board._Moves[AI].Count);
        }

        [Fact]
        public void TheEngineCountsTheCirclesWhenItJudgesADraw()
        {
            TestGame.Start(); // the board passes read the symbols' logic from InGameCore
            // Four crosses, four circles and only (2,2) empty; neither symbol there completes row
            // 2, column 2 or the main diagonal, so the game must be judged a draw.
            Assert.True(new AITutorial(Grid("XOX", "XOO", "OX.")).IsDraw(false));
        }

        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        [InlineData(2)]
        [InlineData(3)]
        public void ARunWhoseFarEndIsBlockedAfterAGapIsWorthNothing(int axis)
        {
            // "X.XXO" along a row, a column and both diagonals, from the end measured first; five to win can't fit.
            var board = new Board(5, 5);
            // Axis 0 is row y = 0, axis 1 is column x = 0, axis 2 is the anti-diagonal (i, 4-i)
            // and axis 3 is the main diagonal (i, i).
            Func<int, Position> cell = i => axis == 0 ? board[i, 0] : axis == 1 ? board[0, i] : axis == 2 ? board[i, 4 - i] : board[i, i];
            for (var i = 0; i < 5; i++) cell(i)._Type = "X.XXO"[i] == 'X' ? AI : "X.XXO"[i] == 'O' ? PLAYER : Tile.TYPE_NONE;
            // Measured from the middle cross, the room is cells 0 to 3 (the edge on one side, the
            // circle at 4 on the other), which is four cells and too short for five.
            var path = axis == 0 ? BoardHelper.GetHorizontal(board, AI, cell(2), 5) : axis == 1 ? BoardHelper.GetVertical(board, AI, cell(2), 5)
                : axis == 2 ? BoardHelper.GetDiagonalOne(board, AI, cell(2), 5) : BoardHelper.GetDiagonalTwo(board, AI, cell(2), 5);
            Assert.Equal(0, path._Value);
        }

        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        [InlineData(2)]
        public void APercentRangeKeepsOnlyTheBestPositions(int query)
        {
            // Five positions valued 5 to 1: half the range keeps the two best, not the worst with them.
            var board = new Board(5, 1);
            // Both values run from 5 at x = 0 down to 1 at x = 4, so every query sees the same
            // ordering.
            for (var x = 0; x < 5; x++) board[x, 0]._SumExpandWaysAndCostSum = board[x, 0]._CostSum = 5 - x;
            var kept = query == 0 ? board.GetSumExpandWaysAndCostSumAdvanced(0.5f) : query == 1 ? board.GetPositionsByCostSumAdvanced(0.5f)
                : board.GetPositionsByLimitations(p => p._CostSum, 0.5f);
            // Each query must keep x = 0 and 1 (values 5 and 4), best first.
            Assert.Equal(new[] { 0, 1 }, kept.Select(p => p._X));
        }

        [Fact]
        public void DefinitiveDefenceJudgesARowByTheRowThreshold()
        {
            // Five to win: a row threat counts from 28, a diagonal one from 34.6 (AIEngine's rates).
            var oponent = new Board(5, 5);
            // A single cell with two horizontal ways and cost 30: over the row threshold of 28 but
            // under the diagonal one of 34.62.
            oponent[2, 2]._ExpandHorizontalWays = 2;
            oponent[2, 2]._CostHorizontal = 30;
            var strategy = new DefinitiveDefendingAIStrategy();
            strategy.UpdateDiagonalCriticalRates(22.97f, 34.62f);
            strategy.UpdateVerticalCriticalRates(18, 28);
            strategy.UpdateBoards(new Board(5, 5), oponent);
            // The AI's own board is empty, so the threat cell is the only candidate, and it must
            // be returned as the same object.
            Assert.Same(oponent[2, 2], strategy.GetMove());
            Assert.Same(oponent[2, 2], Assert.Single(strategy.GetMoves()));
        }

        [Fact]
        public void AMinMaxNodeRatesItsChildrenWithTheSymbolsToWin()
        {
            TestGame.Start(); // the board passes read the symbols' logic from InGameCore
            var game = Grid("X..", ".O.", "...");
            // For each symbol a board gets the game's tiles, the summed values of that symbol's
            // moves, and the expansion over the empty cells, all with three to win.
            var boards = new[] { AI, PLAYER }.Select(symbol =>
            {
                var board = new Board(3, 3);
                BoardHelper.SetTiles(game.GetAllTiles(), board);
                BoardHelper.SumBoard(symbol, board, game._Moves[symbol], 3);
                BoardHelper.ExpandBoard(game.GetEmptyTiles(), board, symbol, 3);
                return board;
            }).ToList();
            var node = new Node { _PlayerBoardState = boards[0], _OponentBoardState = boards[1] };
            var children = node.GetChildren(true, AI, 2, 3);
            Assert.NotEmpty(children);
            foreach (var child in children)
            {
                // Each child must carry the same player-board values that ProcessPosition gives
                // for its move with the same three symbols to win.
                var expected = BaseChildSpecifiacationMethod.ProcessPosition(node, true, AI, 3, child._Move);
                Assert.Equal(expected._PlayerBoardState.States.Cast<Position>().Select(p => p._SumExpandWaysAndCostSum),
                    child._PlayerBoardState.States.Cast<Position>().Select(p => p._SumExpandWaysAndCostSum));
            }
        }

        [Fact]
        public void TheLineEnginesBoardKeepsItsTilesThroughUndoCloneAndCopy()
        {
            var type = typeof(AIEngine).Assembly.GetType("Assets.Scripts.src.game.ai.TaldaDor.Board");
            // The method is chosen by the runtime types of the arguments, so the ints are matched
            // as Int32 and the figures as the Figure enum.
            Func<object, string, object[], object> call = (target, method, args) =>
                type.GetMethod(method, args.Select(a => a.GetType()).ToArray()).Invoke(target, args);
            Func<object, string, List<(int, int)>> cells = (target, list) =>
                ((List<TaldaDor.Tile>)call(target, list, new object[0])).Select(t => (t.X, t.Y)).ToList();
            var board = Activator.CreateInstance(type, 5, 5);
            call(board, "Replace", new object[] { 2, 2, TaldaDor.Figure.AI });
            Assert.NotEmpty(cells(board, "GetActiveTiles"));
            // A clone must report the same active tiles as the board it came from.
            Assert.Equal(cells(board, "GetActiveTiles"), cells(call(board, "Clone", new object[0]), "GetActiveTiles"));

            // The copy must match the original once the same change is applied to the original
            // itself.
            var copy = call(board, "ReplaceCopy", new object[] { 0, 0, TaldaDor.Figure.player });
            call(board, "Replace", new object[] { 0, 0, TaldaDor.Figure.player });
            Assert.Equal(cells(board, "GetActiveTiles"), cells(copy, "GetActiveTiles"));

            call(board, "Replace", new object[] { 0, 0, TaldaDor.Figure.empty });
            // Emptying (0,0) again leaves 24 empty cells, 25 minus the AI's stone at (2,2).
            Assert.Equal(24, cells(board, "GetEmptyTiles").Count);
        }

        /// <summary>
        /// Each string is a row at index y; width comes from the first row, 'X' puts down the AI's
        /// symbol, '.' leaves a cell empty and any other character the player's.
        /// </summary>
        private static GameEngine Grid(params string[] rows)
        {
            var board = new GameEngine();
            board.NewGrid(rows[0].Length, rows.Length);
            for (var y = 0; y < rows.Length; y++)
            {
                for (var x = 0; x < rows[y].Length; x++)
                {
                    if (rows[y][x] != '.') board.SetGrid(x, y, rows[y][x] == 'X' ? AI : PLAYER);
                }
            }
            return board;
        }

        /// <summary>One game on its own board, each AI move checked for legality; after it, the early draw is checked
        /// against the board (nobody can still win when every empty cell is given to one side).</summary>
        private class Match
        {
            public readonly GameEngine Board;
            public readonly IAIEngine Ai;
            public bool Over;
            private readonly int m_toWin;
            /// <summary>
            /// Counts completion signals since the last Reply, which checks for exactly one and
            /// then resets it.
            /// </summary>
            private int m_completed;

            /// <summary>A game against the opponent of that difficulty, as BaseGridView.InitAI builds it.</summary>
            public Match(int size, int toWin, Difficulty difficulty)
                : this(new GameEngine(), toWin, board => new CustomAIEngine(new CustomAI(toWin, size, size, AI, difficulty), board, AI))
            {
                // The chained constructor has already built the AI around the GameEngine by the
                // time Reset and NewGrid run.
                TestGame.Reset();
                Board.NewGrid(size, size);
            }

            public Match(GameEngine board, int toWin, Func<GameEngine, IAIEngine> ai)
            {
                Board = board;
                Ai = ai(board);
                m_toWin = toWin;
                Ai.SIGNAL_COMPLETED.AddListener(() => m_completed++);
            }

            public void Opening()
            {
                Play(Ai.GetFirstBestMove(0, 0));
            }

            public void Reply(Tile cell)
            {
                Board.SetGrid(cell._X, cell._Y, PLAYER);
                if (Ended()) return;
                Ai.Calulate(AI);
                // Forty frames of 0.1 s give the AI four seconds of game time, each frame followed
                // by the timeout update.
                for (var t = 0; t < 40; t++)
                {
                    EngineLoop.Frame(0.1f);
                    TimeoutSingleton.XUpdateFunction();
                }
                Assert.Equal(1, m_completed);
                m_completed = 0;
                Play(Ai.GetBestMove(cell._X, cell._Y, PLAYER));
                if (Ended()) return;
                // The draw verdict must agree with the brute-force check: a draw exactly when
                // neither side can complete a line even with every empty cell given to it.
                Assert.Equal(!CanStillWin(AI) && !CanStillWin(PLAYER), Ai.IsDraw(false));
                Assert.Equal(CanStillWin(PLAYER), Ai.CanWin(PLAYER));
                // The game counts as over once the player can no longer win, which ends the loops
                // in the tests that play it out.
                Over = !Ai.CanWin(PLAYER);
            }

            private void Play(Position move)
            {
                Assert.NotNull(move);
                Assert.True(Board.IsGridEmpty(move._X, move._Y), "AI played on a taken cell");
                Board.SetGrid(move._X, move._Y, AI);
                // Only the side effect on Over is wanted here; the returned value is ignored.
                Ended();
            }

            private bool Ended()
            {
                var result = Board.GetResault(m_toWin);
                // The assignment both records the end in Over and returns it.
                return Over = result._Completed || result._Draw;
            }

            public List<Tile> WinningCells(int symbol)
            {
                return Board.GetEmptyTiles().Where(t => WinsWith(t, symbol)).ToList();
            }

            private bool WinsWith(Tile cell, int symbol)
            {
                // The cell is tried and then set back to empty; this works only because callers
                // pass empty tiles.
                Board.SetGrid(cell._X, cell._Y, symbol);
                var won = Board.GetResault(m_toWin)._Completed;
                Board.SetGrid(cell._X, cell._Y, Tile.TYPE_NONE);
                return won;
            }

            /// <summary>
            /// A copy of the board has every empty cell filled with the symbol; if no line
            /// completes even then, as when each line already holds an opposing symbol, that side
            /// cannot win.
            /// </summary>
            private bool CanStillWin(int symbol)
            {
                var filled = new GameEngine();
                filled.NewGrid(Board.m_Grid.GetLength(0), Board.m_Grid.GetLength(1));
                foreach (var tile in Board.GetAllTiles())
                {
                    filled.SetGrid(tile._X, tile._Y, tile._Type == Tile.TYPE_NONE ? symbol : tile._Type);
                }
                return filled.GetResault(m_toWin)._Completed;
            }

            public Tile NearCell(System.Random random)
            {
                // Cells within one step, diagonals included, of any used tile keep the random
                // moves near the play; an empty board has none, so the list of all empty cells is
                // used instead.
                var near = Board.GetEmptyTiles().Where(t => Board.m_usedTiles.Any(u => Math.Abs(u._X - t._X) < 2 && Math.Abs(u._Y - t._Y) < 2)).ToList();
                var cells = near.Count > 0 ? near : Board.GetEmptyTiles();
                return cells[random.Next(cells.Count)];
            }
        }
    }
}
