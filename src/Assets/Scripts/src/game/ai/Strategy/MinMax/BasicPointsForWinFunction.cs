/*
 * Scores a board for one symbol by its strongest line. Paths are gathered per direction as in
 * AllPosibilitiesForWin, and the best value of each direction is kept, with diagonals weighted by
 * 1.141. The highest of those is the score, or 0 when the symbol has no pieces. A score at or
 * above symbolsToWin is replaced by 100, or by about 114.1 when it is not an exact multiple of
 * symbolsToWin.
 */
using System.Collections.Generic;
using System.Linq;

namespace Assets.Scripts.src.game.ai.Strategy.MinMax {
    public class BasicPointsForWinFunction : IMinMaxEvaluationFunction {
        public BasicPointsForWinFunction() {
        }

        public float Evaluate(Board board, int symbolsToWin, int playerSymbol) {
            var positions = board.GetPlayerPositions(playerSymbol);
            HashSet<float> values = new HashSet<float>();

            var horizontal = new System.Collections.Generic.List<Path>();
            var vertical = new System.Collections.Generic.List<Path>();
            var diagOne = new System.Collections.Generic.List<Path>();
            var diagTwo = new System.Collections.Generic.List<Path>();
            foreach (var position in positions) {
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
            // Any guards each Max, since LINQ Max throws on an empty sequence.
            if (horizontal.Any()) {
                values.Add(horizontal.Max(x => x._Value));
            }
            if (vertical.Any()) {
                values.Add(vertical.Max(x => x._Value));
            }
            if (diagOne.Any()) {
                values.Add(diagOne.Max(x => x._Value) * 1.141f);
            }
            if (diagTwo.Any()) {
                values.Add(diagTwo.Max(x => x._Value) * 1.141f);
            }

            var result = values.Any() ? values.Max() : 0;

            // Example with symbolsToWin 3: a horizontal best of 3 gives 3 % 3 = 0 and returns 100.
            // A diagonal best of 3 becomes 3.423, leaves 0.423 and returns about 114.1.
            return result >= symbolsToWin ? result % symbolsToWin > 0 ? 100 * 1.141f : 100 : result;
        }

        public float GetMaximumValue(int symbolsToWin) {
            return 100;
        }
    }
}
