/*
 * Produces child nodes of a search node, given whose turn it is and how many children to make.
 */
using System.Collections.Generic;

namespace Assets.Scripts.src.game.ai.Strategy.MinMax
{
    public interface INodeChildrenSpecificationMethod
    {
        List<Node> GetChildren(Node node, bool isPlayerTurn, int playerSymbol, int numberOfChildren, int symbolsToWin);
    }
}
