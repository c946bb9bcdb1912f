/*
 * Chooses a move by falling back through board queries. It tries the player board's cost-filtered
 * pick first, then expansion-based picks from both boards, and returns null only when all three
 * give nothing.
 */
using UnityEngine;

namespace Assets.Scripts.src.game.ai.Strategy {
    public class BestValueMoveAIStrategy : AIStrategyBase, IAIStrategy {
        public Position GetMove() {
            var playerPosition = m_PlayerBoard.GetPositionsByCostFiterOneWaySumRandom();
            if (playerPosition !=null) {
                Log.Debug("GetPositionsByCostFiterOneWaySumRandom"); 
                       return playerPosition;
            }
                
            var position = m_PlayerBoard.GetPositionsByExpansionSumRandom();
            var oponentPosition = m_OponentBoard.GetPositionsByExpansionSumRandom();

            if (position != null && oponentPosition != null) {
                Log.Debug("AI 2.2 hra lepsi");
                    // Random.value is Unity's random float between 0 and 1, so when both boards
                    // offer a move each is chosen about half the time.
                    return  Random.value >= 0.5 ? oponentPosition : position;
            }

            if (position != null) {
                Log.Debug("AI 2.2 hra iba player");
                return position;
            }

            if (oponentPosition != null) {
                Log.Debug("AI 2.2 hra iba opnent");
                return oponentPosition;
            }

            return null;
        }
    }
}
