using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.src.game.ai.TaldaDor
{
    class LineCreator
    {
        public LineCreator()
        {

        }

        /// <summary>
        /// Creates a Line for the given Tile on the given Gameboard for the given direction
        /// </summary>
        /// <param name="tile"></param>
        /// <param name="board"></param>
        /// <param name="dir"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="symbolsToWin"></param>
        /// <returns></returns>
        public static Line CreateLine(SmartTile tile, LineBoard board, Direction dir, int width, int height, int symbolsToWin)
        {
            if (tile.Empty)
            {
                return null;
            }


            Vector2 vDirection = (Vector2)dir;
            List<SmartTile> tiles = new List<SmartTile>();
            tiles.Add(tile);

            int i = 1;

            //Add all the tiles to the list going up until an opposing figure or a wall stopps you
            SmartTile nextTile;
            while (Vector2.IsInside(tile.Position + (i * vDirection), width, height))
            {
                nextTile = board[tile.Position + (i * vDirection)];
                if (nextTile.Type == tile.Type || nextTile.Empty)
                {
                    tiles.Add(nextTile);
                    i += 1;
                }
                else
                {
                    break;
                }
            }

            i = -1;
            //Add all the tiles to the list going down until an opposing figure or a wall stopps you
            while (Vector2.IsInside(tile.Position + (i * vDirection), width, height))
            {
                nextTile = board[tile.Position + (i * vDirection)];
                if (nextTile.Type == tile.Type || nextTile.Empty)
                {
                    tiles.Add(nextTile);
                    i -= 1;
                }
                else
                {
                    break;
                }
            }

            //Tests if the resulting created line has enough tiles of the right type, and if it has enough spaces total
            if (tiles.Count >= symbolsToWin)
            {
                if (tiles.Exists(t => t.Type == tile.Type))
                {
                    Line newLine = new Line(tiles, dir, tile.Type, true, width, height, symbolsToWin);
                    return newLine;
                }
                else return null;
            }
            else
            {
                return null;
            }
        }
    }
}
