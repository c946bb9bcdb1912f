/*
 * Holds the board state and decides wins. NewGrid builds a width-by-height array of Tile objects
 * and must run before any other call. The same Tile objects are shared by m_Grid, m_allTiles, the
 * per-symbol lists in _Moves and the placement history m_usedTiles, and SetGrid, Undo and
 * RandomCleanUp keep those collections in step when a tile changes. GetResault scans rows, columns
 * and both diagonal directions for a run of the required length. Failing that, it reports a draw
 * when the board is full or a draw was forced through OverrideDraw.
 */
using System.Collections.Generic;

namespace Assets.Scripts.src.game
{
    public class GameEngine
    {
        /// <summary>
        /// Indexed [x, y]: dimension 0 is the width and dimension 1 is the height.
        /// </summary>
        public Tile[,] m_Grid;
        /// <summary>
        /// Occupied tiles in placement order; Undo and UndoPreview read its last entry.
        /// </summary>
        public List<Tile> m_usedTiles;
        private List<Tile> m_allTiles;
        /// <summary>
        /// Makes GetResault report a draw even with empty cells; Reset clears it.
        /// </summary>
        private bool m_ovveridenDraw;

        /// <summary>
        /// Occupied tiles per symbol, keyed only by TYPE_CIRCLE and TYPE_CROSS; indexing any other
        /// key throws KeyNotFoundException.
        /// </summary>
        public Dictionary<int, List<Tile>> _Moves = new Dictionary<int, List<Tile>>();

        public GameEngine()
        {
        }

        public void NewGrid(int width, int height)
        {
            m_Grid = new Tile[width, height];
            m_usedTiles = new List<Tile>();
            // Existing entries are replaced with new empty lists, so lists fetched before a
            // NewGrid or Reset stop tracking the board.
            _Moves[Tile.TYPE_CIRCLE] = new List<Tile>();
            _Moves[Tile.TYPE_CROSS] = new List<Tile>();
            m_allTiles = new List<Tile>();

            // Row-major fill: m_allTiles lists row 0 left to right, then row 1, so on a 3-wide
            // grid, index 4 is (1, 1).
            for (int y = 0; y < m_Grid.GetLength(1); y++)
            {
                for (int x = 0; x < m_Grid.GetLength(0); x++)
                {
                    m_Grid[x, y] = new Tile(x, y, Tile.TYPE_NONE);
                    m_allTiles.Add(m_Grid[x, y]);
                }
            }
        }

        public List<Tile> GetAllTiles()
        {
            return m_allTiles;
        }

        public List<Tile> GetEmptyTiles()
        {
            // Builds a new list on each call, in m_allTiles order; changing the list does not
            // change the board.
            List<Tile> result = new List<Tile>();

            for (int i = 0; i < m_allTiles.Count; i++)
            {
                var tile = m_allTiles[i];

                if (tile._Type == Tile.TYPE_NONE)
                {
                    result.Add(tile);
                }
            }

            return result;
        }

        public void SetGrid(int x, int y, int type)
        {
            var tile = m_Grid[x, y];

            // Placing on an empty tile adds it to its symbol's list and to the end of the
            // placement history. Setting an empty tile to TYPE_NONE matches no branch and does
            // nothing.
            if (tile._Type == Tile.TYPE_NONE && type != Tile.TYPE_NONE)
            {
                tile._Type = type;
                var list = _Moves[type];
                list.Add(tile);
                m_usedTiles.Add(tile);
            }
            else if (tile._Type != Tile.TYPE_NONE && type != Tile.TYPE_NONE)
            {
                // Overwriting moves the tile between symbol lists but keeps its place in
                // m_usedTiles. Rewriting the same symbol moves it to the end of that symbol's
                // list.
                _Moves[tile._Type].Remove(tile);
                tile._Type = type;
                _Moves[type].Add(tile);
            }
            else if (type == Tile.TYPE_NONE && tile._Type != Tile.TYPE_NONE)
            {
                // Clearing removes the tile from both lists, wherever it sat in the history.
                var list = _Moves[tile._Type];
                tile._Type = Tile.TYPE_NONE;
                list.Remove(tile);
                m_usedTiles.Remove(tile);
            }
        }

        public void Reset()
        {
            // Rebuilds a grid of the same size from new Tile objects, so Tile references held
            // elsewhere stop reflecting the board.
            NewGrid(m_Grid.GetLength(0), m_Grid.GetLength(1));
            m_ovveridenDraw = false;
        }

        public Tile Undo()
        {
            if (m_usedTiles.Count > 0)
            {
                // The latest placement is removed from its symbol list and the history, cleared,
                // and returned as a copy; the method returns null when nothing is placed.
                Tile last = m_usedTiles[m_usedTiles.Count - 1];

                var list = _Moves[last._Type];
                list.Remove(last);

                m_usedTiles.Remove(last);

                // The copy is taken before clearing so the caller still sees the removed symbol
                // and coordinates.
                Tile undoTile = new Tile(last._X, last._Y, last._Type);

                last._Type = Tile.TYPE_NONE;

                return undoTile;
            }
            return null;
        }

