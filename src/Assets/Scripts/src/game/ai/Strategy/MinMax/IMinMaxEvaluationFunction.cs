/*
 * Scores a board for a player symbol, given the length of run that wins.
 */
namespace Assets.Scripts.src.game.ai.Strategy.MinMax
{
    public interface IMinMaxEvaluationFunction
    {
        float Evaluate(Board board, int symbolsToWin, int playerSymbol);

        float GetMaximumValue(int symbolsToWin);
    }
}
