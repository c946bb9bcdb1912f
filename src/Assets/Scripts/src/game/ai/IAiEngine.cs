using Assets.Scripts.src.app.ui.Boosts;
using strange.extensions.signal.impl;
using UnityEngine;

namespace Assets.Scripts.src.game.ai
{
    /// <summary>
    /// Interface defining what needs to be implement in order to make workable AI
    /// </summary>
    public interface IAIEngine
    {
        /// <summary>
        /// Dispatch after fibnishig current number crunching 
        /// </summary>
        Signal SIGNAL_COMPLETED { get; }
        /// <summary>
        /// Dispatch after starting number crunching 
        /// </summary>
        Signal SIGNAL_START { get; }
        /// <summary>
        /// Call before the first move which detect the module is set to draw
        /// </summary>
        /// <param name="onlyHuman">don't detect whether the game was set to draw powered with boards</param>
        /// <returns></returns>
        bool IsDraw(bool onlyHuman = false);

        /// <summary>
        /// Check whether the player could set the victory selected token
        /// </summary>
        /// <param name="symbolType"></param>
        /// <returns></returns>
        bool CanWin(int symbolType);

        /// <summary>
        /// Find fisrt/forst solid best move. Can be overraided by critical/any/all best moves
        /// </summary>
        /// <param name="rangeStart"></param>
        /// <param name="rangeEnd"></param>
        /// <returns></returns>
        Position GetFirstBestMove(float rangeStart = 0f, float rangeEnd = 0f);

        /// <summary>
        /// Start calculatio next AI move
        /// </summary>
        /// <param name="type"></param>
        void Calulate(int type);

        /// <summary>
        /// Get best position
        /// </summary>
        /// <returns></returns>
        Position GetBestMove();


        Position GetBestMove(int x, int y, int type);

        /// <summary>
        /// Get all moves above threshold set in configs
        /// </summary>
        InspectorHint GetInspectorMoves();

        /// <summary>
        /// Whether a calculation is running
        /// </summary>
        /// <returns></returns>
        bool IsCalculating();

        /// <summary>
        /// Reset AI state
        /// </summary>
        void Reset();

        /// <summary>
        /// Undo last move
        /// </summary>
        /// <param name="pos"></param>
        void Undo(Position pos);
    }
}
