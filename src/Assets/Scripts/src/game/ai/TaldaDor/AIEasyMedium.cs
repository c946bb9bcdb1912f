/*
 * Configures the probability-based engine that AIManager uses for difficulty 2. Both constructors
 * call SetupProps, which sets the ramp values once.
 */
using Assets.Scripts.src.app.ui.Boosts;

namespace Assets.Scripts.src.game.ai.TaldaDor
{
    class AIEasyMedium : AIPropabilityBase, IAIEngine
    {
        public AIEasyMedium(LineBoard game, int width, int height, int symbolsToWin) : base(game, width, height, symbolsToWin)
        {
            SetupProps();
        }

        public AIEasyMedium(int width, int height, int symbolsToWin) : base(width, height, symbolsToWin)
        {
            SetupProps();
        }

        public void SetupProps()
        {
            // In order these are FuckUpProbWin 10, FuckUpProbCrit 18, stepCrit 18, stepWin 8,
            // endCrit 90, endWin 70 and critAIprob 80.
            SetupProps(10, 18, 18, 8, 90, 70, 80);
        }
    }
}
