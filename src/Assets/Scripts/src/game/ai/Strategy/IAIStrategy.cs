/*
 * Strategy contract for picking a move. GetMove takes no arguments, so its inputs come from
 * earlier UpdateBoards, critical-rate and SetDetails calls.
 */
namespace Assets.Scripts.src.game.ai.Strategy
{
    public interface IAIStrategy
    {
        void UpdateBoards(Board playerBoard, Board oponentBoard);
        void UpdateDiagonalCriticalRates(float criticalOpenDiagonalRate, float criticalBlockedDiagonalRate);
        void UpdateVerticalCriticalRates(float criticalOpenVerticalRate, float criticalBlockedVerticalRate);

        void SetDetails(int symbolstoWin, int playerSymbol);
        Position GetMove();
    }
}
