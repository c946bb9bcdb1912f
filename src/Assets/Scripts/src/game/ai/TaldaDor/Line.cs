/*
 * Models one straight row of SmartTiles in a single Direction for one Figure and measures how near
 * it is to a win. Update must run after the tiles change. It derives Length, the critical tiles
 * that lengthen the run, LengthPossible, Connected, Win and Winable, and then SetCritical2 fills
 * blockingTiles. Trial placements are made on a Clone(false), never through this line's own
 * AddFigure. SetCritical2 matches fixed patterns against ToString, so string positions must match
 * indexes in tiles.
 */
using Assets.Scripts.src.game.ai.TaldaDor;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Assets.Scripts.src.game.ai.TaldaDor
{
    public class Line
    {
        
        /// <summary>
        /// Builds a line not registered with any board, as Clone and the sub-line methods do; with
        /// sort false the given list is used as is, and each tile gets SetLine(this).
        /// </summary>
        public Line(List<SmartTile> tiles, Direction dir, Figure type, bool sort, int gridWidth, int gridHeight, int symbolsToWin)
        {
            this.gridHeight = gridHeight;
            this.gridWidth = gridWidth;
            this.symbolsToWin = symbolsToWin;
            criticalTiles = new List<SmartTile>();
            criticalTilesMax = new List<SmartTile>();
            // X-then-Y order is the index order the patterns and sub-line methods rely on.
            if (sort)
                this.tiles = tiles.OrderBy(t => t.X).ThenBy(t => t.Y).ToList();
            else
                this.tiles = tiles;
            this.Direction = dir;
            this.Type = type;
            foreach (SmartTile tile in tiles)
            {
                tile.SetLine(this);
            }
            blockingTiles = new List<SmartTile>();

        }

        /// <summary>
        /// Same setup with sizes from the board, plus adding the line to AILines or PlayerLines by
        /// type; a Figure.empty line joins neither.
        /// </summary>
        public Line(List<SmartTile> tiles, Direction dir, Figure type,bool sort, LineBoard board)
        {
            this.gridHeight = board.Height;
            this.gridWidth = board.Width;
            this.symbolsToWin = board.SymbolsToWin;
            criticalTiles = new List<SmartTile>();
            criticalTilesMax = new List<SmartTile>();
            if (sort)
                this.tiles = tiles.OrderBy(t => t.X).ThenBy(t => t.Y).ToList();
            else
                this.tiles = tiles;
            this.Direction = dir;
            this.Type = type;
            foreach (SmartTile tile in tiles)
            {
                tile.SetLine(this);
            }
            blockingTiles = new List<SmartTile>();
            this.LengthPossible = 0;
            if (type == Figure.AI)
                board.AILines.Add(this);
            if (type == Figure.player)
                board.PlayerLines.Add(this);
        }

        public Figure Type { get; private set;}
        public Direction Direction { get; private set;}


        /// <summary>
        /// Builds an unregistered line on each tile's Clone, keeping this order; with update false
        /// the derived fields keep their defaults until SetLength or Update runs.
        /// </summary>
        public Line Clone(bool update)
        {
            List<SmartTile> t = new List<SmartTile>();
            for (int i = 0; i < tiles.Count; i++)
            {
                t.Add((SmartTile)tiles[i].Clone());
            }
            Line l = new Line(t, this.Direction, this.Type, false, gridWidth, gridHeight, symbolsToWin);
            if (update)
                l.Update();

            return l;
        }

        public void Update()
        {
            // SetLength must come first: SetCriticalTiles compares each trial against Length and
            // sets the LengthPossible used below.
            SetLength();
            SetCriticalTiles();
            // E.g. Length 3 with LengthPossible 4 gives Connected true, with 5 false; this
            // overrides the value set in SetCriticalTiles.
            if (LengthPossible <= Length + 1)
            {
                Connected = true;
            }
            else
                Connected = false;

            blockingTiles = new List<SmartTile>();

            SetCritical2();
            // Win needs a real run of symbolsToWin; Winable needs LengthPossible, capped at
            // symbolsToWin, to reach it.
            Win = Length >= symbolsToWin;
            Winable = LengthPossible == symbolsToWin;
           
        }

        private void SetLength()
        {
            // Longest streak of non-empty tiles of any figure; e.g. occupied, occupied, empty,
            // occupied gives streaks 2 and 1, so Length is 2.
            int count = 0;
            int lMax = 0;
            for (int i = 0; i < tiles.Count; i++)
            {
                if (!tiles[i].Empty)
                {
                    count++;
                }
                else
                    count = 0;

                if (count > lMax)
                {
                    lMax = count;
                }
            }
            Length = lMax;
        }

        private void SetCriticalTiles()
        {
            // Each empty tile is tried on a fresh clone. A tile that raises the longest run above
            // Length joins criticalTiles. criticalTilesMax keeps the best so far and is cleared
            // when a higher capped result appears. E.g. with symbolsToWin 5, for occupied,
            // occupied, empty, occupied, empty: index 2 gives 4, so LengthPossible becomes 4 and
            // both lists hold it; index 4 gives 2 and is ignored.
            Connected = true;
            criticalTiles = new List<SmartTile>();
            criticalTilesMax = new List<SmartTile>();
            int baseCount = Length;
            var emp = tiles.Where(t => t.Empty).ToList();
            Line newL;
            for (int i = 0; i < emp.Count; i++)
            {
                newL = Clone(false);
                newL.AddFigure(emp[i].X,emp[i].Y);
                newL.SetLength();
                if (newL.Length > Length)
                {
                    criticalTiles.Add(emp[i]);
                    // Ties with the current best are kept beside it.
                    if (newL.Length >= baseCount)
                        criticalTilesMax.Add(emp[i]);
                    if (Math.Min(symbolsToWin, newL.Length) > baseCount)
                    {
                        baseCount = newL.Length;
                        // Only raised here; if no empty tile lengthens the run, LengthPossible
                        // keeps its earlier value.
                        LengthPossible = Math.Min(newL.Length, symbolsToWin);
                        criticalTilesMax.Clear();
                        criticalTilesMax.Add(emp[i]);
                    }
                }
            }
        }

        /// <summary>
        /// If one tile already reaches symbolsToWin, every max tile blocks. Otherwise each max tile
        /// gets a full SetCriticalTiles on a clone, and the line is critical when two such tiles
        /// make it winnable or one leaves two or more max tiles. blockingTiles is added to without
        /// being cleared first.
        /// </summary>
        private void SetCritical()
        {
            bool critical = false;
            if (LengthPossible == symbolsToWin)
            {
                foreach (SmartTile t in criticalTilesMax)
                {
                    blockingTiles.Add(t);
                }
                Critical = true;
                return;
            }
            Line l;
            int count = 0;
            bool a = false;
            foreach (SmartTile t in criticalTilesMax)
            {
                l = Clone(false);
                l.AddFigure(t.X, t.Y);
                l.SetLength();
                l.SetCriticalTiles();
                if (l.LengthPossible == symbolsToWin)
                {
                    count++;
                    blockingTiles.Add(t);
                    if (l.criticalTilesMax.Count >= 2)
                    {
                        a = true;
                    }

                }
            }
            if (a)
            {
                critical = true;
            }
            if (count >= 2)
            {
                critical = true;
            }
            Critical = critical;
        }

        public void SetCritical2()
        {
            blockingTiles = new List<SmartTile>();
            // One placement already reaches symbolsToWin, so the best critical tiles are the ones
            // to block.
            if (LengthPossible >= symbolsToWin)
            {
                foreach (SmartTile t in criticalTilesMax)
                {
                    blockingTiles.Add(t);
                }
                Critical = true;
                return;
            }
            // A match start plus the offset indexes tiles, which holds only if each tile prints as
            // one character. The offsets point at spaces in the pattern: in " X XX " offset 2 is
            // the gap, while in "  XXX " and " XXX  " offsets 1 and 4 sit next to the three. Only
            // symbolsToWin 4, 5 and 6 have patterns; other values leave Critical false.
            if (Type == Figure.AI)                
            {
                switch (symbolsToWin)
                {
                    case 4:
                        foreach (int i in IndexOf("  XX ",1))
                        {
                            blockingTiles.Add(tiles[i]);
                        }
                        foreach (int i in IndexOf(" X X ", 2))
                        {
                            blockingTiles.Add(tiles[i]);
                        }
                        foreach (int i in IndexOf(" XX  ", 3))
                        {
                            blockingTiles.Add(tiles[i]);
                        }
                        break;
                    case 5:
                        foreach (int i in IndexOf("  XXX ", 1))
                        {
                            blockingTiles.Add(tiles[i]);
                        }
                        foreach (int i in IndexOf(" X XX ", 2))
                        {
                            blockingTiles.Add(tiles[i]);
                        }
                        foreach (int i in IndexOf(" XX X ", 3))
                        {
                            blockingTiles.Add(tiles[i]);
                        }
                        foreach (int i in IndexOf(" XXX  ", 4))
                        {
                            blockingTiles.Add(tiles[i]);
                        }
                        break;
                    case 6:
                        foreach (int i in IndexOf("  XXXX ", 1))
                        {
                            blockingTiles.Add(tiles[i]);
                        }
                        foreach (int i in IndexOf(" X XXX ", 2))
                        {
                            blockingTiles.Add(tiles[i]);
                        }
                        foreach (int i in IndexOf(" XX XX ", 3))
                        {
                            blockingTiles.Add(tiles[i]);
                        }
                        foreach (int i in IndexOf(" XXX X ", 4))
                        {
                            blockingTiles.Add(tiles[i]);
                        }
                        foreach (int i in IndexOf(" XXXX  ", 5))
                        {
                            blockingTiles.Add(tiles[i]);
                        }
                        break;
                    default:
                        break;
                }
            }
            else if (Type == Figure.player)
            {
                switch (symbolsToWin)
                {
                    case 5:
                        foreach (int i in IndexOf("  OOO ", 1))
                        {
                            blockingTiles.Add(tiles[i]);
                        }
                        foreach (int i in IndexOf(" O OO ", 2))
                        {
                            blockingTiles.Add(tiles[i]);
                        }
                        foreach (int i in IndexOf(" OO O ", 3))
                        {
                            blockingTiles.Add(tiles[i]);
                        }
                        foreach (int i in IndexOf(" OOO  ", 4))
                        {
                            blockingTiles.Add(tiles[i]);
                        }
                        break;
                    case 4:
                        foreach (int i in IndexOf("  OO ", 1))
                        {
                            blockingTiles.Add(tiles[i]);
                        }
                        foreach (int i in IndexOf(" O O ", 2))
                        {
                            blockingTiles.Add(tiles[i]);
                        }
                        foreach (int i in IndexOf(" OO  ", 3))
                        {
                            blockingTiles.Add(tiles[i]);
                        }                        
                        break;
                    case 6:
                        foreach (int i in IndexOf("  OOOO ", 1))
                        {
                            blockingTiles.Add(tiles[i]);
                        }
                        foreach (int i in IndexOf(" O OOO ", 2))
                        {
                            blockingTiles.Add(tiles[i]);
                        }
                        foreach (int i in IndexOf(" OO OO ", 3))
                        {
                            blockingTiles.Add(tiles[i]);
                        }
                        foreach (int i in IndexOf(" OOO O ", 4))
                        {
                            blockingTiles.Add(tiles[i]);
                        }
                        foreach (int i in IndexOf(" OOOO  ", 5))
                        {
                            blockingTiles.Add(tiles[i]);
                        }
                        break;
                    default:
                        break;
                }
            }
            // Overlapping patterns can report the same tile twice.
            blockingTiles = blockingTiles.Distinct().ToList();

            if (blockingTiles.Count > 0)
            {
                Critical = true;
            }
            else
                Critical = false;
        }

        /// <summary>
        /// Returns the tiles before index as a new line that has not been updated. It returns null
        /// when index is below 1 or below symbolsToWin, or when none of those tiles has this line's
        /// figure. The sub-line holds these same tile objects and calls SetLine on each.
        /// </summary>
        private Line GetLowerThan(int index)
        {
            if (index < 1 || index < symbolsToWin)
            {
                return null;
            }
            List<SmartTile> list = new List<SmartTile>();
            for (int i = 0; i < index; i++)
            {
                list.Add(tiles[i]);
            }
            if (!list.Exists(t => t.Type == this.Type))
                return null;

            return new Line(list, this.Direction, Type, false, gridWidth, gridHeight, symbolsToWin);
        }

        public Line GetLowerThan(SmartTile tile)
        {
            // A tile not in this line gives -1, which the index check turns into null.
            int index = tiles.IndexOf(tile);
            return GetLowerThan(index);
        }

        public Line GetLowerThan(int x, int y)
        {
            int index = tiles.FindIndex(t => t.X == x && t.Y == y);
            return GetLowerThan(index);
        }
   
        /// <summary>
        /// E.g. 10 tiles, index 4, symbolsToWin 5: 10 - 4 - 1 = 5 tiles remain, not fewer than 5,
        /// so tiles 5 to 9 form the new line.
        /// </summary>
        private Line GetHigherThan(int index)
        {
            if (index >= tiles.Count || index < 0 || (tiles.Count - index - 1) < symbolsToWin)
            {
                return null;
            }
            List<SmartTile> list = new List<SmartTile>();
            for (int i = index + 1; i < tiles.Count; i++)
            {
                list.Add(tiles[i]);
            }

            if (!list.Exists(t => t.Type == this.Type))
                return null;

            return new Line(list, this.Direction, Type, false, gridWidth, gridHeight, symbolsToWin);
        }

        public Line GetHigherThan(SmartTile tile)
        {
            int index = tiles.IndexOf(tile);
            return GetHigherThan(index);
        }

        public Line GetHigherThan(int x, int y)
        {
            int index = tiles.FindIndex(t => t.X == x && t.Y == y);
            return GetHigherThan(index);
        }

        /// <summary>
        /// Each new search starts one character past the last match, so overlapping matches count;
        /// e.g. " X X " with offset 2 in " X X X " matches at 0 and 2, giving 2 and 4.
        /// </summary>
        public List<int> IndexOf(string s, params int[] n)
        {
            List<int> indexList = new List<int>();
            int startSearch = -1;
            while (true)
            {
                startSearch = ToString().IndexOf(s, startSearch + 1);
                if (startSearch >= 0)
                    for (int i = 0; i < n.Length; i++)
                    {
                        indexList.Add(startSearch + n[i]);
                    }
                    
                else
                    break;
            }
            return indexList;
        }

        public bool ContainsStringOr(params string[] strings)
        {
            for (int i = 0; i < strings.Length; i++)
            {
                if (ToString().Contains(strings[i]))
                    return true;
            }
            return false;
        }


        /// <summary>
        /// Does nothing when no tile of this line has these coordinates.
        /// </summary>
        public void AddFigure(int x, int y)
        {
            SmartTile tile = tiles.Find(t => t.X == x && t.Y == y);
            if (tile == null)
                return;
            tile.SetType(Type);
        }

        /// <summary>
        /// One piece per tile, in tiles order, which the IndexOf offsets count on.
        /// </summary>
        public override string ToString()
        {
            string s = string.Empty;
            for (int i = 0; i < tiles.Count; i++)
            {
                s += tiles[i].ToString();
            }

            return s;
        }

        public bool Contains(SmartTile tile)
        {
            return tiles.Contains(tile);
        }

        public SmartTile this[int i]
        {
            get { return tiles[i]; }
        }

        public List<SmartTile> tiles;       


        /// <summary>
        /// These values are current only after Update; Critical and blockingTiles come from
        /// SetCritical2.
        /// </summary>
        public bool Critical;         
        public bool Connected;              
        public int Length;         
        public bool Win;    
        public bool Winable;     
        public int LengthPossible;
        public List<SmartTile> criticalTiles;
        public List<SmartTile> criticalTilesMax;
        public List<SmartTile> blockingTiles;

        #region private parameters

        private int gridWidth;
        private int gridHeight;
        private int symbolsToWin;

        #endregion private parameters
    }
}
