/*
 * Holds the settings a MinMaxStrategy is built from: win length, player symbol, search depth,
 * children per node, evaluation function and child-selection method.
 */
using Assets.Scripts.src.game.ai.Strategy.MinMax;

namespace Assets.Scripts.src.game.ai.Strategy.MinMax
{
    public class StrategyParams
    {
        public int _SymbolsToWin { get; set; }
        public int _PlayerSymbol { get; set; }
        public int _Depth { get; set; }
        public int _NumberOfOptions { get; set; }
        public IMinMaxEvaluationFunction _EvalFunction { get; set; }
        public INodeChildrenSpecificationMethod _ChildSpecMethod { get; set; }

    }
}
