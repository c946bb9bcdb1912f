/*
 * Implements IAIEngine over an ICustomAI, mostly by forwarding calls. Calulate does no search
 * itself: it marks the engine busy and, after a one-second timeout, dispatches SIGNAL_COMPLETED
 * and clears the flag. A listener can then ask GetBestMove for the reply. The parameterless
 * GetBestMove takes the move to answer from the game engine's UndoPreview.
 */
using Assets.Main.src.app.utils.timeoutManager;
using Assets.Scripts.src.app.ui.Boosts;
using strange.extensions.signal.impl;
using InspectorHint = Assets.Scripts.src.app.ui.Boosts.InspectorHint;

namespace Assets.Scripts.src.game.ai {
    public class CustomAIEngine : IAIEngine {
        public Signal m_signalCompleted = new Signal();
        public Signal m_signalStart = new Signal();

        private float m_aiDelay = 1f;
        private ICustomAI m_customAi;
        private GameEngine m_engine;
        /// <summary>
        /// True from Calulate until its timeout callback has run.
        /// </summary>
        private bool m_Calculating;

        public CustomAIEngine(ICustomAI mCustomAi, GameEngine mEngine, int aiPlayer) {
            m_customAi = mCustomAi;
            m_engine = mEngine;
            _AiPlayer = aiPlayer;
        }

        public int _AiPlayer {
            get;
            set;
        }

        public Signal SIGNAL_COMPLETED {
            get {
                return m_signalCompleted;
            }
        }

        public Signal SIGNAL_START {
            get {
                return m_signalStart;
            }
        }

        /// <summary>
        /// onlyHuman does not change the result.
        /// </summary>
        public bool IsDraw(bool onlyHuman = false) {
            return m_customAi.IsDraw();
        }

        public bool CanWin(int symbolType) {
            return m_customAi.CanWin(symbolType);
        }

        /// <summary>
        /// The range arguments are ignored; the move is requested for _AiPlayer.
        /// </summary>
        public Position GetFirstBestMove(float rangeStart = 0f, float rangeEnd = 0f) {
            return m_customAi.GetFirstBestMove(_AiPlayer);
        }

        public void Calulate(int type) {
            m_Calculating = true;
            _AiPlayer = type;
            TimeoutSingleton.Add(1f, () => {
                // Dispatch runs before the flag is cleared, so handlers that run during dispatch
                // still see IsCalculating return true.
                SIGNAL_COMPLETED.Dispatch();
                m_Calculating = false;
            });
        }

        public Position GetBestMove() {
            // The position from UndoPreview is passed to ProcessMove as the move the AI answers.
            var pos = m_engine.UndoPreview();
            return m_customAi.ProcessMove(pos._X, pos._Y, pos._Type);
        }

        public Position GetBestMove(int x, int y, int type) {
            return m_customAi.ProcessMove(x, y, type);
        }

        public InspectorHint GetInspectorMoves() {
            return m_customAi.GetInspectorMoves();
        }

        public bool IsCalculating() {
            return m_Calculating;
        }

        public void Reset() {
            Log.Debug("Custom Ai reset");
            m_customAi.Reset();
        }

        public void Undo(Position pos) {
            Log.Debug("Custom Ai Undo");
            m_customAi.Undo(pos);
        }
    }
}
