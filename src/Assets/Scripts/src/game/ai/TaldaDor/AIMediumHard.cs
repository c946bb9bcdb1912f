/*
 * One of the engines AISelector can hand out for difficulty 4, and the one AIManager rebuilds on
 * Undo at that difficulty. It sets the hard base's single skip chance through SetupProbs.
 */
using Assets.Scripts.src.app.ui.Boosts;

namespace Assets.Scripts.src.game.ai.TaldaDor
{
    internal class AIMediumHard : AIPropabilityHardBase, IAIEngine
    {
        public AIMediumHard(LineBoard game, int width, int height, int symbolsToWin) : base(game, width, height, symbolsToWin)
        {
            SetupProbs();
        }

        public AIMediumHard(int width, int height, int symbolsToWin) : base(width, height, symbolsToWin)
        {
            SetupProbs();
        }

        public void SetupProbs()
        {
            // FuckUpProb rises from 0 by 13 per step up to 75, with critAIprob at 80.
            SetupProps(0, 13, 75, 80);
        }
    }
}
