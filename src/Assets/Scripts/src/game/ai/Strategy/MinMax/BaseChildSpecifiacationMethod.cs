/*
 * Builds a child node for a min-max search by applying one move to copies of the parent's two
 * boards. It gathers the pieces of the side to move from the parent's player board and the other
 * side's pieces from its opponent board, appends the new move, and rebuilds each board from that
 * full list. The score starts at Int32.MinValue on the player's turn and at Int32.MaxValue
 * otherwise.
 */
using Assets.Scripts.src.game.ai.Strategy.MinMax;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Assets.Scripts.src.game.ai.Strategy.MinMax
{
    public class BaseChildSpecifiacationMethod
    {
        public static Node ProcessPosition(Node parentNode, bool playerTurn, int playerType, int symbolsToWin, Position position)
        {
            // Clear and SetTiles below act on these new Board instances, not on the parent node's
            // objects.
            Board playerBoardClone = new Board(parentNode._PlayerBoardState);
            Board oponentBoardClone = new Board(parentNode._OponentBoardState);

            // On the opponent's turn the roles swap: with playerTurn false, player is
            // ReverseSymbol(playerType) and oponent is playerType.
            int player = playerTurn ? playerType : BoardHelper.ReverseSymbol(playerType);
            int oponent = playerTurn ? BoardHelper.ReverseSymbol(playerType) : playerType;

            // The clone takes the new _Type, so the caller's position stays as passed and becomes
            // the node's _Move.
            Position pos = position.Clone();

            List<Position> allPositions = parentNode._PlayerBoardState.GetPlayerPositions(player);
            allPositions.AddRange(parentNode._OponentBoardState.GetPlayerPositions(oponent));
            pos._Type = playerType;
            allPositions.Add(pos);

            // Each board is cleared, filled with every piece including the new move, summed over
            // its own side's tiles only, then expanded over the positions that GetEmptyPositions
            // reports after filling.
            playerBoardClone.Clear();
            BoardHelper.SetTiles(allPositions.Select(x => new Tile(x._X, x._Y, x._Type)).ToList(), playerBoardClone);
            BoardHelper.SumBoard(player, playerBoardClone, allPositions.Select(x => new Tile(x._X, x._Y, x._Type)).Where(x => x._Type == (player)).ToList(), symbolsToWin);
            BoardHelper.ExpandBoard(playerBoardClone.GetEmptyPositions().Select(x => new Tile(x._X, x._Y, Tile.TYPE_NONE)).ToList(), playerBoardClone, player, symbolsToWin);


            oponentBoardClone.Clear();
            BoardHelper.SetTiles(allPositions.Select(x => new Tile(x._X, x._Y, x._Type)).ToList(), oponentBoardClone);
            BoardHelper.SumBoard(oponent, oponentBoardClone, allPositions.Select(x => new Tile(x._X, x._Y, x._Type)).Where(x => x._Type == oponent).ToList(), symbolsToWin);
            BoardHelper.ExpandBoard(oponentBoardClone.GetEmptyPositions().Select(x => new Tile(x._X, x._Y, Tile.TYPE_NONE)).ToList(), oponentBoardClone, oponent, symbolsToWin);

            Node node = new Node
            {
                _PlayerBoardState = playerBoardClone,
                _OponentBoardState = oponentBoardClone,
                _Move = position,
                _Score =  playerTurn ? Int32.MinValue : Int32.MaxValue,
            };
            return node;
        }
    }
}
