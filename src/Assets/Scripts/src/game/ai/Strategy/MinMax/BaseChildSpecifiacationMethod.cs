using System.Collections.Generic;
using System.Linq;

namespace Assets.Scripts.src.game.ai.Strategy.MinMax {
    public class BaseChildSpecifiacationMethod {
        protected static Node ProcessPosition(Node node, bool isPlayerTurn, int playerSymbol, int symbolsToWin,
            Position position) {
            var playerBoardCopy = new Board(node._PlayerBoardState);
            var oponentBoardCopy = new Board(node._OponentBoardState);
            var player = isPlayerTurn ? playerSymbol : InGameCore.Instace._GameLogic.ReverseSymbol(playerSymbol);
            var oponent = isPlayerTurn ? InGameCore.Instace._GameLogic.ReverseSymbol(playerSymbol) : playerSymbol;

            var pos = position.Clone();

            var positions = node._PlayerBoardState.GetPlayerPositions(player);
            positions.AddRange(node._OponentBoardState.GetPlayerPositions(oponent));
            {
                pos._Type = playerSymbol;
                positions.Add(pos);
                playerBoardCopy.Clear();
                BoardHelper.SetTiles(positions.Select(x => new Tile(x._X, x._Y, x._Type)).ToList(), playerBoardCopy);
                BoardHelper.SumBoard(player, playerBoardCopy,
                    positions.Select(x => new Tile(x._X, x._Y, x._Type)).Where(x => x._Type == player).ToList(),
                    symbolsToWin);
                BoardHelper.ExpandBoard(
                    playerBoardCopy.GetEmptyPositions().Select(x => new Tile(x._X, x._Y, (int) EImages.None)).ToList(),
                    playerBoardCopy, player,
                    symbolsToWin);

                oponentBoardCopy.Clear();
                BoardHelper.SetTiles(positions.Select(x => new Tile(x._X, x._Y, x._Type)).ToList(), oponentBoardCopy);
                BoardHelper.SumBoard(oponent, oponentBoardCopy,
                    positions.Select(x => new Tile(x._X, x._Y, x._Type)).Where(x => x._Type == oponent).ToList(),
                    symbolsToWin);
                BoardHelper.ExpandBoard(
                    oponentBoardCopy.GetEmptyPositions()
                        .Select(x => new Tile(x._X, x._Y, (int) EImages.None))
                        .ToList(),
                    oponentBoardCopy, oponent,
                    symbolsToWin);
            }



            var child =
                new Node {
                    _PlayerBoardState = playerBoardCopy,
                    _OponentBoardState = oponentBoardCopy,
                    _Move = position,
                    _Score = isPlayerTurn ? int.MinValue + 1 : int.MaxValue - 1,

                };
                return child;
        }
    }
}
