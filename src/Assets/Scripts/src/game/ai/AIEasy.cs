/*
 * Easy AI that reshuffles the base engine's choice with randomness, built on a shared
 * aggressive-finishing and defensive strategy list.
 */
using System.Collections.Generic;
using Assets.Scripts.src.game.ai.Strategy;

namespace Assets.Scripts.src.game.ai
{
    public class AIEasy : AIEngine
    {
        private static readonly List<IAIStrategy> STRATEGIES = new List<IAIStrategy>
    {
        new AggresiveFinishingAIStrategy(),
        new DefensiveAIStrategy()
    };

        public AIEasy(int w, int h, int symbolsToWin, GameEngine gameEngine) : base(w, h, symbolsToWin, gameEngine, STRATEGIES)
        {
            Log.Debug("START AIEasy");
        }

        public override Position GetBestMove()
        {
            Position p = base.GetBestMove();

            if (p == null) return null;

            // About 30 percent of the time it reads the opponent's board instead of its own; with
            // no candidates, the base move stands.
            var positions = m_BoardByType[(UnityEngine.Random.value >= 0.7f ? m_OponentType : m_RequestType)].GetPositionsByCostSumAdvanced(0.0f, 2);
            if (positions == null || positions.Count == 0)
            {
                Log.Debug("AIEasy Override === base GetBestMove position Random");
                return p;
            }

            var minProb = 1f;

            // With minProb at 1, the first position is taken only when Random.value is exactly 1,
            // so almost every call returns a random candidate.
            return (UnityEngine.Random.value >= minProb ? positions[0] : Randomizer.RandomFromList(positions));
        }

        public override Position GetFirstBestMove(float rangeStart = 0, float rangeEnd = 0)
        {
            // The caller's range is ignored; 0.1 to 0.35 is passed every time.
            return base.GetFirstBestMove(0.1f, 0.35f);
        }
    }
}
