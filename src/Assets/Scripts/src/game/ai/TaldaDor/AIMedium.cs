/*
 * Configures the probability engine that AIManager uses for difficulty 3. Both constructors apply
 * fixed values through SetupProps.
 */
using Assets.Scripts.src.app.ui.Boosts;

namespace Assets.Scripts.src.game.ai.TaldaDor
{
    class AIMedium : AIPropabilityBase, IAIEngine
    {
        public AIMedium(LineBoard game, int width, int height, int symbolsToWin) : base(game, width, height, symbolsToWin)
        {
            SetupProps();

        }

        public AIMedium(int width, int height, int symbolsToWin) : base(width, height, symbolsToWin)
        {
            SetupProps();
        }

        public void SetupProps()
        {
            // Both skip chances start at 0. The crit chance grows by 10 up to 75 and the win
            // chance by 5 up to 50, with critAIprob at 80. On widths 5 and 6 the base replaces
            // stepWin.
            SetupProps(0, 0, 10, 5, 75, 50,80);            
        }
    }
}
