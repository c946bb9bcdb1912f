/*
 * Picks a finishing move from critical lines on the strategy's own player board. Diagonal
 * candidates are tried first, then vertical and horizontal ones. It chooses at random within the
 * first non-empty list and returns null when both lists are empty.
 */
using System;
using UnityEngine;
using Random = System.Random;

namespace Assets.Scripts.src.game.ai.Strategy {
    public class AggresiveFinishingAIStrategy : AIStrategyBase, IAIStrategy {
        public Position GetMove() {
            // Both lists are built up front, even when the diagonal list decides the move.
            var ciritcalOponentDiag = m_PlayerBoard.GetCriticalDiagPosition(m_CriticalBlockedDiagonalRate,
                m_CriticalOpenDiagonalRate);
            var ciritcalOponentVH = m_PlayerBoard.GetCriticalVHPosition(m_CriticalBlockedPerpendicularRate,
                m_CriticalOpenPerpendicularRate);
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
    }
}
