/*
 * Matrix helpers for diagonal scans. One logs every cell of each anti-diagonal of a
 * width-by-height grid. The other returns a counterclockwise-rotated copy of a Tile matrix, so the
 * same anti-diagonal walk covers the other diagonal direction.
 */
using System;

namespace Assets.Scripts.src.game
{
    public class DiagonalIterator
    {
        public DiagonalIterator()
        {
        }

        public static void IterateDiagonals(int width, int height)
        {
            Int32 cols = width,
            rows = height,
            cMax = cols - 1,
            rMax = rows - 1,
            maxLevel = (cols + rows) - 1 /* Number of levels */;
            //Loop per level

            for (Int32 level = 0; level < maxLevel; level++)
            {
                //Stacking algorithm
                Log.Debug("---");

                // A level is c + r. r runs from min(level, rMax) down to max(0, level - cols + 1)
                // so that c stays in range; on a 3x3 grid, level 2 yields 0,2 then 1,1 then 2,0.
                Int32 cOffset = Math.Max(0, (level - cols) + 1),
                rOffset = Math.Min(level, rMax);
                for (Int32 r = rOffset; r >= cOffset; r--)
                {
                    Int32 c = level - r;
                    //Output
                    Log.Debug(c + "," + r);
                }
            }
        }

        public static Tile[,] RotateMatrixCounterClockwise(Tile[,] oldMatrix)
        {
            Tile[,] newMatrix = new Tile[oldMatrix.GetLength(1), oldMatrix.GetLength(0)];
            int newColumn = 0, newRow = 0;
            for (int oldColumn = oldMatrix.GetLength(1) - 1; oldColumn >= 0; oldColumn--)
            {
                newRow = 0;
                for (int oldRow = 0; oldRow < oldMatrix.GetLength(0); oldRow++)
                {
                    // New cell [i, j] takes old [j, dim1 - 1 - i]. Only the array is new; it holds
                    // the same Tile objects as the old one.
                    newMatrix[newColumn, newRow] = oldMatrix[oldRow, oldColumn];
                    newRow++;
                }
                newColumn++;
            }
            return newMatrix;
        }
    }
}