       /// <summary>
       /// Randomizer.RandomFromList is asked for half of each side's tiles by integer division (5
       /// tiles give 2, 1 gives 0). Each picked tile is cleared, and copies of the removed tiles
       /// come back with the player's first.
       /// </summary>
       public List<Tile> RandomCleanUp(int player, int oponent)
        {
            List<Tile> changed = new List<Tile>();
            var playertiles = _Moves[player];
            var oponenttiles = _Moves[oponent];

            var rand = Randomizer.RandomFromList(playertiles, playertiles.Count / 2);

            foreach (Tile t in rand)
            {
                // This guard skips removal only when the placement history is empty.
                if (m_usedTiles.Count > 0)
                {
                    Tile last = t;

                    _Moves[player].Remove(last);
                    m_usedTiles.Remove(last);

                    Tile undoTile = new Tile(last._X, last._Y, last._Type);

                    last._Type = Tile.TYPE_NONE;

                    changed.Add(undoTile);
                }
            }

            rand = Randomizer.RandomFromList(oponenttiles, oponenttiles.Count / 2);

            foreach (Tile t in rand)
            {
                if (m_usedTiles.Count > 0)
                {
                    Tile last = t;

                    _Moves[oponent].Remove(last);
                    m_usedTiles.Remove(last);

                    Tile undoTile = new Tile(last._X, last._Y, last._Type);

                    last._Type = Tile.TYPE_NONE;

                    changed.Add(undoTile);
                }
            }

            return changed;
        }

        /// <summary>
        /// Returns the same copy Undo would return, without changing any state.
        /// </summary>
        public Tile UndoPreview()
        {
            if (m_usedTiles.Count > 0)
            {
                Tile last = m_usedTiles[m_usedTiles.Count - 1];

                Tile undoTile = new Tile(last._X, last._Y, last._Type);

                return undoTile;
            }
            return null;
        }

        public int UndoableTiles()
        {
            return m_usedTiles.Count;
        }

        public bool IsGridEmpty(int x, int y)
        {
            return m_Grid[x, y]._Type == Tile.TYPE_NONE;
        }

