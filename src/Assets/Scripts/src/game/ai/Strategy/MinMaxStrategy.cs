/*
 * Chooses the AI's move by min-max search. It wraps the current player and opponent boards in a
 * root node, has MinMax score the tree to the set depth, and picks randomly among the root
 * children tied for the best score.
 */
using Assets.Scripts.src.game.ai.Strategy.MinMax;
using System;
using System.Linq;

namespace Assets.Scripts.src.game.ai.Strategy
{
    public class MinMaxStrategy : AIStrategyBase, IAIStrategy
    {
        private MinMax.MinMax m_MinMax;
        private int m_depth;

        public MinMaxStrategy()
        {
            m_depth = 4;
            // Defaults are depth 4 and 4 children per node, using m_symbolsToWin and
            // m_playerSymbol as they stand when the constructor runs.
            m_MinMax = new MinMax.MinMax(4, m_symbolsToWin, m_playerSymbol, new BasicPointsForWinFunction(), new ExpandCosSumWithOponentPositions());
        }

        public MinMaxStrategy(StrategyParams constrParams)
        {
            m_MinMax = new MinMax.MinMax(constrParams._NumberOfOptions, constrParams._SymbolsToWin, constrParams._PlayerSymbol, constrParams._EvalFunction, constrParams._ChildSpecMethod);
            m_depth = constrParams._Depth;
        }

        public Position GetMove()
        {
            Node node = new Node()
            {
                _PlayerBoardState = m_PlayerBoard,
                _OponentBoardState = m_OponentBoard,
                _Score = Int32.MinValue
            };
            if (m_MinMax == null)
            {
                m_MinMax = new MinMax.MinMax(4, m_symbolsToWin, m_playerSymbol, new BasicPointsForWinFunction(), new ExpandCosSumWithOponentPositions());
            }

            // The root is processed with the reversed symbol, and ProcessNode flips it again when
            // asking for the root's children.
            Node processedGameState = m_MinMax.ProcessNode(node, BoardHelper.ReverseSymbol(m_playerSymbol), m_depth, Int32.MinValue, Int32.MaxValue);
            
            // Children within 0.01 of the best score count as tied; null is returned when no child
            // is chosen.
            var bestChild = Randomizer.RandomFromList(processedGameState._Children.Where(x => Math.Abs(x._Score - processedGameState._Children.Max(y => y._Score)) < 0.01).ToList());

            if (bestChild != null)
            {
                return bestChild._Move;
            }
            return null;
        }
    }
}
