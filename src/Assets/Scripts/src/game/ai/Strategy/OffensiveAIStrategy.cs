/*
 * Picks attacking moves from the positions that m_PlayerBoard reports as critical along diagonals
 * or along verticals and horizontals, using the base class rates as both thresholds. GetMove
 * returns one random diagonal position, falls back to a vertical or horizontal one, or returns
 * null. GetMoves returns all positions of both kinds.
 */
using System.Collections.Generic;

namespace Assets.Scripts.src.game.ai.Strategy
{
    public class OffensiveAIStrategy : AIStrategyBase, IAIStrategy
    {
        public OffensiveAIStrategy()
        {
        }

        public Position GetMove()
        {
            // Both lists are computed up front, even when a diagonal hit leaves the second one
            // unused.
            List<Position> ciritcalPlayerDiag = m_PlayerBoard.GetCriticalDiagPosition(m_CriticalBlockedDiagonalRate, m_CriticalBlockedDiagonalRate);
            List<Position> ciritcalPlayerVH = m_PlayerBoard.GetCriticalVHPosition(m_CriticalBlockedPerpendicularRate, m_CriticalBlockedPerpendicularRate);

            if (ciritcalPlayerDiag.Count > 0)
            {
                Log.Debug("ciritcalPlayerDiag DIAG");
                return Randomizer.RandomFromList(ciritcalPlayerDiag);
            }
            else
            {
                if(ciritcalPlayerVH.Count > 0)
                {
                    Log.Debug("ciritcalPlayerVH DIAG");
                    return Randomizer.RandomFromList(ciritcalPlayerVH);
                }
            }

            return null;

        }


        public List<Position> GetMoves()
        {
            List<Position> returnee = new List<Position>();

            // Both lists are read from m_PlayerBoard, diagonal ones first; a position found in
            // both kinds appears twice in the result.
            List<Position> ciritcalOponentDiag = m_PlayerBoard.GetCriticalDiagPosition(m_CriticalBlockedDiagonalRate, m_CriticalBlockedDiagonalRate);
            List<Position> ciritcalOponentVH = m_PlayerBoard.GetCriticalVHPosition(m_CriticalBlockedPerpendicularRate, m_CriticalBlockedPerpendicularRate);

            if (ciritcalOponentDiag.Count > 0)
            {
                Log.Debug("ciritcalOponentDiag DIAG");
                returnee.AddRange(ciritcalOponentDiag);
            }

            if (ciritcalOponentVH.Count > 0)
            {
                Log.Debug("ciritcalOponentVH DIAG");
                returnee.AddRange(ciritcalOponentVH);
            }

            return returnee;
        }
    }
}
