/*
 * Hard difficulty ranks strategies as finishing, defence, offence, then best value. A non-null
 * base move is usually replaced by a random pick from cost-sum candidates, and openings come from
 * the top 15% of ranked cells.
 */
using Assets.Scripts.src.app;
using Assets.Scripts.src.game.ai.Strategy;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.src.game.ai
{
    /// <summary>
    /// Because the list is static, all AIHard instances share one set of strategy objects.
    /// </summary>
    public class AIHard : AIEngine
    {
        // Priority 
        private static readonly List<IAIStrategy> STRATEGIES = new List<IAIStrategy>()
        {
            new AggresiveFinishingAIStrategy(),
            new DefensiveAIStrategy(),
            new OffensiveAIStrategy(),
            new BestValueMoveAIStrategy(),
        };

        public AIHard(int w, int h, int symbolsToWin, GameEngine gameEngine) : base(w, h, symbolsToWin, gameEngine, STRATEGIES)
        {
            Log.Debug("START AIMedium");
        }
        
        public override Position GetBestMove()
        {
            // A null base move means no side can still win, and it is passed through so callers
            // see the draw.
            var bestMove = base.GetBestMove();
            if (bestMove == null)
            {
                return null;
            }
            
            // About 65% of the time the opponent's board is scored, otherwise its own.
            var resault = m_BoardByType[Random.value >= 0.35f  ? m_OponentType : m_RequestType].GetSumExpandWaysAndCostSumAdvanced(0.3f, 2);
            if (resault == null || resault.Count == 0)
            {
                Log.Debug("AIHard === GetBestMove position");
                return bestMove;
            }
            var chance = 1f;

            // Since chance is 1, the base move is kept only when Random.value reaches 1; otherwise
            // a random candidate replaces it.
            if (Random.value >= chance)
            {
                Log.Debug("AIHard === GetBestMove position");
                return bestMove;
            }
            
            Log.Debug("AIHard === GetPositionsByCostSum position Random");
            return Randomizer.RandomFromList(resault);
        }
        
        public override Position GetFirstBestMove(float rangeStart = 0, float rangeEnd = 0)
        {
            return base.GetFirstBestMove(0f, 0.15f);
        }
    }
}
