/*
 * Medium difficulty tries offence before defence. A non-null base move is replaced by a candidate
 * from either side's cost-sum list, with the side chosen 50/50, and openings come from ranks 10%
 * to 35% down the ranked list.
 */
using Assets.Scripts.src.app;
using Assets.Scripts.src.game.ai.Strategy;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.src.game.ai
{
    public class AIMedium : AIEngine
    {
        // Priority 
        private static readonly List<IAIStrategy> STRATEGIES = new List<IAIStrategy>()
        {
            new AggresiveFinishingAIStrategy(),
            new OffensiveAIStrategy(),
            new DefensiveAIStrategy(),
            new BestValueMoveAIStrategy(),
        };

        /// <summary>
        /// The static list is shared by every AIMedium instance.
        /// </summary>
        public AIMedium(int w, int h, int symbolsToWin, GameEngine gameEngine) : base(w, h, symbolsToWin, gameEngine, STRATEGIES)
        {
            Log.Debug("START AIMedium");
        }
        
        public override Position GetBestMove()
        {
            var bestMove = base.GetBestMove();
            if (bestMove == null)
            {
                return null;
            }
            
            // The opponent's board or its own is chosen with equal odds.
            var resault = m_BoardByType[Random.value >= 0.5f ? m_OponentType : m_RequestType].GetPositionsByCostSumAdvanced(0f, 2);
            if (resault == null || resault.Count == 0)
            {
                Log.Debug("AIEasy Override === base GetBestMove position Random");
                return bestMove;
            }
            var chance = 1f;

            Log.Debug("AIEasy Override === GetPositionsByCostSum position Best");
            // With chance at 1, the top candidate is returned only when Random.value reaches 1;
            // otherwise a random candidate is returned.
            return Random.value >= chance ? resault[0] : Randomizer.RandomFromList(resault);
        }
        
        public override Position GetFirstBestMove(float rangeStart = 0, float rangeEnd = 0)
        {
            return base.GetFirstBestMove(0.1f, 0.35f);
        }
    }
}
