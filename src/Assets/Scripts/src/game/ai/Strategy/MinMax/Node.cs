/*
 * Holds one search-tree node: the two evaluated boards after a move, the move itself, a score and
 * children built on demand. GetChildren merges the best-ranked positions from both boards. For
 * each one it rebuilds both boards from scratch with the move added, re-sums and re-expands each
 * board for its own side, and wraps them in a child node with an extreme starting score. The
 * Visualize overloads print the node and its subtree as indented text.
 */
using Assets.Scripts.src.game.ai.Strategy.MinMax;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Assets.Scripts.src.game.ai.Strategy.MinMax
{
    public class Node
    {
        /// <summary>
        /// current player figures
        /// </summary>
        public Board _PlayerBoardState { get; set; }
        /// <summary>
        /// current oponent figures
        /// </summary>
        public Board _OponentBoardState { get; set; }
        /// <summary>
        /// move this node was processed after
        /// </summary>
        public Position _Move { get; set; }
        public List<Node> _Children { get; set; }
        public float _Score { get; set; }
        /// <summary>
        /// A node is terminal when the player board has no empty position left.
        /// </summary>
        public bool _IsTerminalNode
        {
            get
            {
                return !_PlayerBoardState.GetEmptyPositions().Any();
            }
        }

        public Node()
        {
            _Children = new List<Node>();
        }

        /// <summary>
        /// depth serves both as each board's candidate limit (depth - 1) and as the cap on the
        /// merged, sorted list. Children that already exist are returned without rebuilding.
        /// </summary>
        public List<Node> GetChildren(bool playerTurn, int playerType, int depth, int symbolsToWin)
        {
            if (!_Children.Any())
            {
                List<Position> allPositions;
                if (playerTurn)
                {
                    allPositions = _PlayerBoardState.GetPositionsByLimitations(x => x._SumExpandWaysAndCostSum,0, depth -1);
                    allPositions.AddRange(_OponentBoardState.GetPositionsByLimitations(x => x._SumExpandWaysAndCostSum, 0, depth - 1));
                    allPositions = (allPositions.OrderByDescending(x => x._SumExpandWaysAndCostSum)).ToList();
                    allPositions = allPositions.Count > depth ? allPositions.GetRange(0, depth).ToList() : allPositions;
                }
                else
                {
                    allPositions = _OponentBoardState.GetPositionsByLimitations(x => x._SumExpandWaysAndCostSum,0, depth-1);
                    allPositions.AddRange(_PlayerBoardState.GetPositionsByLimitations(x => x._SumExpandWaysAndCostSum,0, depth - 1));
                    allPositions = (allPositions.OrderByDescending(x => x._SumExpandWaysAndCostSum)).ToList();
                    allPositions = allPositions.Count > depth ? allPositions.GetRange(0, depth).ToList() : allPositions;
                }
                // Duplicates are removed after the cut, so the node can end up with fewer than
                // depth children.
                allPositions = allPositions.Distinct().ToList();
                foreach (var position in allPositions)
                {
                    // New board objects are built from the parent's so that Clear and the rebuild
                    // below act on them and not on the parent's boards.
                    Board playerBoardClone = new Board(_PlayerBoardState);
                    Board oponentBoardClone = new Board(_OponentBoardState);

                    // player is the mover's symbol and oponent the other one: playerType and its
                    // reverse when playerTurn is set, swapped otherwise.
                    int player = playerTurn ? playerType : InGameCore.Instace._GameLogic.ReverseSymbol(playerType);
                    int oponent = playerTurn ? InGameCore.Instace._GameLogic.ReverseSymbol(playerType) : playerType ;

                    // The type is set on the clone, while the child's _Move keeps the original
                    // position object.
                    Position pos = position.Clone();

                    // The occupied set holds player stones from the player board, oponent stones
                    // from the oponent board, and the new move stamped with playerType.
                    List<Position> occupiedPositions = _PlayerBoardState.GetPlayerPositions(player);
                    occupiedPositions.AddRange(_OponentBoardState.GetPlayerPositions(oponent));
                    pos._Type = playerType;
                    occupiedPositions.Add(pos);

                    playerBoardClone.Clear();
                    // Empty positions are read after SetTiles, so the new move is no longer among
                    // the squares passed to ExpandBoard.
                    BoardHelper.SetTiles(occupiedPositions.Select(x => new Tile(x._X, x._Y, x._Type)).ToList(), playerBoardClone);
                    BoardHelper.SumBoard(player, playerBoardClone, occupiedPositions.Select(x => new Tile(x._X, x._Y, x._Type)).Where(x => x._Type == (player)).ToList(), symbolsToWin);
                    BoardHelper.ExpandBoard(playerBoardClone.GetEmptyPositions().Select(x => new Tile(x._X, x._Y, Tile.TYPE_NONE)).ToList(), playerBoardClone, player, symbolsToWin);


                    // The opponent clone gets the same stones but is summed and expanded for
                    // oponent, so the two boards carry values for different sides.
                    oponentBoardClone.Clear();
                    BoardHelper.SetTiles(occupiedPositions.Select(x => new Tile(x._X, x._Y, x._Type)).ToList(), oponentBoardClone);
                    BoardHelper.SumBoard(oponent, oponentBoardClone, occupiedPositions.Select(x => new Tile(x._X, x._Y, x._Type)).Where(x => x._Type == oponent).ToList(), symbolsToWin);
                    BoardHelper.ExpandBoard(oponentBoardClone.GetEmptyPositions().Select(x => new Tile(x._X, x._Y, Tile.TYPE_NONE)).ToList(), oponentBoardClone, oponent, symbolsToWin);

                    // Children start at a near-extreme score: Int32.MinValue + 1 when playerTurn,
                    // and Int32.MaxValue - 1 otherwise.
                    Node node = new Node
                    {
                        _PlayerBoardState = playerBoardClone,
                        _OponentBoardState = oponentBoardClone,
                        _Move = position,
                        _Score = playerTurn ? Int32.MinValue + 1 : Int32.MaxValue - 1,
                    };
                    _Children.Add(node);
                }
            }
            return _Children;
        }

        /// <summary>
        /// Prints this node and up to 8 further levels of children, each level indented nine more
        /// spaces.
        /// </summary>
        public string Visualize()
        {
            var returner = new StringBuilder();

            returner.Append(_PlayerBoardState.Visualize());
            returner.AppendLine();
            returner.Append(_Score);
            returner.AppendLine();
            foreach (var child in _Children)
            {
                returner.Append(child.Visualize("         ", 8));
            }

            return returner.ToString();
        }

        public string Visualize(int depth)
        {
            var returner = new StringBuilder();

            returner.Append(_PlayerBoardState.Visualize());
            returner.AppendLine();
            returner.Append(_Score);
            returner.AppendLine();
            // With depth 0 only this node is printed; each step down lowers depth by one.
            if (depth > 0)
            {
                foreach (var child in _Children)
                {
                    returner.Append(child.Visualize("         ", depth - 1));
                }
            }

            return returner.ToString();
        }

        /// <summary>
        /// before goes to the board printout and in front of the score. After Visualize(2), the
        /// grandchildren print 18 spaces in and stop there.
        /// </summary>
        public string Visualize(string before, int depth)
        {
            var returner = new StringBuilder();

            returner.Append(_PlayerBoardState.Visualize(before));
            returner.AppendLine();
            returner.Append(before);
            returner.Append(_Score);
            returner.AppendLine();
            if (depth > 0)
            {
                foreach (var child in _Children)
                {
                    returner.Append(child.Visualize("         " + before, depth - 1));
                }
            }

            return returner.ToString();
        }
    }
}
