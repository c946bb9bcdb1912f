/*
 * Holds a Width by Height grid of Tile objects along with two side lists: emptyTiles and
 * activeTiles. activeTiles holds empty tiles within two steps, in any Direction, of a tile passed
 * to Replace, and these serve as candidate moves. Replace keeps both lists current after a
 * placement. SetTile, used by Clone, swaps whole Tile objects and repoints the lists at the
 * objects now in the grid. ReplaceCopy applies the change to a Clone and returns it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Assets.Scripts.src.game.ai.TaldaDor
{
    class Board
    {
        public int Width { get; private set; }
        public int Height { get; private set; }
        
        /// <summary>
        /// Indexed [x, y], with x from 0 to Width-1 and y from 0 to Height-1.
        /// </summary>
        private Tile[,] board;
        List<Tile> activeTiles;
        List<Tile> emptyTiles;

        public Board(int width, int height)
        {
            this.Width = width;
            this.Height = height;
            board = new Tile[Width, Height];

            for (int i = 0; i < width; i++)
            {
                for (int j = 0; j < height; j++)
                {
                    board[i, j] = new Tile(i, j, Figure.empty);
                }
            }

            activeTiles = new List<Tile>();
            emptyTiles = new List<Tile>();

            foreach (Tile tile in board)
            {
                emptyTiles.Add(tile);
            }  
        }

        public void Replace(int x, int y, Figure figure)
        {
            Tile toReplace = board[x, y];
            toReplace.SetType(figure);

            // Placing a figure removes the tile from both lists; setting it back to empty re-adds
            // it to emptyTiles only.
            if (figure != Figure.empty)
            {
                emptyTiles.Remove(toReplace);
                activeTiles.Remove(toReplace);                
            }          
            else
            {
                emptyTiles.Add(toReplace);
            }

            //doplneni aktivnich
            for (int i = 1; i < 3; i++)
            {
                
                // i is 1 and then 2, so each Direction is checked one and two steps out; e.g. a
                // change at (5,5) adds (5,5)+dir and (5,5)+2*dir when inside the board, empty and
                // not yet listed.
                foreach (Direction dir in Enum.GetValues(typeof(Direction))) //vypsat vsechny smery
                {
                    Vector2 toCheck = toReplace.Position + i * (Vector2)dir;
                    if (Vector2.IsInside(toCheck, Width, Height) && !activeTiles.Contains(this[toCheck]) && this[toCheck].Empty)
                    {
                        activeTiles.Add(this[toCheck]);
                    }
                }
            }
        }

        public void Replace(Tile tile)
        {
            Replace(tile.X, tile.Y, tile.Type);
        }

        public Board ReplaceCopy(int x, int y, Figure figure)
        {
            Board board = Clone();
            board.Replace(x, y, figure);
            return board;
        }

        public Board ReplaceCopy(Tile tile) 
        {
            return ReplaceCopy(tile.X, tile.Y, tile.Type);
        }       
        
        public Board Clone()
        {
            // The new board starts all empty and SetTile swaps in each cloned tile, updating its
            // emptyTiles; clone.activeTiles is still empty then, so it is rebuilt by position
            // afterwards to point at the clone's own tiles.
            Board clone = new Board(Width, Height);
            for (int i = 0; i < Width; i++)
            {
                for (int j = 0; j < Height; j++)
                {
                    clone.SetTile(board[i, j].Clone());                    
                }
            }
            clone.activeTiles = activeTiles.Select(t => clone[t.Position]).ToList();

            return clone;
        }

        public List<Tile> GetTiles(BoolDelegate function)
        {
            // Tiles come out column by column: x outer, y inner.
            List<Tile> orderlist = new List<Tile>();
            for (int i = 0; i < Width; i++)
            {
                for (int j = 0; j < Height; j++)
                {
                    if (function(board[i, j]))
                    {
                        orderlist.Add(board[i, j]);
                    }
                }
            }
            return orderlist;
        }

        public delegate bool BoolDelegate (Tile tile);

        public List<Tile> GetTiles()
        {
            List<Tile> list = new List<Tile>();
            for (int i = 0; i < Width; i++)
            {
                for (int j = 0; j < Height; j++)
                {
                    list.Add(board[i, j]);
                }
            }
            return list;
        }

        public List<Tile> GetEmptyTiles()
        {
            List<Tile> list = new List<Tile>();
            // Returns a new list, so callers can change it without touching emptyTiles.
            foreach (Tile tile in emptyTiles)
            {
                list.Add(tile);
            }
            return list;
        }

        public List<Tile> GetActiveTiles()
        {
            // Returns the live list itself; a caller changing it changes the board's active set.
            return activeTiles;
        }
        
        private void SetTile(Tile tile)
        {
            // Must run before the slot is overwritten below, because this[tile.Position] still
            // yields the old tile that has to leave the lists.
            emptyTiles.Remove(this[tile.Position]);
            if (tile.Empty)
            {
                emptyTiles.Add(tile);
            }

            // Only a tile already active is swapped, and the new one stays active only if empty.
            if (activeTiles.Contains(this[tile.Position])) // jsem zatim nenasel lepsi reseni
            {
                activeTiles.Remove(board[tile.X, tile.Y]);
                if (tile.Empty)
                {
                    activeTiles.Add(tile);
                }
            }

            board[tile.X, tile.Y] = tile;
        }

        public Tile this[int i, int j]
        {
            get { return board[i, j]; }
        }

        public Tile this[Vector2 vect]
        {
            get { return board[vect.X, vect.Y]; }
        }
        
        public override string ToString()
        {
            string s = string.Empty;
            // Prints a header of column numbers, a '*' border, then one row per y listing the tile
            // at each x, framed by '*' and led by the row number.
            s += "  ";
            for (int i = 0; i < Width; i++)
                s += i.ToString();
            s += "\n";
            s += " ";
            for (int i = 0; i < Width + 2; i++)
                s += "*";
            s += "\n";
            for (int i = 0; i < Height; i++)
            {
                s += i.ToString();
                s += "*";
                for (int j = 0; j < Width; j++)
                {
                    s += board[j, i];
                }
                s += "*";
                s += "\n";
            }
            s += " ";
            for (int i = 0; i < Width + 2; i++)
                s += "*";

            return s;
        }

    }
}
