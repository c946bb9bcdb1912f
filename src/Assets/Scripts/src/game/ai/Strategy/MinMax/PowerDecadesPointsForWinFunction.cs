/*
 * Rates a board for one symbol by its strongest line. For each of the symbol's stones it asks
 * BoardHelper for the horizontal, vertical and both diagonal paths through it and turns each path
 * value v into 10^v. It returns the largest result, or 0 when the symbol has no stones.
 * GetMaximumValue gives the matching ceiling of 10^symbolsToWin.
 */
using Assets.Scripts.src.game.ai.Strategy.MinMax;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Assets.Scripts.src.game.ai.Strategy.MinMax
{
    public class PowerDecadesPointsForWinFunction : IMinMaxEvaluationFunction
    {
        public PowerDecadesPointsForWinFunction()
        {
        }

        public float Evaluate(Board board, int symbolsToWin, int playerSymbol)
        {
            List<Position> allPositions = board.GetPlayerPositions(playerSymbol);
            // The set only feeds the final maximum, so equal values collapsing into one does not
            // change the result.
            HashSet<float> cummulativeValues = new HashSet<float>();
            // no need to recalcualte values
            List<Path> horizontalsCalculated = new List<Path>();
            List<Path> verticalsCalculated = new List<Path>();
            List<Path> diagonalsOneCalculated = new List<Path>();
            List<Path> diagonalsTwoCalculated = new List<Path>();
            foreach (var position in allPositions)
            {
                // A stone is skipped in a direction when a path already computed for that
                // direction contains it.
                if(!horizontalsCalculated.Any(x=> x._Positions.Contains(position)))
                {
                    //horizontals
                    var horizontals = BoardHelper.GetHorizontal(board, playerSymbol, position, symbolsToWin);
                    // Raising 10 to the path value makes each extra stone dominate: values 2 and 3
                    // become 100 and 1000.
                    horizontals._Value = (float)Math.Pow(10, horizontals._Value);
                    horizontalsCalculated.Add(horizontals);
                }
                if(!verticalsCalculated.Any(x=> x._Positions.Contains(position)))
                {
                    //verticals
                    var verticals =  BoardHelper.GetVertical(board, playerSymbol, position, symbolsToWin);
                    verticals._Value = (float)Math.Pow(10, verticals._Value);
                    verticalsCalculated.Add(verticals);
                }

                if(!diagonalsOneCalculated.Any(x=> x._Positions.Contains(position)))
                {
                    // diagonals 
                    var diagonalsOne = BoardHelper.GetDiagonalOne(board, playerSymbol, position, symbolsToWin);
                    diagonalsOne._Value = (float)Math.Pow(10, diagonalsOne._Value);
                    diagonalsOneCalculated.Add(diagonalsOne);
                }

                if(!diagonalsTwoCalculated.Any(x=> x._Positions.Contains(position)))
                {
                    //diagonallsTwo
                    var diagonalsTwo = BoardHelper.GetDiagonalTwo(board, playerSymbol, position, symbolsToWin);
                    diagonalsTwo._Value = (float)Math.Pow(10, diagonalsTwo._Value);
                    diagonalsTwoCalculated.Add(diagonalsTwo);
                }
            }

            // Each direction contributes only its best path, and an empty list adds nothing.
            if (horizontalsCalculated.Any())
            {
                cummulativeValues.Add(horizontalsCalculated.Max(x => x._Value));
            }
            if (verticalsCalculated.Any())
            {
                cummulativeValues.Add(verticalsCalculated.Max(x => x._Value));
            }
            if (diagonalsOneCalculated.Any())
            {
                cummulativeValues.Add(diagonalsOneCalculated.Max(x => x._Value));
            }
            if (diagonalsTwoCalculated.Any())
            {
                cummulativeValues.Add(diagonalsTwoCalculated.Max(x => x._Value));
            }
            // With no stones the set is empty and the score is 0.
            float maximum = cummulativeValues.Any() ? cummulativeValues.Max() : 0;

            return maximum;
        }

        /// <summary>
        /// For symbolsToWin 5 this is 100000, exactly the score of a path whose value equals 5.
        /// MinMax ends a branch once both sides' scores together reach it.
        /// </summary>
        public float GetMaximumValue(int symbolsToWin)
        {
            return (float)Math.Pow(10,symbolsToWin);
        }
    }
}
