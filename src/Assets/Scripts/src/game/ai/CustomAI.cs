/*
 * Adapts an AIManager to integer board coordinates and symbol codes, and returns its moves as
 * Position objects. The constructor stores width, height, win length, AI symbol and difficulty, so
 * Reset can replace the manager with a fresh one built from the same settings. A human move enters
 * through ProcessMove, and the manager's reply comes back stamped with the AI symbol.
 */
using Assets.Main.src.app.utils.timeoutManager;
using Assets.Scripts.src.app.ui.Boosts;
using Assets.Scripts.src.game.ai.Strategy;
using Assets.Scripts.src.game.ai.TaldaDor;
using strange.extensions.signal.impl;

namespace Assets.Scripts.src.game.ai {
    public class CustomAI : ICustomAI {
        private int m_SymbolsToWin;
        private int m_W;
        private int m_H;
        private int m_AiSymbol;
        private Difficulty m_difficulty;
        private AIManager ai;

        public CustomAI(int mSymbolsToWin, int mW, int mH, int aiSymbol, Difficulty difficulty) {
            m_SymbolsToWin = mSymbolsToWin;
            m_W = mW;
            m_H = mH;
            m_AiSymbol = aiSymbol;
            m_difficulty = difficulty;
            ai = new AIManager(mW, mH, mSymbolsToWin, (int) m_difficulty);
        }

        public bool IsDraw() {
            return ai.Tie();
        }

        public bool CanWin(int symbolType) {
            // Symbol 0 is checked as Figure.AI; any other value is checked as Figure.player.
            if (symbolType == 0) {
                return ai.CanWin(Figure.AI);
            }

            return ai.CanWin(Figure.player);
        }

        public Position GetFirstBestMove(int symbolType) {
            // The returned position carries the caller's symbolType, not m_AiSymbol.
            var move = ai.GetFirstBestMove();
            return new Position {
                _X = move.X,
                _Y = move.Y,
                _Type = symbolType
            };
        }

        public Position ProcessMove(int x, int y, int symbolType) {
            var move = ai.GetBestMove(new Vector2(x, y));
            return new Position {
                _X = move.X,
                _Y = move.Y,
                _Type = m_AiSymbol
            };
        }

        public void Reset() {
            ai = new AIManager(m_W, m_H, m_SymbolsToWin, (int) m_difficulty);
        }

        public void Undo(Position pos) {
            // Only the coordinates of pos are used; the tile is sent as Figure.empty.
            ai.Undo(new TaldaDor.Tile(pos._X, pos._Y, Figure.empty));
        }

        public InspectorHint GetInspectorMoves() {
            return ai.GetInspector();
        }
    }
}
