/*
 * An easy AI engine: both constructors pass the board setup to AIPropabilityBase and then call
 * SetupProps, which fixes the base weights to seven constant values.
 */
namespace Assets.Scripts.src.game.ai.TaldaDor
{
    internal class AIEasy : AIPropabilityBase, IAIEngine
    {
        public AIEasy(LineBoard game, int width, int height, int symbolsToWin)
            : base(game, width, height, symbolsToWin)
        {
            this.SetupProps();
        }

        public AIEasy(int width, int height, int symbolsToWin)
            : base(width, height, symbolsToWin)
        {
            this.SetupProps();
        }

        public void SetupProps()
        {
            base.SetupProps(30, 30, 25, 10, 100, 70, 70);
        }
    }
}
