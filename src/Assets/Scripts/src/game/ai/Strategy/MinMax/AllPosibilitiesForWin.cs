/*
 * Scores a board for one symbol by summing the values of line paths through its pieces. For each
 * piece, a path is built in each of four directions unless a path already built in that direction
 * contains the piece, so each line is counted once. Diagonal sums are weighted by 1.141. Any path
 * whose value reaches symbolsToWin within 0.01 makes the result 1000.
 */
using System.Linq;

namespace Assets.Scripts.src.game.ai.Strategy.MinMax{
    public class AllPosibilitiesForWin : IMinMaxEvaluationFunction {
        public AllPosibilitiesForWin() {
        }

        public float Evaluate(Board board, int symbolsToWin, int playerSymbol) {
            var positions = board.GetPlayerPositions(playerSymbol);

            var horizontal = new System.Collections.Generic.List<Path>();
            var vertical = new System.Collections.Generic.List<Path>();
            var diagOne = new System.Collections.Generic.List<Path>();
            var diagTwo = new System.Collections.Generic.List<Path>();
            foreach (var position in positions) {
                // Contains uses Position.Equals, so a piece matches on X, Y and type.
                if (!horizontal.Any(x => x._Positions.Contains(position))) {
                    horizontal.Add(BoardHelper.GetHorizontal(board, playerSymbol, position, symbolsToWin));
                }
                if (!vertical.Any(x => x._Positions.Contains(position))) {
                    vertical.Add(BoardHelper.GetVertical(board, playerSymbol, position, symbolsToWin));
                }
                if (!diagOne.Any(x => x._Positions.Contains(position))) {
                    diagOne.Add(BoardHelper.GetDiagonalOne(board, playerSymbol, position, symbolsToWin));
                }
                if (!diagTwo.Any(x => x._Positions.Contains(position))) {
                    diagTwo.Add(BoardHelper.GetDiagonalTwo(board, playerSymbol, position, symbolsToWin));
                }

            }

            var horizontalVal = horizontal.Sum(x => x._Value);
            var verticalVal = vertical.Sum(x => x._Value);
            // 1.141 is a double literal, so these sums stay double until the cast to float on
            // return.
            var diagOneVal = diagOne.Sum(x => x._Value)*1.141;
            var diagTwoVal = diagTwo.Sum(x => x._Value)*1.141;

            var anyEqual = horizontal.Any(x => System.Math.Abs(symbolsToWin - x._Value) <= 0.01) ||
                                           vertical.Any(x => System.Math.Abs(symbolsToWin - x._Value) <= 0.01) ||
                                           diagOne.Any(x => System.Math.Abs(symbolsToWin - x._Value) <= 0.01) ||
                                           diagTwo.Any(x => System.Math.Abs(symbolsToWin - x._Value) <= 0.01);
            
        
            // Example: path values of 2 and 1 horizontally, 1 vertically, 1 on one diagonal and 0
            // on the other give 2 + 1 + 1 + 1.141 + 0 = 5.141 when symbolsToWin is 3.
            return anyEqual ? 1000 : (float) (horizontalVal  + verticalVal + diagOneVal + diagTwoVal);
        }

        /// <summary>
        /// Matches the win score that Evaluate returns.
        /// </summary>
        public float GetMaximumValue(int symbolsToWin) {
            return 1000;
        }
    }
}
