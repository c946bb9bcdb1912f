/*
 * Exercises the board engine directly, without the host: wins along rows, columns and both
 * diagonals, draws on a full board or when forced, the order of undo, and the black-out clean-up.
 * Each test builds the grid with NewGrid and places tiles with SetGrid. Outcomes are read through
 * GetResault, whose completed result also lists the winning tiles. The move lists and the undoable
 * count are checked after undo and clean-up.
 */
using System.Linq;
using Assets.Scripts.src.game;
using Xunit;

namespace Tests
{
    /// <summary>The board: wins, draws, undo and the black-out clean-up.</summary>
    public class GameEngineTests
    {
        /// <summary>
        /// Short names for the engine's cross and circle tile values, used in every test here.
        /// </summary>
        private static readonly int X = Tile.TYPE_CROSS, O = Tile.TYPE_CIRCLE;

        /// <summary>
        /// Each case gives the board size, the run needed to win, a start cell and a step (dx, dy).
        /// (1,0) is a row, (0,1) a column, (1,1) the falling diagonal and (-1,1) the rising one.
        /// For example, 9,5,7,1,-1,1 places circles at (7,1), (6,2), (5,3), (4,4) and (3,5).
        /// </summary>
        [Theory]
        [InlineData(3, 3, 0, 1, 1, 0)]
        [InlineData(9, 5, 2, 3, 1, 0)]
        [InlineData(3, 3, 2, 0, 0, 1)]
        [InlineData(9, 5, 8, 3, 0, 1)]
        [InlineData(9, 5, 4, 4, 1, 1)]
        [InlineData(9, 5, 0, 2, 1, 1)]
        [InlineData(3, 3, 2, 0, -1, 1)]
        [InlineData(9, 5, 7, 1, -1, 1)]
        public void FindsAWinInARowAColumnAndBothDiagonals(int size, int toWin, int x, int y, int dx, int dy)
        {
            var engine = new GameEngine();
            engine.NewGrid(size, size);
            // Where the cell one step before the start is on the board, a cross goes there so that
            // a tile of the other type sits next to the run. For 3,3,0,1,1,0 it is skipped,
            // because x - dx is -1.
            if (x - dx >= 0 && x - dx < size && y - dy >= 0) engine.SetGrid(x - dx, y - dy, X);
            var line = Enumerable.Range(0, toWin).Select(i => (x + i * dx, y + i * dy, O)).ToList();
            foreach (var (cx, cy, type) in line)
            {
                // Before each placement the run is still short, so no result may be complete; this
                // also proves that toWin - 1 tiles are not enough.
                Assert.False(engine.GetResault(toWin)._Completed);
                engine.SetGrid(cx, cy, type);
            }

            var result = engine.GetResault(toWin);
            Assert.True(result._Completed);
            // Both sides are sorted, so only the set of winning tiles counts, not the order in
            // which the engine lists them.
            Assert.Equal(line.OrderBy(t => t), result._Tiles.Select(t => (t._X, t._Y, t._Type)).OrderBy(t => t));
        }

        [Fact]
        public void AFullBoardWithoutALineIsADrawAndADrawCanBeDeclaredEarlier()
        {
            var engine = new GameEngine();
            engine.NewGrid(3, 3);
            // Cell i is (i % 3, i / 3), so the strings are rows from top to bottom. The board has
            // no line of three and one empty cell at (2,2).
            var rows = new[] { "XOX", "XOO", "OX." };
            for (var i = 0; i < 9; i++)
            {
                if (rows[i / 3][i % 3] != '.') engine.SetGrid(i % 3, i / 3, rows[i / 3][i % 3] == 'X' ? X : O);
            }
            // With a cell still empty there is no draw. OverrideDraw(true) forces one, and false
            // removes the override before the real check.
            Assert.False(engine.GetResault(3)._Draw);
            engine.OverrideDraw(true);
            Assert.True(engine.GetResault(3)._Draw);
            engine.OverrideDraw(false);

            // Filling the last cell gives a full board with no line, which is a draw and not a
            // completed result.
            engine.SetGrid(2, 2, X);
            var result = engine.GetResault(3);
            Assert.True(result._Draw);
            Assert.False(result._Completed);
        }

        [Fact]
        public void UndoTakesBackTheLastMoveFirst()
        {
            var engine = new GameEngine();
            engine.NewGrid(3, 3);
            engine.SetGrid(1, 1, X);
            engine.SetGrid(0, 2, O);
            // UndoPreview shows the last tile without removing it, and both placed moves count as
            // undoable.
            Assert.Equal((0, 2, O), Cell(engine.UndoPreview()));
            Assert.Equal(2, engine.UndoableTiles());

            Assert.Equal((0, 2, O), Cell(engine.Undo()));
            Assert.True(engine.IsGridEmpty(0, 2));
            Assert.Empty(engine._Moves[O]);
            Assert.Equal((1, 1, X), Cell(engine.Undo()));
            Assert.Empty(engine._Moves[X]);
            // With both moves taken back, Undo returns null.
            Assert.Null(engine.Undo());
        }

        [Fact]
        public void BlackOutClearsHalfOfEachSidesMoves()
        {
            var engine = new GameEngine();
            engine.NewGrid(3, 3);
            foreach (var i in Enumerable.Range(0, 9))
            {
                // Even indices get O, so the full 3x3 board holds five circles and four crosses.
                engine.SetGrid(i % 3, i / 3, i % 2 == 0 ? O : X);
            }

            var cleared = engine.RandomCleanUp(O, X);

            // Two tiles of each type are cleared and emptied on the board. That leaves three
            // circles and two crosses in the move lists and five undoable tiles.
            Assert.Equal(2, cleared.Count(t => t._Type == O));
            Assert.Equal(2, cleared.Count(t => t._Type == X));
            Assert.All(cleared, t => Assert.True(engine.IsGridEmpty(t._X, t._Y)));
            Assert.Equal(3, engine._Moves[O].Count);
            Assert.Equal(2, engine._Moves[X].Count);
            Assert.Equal(5, engine.UndoableTiles());
        }

        /// <summary>
        /// Turns a tile into a tuple, so that tuple equality compares position and type together.
        /// </summary>
        private static (int, int, int) Cell(Tile tile)
        {
            return (tile._X, tile._Y, tile._Type);
        }
    }
}