        /// <summary>
        /// _Tiles starts as symbolsToWin placeholders and serves as scratch for the current run. On
        /// a win it holds that run; otherwise it holds whatever run was last recorded. Checks stop
        /// at the first win, in the order rows, columns, anti-diagonals, then the other diagonals.
        /// </summary>
        public TurnResault GetResault(int symbolsToWin)
        {
            TurnResault turnResault = new TurnResault();
            turnResault._Completed = false;
            turnResault._Draw = false;
            turnResault._Tiles = new List<Tile>();
            for (int i = 0; i < symbolsToWin; i++)
            {
                turnResault._Tiles.Add(new Tile(0, 0, 0));
            }

            // Horizontal pass per row. A new non-empty symbol starts a run at 1 and the same
            // symbol extends it. An empty cell sets last to -1 so the next symbol starts fresh;
            // with 3 to win, X X _ X X counts 1, 2, 1, 2 and does not win.
            for (int y = 0; y < m_Grid.GetLength(1); y++)
            {
                int count = 0;
                int last = Tile.TYPE_NONE;

                for (int x = 0; x < m_Grid.GetLength(0); x++)
                {
                    int type = m_Grid[x, y]._Type;

                    if (type != last && type != Tile.TYPE_NONE)
                    {
                        count = 1;
                        last = type;

                        turnResault._Tiles[count - 1]._X = x;
                        turnResault._Tiles[count - 1]._Y = y;
                        turnResault._Tiles[count - 1]._Type = type;
                    }
                    else if (type == last && type != Tile.TYPE_NONE)
                    {
                        count++;

                        turnResault._Tiles[count - 1]._X = x;
                        turnResault._Tiles[count - 1]._Y = y;
                        turnResault._Tiles[count - 1]._Type = type;

                        // The win test sits only in the extending branch, so a run is reported
                        // only once it has at least two tiles.
                        if (symbolsToWin == count)
                        {
                            turnResault._Completed = true;

                            return turnResault;
                        }
                    }
                    else
                    {
                        last = -1;
                    }
                }
            }

            /* for vertical */
            for (int x = 0; x < m_Grid.GetLength(0); x++)
            {
                // count and last are declared per column, so runs never join across columns.
                int count = 0;
                int last = Tile.TYPE_NONE;

                for (int y = 0; y < m_Grid.GetLength(1); y++)
                {
                    int type = m_Grid[x, y]._Type;

                    if (type != last && type != Tile.TYPE_NONE)
                    {
                        count = 1;
                        last = type;

                        turnResault._Tiles[count - 1]._X = x;
                        turnResault._Tiles[count - 1]._Y = y;
                        turnResault._Tiles[count - 1]._Type = type;
                    }
                    else if (type == last && type != Tile.TYPE_NONE)
                    {
                        count++;

                        turnResault._Tiles[count - 1]._X = x;
                        turnResault._Tiles[count - 1]._Y = y;
                        turnResault._Tiles[count - 1]._Type = type;

                        if (symbolsToWin == count)
                        {
                            turnResault._Completed = true;

                            return turnResault;
                        }
                    }
                    else
                    {
                        last = -1;
                    }
                }
            }

            // Anti-diagonal pass over cells where c + r equals the level, using the bounds of
            // DiagonalIterator.IterateDiagonals; along each level, x rises as y falls.
            int cols = m_Grid.GetLength(0),
            rows = m_Grid.GetLength(1),
            cMax = cols - 1,
            rMax = rows - 1,
            maxLevel = (cols + rows) - 1 /* Number of levels */;
            //Loop per level

            for (int level = 0; level < maxLevel; level++)
            {
                //Stacking algorithm

                int cOffset = System.Math.Max(0, (level - cols) + 1),
                rOffset = System.Math.Min(level, rMax);

                int count = 0;
                int last = Tile.TYPE_NONE;

                for (int r = rOffset; r >= cOffset; r--)
                {
                    int c = level - r;

                    int type = m_Grid[c, r]._Type;

                    if (type != last && type != Tile.TYPE_NONE)
                    {
                        count = 1;
                        last = type;

                        turnResault._Tiles[count - 1]._X = c;
                        turnResault._Tiles[count - 1]._Y = r;
                        turnResault._Tiles[count - 1]._Type = type;
                    }
                    else if (type == last && type != Tile.TYPE_NONE)
                    {
                        count++;

                        turnResault._Tiles[count - 1]._X = c;
                        turnResault._Tiles[count - 1]._Y = r;
                        turnResault._Tiles[count - 1]._Type = type;

                        if (symbolsToWin == count)
                        {
                            turnResault._Completed = true;
                            return turnResault;
                        }
                    }
                    else
                    {
                        last = -1;
                    }
                }
            }

            // Rotating counterclockwise turns the diagonals where x and y rise together into
            // anti-diagonals of the new array, so the same walk finds them.
            var grid = DiagonalIterator.RotateMatrixCounterClockwise(m_Grid);

            cols = grid.GetLength(0);
            rows = grid.GetLength(1);
            cMax = cols - 1;
            rMax = rows - 1;
            maxLevel = (cols + rows) - 1 /* Number of levels */;
            //Loop per level
            for (int level = 0; level < maxLevel; level++)
            {
                //Stacking algorithm

                int cOffset = System.Math.Max(0, (level - cols) + 1),
                rOffset = System.Math.Min(level, rMax);

                int count = 0;
                int last = Tile.TYPE_NONE;

                for (int r = rOffset; r >= cOffset; r--)
                {
                    int c = level - r;

                    uint cc = (uint)c;
                    uint rr = (uint)r;

                    int type = grid[cc, rr]._Type;

                    if (type != last && type != Tile.TYPE_NONE)
                    {
                        count = 1;
                        last = type;

                        // Coordinates come from the Tile rather than c and r, because c and r
                        // index the rotated array while the shared Tile keeps its board position.
                        turnResault._Tiles[count - 1]._X = grid[cc, rr]._X;
                        turnResault._Tiles[count - 1]._Y = grid[cc, rr]._Y;
                        turnResault._Tiles[count - 1]._Type = type;
                    }
                    else if (type == last && type != Tile.TYPE_NONE)
                    {
                        count++;

                        turnResault._Tiles[count - 1]._X = grid[cc, rr]._X;
                        turnResault._Tiles[count - 1]._Y = grid[cc, rr]._Y;
                        turnResault._Tiles[count - 1]._Type = type;

                        if (symbolsToWin == count)
                        {
                            turnResault._Completed = true;
                            // Only this pass reverses the run, so its order is flipped relative to
                            // the scan.
                            turnResault._Tiles.Reverse();
                            return turnResault;
                        }
                    }
                    else
                    {
                        last = -1;
                    }
                }
            }

            // The break exits only the current row, but a single empty cell is enough to make the
            // board not full.
            bool isGridFull = true;
            for (uint row = 0; row < m_Grid.GetLength(1); row++)
            {
                for (uint col = 0; col < m_Grid.GetLength(0); col++)
                {
                    int type = m_Grid[col, row]._Type;

                    if (type == Tile.TYPE_NONE)
                    {
                        isGridFull = false;
                        break;
                    }
                }
            }

            // With no winner, this is a draw when every cell is filled or OverrideDraw(true) was
            // called; _Completed stays false either way.
            turnResault._Draw = isGridFull || m_ovveridenDraw;

            if (turnResault._Draw)
            {
                return turnResault;
            }

            return turnResault;
        }

        public void OverrideDraw(bool draw)
        {
            m_ovveridenDraw = draw;
        }
    }
}
