/*
 * Plain settings holder for a match: grid width and height, the run length needed to win, and the
 * AI difficulty.
 */
using Assets.Scripts.src.game.ai;

namespace Assets.Scripts.src.game
{
    public class BoardMetadata
    {
        public BoardMetadata()
        {
        }

        public int _DimensionX
        {
            get; set;
        }

        public int _DimensionY
        {
            get; set;
        }

        public int _SymbolsToWin
        {
            get; set;
        }

        public Difficulty _Difficulty
        {
            get; set;
        }
    }
}
