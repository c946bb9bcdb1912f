/*
 * Finds blocking moves from critical lines on the opponent's board. GetMove prefers diagonal
 * candidates over vertical and horizontal ones and picks one at random, or returns null. GetMoves
 * returns every candidate instead.
 */
using System.Collections.Generic;

namespace Assets.Scripts.src.game.ai.Strategy {
    public class DefensiveAIStrategy : AIStrategyBase, IAIStrategy {
        public Position GetMove() {
            var ciritcalOponentDiag = m_OponentBoard.GetCriticalDiagPosition(m_CriticalBlockedDiagonalRate, m_CriticalOpenDiagonalRate);
            // The open and blocked thresholds come from AIStrategyBase and stay at 0 unless the
            // rate setters have been called.
            var ciritcalOponentVH = m_OponentBoard.GetCriticalVHPosition(m_CriticalBlockedPerpendicularRate, m_CriticalOpenPerpendicularRate);
            if (ciritcalOponentDiag.Count > 0) {
                Log.Debug("ciritcalOponentDiag DIAG");
                return Randomizer.RandomFromList(ciritcalOponentDiag);
            }
            if (ciritcalOponentVH.Count > 0) {
                Log.Debug("ciritcalOponentVH DIAG");
                return Randomizer.RandomFromList(ciritcalOponentVH);
            }

            return null;
        }

        /// <summary>
        /// Never returns null. Diagonal candidates come first, then vertical and horizontal ones,
        /// and a cell in both lists appears twice.
        /// </summary>
        public List<Position> GetMoves() {
            var list = new List<Position>();
            var ciritcalOponentDiag = m_OponentBoard.GetCriticalDiagPosition(m_CriticalBlockedDiagonalRate, m_CriticalOpenDiagonalRate);
            var ciritcalOponentVH = m_OponentBoard.GetCriticalVHPosition(m_CriticalBlockedPerpendicularRate, m_CriticalOpenPerpendicularRate);
            if (ciritcalOponentDiag.Count > 0) {
                Log.Debug("ciritcalOponentDiag DIAG");
                list.AddRange(ciritcalOponentDiag);
            }
            if (ciritcalOponentVH.Count > 0) {
                Log.Debug("ciritcalOponentVH DIAG");
                list.AddRange(ciritcalOponentVH);
            }

            return list;
        }
    }
}
