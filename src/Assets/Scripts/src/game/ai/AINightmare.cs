/*
 * Strongest setting: it checks defence before offence and finishing, uses the base move unchanged,
 * and draws openings from the top 20% of ranked cells.
 */
using System.Collections.Generic;
using Assets.Scripts.src.game.ai.Strategy;

namespace Assets.Scripts.src.game.ai
{
    /// <summary>
    /// The static strategy list is shared by all AINightmare instances.
    /// </summary>
    public class AINightmare : AIEngine
    {
        // Priority 
        private static readonly List<IAIStrategy> STRATEGIES = new List<IAIStrategy>()
        {
            new DefensiveAIStrategy(),
            new OffensiveAIStrategy(),
            new AggresiveFinishingAIStrategy(),
            new BestValueMoveAIStrategy(),
        };
        
        public AINightmare(int w, int h, int symbolsToWin, GameEngine gameEngine) : base(w, h, symbolsToWin, gameEngine, STRATEGIES)
        {
        }

        public override Position GetFirstBestMove(float rangeStart = 0, float rangeEnd = 0)
        {
            return base.GetFirstBestMove(0, 0.2f);
        }
    }
}
