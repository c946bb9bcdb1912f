/*
 * Contract for a game AI that checks for a draw or possible win, picks moves, gives inspector
 * hints, and can reset or undo a position.
 */
using Assets.Scripts.src.app.ui.Boosts;

namespace Assets.Scripts.src.game.ai
{
    public interface ICustomAI
    {
        bool IsDraw();

        bool CanWin(int symbolType);

        Position GetFirstBestMove(int symbolType);

        Position ProcessMove(int x, int y, int symbolType);

        void Reset();

        InspectorHint GetInspectorMoves();

        void Undo(Position pos);
    }

}
