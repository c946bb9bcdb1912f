/*
 * Keeps an n-in-a-row grid of SmartTiles together with, for each side, the Lines it could still
 * complete, and answers the move-search queries the AI engines ask. Play is the single update
 * path. It sets the tile and drops it from the empty and candidate lists. It marks nearby empty
 * tiles as candidates, then creates or updates the mover's Lines and splits the opponent's Lines
 * cut by the move. Last, it refreshes the danger values and the game state. GridToLineBoard and
 * MoveListToLineBoard build a board from a finished position in one pass. The query methods read
 * the Line lists and candidate tiles that Play keeps current.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.src.game.ai.TaldaDor
{
    /// <summary>
    /// Gameboard with Lineinfo, the Game Board should extend this class
    /// </summary>
    public class LineBoard
    {
        /// <summary>
        /// Lines held for each side; Play adds newly created ones and Split replaces a cut line
        /// with its pieces.
        /// </summary>
        public List<Line> AILines;
        public List<Line> PlayerLines;

        /// <summary>
        /// Tiles indexed [x, y], with x below Width and y below Height; the indexer reads it the
        /// same way.
        /// </summary>
        public SmartTile[,] board;

        public Vector2 lastPlayerMove;
        public Vector2 lastAIMove;

        /// <summary>
        /// emptyTiles holds every unplayed tile and lets SetState detect a full board. activeTiles
        /// holds the empty tiles within two steps of a played tile along a Direction or its
        /// reverse, and activeTilesNeighbor the same within one step. These two lists are the
        /// candidate moves the AI searches.
        /// </summary>
        List<SmartTile> emptyTiles;
        List<SmartTile> activeTiles;
        List<SmartTile> activeTilesNeighbor;

        /// <summary>
        /// Creates every tile empty and lists them all as empty; the candidate lists start empty,
        /// so no tile is active until Play or GridToLineBoard marks one.
        /// </summary>
        public LineBoard(int width, int height, int symbolsToWin)
        {
            this.SymbolsToWin = symbolsToWin;
            this.board = new SmartTile[width, height];

            for (int x = 0; x < width; x++)
            {
                for (int y = 0; y < height; y++)
                {
                    board[x, y] = new SmartTile(x, y, Figure.empty);
                }
            }

            this.Width = width;
            this.Height = height;
            this.AILines = new List<Line>();
            this.PlayerLines = new List<Line>();

            emptyTiles = new List<SmartTile>();
            activeTiles = new List<SmartTile>();
            activeTilesNeighbor = new List<SmartTile>();

            // foreach over a two-dimensional array visits every element once, so each tile enters
            // emptyTiles exactly once.
            foreach (SmartTile tile in board)
            {
                emptyTiles.Add(tile);
            }

            this.State = BoardState.active;

            this.PlayerDanger = 0;
            this.AIDanger = 0;
        }

        public int Width { get; private set; }
        public int Height { get; private set; }
        public int SymbolsToWin { get; private set; }
        public BoardState State { get; private set; }
        public int PlayerDanger { get; private set; }
        public int AIDanger { get; private set; }

        /// <summary>
        /// Marks the surounding tiles of a newly played tile as active, so moves close to the
        /// recently played tile will be found faster by the AI
        /// </summary>
        /// <param name="position"></param>
        private void UpdateActiveTiles(Vector2 position)
        {
            // i is the distance (1 or 2), and each Direction is walked forward and, through the
            // negated vector, backward. Example: if a Direction converts to (1,0), playing (3,3)
            // checks (4,3), (2,3), (5,3) and (1,3). The Contains checks keep both lists free of
            // duplicates, only empty tiles are added, and only distance 1 feeds
            // activeTilesNeighbor.
            for (int i = 1; i < 3; i++)
            {
                foreach (Direction dir in Enum.GetValues(typeof(Direction)))
                {
                    Vector2 nextPosition = position + (i * (Vector2)dir);

                    if (Vector2.IsInside(nextPosition, Width, Height))
                    {
                        if (!activeTiles.Contains(this[nextPosition]) && this[nextPosition].Empty)
                        {
                            activeTiles.Add(this[nextPosition]);
                        }

                        if (i == 1 && !activeTilesNeighbor.Contains(this[nextPosition]) && this[nextPosition].Empty)
                        {
                            activeTilesNeighbor.Add(this[nextPosition]);
                        }
                    }

                    nextPosition = position + (-i * (Vector2)dir);

                    if (Vector2.IsInside(nextPosition, Width, Height))
                    {
                        if (!activeTiles.Contains(this[nextPosition]) && this[nextPosition].Empty)
                        {
                            activeTiles.Add(this[nextPosition]);
                        }

                        if (i == 1 && !activeTilesNeighbor.Contains(this[nextPosition]) && this[nextPosition].Empty)
                        {
                            activeTilesNeighbor.Add(this[nextPosition]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the opposing figure; anything other than AI or player maps to empty.
        /// </summary>
        private Figure SwitchFig(Figure fig)
        {
            if (fig == Figure.AI)
            {
                return Figure.player;
            }
            else if (fig == Figure.player)
            {
                return Figure.AI;
            }
            else
            {
                return Figure.empty;
            }
        }

        public void Play(Vector2 position, Figure fig)
        {
            SmartTile tile = this[position];
            // The figure must be set first, because LineCreator.CreateLine returns null for an
            // empty tile and builds the line for the tile's current type.
            tile.SetType(fig);
            // Removing the played tile from all three lists keeps them limited to empty tiles.
            this.emptyTiles.Remove(tile);
            this.activeTiles.Remove(tile);
            this.activeTilesNeighbor.Remove(tile);
            this.UpdateActiveTiles(position);
            Line line;
            Figure enemyFig = SwitchFig(fig);

            foreach (Direction dir in Enum.GetValues(typeof(Direction)))
            {
                // When the mover has no line through this tile in this direction, one is built.
                // CreateLine returns null when fewer than SymbolsToWin own or empty tiles lie
                // along that axis before a wall or an opposing figure, and that direction then
                // gets no line.
                line = tile.Line(dir, fig);

                if (line == null)
                {
                    line = LineCreator.CreateLine(tile, this, dir, Width, Height, SymbolsToWin);

                    if (line != null && line.Type == fig)
                    {
                        line.Update();
                        FigToLines(fig).Add(line);
                    }
                }
                else
                {
                    // An existing line already covers this tile; Update recomputes it with the new
                    // figure in place.
                    line.Update();
                }

                // An opponent line running through the now-occupied tile can no longer use it, so
                // Split replaces it with the parts on either side.
                line = tile.Line(dir, enemyFig);

                if (line != null)
                {
                    Split(tile, line);
                }

                //update most dangerous lengths for both players
                if (this.PlayerLines.Count > 0)
                {
                    this.PlayerLines = this.PlayerLines.OrderBy(l => l.LengthPossible).ToList();
                    this.PlayerDanger = this.PlayerLines.Last().LengthPossible;
                }
                if (this.AILines.Count > 0)
                {
                    this.AILines = this.AILines.OrderBy(l => l.LengthPossible).ToList();
                    this.AIDanger = this.AILines.Last().LengthPossible;
                }
            }

            // State is set only after the lines of both sides reflect the move.
            SetState();
        }

        /// <summary>
        /// Sets the state of the game, draw, ai win, player win, continue
        /// </summary>
        private void SetState()
        {
            // A full board first marks a tie, but the checks below may replace it with a win. AI
            // lines are checked before player lines, so if both reach SymbolsToWin the result is
            // AIWin. If no case matches, State keeps its previous value.
            if (this.GetEmptyTiles().Count < 1)
            {
                State = BoardState.tie;
            }

            foreach (Line line in AILines)
            {
                if (line.Length >= SymbolsToWin)
                {
                    State = BoardState.AIWin;
                    return;
                }
            }
            foreach (Line line in PlayerLines)
            {
                if (line.Length >= SymbolsToWin)
                {
                    State = BoardState.playerWin;
                    return;
                }
            }
        }

        /// <summary>
        /// Replaces an opponent line cut by the move at tile with the parts of it above and below
        /// that tile, each recomputed with Update.
        /// </summary>
        private void Split(SmartTile tile, Line line)
        {
            List<Line> lines = FigToLines(line.Type);

            //Give Tiles the newly formed lines if necessary
            foreach (SmartTile lineTiles in line.tiles)
            {
                lineTiles.NullLine(line.Type, line.Direction);
            }

            //Split the line and add the subLines to the list
            Line higher = line.GetHigherThan(tile);
            if (higher != null)
            {
                higher.Update();
                lines.Add(higher);
            }

            Line lower = line.GetLowerThan(tile);
            if (lower != null)
            {
                lower.Update();
                lines.Add(lower);
            }
            lines.Remove(line);
        }

        /// <summary>
        /// Utlity for Split, find the appropriate list of lines, given the figure for which we want to split
        /// </summary>
        /// <param name="fig"></param>
        /// <returns></returns>
        private List<Line> FigToLines(Figure fig)
        {
            // Returns the live list, so Add and Remove by callers change the board's state; any
            // other figure yields null.
            if (fig == Figure.AI)
                return AILines;
            else if (fig == Figure.player)
                return PlayerLines;
            else
                return null;
        }

        public List<SmartTile> GetEmptyTiles()
        {
            // Returns a copy, so callers can change the result without touching emptyTiles, and
            // Play can run while a caller loops over it.
            List<SmartTile> ret = new List<SmartTile>();

            foreach (var t in this.emptyTiles)
            {
                ret.Add(t);
            }

            return ret;
        }

        public List<SmartTile> GetActiveTiles()
        {
            // Returns the internal list itself; it changes with every Play, and edits made by a
            // caller change the candidate set.
            return this.activeTiles;
        }

        public List<SmartTile> GetActiveTilesNeighbor()
        {
            return this.activeTilesNeighbor;
        }

        public List<SmartTile> GetActiveTilesNeighbor(BoolDelegate function)
        {
            // Returns a new list holding only the adjacent candidates for which the predicate is
            // true.
            return this.activeTilesNeighbor.Where(t => function(t)).ToList();
        }

        public SmartTile this[Vector2 vect]
        {
            get
            {
                // X selects the column and Y the row; a position outside the grid throws
                // IndexOutOfRangeException.
                return board[vect.X, vect.Y];
            }
        }

        public override string ToString()
        {
            // Draws the grid as text. It writes a header of column indices, then a border of Width
            // + 2 stars. Each row y follows with its index, the tiles left to right and stars at
            // both ends, and a closing border ends the text with no trailing newline. Indices are
            // appended without separators, so columns 10 and up widen the header.
            string str = string.Empty;

            //first line
            str += ("  ");
            for (int j = 0; j < Width; j++)
            {
                str += (j);
            }
            str += ("\n");

            //top bar
            str += (" ");
            for (int j = 0; j < Width + 2; j++)
            {
                str += ("*");
            }
            str += ("\n");

            //board
            for (int jth = 0; jth < Height; jth++)
            {
                str += (jth);
                str += ("*");
                for (int ith = 0; ith < Width; ith++)
                {
                    str += (board[ith, jth]);
                }
                str += ("*");
                str += ("\n");
            }

            //bottom bar
            str += (" ");
            for (int j = 0; j < Width + 2; j++)
            {
                str += ("*");
            }

            return str;

        }

        /// <summary>
        /// Builds a LineBoard from a grid of Tiles in two passes. The first copies all figures, so
        /// that the second pass sees the whole position. The second gives each occupied tile its
        /// active neighbors and, in each direction with no line of its own figure yet, a new line.
        /// </summary>
        public static LineBoard GridToLineBoard(Tile[,] grid, int symbolsToWin)
        {
            int width = grid.GetLength(0);
            int height = grid.GetLength(1);

            LineBoard ret = new LineBoard(width, height, symbolsToWin);
            // The constructor listed every tile as empty; the list is rebuilt from the grid's
            // empty cells only.
            ret.emptyTiles.Clear();

            for (int i = 0; i < width; i++)
            {
                for (int j = 0; j < height; j++)
                {
                    ret[new Vector2(i, j)].SetType(grid[i, j].Type);
                    if (grid[i, j].Empty)
                    {
                        ret.emptyTiles.Add(ret[new Vector2(i, j)]);
                    }
                }
            }

            Line line;
            foreach (SmartTile tile in ret.board)
            {
                if (!tile.Empty)
                {
                    ret.UpdateActiveTiles(tile.Position);

                    foreach (Direction item in Enum.GetValues(typeof(Direction)))
                    {
                        // A line is created only where the tile has no line of its own figure in
                        // this direction; the Contains checks below skip a line already in the
                        // list.
                        if ((tile.Line(item, Figure.AI) == null && tile.Type == Figure.AI) || (tile.Line(item, Figure.player) == null && tile.Type == Figure.player))
                        {
                            line = LineCreator.CreateLine(tile, ret, item, width, height, symbolsToWin);
                            if (line != null)
                            {
                                line.Update();
                                if (line.Type == Figure.AI && !ret.AILines.Contains(line))
                                {
                                    ret.AILines.Add(line);
                                }
                                if (line.Type == Figure.player && !ret.AILines.Contains(line))
                                {
                                    ret.PlayerLines.Add(line);
                                }
                            }
                        }
                    }
                }
            }

            //set state
            ret.SetState();

            return ret;
        }

        /// <summary>
        /// Generates the current gameboard representation from a list of moves
        /// </summary>
        /// <param name="moveList"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="symbolsToWin"></param>
        /// <returns></returns>
        public static LineBoard MoveListToLineBoard(List<Tile> moveList, int width, int height, int symbolsToWin)
        {
            // Each move writes its figure at its X, Y; if the list holds a cell twice, the later
            // entry wins. Move order is otherwise lost, since the board is built from the final
            // grid.
            Tile[,] grid = new Tile[width, height];

            for (int ith = 0; ith < width; ith++)
            {
                for (int jth = 0; jth < height; jth++)
                {
                    grid[ith, jth] = new Tile(ith, jth, Figure.empty);
                }
            }

            foreach (Tile item in moveList)
            {
                grid[item.X, item.Y].SetType(item.Type);
            }

            return GridToLineBoard(grid, symbolsToWin);
        }

        public List<SmartTile> GetNeighbors(Figure fig)
        {
            // Active tiles that lie in at least one line of fig.
            return GetActiveTiles().Where(t => t.NumberOfLinesContaining(fig) > 0).ToList();
        }

        /// <summary>
        /// Algorithm to find forced winning moves
        /// </summary>
        /// <param name="fig"></param>
        /// <returns></returns>
        public List<SmartTile> GetWinning(Figure fig)
        {
            // Collects the blockingTiles of every Winable line of fig. A tile shared by two such
            // lines is listed twice, and the list is empty when no line qualifies.
            List<Line> wins = this.FigToLines(fig).Where(l => l.Winable).ToList();
            List<SmartTile> ret = new List<SmartTile>();
            foreach (var win in wins)
            {
                foreach (var tile in win.blockingTiles)
                {
                    ret.Add(tile);
                }
            }
            return ret;
        }

        /// <summary>
        /// Algorithm to find endangering and critical moves. If the optional parameter is set, the tile will be returned with the highest
        /// endangering potential
        /// </summary>
        /// <param name="fig"></param>
        /// <param name="mostLinesOnly"></param>
        /// <returns></returns>
        public List<SmartTile> GetCritical(Figure fig, bool mostLinesOnly = false)
        {
            if (!mostLinesOnly)
            {
                // All blocking tiles of every Critical line, duplicates included.
                List<Line> criticals = this.FigToLines(fig).Where(l => l.Critical).ToList();
                List<SmartTile> ret = new List<SmartTile>();
                foreach (var critical in criticals)
                {
                    foreach (var tile in critical.blockingTiles)
                    {
                        ret.Add(tile);
                    }
                }
                return ret;
            }
            else
            {
                // Keeps only the blocking tiles whose NumberOfLinesContaining(fig) equals the
                // highest count seen: a larger count clears the list, and an equal one adds to it.
                // Example: counts 1, 2, 2 for tiles a, b, c give [a], then [b], then [b, c]. max
                // starts at 0, so tiles with count 0 stay until a higher count appears.
                int max = 0;
                int num = 0;
                List<Line> criticals = this.FigToLines(fig).Where(l => l.Critical).ToList();
                List<SmartTile> ret = new List<SmartTile>();
                foreach (var critical in criticals)
                {
                    foreach (var tile in critical.blockingTiles)
                    {
                        num = tile.NumberOfLinesContaining(fig);
                        if (num == max)
                        {
                            ret.Add(tile);
                        }
                        if (num > max)
                        {
                            max = num;
                            ret.Clear();
                            ret.Add(tile);
                        }
                    }
                }
                return ret;
            }
        }

        /// <summary>
        /// Algorithm to find forks. Fork is a position from which an opponent cannot block two claimed lines at once
        /// </summary>
        /// <param name="fig"></param>
        /// <returns></returns>
        public List<SmartTile> GetForks(Figure fig)
        {
            List<SmartTile> ret = new List<SmartTile>();
            //take all the tiles with more than 1 line
            foreach (SmartTile tile in this.activeTiles.Where(t => t.NumberOfLinesContaining(fig) > 1))
            {
                if (IsForkMove(tile, fig))
                {
                    ret.Add(tile);
                }
            }

            return ret;
        }

        /// <summary>
        /// if a move forces two critical blocks, it is a forking position QED
        /// </summary>
        /// <param name="tile"></param>
        /// <param name="fig"></param>
        /// <returns></returns>
        public bool IsForkMove(SmartTile tile, Figure fig)
        {
            Line first, second;
            // Tries every ordered pair of directions and uses a pair only when both lines exist
            // and are different objects. The lines are cloned before the figure is added, so the
            // board's real lines stay unchanged. The tile is a fork when both copies become
            // Critical.
            foreach (Direction dir1 in Enum.GetValues(typeof(Direction)))
            {
                foreach (Direction dir2 in Enum.GetValues(typeof(Direction)))
                {
                    first = tile.Line(dir1, fig);
                    second = tile.Line(dir2, fig);
                    if (first != second && first != null && second != null
                        )
                    {
                        first = first.Clone(false);
                        first.AddFigure(tile.X, tile.Y);
                        first.Update();
                        second = second.Clone(false);
                        second.AddFigure(tile.X, tile.Y);
                        second.Update();
                        if (first.Critical && second.Critical)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        public List<SmartTile> GetNOptimal(Figure fig, int n)
        {
            // Keeps the active tiles with the highest positive IsNOptimal(n, fig) score. Scores of
            // 0 or below are ignored, a higher score clears the list, and an equal one joins it.
            // Example: scores 2, 0, 3, 3 leave the last two tiles.
            int tileOpt = 0;
            int max = 0;
            List<SmartTile> ret = new List<SmartTile>();
            foreach (SmartTile tile in this.GetActiveTiles())
            {
                tileOpt = tile.IsNOptimal(n, fig);
                if (tileOpt > 0)
                {
                    if (tileOpt == max)
                    {
                        ret.Add(tile);
                    }
                    if (tileOpt > max)
                    {
                        ret.Clear();
                        ret.Add(tile);
                        max = tileOpt;
                    }
                }
            }
            return ret;
        }

        public List<SmartTile> GetFigTiles(Figure fig)
        {
            // Scans the whole grid; with Figure.empty it returns every unplayed tile.
            List<SmartTile> ret = new List<SmartTile>();
            foreach (var tile in this.board)
            {
                if (tile.Type == fig)
                {
                    ret.Add(tile);
                }
            }
            return ret;
        }

        public List<SmartTile> GetNeighborTiles(Figure fig)
        {
            return null;
        }

        /// <summary>
        /// A Tile will be returned for every line with the largest LengthPossible inside a Line List of a Figure.
        /// The actual tile returned is the most critical tile inside a line with the largest LengthPossible.
        /// </summary>
        /// <param name="fig"></param>
        /// <returns></returns>
        public List<SmartTile> GetLongestTiles(Figure fig)
        {
            // With no lines for fig the result is empty, which also keeps Max from throwing on an
            // empty sequence. Otherwise every line whose LengthPossible equals the maximum adds
            // its criticalTilesMax; e.g. lengths 3, 5, 5 add the tiles of both length-5 lines.
            List<SmartTile> ret = new List<SmartTile>();
            if (FigToLines(fig).Count == 0)
            {
                return ret;
            }
            int maxLength = FigToLines(fig).Max(l => l.LengthPossible);
            foreach (var line in FigToLines(fig).Where(l => l.LengthPossible == maxLength))
            {
                foreach (var tile in line.criticalTilesMax)
                {
                    ret.Add(tile);
                }
            }
            return ret;
        }

        /// <summary>
        /// Predicate used by GetActiveTilesNeighbor to filter adjacent candidates.
        /// </summary>
        public delegate bool BoolDelegate(SmartTile tile);
    }


}
