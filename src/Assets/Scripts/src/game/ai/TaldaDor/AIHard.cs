/*
 * Configures the hard probability engine that AIManager uses for difficulty 5. Both constructors
 * apply its values through SetupProbs.
 */
using Assets.Scripts.src.app.ui.Boosts;

namespace Assets.Scripts.src.game.ai.TaldaDor
{
    class AIHard : AIPropabilityHardBase, IAIEngine
    {
        public AIHard(LineBoard game, int width, int height, int symbolsToWin) : base(game, width, height, symbolsToWin)
        {
            SetupProbs();
        }

        public AIHard(int width, int height, int symbolsToWin) : base(width, height, symbolsToWin)
        {
            SetupProbs();
        }

        public void SetupProbs()
        {
           // FuckUpProb starts at 0 and grows by 7 per step once the ramp starts, capped at 60.
           // critAIprob is 80.
           SetupProps(0, 7, 60, 80);
        }


    }
}
