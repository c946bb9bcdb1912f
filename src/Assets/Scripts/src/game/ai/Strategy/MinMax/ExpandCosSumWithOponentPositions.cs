/*
 * Generates the children of a search node from both boards, so squares valued for the other side
 * compete with the mover's own. Each board yields candidates ranked by _SumExpandWaysAndCostSum.
 * The two lists are merged and sorted highest first, the top numberOfChildren are kept, and each
 * becomes a child through the inherited ProcessPosition. A node that already has children gets
 * them back unchanged.
 */
using Assets.Scripts.src.game.ai.Strategy.MinMax;
using System.Collections.Generic;
using System.Linq;

namespace Assets.Scripts.src.game.ai.Strategy.MinMax
{
    public class ExpandCosSumWithOponentPositions : BaseChildSpecifiacationMethod, INodeChildrenSpecificationMethod
    {
        public ExpandCosSumWithOponentPositions()
        {
        }

        public List<Node> GetChildren(Node node, bool isPlayerTurn, int playerSymbol, int numberOfChildren, int symbolsToWin)
        {
            if (!node._Children.Any())
            {
                List<Position> allPositions;
                if (isPlayerTurn)
                {
                    // Each board is asked with numberOfChildren - 1 as its limit, and the merged
                    // list is cut to numberOfChildren afterwards.
                    allPositions = node._PlayerBoardState.GetPositionsByLimitations(x => x._SumExpandWaysAndCostSum, 0, numberOfChildren-1);
                    allPositions.AddRange(node._OponentBoardState.GetPositionsByLimitations(x => x._SumExpandWaysAndCostSum, 0, numberOfChildren - 1));
                    // Sorting before the cut keeps the best values across both boards.
                    // OrderByDescending is stable, so on ties the mover's board entries stay
                    // ahead.
                    allPositions =((allPositions.OrderByDescending(x => x._SumExpandWaysAndCostSum)).ToList());
                    allPositions = allPositions.Count > numberOfChildren ? allPositions.GetRange(0, numberOfChildren).ToList() : allPositions;
                }
                else
                {
                    allPositions = node._OponentBoardState.GetPositionsByLimitations(x => x._SumExpandWaysAndCostSum,0, numberOfChildren-1);
                    allPositions.AddRange(node._PlayerBoardState.GetPositionsByLimitations(x => x._SumExpandWaysAndCostSum,0, numberOfChildren - 1));
                    allPositions =((allPositions.OrderByDescending(x => x._SumExpandWaysAndCostSum)).ToList());
                    allPositions = allPositions.Count > numberOfChildren ? allPositions.GetRange(0, numberOfChildren).ToList() : allPositions;
                }

                // Distinct runs after the cut, so equal entries can leave fewer children than
                // numberOfChildren.
                allPositions = allPositions.Distinct().ToList();
                foreach (var position in allPositions)
                {
                    Node n = ProcessPosition(node, isPlayerTurn, playerSymbol, symbolsToWin, position);
                    node._Children.Add(n);
                }
            }
            return node._Children;
        }
    }
}
