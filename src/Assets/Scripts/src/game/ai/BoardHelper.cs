/*
 * Rates board cells and lines for the computer opponent. SumBoard and ExpandBoard take tiles of
 * one symbol. For each tile they walk up to symbolsToWin-1 cells both ways along the vertical,
 * horizontal and two diagonal axes, stopping at the board edge or an opponent symbol. SumBoard
 * adds distance-weighted costs to the empty cells it reaches; ExpandBoard records on the tile's
 * own cell how many empty cells and open sides its lines have, then merges these into one total
 * per cell. IsWinPosition and GetPositionValue instead build Path runs of a player's symbols
 * through the Get* methods and compare their length with symbolsToWin.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System;

namespace Assets.Scripts.src.game.ai
{
    /// <summary>
    /// Every member is static and keeps no state of its own. The methods only read and mutate the
    /// Board and lists passed in, and fetch the opponent symbol from InGameCore.Instace._GameLogic,
    /// which must already be set up when a Sum or Expand pass runs.
    /// </summary>
    public class BoardHelper
    {
        /// <summary>
        /// Runs the four axis passes over requestTiles, which write to the tiles' own cells, and
        /// then recomputes the merged totals for every cell on the board. tileType is the symbol
        /// the tiles belong to and decides which cells count as friendly and which as blocking.
        /// </summary>
        public static void ExpandBoard(List<Tile> requestTiles, Board resaultBoard,int tileType,int symbolToWin)
        {
            
            ExpandVertical(tileType, resaultBoard, requestTiles, symbolToWin);
            ExpandHorizontal(tileType, resaultBoard, requestTiles, symbolToWin);
            ExpandDiagonalLeft(tileType, resaultBoard, requestTiles, symbolToWin);
            ExpandDiagonalRight(tileType, resaultBoard, requestTiles, symbolToWin);

            // Must run after all four passes, because it reads the way counts they just wrote. The
            // cost terms it adds are whatever the SetSum passes last left in each cell, so
            // SumBoard has to run on the same board first for those costs to count.
            MergeExpandedWaysAndCost(resaultBoard);
           
        }

        /// <summary>
        /// Each pass adds onto _CostSum and _ExpandValue of the empty cells near the given tiles
        /// rather than overwriting them. Calling SumBoard twice on the same board therefore doubles
        /// the contributions, and cells reached from several tiles or axes collect the sum of all
        /// of them. The returned boards are discarded because every pass mutates resaultBoard
        /// directly.
        /// </summary>
        public static void SumBoard(int type, Board resaultBoard, List<Tile> tiles, int symbolToWin)
        {
            SetSumHorizontal(type, resaultBoard, tiles, symbolToWin);
            SetSumVertical(type, resaultBoard, tiles, symbolToWin);
            SetSumDiagonalRight(type, resaultBoard, tiles, symbolToWin);
            SetSumDiagonalLeft(type, resaultBoard, tiles, symbolToWin);
        }
        /// <summary>
        /// Writes each tile's _Type onto the Position held at that tile's coordinates in
        /// board.States. Only _Type is touched, so costs and expansion values already in the cells
        /// stay as they are.
        /// </summary>
        public static void SetTiles(List<Tile>tiles,Board board)
        {
            for(int i= 0; i < tiles.Count; i++)
            {
                Tile tile = tiles[i]; 
                Position state= board.States[tile._X, tile._Y];
                state._Type = tile._Type;
            }
        }
        /// <summary>
        /// Scores empty cells along the axis where x rises as y falls, through each tile of type.
        /// The two scans, toward +x/-y and then toward -x/+y, collect the empty cells they reach,
        /// with weights on objects returned by Clone. Only if the whole window (tile, empty cells
        /// and own symbols) holds at least symbolsToWin cells are those values written back into
        /// the board cells. An empty tiles list leaves the board unchanged.
        /// </summary>
        static Board SetSumDiagonalLeft(int type, Board board, List<Tile> tiles, int symbolsToWin)
        {
            // Any cell of this symbol ends a scan in that direction, so everything behind it is
            // ignored.
            var oppositeType = InGameCore.Instace._GameLogic.ReverseSymbol(type);
            // Reused for every tile and cleared at the start of each one, so it only ever holds
            // the empty cells found around the current tile.
            List<Position> m_PositionsToExpand = new List<Position>();
            for (int i = 0; i < tiles.Count; i++)
            {
                Tile tile = tiles[i];
                m_PositionsToExpand.Clear();
                // totalSymbols starts at 1 for the tile itself. newSymbols counts empty cells in
                // the window and totalCost counts own symbols, and the latter is added to every
                // written-back cell.
                int totalSymbols = 1, newSymbols = 0, totalCost = 0;
                // The weight falls by 1.414 for each empty cell found, not for each step, so an
                // own symbol in between does not lower it. With symbolsToWin 5 the empties get
                // 5.656, 4.242, 2.828 and 1.414 in the order found, while the Basic field gets 4,
                // 3, 2 and 1.
                float sum = (symbolsToWin - 1) * 1.414f;
                float basicSum = symbolsToWin - 1;
                for (int j = 1; j < symbolsToWin; j++)
                {
                    int m_x= tile._X + j;
                    int m_y = tile._Y - j;
                    if (m_x < board._W && m_y >= 0)
                    {
                        Position pos =board.States[m_x, m_y];
                        Position pCopy = pos.Clone();
                        // The weight is added to the value Clone returned, not yet to the board
                        // cell; the board is only changed below once the window proves long
                        // enough.
                        if (pos._Type == Tile.TYPE_NONE)
                        {
                            pCopy._CostSum += sum;
                            pCopy._CostDiagLeft += sum;
                            pCopy._CostDiagLeftBasic += basicSum;
                            sum -= 1.414f;
                            basicSum--;
                            m_PositionsToExpand.Add(pCopy);
                            totalSymbols++;
                            newSymbols++;
                        }
                        else if (pos._Type == type)
                        {
                            totalSymbols++;
                            totalCost++;
                        }
                        else if (pos._Type == oppositeType)
                        {
                            // An opponent symbol ends the scan; cells whose type is none of the
                            // three checked are skipped without counting.
                            break;
                        }
                    }
                    else
                    {
                        // Leaving the board also ends the scan, so a tile near an edge gets a
                        // shorter window on that side.
                        break;
                    }
                }

                // Both weights restart for the opposite direction, so the first empty cell on each
                // side of the tile gets the top weight.
                sum = (symbolsToWin - 1) * 1.414f;
                basicSum = symbolsToWin - 1;

                for (int j = 1; j < symbolsToWin; j++)
                {
                    int m_x =tile._X - j;
                    int m_y = tile._Y + j;
                    if (m_y < board._H && m_x >= 0)
                    {
                        Position pos = board.States[m_x, m_y];
                        Position pCopy = pos.Clone();
                        if (pos._Type == Tile.TYPE_NONE)
                        {
                            pCopy._CostSum += sum;
                            pCopy._CostDiagLeft += sum;
                            pCopy._CostDiagLeftBasic += basicSum;
                            totalSymbols++;
                            newSymbols++;
                            sum -= 1.414f;
                            basicSum--;
                            m_PositionsToExpand.Add(pCopy);
                        }
                        else if (pos._Type == type)
                        {
                            totalSymbols++;
                            totalCost++;
                        }
                        else if (pos._Type == oppositeType)
                        {
                            break;
                        }
                    }
                    else
                    {
                        break;
                    }
                }
                // Example with symbolsToWin 3: one empty cell on each side gives totalSymbols 3,
                // so both are written. If one side is blocked at once and the other holds one
                // empty cell, the total is 2 and nothing is written for this tile.
                if (totalSymbols >= symbolsToWin)
                {
                    for (int j = 0; j < m_PositionsToExpand.Count; j++)
                    {
                        Position pos = m_PositionsToExpand[j];
                        // Each stored entry was produced by Clone on the board cell at scan time,
                        // so its fields hold the cell's value then plus this tile's weight.
                        // Assigning them back and adding totalCost makes the contributions of
                        // earlier tiles accumulate rather than be lost.
                        Position pCopy =board.States[pos._X, pos._Y];
                        pCopy._CostSum = pos._CostSum;
                        pCopy._CostSum += totalCost;
                        pCopy._CostDiagLeft = pos._CostDiagLeft;
                        pCopy._CostDiagLeft += totalCost;
                        pCopy._CostDiagLeftBasic = pos._CostDiagLeftBasic;
                        pCopy._CostDiagLeftBasic += totalCost;
                        // Every empty cell in a qualifying window gets the same count of empty
                        // cells, whatever its distance from the tile.
                        pCopy._ExpandValue += newSymbols;
                    }
                }
            }
            // The returned board is the same one that was passed in and mutated.
            return board;
        }

        /// <summary>
        /// Same scoring as SetSumDiagonalLeft, on the axis where x and y rise together: first
        /// toward +x/+y, then toward -x/-y. It writes _CostDiaglRight and _CostDiagRightBasic
        /// together with _CostSum and _ExpandValue.
        /// </summary>
        static Board SetSumDiagonalRight(int type, Board board, List<Tile> tiles, int symbolsToWin)
        {

            var oppositeType = InGameCore.Instace._GameLogic.ReverseSymbol(type);

            List<Position> m_PositionsToExpand = new List<Position>();
            for (int i = 0; i < tiles.Count; i++)
            {
                Tile tile = tiles[i];
                m_PositionsToExpand.Clear();
                int totalSymbols = 1, newSymbols = 0, totalCost = 0;
                // Same 1.414-step weighting as the other diagonal: with symbolsToWin 4 the empties
                // found get 4.242, 2.828 and 1.414.
                float sum = (symbolsToWin - 1) * 1.414f;
                float basicSum = symbolsToWin - 1;
                for (int j = 1; j < symbolsToWin; j++)
                {
                    int m_x = tile._X + j;
                    int m_y = tile._Y + j;
                    if (m_x < board._W && m_y < board._H)
                    {
                        Position pos = board.States[m_x, m_y];
                        Position pCopy = pos.Clone();
                        if (pos._Type == Tile.TYPE_NONE)
                        {
                            pCopy._CostSum += sum;
                            pCopy._CostDiaglRight += sum;
                            pCopy._CostDiagRightBasic += basicSum;
                            sum -= 1.414f;
                            basicSum--;
                            newSymbols++;
                            m_PositionsToExpand.Add(pCopy);
                            totalSymbols++;
                        }
                        else if (pos._Type == type)
                        {
                            totalSymbols++;
                            totalCost++;
                        }
                        else if (pos._Type == oppositeType)
                        {
                            break;
                        }
                    }
                    else
                    {
                        break;
                    }
                }
                sum = (symbolsToWin - 1) * 1.414f;
                basicSum = symbolsToWin - 1;
                for (int j = 1; j < symbolsToWin; j++)
                {
                    int m_x = tile._X - j;
                    int m_y = tile._Y - j;
                    if (m_y >= 0 && m_x >= 0)
                    {
                        Position pos = board.States[m_x, m_y];
                        Position pCopy = pos.Clone();
                        if (pos._Type == Tile.TYPE_NONE)
                        {
                            pCopy._CostSum += sum;
                            pCopy._CostDiaglRight += sum;
                            pCopy._CostDiagRightBasic += basicSum;
                            totalSymbols++;
                            newSymbols++;
                            sum -= 1.414f;
                            basicSum--;
                            m_PositionsToExpand.Add(pCopy);
                        }
                        else if (pos._Type == type)
                        {
                            totalSymbols++;
                            totalCost++;
                        }
                        else if (pos._Type == oppositeType)
                        {
                            break;
                        }
                    }
                    else
                    {
                        break;
                    }
                }
                // The window must reach symbolsToWin cells, counting the tile, empties and own
                // symbols on both sides, before any weight reaches the board.
                if (totalSymbols >= symbolsToWin)
                {
                    for (int j = 0; j < m_PositionsToExpand.Count; j++)
                    {
                        Position pos = m_PositionsToExpand[j];
                        Position pCopy = board.States[pos._X, pos._Y];
                        pCopy._CostSum = pos._CostSum;
                        pCopy._CostSum += totalCost;
                        pCopy._CostDiaglRight = pos._CostDiaglRight;
                        pCopy._CostDiaglRight += totalCost;
                        pCopy._CostDiagRightBasic = pos._CostDiagRightBasic;
                        pCopy._CostDiagRightBasic += totalCost;
                        pCopy._ExpandValue += newSymbols;
                    }
                }
            }

            return board;
        }

        /// <summary>
        /// Vertical form of the cost pass, scanning +y and then -y from each tile. It uses
        /// whole-number weights with no Basic field, and writes _CostVertical and _CostSum plus
        /// _ExpandValue.
        /// </summary>
        static Board SetSumVertical(int type, Board board, List<Tile> tiles, int symbolsToWin)
        {
            var oppositeType = InGameCore.Instace._GameLogic.ReverseSymbol(type);

            // Declared as List<Position> but filled through a PositionList instance; only Add,
            // Clear, Count and the indexer are used.
            List<Position> m_PositionsToExpand = new PositionList();
            for (int i = 0; i < tiles.Count; i++)
            {
                Tile tile = tiles[i];
                m_PositionsToExpand.Clear();
                int totalSymbols = 1, newSymbols = 0, totalCost = 0;
                // Example with symbolsToWin 3 and the tile at y 1 with empty cells at y 0 and y 2:
                // each gets weight 2. totalSymbols reaches 3, so both cells get _CostVertical and
                // _CostSum increased by 2 plus totalCost 0, and _ExpandValue increased by 2.
                float sum = symbolsToWin - 1;
                for (int j = 1; j < symbolsToWin; j++)
                {
                    int m_y = tile._Y + j;
                    if (m_y < board._H)
                    {
                        Position pos = board.States[tile._X, m_y];
                        Position pCopy = pos.Clone();
                        if (pos._Type == Tile.TYPE_NONE)
                        {
                            pCopy._CostSum += sum;
                            pCopy._CostVertical += sum;
                            sum--;
                            m_PositionsToExpand.Add(pCopy);
                            totalSymbols++;
                            newSymbols++;
                        }
                        else if (pos._Type == type)
                        {
                            totalSymbols++;
                            totalCost++;
                        }
                        else if (pos._Type == oppositeType)
                        {
                            break;
                        }
                    }
                    else
                    {
                        break;
                    }
                }
                // Resetting the weight keeps the two directions symmetric: the nearest empty cell
                // on each side gets symbolsToWin-1.
                sum = symbolsToWin - 1;
                for (int j = 1; j < symbolsToWin; j++)
                {
                    int m_y = tile._Y - j;
                    if (m_y >= 0)
                    {
                        Position pos = board.States[tile._X, m_y];
                        Position pCopy = pos.Clone();
                        if (pos._Type == Tile.TYPE_NONE)
                        {
                            pCopy._CostSum += sum;
                            pCopy._CostVertical += sum;
                            totalSymbols++;
                            newSymbols++;
                            sum--;
                            m_PositionsToExpand.Add(pCopy);
                        }
                        else if (pos._Type == type)
                        {
                            totalSymbols++;
                            totalCost++;
                        }
                        else if (pos._Type == oppositeType)
                        {
                            break;
                        }
                    }
                    else
                    {
                        break;
                    }
                }
                // Only windows long enough to still hold a full line write anything.
                if (totalSymbols >= symbolsToWin)
                {
                    for (int j = 0; j < m_PositionsToExpand.Count; j++)
                    {
                        Position pos = m_PositionsToExpand[j];
                        Position pCopy = board.States[pos._X, pos._Y];
                        pCopy._CostVertical = pos._CostVertical;
                        pCopy._CostVertical += totalCost;
                        pCopy._CostSum = pos._CostSum;
                        pCopy._CostSum += totalCost;
                        pCopy._ExpandValue += newSymbols;
                    }
                }
            }
            return board;
        }

        /// <summary>
        /// Horizontal form of the cost pass, scanning +x and then -x from each tile. It uses
        /// whole-number weights and writes _CostHorizontal and _CostSum plus _ExpandValue.
        /// </summary>
        static Board SetSumHorizontal(int type, Board board, List<Tile> tiles, int symbolsToWin)
        {
            var oppositeType = InGameCore.Instace._GameLogic.ReverseSymbol(type);

            PositionList m_PositionsToExpand = new PositionList();
            for (int i = 0; i < tiles.Count; i++)
            {
                Tile tile = tiles[i];
                m_PositionsToExpand.Clear();
                int totalSymbols = 1, newSymbols = 0, totalCost = 0;
                // With symbolsToWin 5 the empty cells found on one side get 4, 3, 2 and 1. An own
                // symbol between them neither counts as a step nor lowers the next weight.
                float sum = symbolsToWin - 1;
                for (int j = 1; j < symbolsToWin; j++)
                {
                    int m_x = tile._X + j;
                    if (m_x < board._W)
                    {
                        Position pos = board.States[m_x, tile._Y];
                        Position pCopy = pos.Clone();
                        if (pos._Type == Tile.TYPE_NONE)
                        {
                            pCopy._CostSum += sum;
                            pCopy._CostHorizontal += sum;
                            sum--;
                            m_PositionsToExpand.Add(pCopy);
                            totalSymbols++;
                            newSymbols++;
                        }
                        else if (pos._Type == type)
                        {
                            totalSymbols++;
                            totalCost++;
                        }
                        else if (pos._Type == oppositeType)
                        {
                            break;
                        }
                    }
                    else
                    {
                        break;
                    }
                }
                sum = symbolsToWin - 1;
                for (int j = 1; j < symbolsToWin; j++)
                {
                    int m_x = tile._X - j;
                    if (m_x >= 0)
                    {
                        Position pos = board.States[m_x, tile._Y];
                        Position pCopy = pos.Clone();
                        if (pos._Type == Tile.TYPE_NONE)
                        {
                            pCopy._CostSum += sum;
                            pCopy._CostHorizontal += sum;
                            totalSymbols++;
                            newSymbols++;
                            sum--;
                            m_PositionsToExpand.Add(pCopy);
                        }
                        else if (pos._Type == type)
                        {
                            totalSymbols++;
                            totalCost++;
                        }
                        else if (pos._Type == oppositeType)
                        {
                            break;
                        }
                    }
                    else
                    {
                        break;
                    }
                }
                // Example with symbolsToWin 4: the tile, one own symbol at +x and one empty cell
                // at -x give totalSymbols 3, so nothing is written. A second empty cell on either
                // side would make it 4, and each empty would then gain totalCost 1 on top of its
                // weight.
                if (totalSymbols >= symbolsToWin)
                {
                    for (int j = 0; j < m_PositionsToExpand.Count; j++)
                    {
                        Position pos = m_PositionsToExpand[j];
                        Position pCopy = board.States[pos._X, pos._Y];
                        pCopy._CostSum = pos._CostSum;
                        pCopy._CostSum += totalCost;
                        pCopy._CostHorizontal = pos._CostHorizontal;
                        pCopy._CostHorizontal += totalCost;
                        pCopy._ExpandValue += newSymbols;
                    }
                }
            }
            return board;
        }

        /// <summary>
        /// Rebuilds the two merged fields of every cell from scratch, so running it again gives the
        /// same result. It reads the four way counts written by the Expand passes and the four
        /// directional costs written by the SetSum passes.
        /// </summary>
        private static void MergeExpandedWaysAndCost(Board resaultBoard)
        {
            for(int y = 0; y < resaultBoard._H; y++)
                for(int x = 0; x < resaultBoard._W; x++)
                {
                    // Each axis contributes 0, 1 or 2 ways, so the total ranges from 0 to 8. Axes
                    // that never met the length test keep whatever earlier value the cell held.
                    resaultBoard[x,y]._ExpandWaysTotal = resaultBoard[x, y]._ExpandDiagLeftWays + resaultBoard[x, y]._ExpandDiagRightWays + resaultBoard[x, y]._ExpandHorizontalWays + resaultBoard[x, y]._ExpandVerticalWays;
                    // A cell flagged as a winning position gets a flat 100 on top, which outweighs
                    // typical way and cost totals. _CostSum and the diagonal Basic fields are not
                    // part of this total.
                    resaultBoard[x, y]._SumExpandWaysAndCostSum = resaultBoard[x,y]._ExpandWaysTotal + resaultBoard[x, y]._CostDiagLeft + resaultBoard[x, y]._CostDiaglRight + resaultBoard[x, y]._CostHorizontal + resaultBoard[x, y]._CostVertical + (resaultBoard[x, y]._WinningPosition ? 100 : 0) ;
                }
        }

        /// <summary>
        /// Rates each tile's own cell along the vertical axis. It scans +y and then -y, stopping at
        /// the edge or an opponent symbol, and counts empty cells (newSymbolCost), all usable cells
        /// (symbolsNum) and own symbols touching the tile before the first empty (symbolsNumX).
        /// Results are written only when the usable span reaches symbolsToWin.
        /// </summary>
        private static Board ExpandVertical(int type, Board board, List<Tile> tiles, int symbolsToWin)
        {
            var oppositeType = InGameCore.Instace._GameLogic.ReverseSymbol(type);
            for (int i = 0; i < tiles.Count; i++)
            {
                Tile tile = tiles[i];
                // Both counters start at 1 for the tile itself.
                int symbolsNum = 1, symbolsNumX = 1;
                // Stays true only until the first empty cell in the current direction, so
                // symbolsNumX counts own symbols joined to the tile without a gap.
                bool equals = true;
                int newSymbolCost = 0;
                bool wayForTop = false;
                bool wayForBottom = false;
                for (int j = 1; j < symbolsToWin; j++)
                {
                    int m_y = tile._Y + j;
                    if (m_y < board._H)
                    {
                        Position pos = board.States[tile._X, m_y];
                        if (pos._Type == Tile.TYPE_NONE)
                        {
                            symbolsNum++;
                            newSymbolCost++;
                            // Set as soon as the +y scan meets an empty cell; this is the only
                            // thing that sets wayForBottom.
                            wayForBottom = true;
                            equals = false;
                        }
                        else if (pos._Type == type)
                        {
                            symbolsNum++;
                            if (equals)
                                symbolsNumX++;
                        }
                        else if (pos._Type == oppositeType)
                        {
                            break;
                        }
                    }
                    else
                    {
                        break;
                    }
                }
                // Reset so that the -y scan again counts own symbols joined to the tile from that
                // side.
                equals = true;
                for (int j = 1; j < symbolsToWin; j++)
                {
                    int m_y = tile._Y - j;
                    if (m_y >= 0)
                    {
                        Position pos = board.States[tile._X, m_y];
                        if (pos._Type == Tile.TYPE_NONE)
                        {

                            wayForTop = true;
                            symbolsNum++;
                            newSymbolCost++;
                            equals = false;
                        }
                        else if (pos._Type == type)
                        {
                            symbolsNum++;

                            if (equals)
                                symbolsNumX++;
                        }
                        else if (pos._Type == oppositeType)
                        {
                            break;
                        }
                    }
                    else
                    {
                        break;
                    }
                }
                // Example with symbolsToWin 3, the tile at y 1, an own symbol at y 2 and an
                // empty cell at y 0: symbolsNum 3, newSymbolCost 1, symbolsNumX 2, so the cell
                // gains 1 expand value, one way and no winning flag.
                if (symbolsNum >= symbolsToWin)
                {
                    board.States[tile._X, tile._Y]._ExpandValue += newSymbolCost;
                    // Once any pass or tile flags the cell as winning, it stays flagged; the test
                    // needs exactly symbolsToWin own symbols in an unbroken run through the
                    // tile.
                    board.States[tile._X, tile._Y]._WinningPosition = board.States[tile._X, tile._Y]._WinningPosition || symbolsNumX == symbolsToWin;
                    board.States[tile._X, tile._Y]._ExpandVerticalValue += newSymbolCost;
                    // Ways are assigned, not added, so a later tile on the same cell replaces the
                    // earlier count while _ExpandValue keeps accumulating.
                    board.States[tile._X, tile._Y]._ExpandVerticalWays = Convert.ToInt32(wayForBottom) + Convert.ToInt32(wayForTop);
                    // A span that is long enough but has no empty cell on either side still counts
                    // as one way.
                    if (board.States[tile._X, tile._Y]._ExpandVerticalWays == 0)
                        board.States[tile._X, tile._Y]._ExpandVerticalWays = 1;
                }

            }
            return board;
        }

        /// <summary>
        /// Horizontal form of ExpandVertical, scanning +x and then -x. Example with symbolsToWin
        /// 3, the tile at x 1, an own symbol at x 2 and an empty cell at x 0: symbolsNum 3,
        /// newSymbolCost 1, and one way is recorded in _ExpandHorizontalWays.
        /// </summary>
        private static Board ExpandHorizontal(int type, Board board, List<Tile> tiles, int symbolsToWin)
        {
            var oppositeType =InGameCore.Instace._GameLogic.ReverseSymbol(type);
            for (int i = 0; i < tiles.Count; i++)
            {
                Tile tile = tiles[i];
                int symbolsNum = 1, symbolsNumX = 1;
                bool equals = true;
                int newSymbolCost = 0;
                bool wayForRight = false, wayForLeft = false;
                for (int j = 1; j < symbolsToWin; j++)
                {
                    int m_x = tile._X + j;
                    if (m_x < board._W)
                    {
                        Position pos = board.States[m_x, tile._Y];
                        if (pos._Type == Tile.TYPE_NONE)
                        {
                            symbolsNum++;
                            newSymbolCost++;
                            // Set whenever the +x scan meets an empty cell; wayForRight is set by
                            // the -x scan below.
                            wayForLeft = true;
                            equals = false;
                        }
                        else if (pos._Type == type)
                        {
                            symbolsNum++;

                            if (equals)
                                symbolsNumX++;
                        }
                        else if (pos._Type == oppositeType)
                        {
                            break;
                        }
                    }
                    else
                    {
                        break;
                    }
                }
                equals = true;
                for (int j = 1; j < symbolsToWin; j++)
                {
                    int m_x = tile._X - j;
                    if (m_x >= 0)
                    {
                        Position pos = board.States[m_x, tile._Y];
                        if (pos._Type == Tile.TYPE_NONE)
                        {
                            symbolsNum++;
                            newSymbolCost++;
                            wayForRight = true;
                            equals = false;
                        }
                        else if (pos._Type == type)
                        {

                            symbolsNum++;

                            if (equals)
                            {
                                symbolsNumX++;
                            }
                        }
                        else if (pos._Type == oppositeType)
                        {
                            break;
                        }
                    }
                    else
                    {
                        break;
                    }
                }
                // Same length test, accumulation and winning-flag rule as the vertical pass.
                if (symbolsNum >= symbolsToWin)
                {
                    board.States[tile._X, tile._Y]._ExpandValue += newSymbolCost;
                    board.States[tile._X, tile._Y]._WinningPosition = board.States[tile._X, tile._Y]._WinningPosition || symbolsNumX == symbolsToWin;
                    board.States[tile._X, tile._Y]._ExpandHorizontalValue += newSymbolCost;
                    board.States[tile._X, tile._Y]._ExpandHorizontalWays = Convert.ToInt32(wayForRight) + Convert.ToInt32(wayForLeft);
                    if (board.States[tile._X, tile._Y]._ExpandHorizontalWays == 0)
                        board.States[tile._X, tile._Y]._ExpandHorizontalWays = 1;
                }


            }
            return board;
        }

       

        /// <summary>
        /// Diagonal form of ExpandVertical along the axis where x rises as y falls: first +x/-y,
        /// which sets wayForRightDownSide, then -x/+y, which sets wayForLeftUpSide. It fills the
        /// _ExpandDiagLeft fields.
        /// </summary>
        private static Board ExpandDiagonalLeft(int type, Board board, List<Tile> tiles, int symbolsToWin)
        {
            var oppositeType = InGameCore.Instace._GameLogic.ReverseSymbol(type);
            for (int i = 0; i < tiles.Count; i++)
            {
                Tile tile = tiles[i];
                int symbolsNum = 1, newSymbolCost = 0, symbolsNumX = 1;
                bool equals = true;
                bool wayForLeftUpSide = false, wayForRightDownSide = false;
                for (int j = 1; j < symbolsToWin; j++)
                {
                    int m_x = tile._X + j;
                    int m_y = tile._Y - j;
                    if (m_x < board._W && m_y >= 0)
                    {
                        Position pos = board.States[m_x, m_y];
                        if (pos._Type == Tile.TYPE_NONE)
                        {
                            symbolsNum++;
                            newSymbolCost++;
                            wayForRightDownSide = true;
                            equals = false;
                        }
                        else if (pos._Type == type)
                        {
                            symbolsNum++;

                            if (equals)
                                symbolsNumX++;
                        }
                        else if (pos._Type == oppositeType)
                        {
                            break;
                        }
                    }
                    else
                    {
                        break;
                    }
                }
                equals = true;
                for (int j = 1; j < symbolsToWin; j++)
                {
                    int m_x = tile._X - j;
                    int m_y = tile._Y + j;
                    if (m_y < board._H && m_x >= 0)
                    {
                        Position pos = board.States[m_x, m_y];
                        if (pos._Type == Tile.TYPE_NONE)
                        {
                            symbolsNum++;
                            newSymbolCost++;
                            wayForLeftUpSide = true;
                            equals = false;
                        }
                        else if (pos._Type == type)
                        {

                            symbolsNum++;

                            if (equals)
                            {
                                symbolsNumX++;
                            }
                        }
                        else if (pos._Type == oppositeType)
                        {
                            break;
                        }
                    }
                    else
                    {
                        break;
                    }
                }
                // Results are written only when the span along this diagonal, counting the tile,
                // reaches symbolsToWin cells.
                if (symbolsNum >= symbolsToWin)
                {
                    board.States[tile._X, tile._Y]._ExpandValue += newSymbolCost;
                    board.States[tile._X, tile._Y]._WinningPosition = board.States[tile._X, tile._Y]._WinningPosition || symbolsNumX == symbolsToWin;
                    board.States[tile._X, tile._Y]._ExpandDiagLeftValue += newSymbolCost;
                    board.States[tile._X, tile._Y]._ExpandDiagLeftWays = Convert.ToInt32(wayForRightDownSide) + Convert.ToInt32(wayForLeftUpSide);
                    if (board.States[tile._X, tile._Y]._ExpandDiagLeftWays == 0)
                        board.States[tile._X, tile._Y]._ExpandDiagLeftWays = 1;
                }
            }
            return board;
        }

      
        /// <summary>
        /// Diagonal form of ExpandVertical along the axis where x and y rise together: first +x/+y,
        /// which sets wayForLeftDownSide, then -x/-y, which sets wayForRightUpSide. It fills the
        /// _ExpandDiagRight fields.
        /// </summary>
        private static Board ExpandDiagonalRight(int type, Board board, List<Tile> tiles, int symbolsToWin)
        {
            var oppositeType = InGameCore.Instace._GameLogic.ReverseSymbol(type);

            for (int i = 0; i < tiles.Count; i++)
            {
                Tile tile = tiles[i];
                int symbolsNum = 1, symbolsNumX = 1, newSymbolCost = 0;
                bool equals = true;
                bool wayForRightUpSide = false, wayForLeftDownSide = false;
                for (int j = 1; j < symbolsToWin; j++)
                {
                    int m_x = tile._X + j;
                    int m_y = tile._Y + j;
                    if (m_x < board._W && m_y < board._H)
                    {
                        Position pos = board.States[m_x, m_y];
                        if (pos._Type == Tile.TYPE_NONE)
                        {

                            newSymbolCost++;
                            symbolsNum++;
                            wayForLeftDownSide = true;
                            equals = false;
                        }
                        else if (pos._Type == type)
                        {

                            symbolsNum++;

                            if (equals)
                            {
                                symbolsNumX++;
                            }
                        }
                        else if (pos._Type == oppositeType)
                        {
                            break;
                        }
                    }
                    else
                    {
                        break;
                    }
                }
                equals = true;
                for (int j = 1; j < symbolsToWin; j++)
                {
                    int m_x = tile._X - j;
                    int m_y = tile._Y - j;
                    if (m_y >= 0 && m_x >= 0)
                    {
                        Position pos = board.States[m_x, m_y];
                        if (pos._Type == Tile.TYPE_NONE)
                        {
                            symbolsNum++;
                            newSymbolCost++;
                            wayForRightUpSide = true;
                            equals = false;
                        }
                        else if (pos._Type == type)
                        {
                            symbolsNum++;
                            if (equals)
                            {
                                symbolsNumX++;
                            }
                        }
                        else if (pos._Type == oppositeType)
                        {
                            break;
                        }
                    }
                    else
                    {
                        break;
                    }
                }
                // Same rules as the other passes: cumulative expand value, a winning flag that
                // stays set once set, and at least one way when the span qualifies.
                if (symbolsNum >= symbolsToWin)
                {
                    board.States[tile._X, tile._Y]._ExpandValue += newSymbolCost;
                    board.States[tile._X, tile._Y]._WinningPosition = board.States[tile._X, tile._Y]._WinningPosition || symbolsNumX == symbolsToWin;
                    board.States[tile._X, tile._Y]._ExpandDiagRightValue += newSymbolCost;
                    board.States[tile._X, tile._Y]._ExpandDiagRightWays = Convert.ToInt32(wayForLeftDownSide) + Convert.ToInt32(wayForRightUpSide);
                    if (board.States[tile._X, tile._Y]._ExpandDiagRightWays == 0)
                        board.States[tile._X, tile._Y]._ExpandDiagRightWays = 1;
                }
            }
            return board;
        }

        /// <summary>
        /// Returns true as soon as any axis through any of the player's positions yields a Path
        /// whose _Value reaches symbolsToWin, and false if the player has no positions. Once a gap
        /// has been counted, the Get* loops stop when sumValue plus countToAdd reaches the target,
        /// so _Value only reaches it through own symbols counted with no empty cell.
        /// </summary>
        public static bool IsWinPosition(Board board, int symbolsToWin,int playerSymbol)
        {
            List<Position> playerPositions = board.GetPlayerPositions(playerSymbol);
            foreach (Position position in playerPositions)
            {
                
                Path vertical = GetVertical(board, playerSymbol, position, symbolsToWin);
                // Each axis returns early, so the later axes are only computed for a position when
                // the earlier ones fall short.
                if (vertical._Value >= symbolsToWin)
                    return true;
                
                Path horizontal = GetHorizontal(board, playerSymbol, position, symbolsToWin);
                if (horizontal._Value >= symbolsToWin)
                    return true;
                            
                Path diagOne = GetDiagonalOne(board, playerSymbol, position, symbolsToWin);
                if (diagOne._Value >= symbolsToWin)
                    return true;

                Path diagTwo = GetDiagonalTwo(board, playerSymbol, position, symbolsToWin);
                if (diagTwo._Value >= symbolsToWin)
                    return true;
            }

           
            return false;
        }
      
        /// <summary>
        /// Gives the player's board strength as the best Path _Value over all four axes, with
        /// diagonal values scaled by 1.141. Any result at or above symbolsToWin is turned into a
        /// fixed score. With no player positions every list stays empty and the result is 0.
        /// </summary>
        public static float GetPositionValue(Board board, int symbolsToWin ,int playerSymbol)
        {
            List<Position> playerPositions = board.GetPlayerPositions(playerSymbol);
            // Holds at most one best value per axis; duplicate values collapse, which does not
            // change the maximum.
            HashSet<float> hashValue = new HashSet<float>();

            List<Path> allHorizontal = new List<Path>();
            List<Path> allVerticale = new List<Path>();
            List<Path> allDiagonalOne = new List<Path>();
            List<Path> allDiagonalTwo = new List<Path>();
            foreach (Position position in playerPositions)
            {
                // A position already inside a Path built for this axis is skipped, so each run is
                // measured once per axis; membership is decided by List.Contains.
                if (!allHorizontal.Any(x=>x._Positions.Contains(position)))
                {
                    Path horizontal = GetHorizontal(board, playerSymbol, position, symbolsToWin);
                    allHorizontal.Add(horizontal);
                }
                if (!allVerticale.Any(x => x._Positions.Contains(position)))
                {
                    Path vertical = GetVertical(board, playerSymbol, position, symbolsToWin);
                    allVerticale.Add(vertical);
                }
                if (!allDiagonalOne.Any(x => x._Positions.Contains(position)))
                {
                    Path diagOne = GetDiagonalOne(board, playerSymbol, position, symbolsToWin);
                    allDiagonalOne.Add(diagOne);
                }
                if (!allDiagonalTwo.Any(x => x._Positions.Contains(position)))
                {
                    Path diagTwo = GetDiagonalTwo(board, playerSymbol, position, symbolsToWin);
                    allDiagonalTwo.Add(diagTwo);
                }
                
            }


            if (allHorizontal.Any())
                hashValue.Add(allHorizontal.Max(x => x._Value));
            if (allVerticale.Any())
                hashValue.Add(allVerticale.Max(x => x._Value));
            // A diagonal scores 1.141 times a straight line of the same _Value. With symbolsToWin
            // 5, a diagonal value of 4 gives 4.564, which beats a horizontal 4.
            if (allDiagonalOne.Any())
                hashValue.Add(allDiagonalOne.Max(x => x._Value) *1.141f);
            if (allDiagonalTwo.Any())
                hashValue.Add(allDiagonalTwo.Max(x => x._Value) *1.141f);
            // The best axis wins; 0 is used only when no axis list received a Path.
            float value = hashValue.Any()? hashValue.Max() : 0f;
            // Example with symbolsToWin 5: a horizontal value of 5 gives 5 % 5 = 0 and returns
            // 100, while a diagonal 5 scaled to 5.705 leaves 0.705 and returns 114.1.
            if (value >= symbolsToWin)
                return value % symbolsToWin > 0? 114.1f:100f;
            return value;
        }

        /// <summary>
        /// Swaps cross and circle and returns any other symbol unchanged, so a none-type cell never
        /// counts as an opponent in the Get* methods.
        /// </summary>
        public  static int ReverseSymbol( int symbol)
        {
            if (symbol == Tile.TYPE_CROSS)
                symbol = Tile.TYPE_CIRCLE;
            else if (symbol == Tile.TYPE_CIRCLE)
                symbol = Tile.TYPE_CROSS;
            return symbol;
        }
        /// <summary>
        /// Measures the player's run through position along the axis where x rises as y falls. It
        /// first collects the unbroken run both ways, then tries to extend it to symbolsToWin,
        /// counting empty cells as room and absorbing own symbols. _Value is the run length plus
        /// any absorbed symbols, or 0 when both ends are blocked before enough room is found.
        /// </summary>
        public static Path GetDiagonalOne(Board board,int playerSymbol,Position position, int symbolsToWin)
        {
            int sumValue = 1;
            int x = position._X + 1;
            int y = position._Y - 1;
            Path path = new Path();
            path._Positions.Add(position);
            // Collects own symbols joined to position toward +x/-y; the -x/+y direction follows.
            // position itself is counted without checking its type.
            while (x < board._W && y >= 0 && board[x, y]._Type == playerSymbol)
            {
                sumValue++;
                path._Positions.Add(board[x, y]);
                x++;
                y--;
            }
            x = position._X - 1;
            y = position._Y + 1;
            while (x >= 0 && y < board._H && board[x, y]._Type == playerSymbol)
            {
                sumValue++;
                path._Positions.Add(board[x, y]);
                x--;
                y++;
            }

            // The list always holds at least the starting position here, so this block always
            // runs.
            if (path._Positions.Count > 0)
            {
                // Sorting by X puts the cell at the -x/+y end of the run first, where the
                // extension starts.
                path._Positions = path._Positions.OrderBy(p => p._X).ToList<Position>();
                int countToAdd = 0;
                bool endSymbolUpsite = false;
                bool endSymbolDownSide = false;
                x = path._Positions.First()._X - 1;
                y = path._Positions.First()._Y + 1;
                // Runs until the empty cells found cover the gap between sumValue and
                // symbolsToWin; a run already as long as symbolsToWin skips both extension loops
                // and keeps its length.
                while (countToAdd < symbolsToWin - sumValue)
                {
                    // The edge or an opponent symbol marks this end as blocked, and only then is
                    // the other end tried.
                    if (y >= board._H || x < 0 || board[x, y]._Type == ReverseSymbol(playerSymbol))
                    {
                        endSymbolUpsite = true;
                        break;
                    }
                    else if (board[x,y]._Type == playerSymbol)
                    {
                        sumValue++;
                        path._Positions.Add(board[x, y]);
                    }
                    else
                        countToAdd++;
                    x--;
                    y++;
                }
                // If the first end found enough room, the other end is never checked and the run
                // keeps its value.
                if (endSymbolUpsite)
                {
                    // Starts one step toward +x/-y from the run's +x/-y end, carrying over the
                    // empty cells already counted.
                    x = path._Positions.Max(p => p._X) + 1;
                    y = path._Positions.Min(p => p._Y) - 1;

                    while (countToAdd < symbolsToWin - sumValue)
                    {
                        if (y < 0 || x >= board._W || board[x, y]._Type == ReverseSymbol(playerSymbol))
                        {
                            endSymbolDownSide = true;
                            break;
                        }
                        else if (board[x, y]._Type == playerSymbol)
                        {
                            sumValue++;
                            path._Positions.Add(board[x, y]);
                        }
                        else
                            countToAdd++;
                        x++;
                        y--;
                    }
                }
                // Blocked at both ends before enough room was found, so the run could never
                // complete and is worth 0.
                if (endSymbolUpsite && endSymbolDownSide)
                    sumValue = 0;

            }
            path._Value = sumValue;
            return path;
        }

        /// <summary>
        /// Same measurement as GetDiagonalOne on the axis where x and y rise together. After
        /// sorting by X, it extends toward -x/-y from the first entry and, only if that end is
        /// blocked, toward +x/+y from the run's +x/+y end.
        /// </summary>
        public static Path GetDiagonalTwo(Board board, int playerSymbol,Position position, int symbolsToWin)
        {
            int sumValue = 1;
            int x = position._X + 1;
            int y = position._Y + 1;
            Path path = new Path();
            path._Positions.Add(position);
            while (x < board._W && y < board._H && board[x, y]._Type == playerSymbol)
            {
                sumValue++;
                path._Positions.Add(board[x, y]);
                x++;
                y++;
            }
            x = position._X - 1;
            y = position._Y - 1;
            while (x >= 0 && y >= 0 && board[x, y]._Type == playerSymbol)
            {
                sumValue++;
                path._Positions.Add(board[x, y]);
                x--;
                y--;
            }

            if (path._Positions.Count > 0)
            {
                path._Positions = path._Positions.OrderBy(p => p._X).ToList<Position>();
                int countToAdd = 0;
                bool endSymbolUpsite = false; 
                bool endSymbolDownSide = false;
                x = path._Positions.First()._X - 1;
                y = path._Positions.First()._Y - 1;
                // Example with symbolsToWin 3 and a lone symbol at (0,0): the -x/-y side is off
                // the board and blocked at once. If (1,1) is empty and (2,2) holds an opponent,
                // countToAdd reaches 1 and the loop then hits the opponent, so both ends are
                // blocked and the value becomes 0.
                while(countToAdd<symbolsToWin - sumValue)
                {
                    if (y < 0 || x<0 || board[x,y]._Type == ReverseSymbol(playerSymbol))
                    {

                        endSymbolUpsite = true;
                        break;
                    }
                    else if (board[x,y]._Type == playerSymbol)
                    {

                        sumValue++;
                        path._Positions.Add(board[x, y]);
                    }
                    else
                        countToAdd++;
                    x--;
                    y--;
                }
                if (endSymbolUpsite)
                {
                    x = path._Positions.Max(p => p._X) + 1;
                    y = path._Positions.Max(p => p._Y) + 1;
                    
                    while (countToAdd<symbolsToWin - sumValue)
                    {
                        if (y >= board._H || x >= board._W || board[x, y]._Type == ReverseSymbol(playerSymbol))
                        {
                            endSymbolDownSide = true;
                            break;
                        }
                        else if (board[x, y]._Type == playerSymbol)
                        {
                            sumValue++;
                            path._Positions.Add(board[x, y]);
                        }
                        else
                            countToAdd++;
                        x++;
                        y++;
                    }
                }
                if(endSymbolUpsite && endSymbolDownSide)
                    sumValue = 0;
                
            }
            path._Value = sumValue;
            return path;
        }

        /// <summary>
        /// Measures the player's run through position along a column. It collects the unbroken run
        /// up and down, sorts it by Y, then looks for room toward -y first and, only if that end is
        /// blocked, toward +y. _Value is the run length plus own symbols absorbed, or 0 when both
        /// ends are blocked first.
        /// </summary>
        public static Path GetVertical(Board board, int playerSymbol ,Position position, int symbolsToWin)
        {
           
            int sumValue = 1;
            Path path = new Path();
            path._Positions.Add(position);
            for (int y = position._Y + 1; y < board._H; y++)
            {
                if (board[position._X, y]._Type == playerSymbol)
                {
                    sumValue++;
                    path._Positions.Add(board[position._X, y]);
                }
                else
                    break;
            }

            for (int y = position._Y - 1; y >= 0; y--)
            {
                if (board[position._X, y]._Type == playerSymbol)
                {
                    sumValue++;
                    path._Positions.Add(board[position._X, y]);
                }
                else
                    break;
            }

            if (path._Positions.Count > 0)
            {
                path._Positions = path._Positions.OrderBy(x => x._Y).ToList<Position>();
                int countToAdd = 0;
                // Pre-marks the -y end as blocked when the run already touches row 0 and still
                // needs room; the loop below reaches the same flag when it steps past row 0.
                bool enterEmptingToDownSide = path._Positions.First()._Y - 1 < 0 && symbolsToWin - sumValue > 0;
                bool enderEmptyingToUpSide = false;
                int y = path._Positions.First()._Y - 1;
                while (countToAdd < (symbolsToWin-sumValue))
                {
                    if (y < 0 || board[position._X, y]._Type == ReverseSymbol(playerSymbol))
                    {
                        enterEmptingToDownSide = true;
                        break;
                    }
                    else if(board[position._X, y]._Type == playerSymbol)
                    {
                        sumValue++;
                        path._Positions.Add(board[position._X, y]);
                    }
                    else
                        countToAdd++;

                    y--;
                }
                if (enterEmptingToDownSide)
                {
                   // Pre-marks the +y end as blocked when the run's +y end sits on the top row and
                   // room is still missing; the loop sets it too when it steps off the board.
                   enderEmptyingToUpSide = path._Positions.Max(p => p._Y) + 1 >= board._H && countToAdd < symbolsToWin-sumValue;
                    y = path._Positions.Max(p => p._Y) + 1;
                    while (countToAdd < symbolsToWin - sumValue)
                    {
                        if (y >= board._H || board[position._X, y]._Type == ReverseSymbol(playerSymbol))
                        {
                            enderEmptyingToUpSide = true;
                            break;
                        }
                        else if (board[position._X, y]._Type == playerSymbol)
                        {
                            sumValue++;
                            path._Positions.Add(board[position._X, y]);
                        }
                        else
                            countToAdd++;

                        y++;
                    }
                }
                // Both ends closed before enough empty cells were found means no full line fits
                // here, so the column run scores 0.
                if (enterEmptingToDownSide && enderEmptyingToUpSide)
                    sumValue = 0;
            }
            path._Value = sumValue;
            return path;
        }
               
        /// <summary>
        /// Horizontal form of GetVertical, extending toward -x first and toward +x only if that end
        /// is blocked. Example with symbolsToWin 4: two own symbols at x 0 and x 1 with an empty
        /// cell at x 2 and an opponent at x 3 give sumValue 2; both ends are blocked after one
        /// empty cell, so _Value is 0.
        /// </summary>
        public static Path GetHorizontal(Board board, int playerSymbol, Position position, int symbolsToWin)
        {
           
            int sumValue = 1;
            Path path = new Path();
            path._Positions.Add(position);
            for (int x = position._X + 1; x < board._W; x++)
            {
               
                if (board[x,position._Y]._Type == playerSymbol)
                {
                    sumValue++;
                    path._Positions.Add(board[x, position._Y]);
                }
                else
                    break;
            }
            for (int x = position._X - 1; x >= 0; x--)
            {
                if ( board[x, position._Y]._Type == playerSymbol)
                {
                    sumValue++;
                    path._Positions.Add(board[x, position._Y]);
                }
                else
                    break;
            }
            if (path._Positions.Count > 0)
            {
                path._Positions = path._Positions.OrderBy(p => p._X).ToList<Position>();
                int countToAdd = 0;
                bool enterEmptingToRightSide = false;
                bool enderEmptyingToLeftSide = false;
                int x = path._Positions.First()._X - 1;
                // The bound shrinks as own symbols are absorbed and the count grows with each
                // empty cell, so the loop ends once the two together reach symbolsToWin.
                while (countToAdd < symbolsToWin - sumValue)
                {
                    if (x < 0 || board[ x, position._Y]._Type == ReverseSymbol(playerSymbol))
                    {
                        enterEmptingToRightSide = true;
                        break;
                    }
                    else if (board[x, position._Y]._Type == playerSymbol)
                    {
                        sumValue++;
                        path._Positions.Add(board[x, position._Y]);
                    }
                    else
                        countToAdd++;

                    x--;
                }
                if (enterEmptingToRightSide)
                {
                    // Continues from just past the run's +x end, keeping countToAdd from the first
                    // side.
                    x = path._Positions.Max(p => p._X) + 1;
                    
                    while (countToAdd < symbolsToWin - sumValue)
                    {
                        if (x >= board._W || board[ x, position._Y]._Type == ReverseSymbol(playerSymbol))
                        {
                            enderEmptyingToLeftSide = true;
                            break;
                        }
                        else if (board[ x, position._Y]._Type == playerSymbol)
                        {
                            sumValue++;
                            path._Positions.Add(board[x, position._Y]);
                        }

                        else
                            countToAdd++;
                        x++;
                    }
                }
                if (enterEmptingToRightSide && enderEmptyingToLeftSide)
                    sumValue = 0;
            }
            // The resulting _Value is what IsWinPosition compares with the target and
            // GetPositionValue ranks.
            path._Value = sumValue;
            return path;
        }
    }
}
