/*
 * Holds the state shared by the rule-based strategies: the player's and opponent's boards,
 * thresholds for critical diagonal and straight lines, the win length and the player symbol. Each
 * field is set only through these setters. UpdateBoards and the rate setters must therefore run
 * before a subclass's GetMove reads them.
 */
namespace Assets.Scripts.src.game.ai.Strategy {
    public class AIStrategyBase {
        protected Board m_PlayerBoard;
        protected Board m_OponentBoard;
        protected float m_CriticalOpenDiagonalRate;
        protected float m_CriticalBlockedDiagonalRate;
        protected float m_CriticalOpenPerpendicularRate;
        protected float m_CriticalBlockedPerpendicularRate;
        protected int m_symbolsToWin;
        protected int m_playerSymbol;

        public void UpdateBoards(Board playerBoard, Board oponentBoard) {
            m_PlayerBoard = playerBoard;
            m_OponentBoard = oponentBoard;
        }

        public void UpdateDiagonalCriticalRates(float criticalOpenDiagonalRate, float criticalBlockedDiagonalRate) {
            m_CriticalOpenDiagonalRate = criticalOpenDiagonalRate;
            m_CriticalBlockedDiagonalRate = criticalBlockedDiagonalRate;
        }

        /// <summary>
        /// These rates fill the perpendicular fields, which the strategies pass to
        /// GetCriticalVHPosition for vertical and horizontal lines.
        /// </summary>
        public void UpdateVerticalCriticalRates(float criticalOpenVerticalRate, float criticalBlockedVerticalRate) {
            m_CriticalOpenPerpendicularRate = criticalOpenVerticalRate;
            m_CriticalBlockedPerpendicularRate = criticalBlockedVerticalRate;
        }

        public void SetDetails(int symbolstoWin, int playerSymbol) {
            m_symbolsToWin = symbolstoWin;
            m_playerSymbol = playerSymbol;
        }
    }
}
