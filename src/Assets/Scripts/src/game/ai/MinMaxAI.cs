/*
 * Configures the base AIEngine with a strategy list: by default that list holds one
 * MinMaxStrategy, and the second constructor accepts any list.
 */
using System.Collections.Generic;
using Assets.Scripts.src.game.ai.Strategy;
using Assets.Scripts.src.game.ai.Strategy.MinMax;

namespace Assets.Scripts.src.game.ai {
    public class MinMaxAi : AIEngine {
        public MinMaxAi(int w, int h, int symbolsToWin, GameEngine gameEngine) : base(w, h, symbolsToWin, gameEngine,
            new List<IAIStrategy> {
                new MinMaxStrategy()
            }
        ) {
        }

        public MinMaxAi(int w, int h, int symbolsToWin, GameEngine gameEngine, List<IAIStrategy> strategies)
            : base(w, h, symbolsToWin, gameEngine, strategies) {
        }

        /// <summary>
        /// Adds no behaviour; the move comes from the base AIEngine.
        /// </summary>
        public override Position GetBestMove() {
            return base.GetBestMove();
        }
    }
}
