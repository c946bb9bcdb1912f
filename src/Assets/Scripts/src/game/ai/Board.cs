/*
 * Holds a grid of Position cells for a board game AI, tracks which cells are empty or owned by a
 * player, and picks candidate empty cells from per-cell scores such as _CostSum, per-direction
 * costs and _SumExpandWaysAndCostSum. Each selection starts from GetEmptyPositions, sorts
 * descending by one score, keeps the cells tied with the top value within IsEq's 0.01 tolerance,
 * and often returns one of them at random through Randomizer. The scores are only read here and
 * written elsewhere, so callers fill them in before selecting and can reset them all with Clear.
 * The Advanced methods compute their result a second way through GetPositionsByLimitations and log
 * through CheckpositionsAreCorrect when the two results differ. Whole boards can also be copied,
 * added or subtracted cell by cell, and dumped as text for logging.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using UnityEngine;

namespace Assets.Scripts.src.game.ai
{
    /// <summary>
    /// States is indexed [x, y] with x from 0 to _W - 1 and y from 0 to _H - 1; the queries return
    /// the board's own Position objects, so changes callers make to them change the board.
    /// </summary>
    public class Board
    {
        /// <summary>
        /// Builds a w by h grid where each cell gets its own new Position holding its coordinates,
        /// TYPE_NONE and a zero _CostSum; the other score fields keep whatever the Position
        /// constructor gives them.
        /// </summary>
        public Board(int w, int h)
        {
            _W = w;
            _H = h;

            States = new Position[w, h];
                for (var y = 0; y < h; y++)
                {
                    for (var x = 0; x < w; x++)
                    {
                        States[x, y] = new Position();
                        States[x, y]._X = x;
                        States[x, y]._Y = y;
                        States[x, y]._Type = Tile.TYPE_NONE;
                        States[x, y]._CostSum = 0;

                    }
                }
          
           
        }

        public Board(Board board)
        {
            _W = board._W;
            _H = board._H;

            States = new Position[_W, _H];
            for (int y = 0; y < _H; y++)
            {
                for (int x = 0; x < _W; x++)
                {
                    // Each cell is the source cell's Clone() instead of the same object, so Clear
                    // on either board changes only that board's Position objects.
                    States[x, y] = board[x, y].Clone();
                }

            }



        }

        /// <summary>
        /// Width, used as the first index of States; _H is the second.
        /// </summary>
        public int _W;
        public int _H;


        private Position[,] m_States;
        public Position[,] States
        {
            get { return m_States; }
            set { m_States = value; }
        }
        /// <summary>
        /// Cell-by-cell sum through the Position + operator; the new board's fresh cells are
        /// replaced by the operator's results. Width and height must both match, otherwise an
        /// InvalidEnumArgumentException is thrown.
        /// </summary>
        public static Board operator +(Board c1, Board c2)
        {
            //Both matrices should have the same number of rows and columns
            if (c1._W == c2._W && c1._H == c2._H)
            {
                Board c = new Board(c1._W, c1._H);
                // The outer loop walks rows (i as y) and the inner loop columns (j as x), because
                // the indexer takes x first.
                for (int i = 0; i < c._H; i++)
                    for (int j = 0; j < c._W; j++)
                        c[j, i] = c1[j, i] + c2[j, i];
                return c;
            }

            throw new InvalidEnumArgumentException("The Boards have different sizes");
        }

        /// <summary>
        /// Same as +, using the Position - operator, so c1 - c2 takes the second board's cells away
        /// from the first's.
        /// </summary>
        public static Board operator -(Board c1, Board c2)
        {
            //Both matrices should have the same number of rows and columns
            if (c1._W == c2._W && c1._H == c2._H)
            {
                Board c = new Board(c1._W, c1._H);
                for (int i = 0; i < c._H; i++)
                    for (int j = 0; j < c._W; j++)
                        c[j, i] = c1[j, i] - c2[j, i];
                return c;
            }

            throw new InvalidEnumArgumentException("The Boards have different sizes");
        }

        /// <summary>
        /// Resets ownership and every score field on the existing Position objects in place,
        /// leaving _X and _Y as they are, so references callers already hold stay valid and see the
        /// zeroed values.
        /// </summary>
        public void Clear()
        {
            for (var y = 0; y < _H; y++)
            {
                for (var x = 0; x < _W; x++)
                {
                    {
                        States[x, y]._Type = Tile.TYPE_NONE;


                        States[x, y]._ExpandValue = 0;
                        States[x, y]._ExpandDiagLeftValue = 0;
                        States[x, y]._ExpandDiagRightValue = 0;
                        States[x, y]._ExpandHorizontalValue = 0;
                        States[x, y]._ExpandVerticalValue = 0;

                        States[x, y]._CostSum = 0;
                        States[x, y]._CostDiagLeft = 0;
                        States[x, y]._CostDiaglRight = 0;
                        States[x, y]._CostVertical = 0;
                        States[x, y]._CostHorizontal = 0;
                        States[x, y]._CostDiagLeftBasic = 0;
                        States[x, y]._CostDiagRightBasic = 0;


                        States[x, y]._ExpandDiagLeftWays = 0;
                        States[x, y]._ExpandDiagRightWays = 0;
                        States[x, y]._ExpandVerticalWays = 0;
                        States[x, y]._ExpandHorizontalWays = 0;
                        States[x, y]._ExpandWaysTotal = 0;

                        States[x, y]._SumExpandWaysAndCostSum = 0;

                    }

                    


                }
            }

        }

        /// <summary>
        /// The setter replaces the Position object itself and does not update its _X or _Y.
        /// </summary>
        public Position this[int x, int y]
        {
            get
            {
                return States[x, y];
            }
            set
            {
                States[x, y] = value;
            }

        }
        /// <summary>
        /// Picks a cell from the four per-direction rankings, preferring lines with two open ways.
        /// A cell enters for a direction when that direction's cost is nonzero and its ways count
        /// is 1 (one-way list) or 2 (two-way list); other counts are skipped, and the same cell can
        /// enter several times. Diagonal costs are multiplied by 1.414, so a diagonal basic cost of
        /// 2 scores 2.828 and beats a vertical cost of 2.8. Returns null when both lists are empty.
        /// </summary>
        public Position GetPositionsByCostFiterOneWaySumRandom()
        {
            List<SortPositionHelper> listTwoWay = new List<SortPositionHelper>();
            List<SortPositionHelper> listOneWay = new List<SortPositionHelper>();


            List<Position> diagLeftPos = GetPositionsByCostDiagLeftBasic();

            List<Position> diagRightPos = GetPositionsByCostDiagRightBasic();

            List<Position> vertPos = GetPositionsByCostVertical();

            List<Position> horPos = GetPositionsByCostHorizontal();

            // The four lists all hold every empty cell and so have the same length, but each is
            // sorted by its own cost, so index i usually points at four different cells.
            for (int i = 0; i < diagLeftPos.Count; i++)
            {
                Position diagLeft = diagLeftPos[i];
                Position diagRight = diagRightPos[i];
                Position vert = vertPos[i];
                Position hor = horPos[i];


                if (diagLeft._CostDiagLeftBasic != 0)
                {

                    if (diagLeft._ExpandDiagLeftWays == 1)
                    {
                        listOneWay.Add(new SortPositionHelper(diagLeft, diagLeft._CostDiagLeftBasic * 1.414f));
                    }
                    else if (diagLeft._ExpandDiagLeftWays == 2)
                    {
                        listTwoWay.Add(new SortPositionHelper(diagLeft, diagLeft._CostDiagLeftBasic * 1.414f));
                    }
                }

                if (diagRight._CostDiagRightBasic != 0)
                {
                    if (diagRight._ExpandDiagRightWays == 1)
                    {
                        listOneWay.Add(new SortPositionHelper(diagRight, diagRight._CostDiagRightBasic * 1.414f));
                    }
                    else if (diagRight._ExpandDiagRightWays == 2)
                    {
                        listTwoWay.Add(new SortPositionHelper(diagRight, diagRight._CostDiagRightBasic * 1.414f));
                    }
                }
                if (vert._CostVertical != 0)
                {
                    if (vert._ExpandVerticalWays == 1)
                    {
                        listOneWay.Add(new SortPositionHelper(vert, vert._CostVertical));
                    }
                    else if (vert._ExpandVerticalWays == 2)
                    {
                        listTwoWay.Add(new SortPositionHelper(vert, vert._CostVertical));
                    }
                }
                if (hor._CostHorizontal != 0)
                {
                    if (hor._ExpandHorizontalWays == 1)
                    {
                        listOneWay.Add(new SortPositionHelper(hor, hor._CostHorizontal));
                    }
                    else if (hor._ExpandHorizontalWays == 2)
                    {
                        listTwoWay.Add(new SortPositionHelper(hor, hor._CostHorizontal));
                    }
                }
            }

            // Sorting first matters: the helper keeps only entries within 0.01 of the first item,
            // so the first item must be the best.
            listTwoWay = listTwoWay.OrderByDescending(x => x._SortValue).ToList();
            listTwoWay = SortPositionHelper.SelectItemWithBestSameSortValue(listTwoWay);


            listOneWay = listOneWay.OrderByDescending(x => x._SortValue).ToList();
            listOneWay = SortPositionHelper.SelectItemWithBestSameSortValue(listOneWay);


            // Two-way candidates win whenever there are any; one-way candidates are only a
            // fallback.
            if (listTwoWay.Count == 0)
            {
                if (listOneWay.Count == 0)
                {
                    return null;
                }

                Log.Debug("GetPositionsByCostFiterOneWaySumRandom", " random z one Way");
                // A second ranking by _SumExpandWaysAndCostSum narrows the tied one-way candidates
                // before the random pick; tied scores 3.0 and 3.0 with sums 5 and 7 leave only the
                // cell with 7.
                listOneWay = new List<SortPositionHelper>(listOneWay.OrderByDescending(x => x._Position._SumExpandWaysAndCostSum));
                listOneWay = SortPositionHelper.SelectItemWithBestSameCostSum(listOneWay);
                return Randomizer.RandomFromList(listOneWay)._Position;
            }

            Log.Debug("GetPositionsByCostFiterOneWaySumRandom", " random z two Way");

            return Randomizer.RandomFromList(listTwoWay)._Position;
        }

        /// <summary>
        /// Returns a random empty cell from those tied for the highest _CostSum, or null when the
        /// board has no empty cell.
        /// </summary>
        public Position GetPositionsByCostSumRandom()
        {
            List<Position> list = GetPositionsByCostSum();
            if (list.Count == 0)
            {
                return null;
            }

            // Each cell is compared with the top value, not with the one before it; with 5.00,
            // 4.995, 4.98 the first two are kept and the loop stops at 4.98 because 0.02 > 0.01.
            float value = list[0]._CostSum;
            List<Position> bestPositions = new List<Position>();
            for (var i = 0; i < list.Count; i++)
            {
                var position = list[i];
                if (IsEq(position._CostSum, value))
                {
                    bestPositions.Add(position);
                }
                else
                {
                    // Stopping at the first cell outside the tolerance is enough because the list
                    // is sorted descending.
                    break;
                }
            }

            // Builds the same tie set a second way only to log if it differs; the returned cell
            // still comes from bestPositions.
            List<Position> bestPositionsNew = SelectItemWithBestSameValue(list, (x) => x._CostSum);
            CheckpositionsAreCorrect(bestPositions, bestPositionsNew, "GetPositionsByCostSumRandom()");


            return Randomizer.RandomFromList(bestPositions);
        }


        /// <summary>
        /// Like GetPositionsByCostSumRandom but ranks by _SumExpandWaysAndCostSum, and also returns
        /// null when the best value is within 0.01 of zero.
        /// </summary>
        public Position GetPositionsByExpansionSumRandom()
        {
            List<Position> list = GetSumExpandWaysAndCostSumAdvanced(0, Int32.MaxValue);
            if (list.Count == 0)
            {
                return null;
            }

            float value = list[0]._SumExpandWaysAndCostSum;
            if (IsEq(value, 0))
            {
                return null;
            }

            List<Position> bestPositions = new List<Position>();
            for (var i = 0; i < list.Count; i++)
            {
                var position = list[i];
                if (IsEq(position._SumExpandWaysAndCostSum, value))
                {
                    bestPositions.Add(position);
                }
                else
                {
                    break;
                }
            }

            List<Position> bestPositionsNew = SelectItemWithBestSameValue(list, (x) => x._SumExpandWaysAndCostSum);
            CheckpositionsAreCorrect(bestPositions, bestPositionsNew, "GetPositionsByExpansionSumRandom()");


            return Randomizer.RandomFromList(bestPositions);
        }

        /// <summary>
        /// Expects items sorted descending by comparsionValue and keeps every item within 0.01 of
        /// the first item's value. Where scans the whole list, so the result is the top group only
        /// when the list is sorted.
        /// </summary>
        public static List<Position> SelectItemWithBestSameValue(List<Position> items, Func<Position,float> comparsionValue)
        {
            if (!items.Any())
            {
                return new List<Position>();
            }

            float firstValue = comparsionValue(items[0]);
            return items.Where(x => IsEq(comparsionValue(x), firstValue)).ToList();
        }

        /// <summary>
        /// Returns empty cells sorted by _SumExpandWaysAndCostSum descending, limited to the first
        /// maxDif distinct values and then optionally cut to a leading fraction of the list. The
        /// defaults keep every empty cell.
        /// </summary>
        public List<Position> GetSumExpandWaysAndCostSumAdvanced(float removeFromPercentRange = 0, int maxDif = Int32.MaxValue)
        {
            List<Position> list = GetEmptyPositions().OrderByDescending(x => x._SumExpandWaysAndCostSum).ToList();


            // ileRazyRoznaWartoscPol counts the distinct values met so far; with values 9, 9, 7, 5
            // and maxDif 2 it goes 1, 1, 2, 3 and the cell with 5 is removed.
            int ileRazyRoznaWartoscPol = 0;
            // Starts as a number between -1 and 0, so the first cell normally opens a new distinct
            // value; "distinct" here means exact float inequality, not IsEq.
            float aktualnaWartoscPola = UnityEngine.Random.value * -1;
            for (int i = 0; i < list.Count; i++)
            {
                Position pozycja = list[i];
                if (aktualnaWartoscPola != pozycja._SumExpandWaysAndCostSum)
                {
                    ileRazyRoznaWartoscPol++;
                    aktualnaWartoscPola = pozycja._SumExpandWaysAndCostSum;
                }

                // i-- after RemoveAt keeps the loop on the element that shifted into slot i; the
                // counter only grows, so once it passes maxDif every remaining cell is removed.
                if (ileRazyRoznaWartoscPol > maxDif)
                {
                    list.RemoveAt(i--);
                }

            }

            if (removeFromPercentRange > 0)
            {
                if (list.Count > 0)
                {
                    Position pozycja = list[0];
                    // Keeps the first (int)((Count - 1) * removeFromPercentRange) cells; with 5
                    // cells and 0.5 that is 2, so RemoveRange(2, 3) leaves the top two. A fraction
                    // of 1 keeps Count - 1 cells.
                    int wyodrebnienieProcent = (int) ((list.Count - 1) * removeFromPercentRange);

                    //Rozpoczyna się wyżej
                    list.RemoveRange(wyodrebnienieProcent, list.Count - wyodrebnienieProcent); 

                    // Small fractions round down to zero and empty the list, e.g. 5 cells and 0.2
                    // give (int)0.8 = 0; the saved top cell is put back so at least one remains.
                    if (list.Count == 0)
                    {
                        list.Add(pozycja);
                    } 
                }
            }

            // Cross-check only; the list built above is what is returned.
            List<Position> posNew = GetPositionsByLimitations((x) => x._SumExpandWaysAndCostSum, removeFromPercentRange, maxDif);
            CheckpositionsAreCorrect(list, posNew, $"GetSumExpandWaysAndCostSumAdvanced({removeFromPercentRange},{maxDif})");


            return list;
        }



        /// <summary>
        /// Same filtering as GetSumExpandWaysAndCostSumAdvanced, ranked by _CostSum instead.
        /// </summary>
        public List<Position> GetPositionsByCostSumAdvanced(float removeFromPercentRange = 0, int maxDif = Int32.MaxValue)
        {
            List<Position> list = GetEmptyPositions().OrderByDescending(x => x._CostSum).ToList();


            int ileRazyRoznaWartoscPol = 0;
            float aktualnaWartoscPola = UnityEngine.Random.value * -1;
            for (int i = 0; i < list.Count; i++)
            {
                Position pozycja = list[i];
                if (aktualnaWartoscPola != pozycja._CostSum)
                {
                    ileRazyRoznaWartoscPol++;
                    aktualnaWartoscPola = pozycja._CostSum;
                }

                if (ileRazyRoznaWartoscPol > maxDif)
                {
                    list.RemoveAt(i--);
                }

            }

            if (removeFromPercentRange > 0)
            {
                if (list.Count > 0)
                {
                    Position pozycja = list[0];
                    int wyodrebnienieProcent = (int)((list.Count - 1) * removeFromPercentRange);

                    //Rozpoczyna się wyżej
                    list.RemoveRange(wyodrebnienieProcent, list.Count - wyodrebnienieProcent);

                    if (list.Count == 0)
                    {
                        list.Add(pozycja);
                    }
                }
            }

            List<Position> posNew = GetPositionsByLimitations((x) => x._CostSum, removeFromPercentRange, maxDif);
            CheckpositionsAreCorrect(list, posNew, $"GetPositionsByCostSumAdvanced({removeFromPercentRange},{maxDif})");

            return list;
        }


        /// <summary>
        /// General form of the Advanced filters for any float property: sort descending, keep cells
        /// up to the first maxDif distinct values, then trim to the leading fraction with the same
        /// keep-at-least-one rule.
        /// </summary>
        public List<Position> GetPositionsByLimitations(Func<Position, float> property, float removeStartingPercentRange = 0,
            int maxDif = Int32.MaxValue)
        {
            List<Position> list = GetEmptyPositions().OrderByDescending(property).ToList();

            // Int32.MaxValue means no limit, and the distinct-value pass is skipped.
            if (maxDif != Int32.MaxValue)
            {
                List<Position> newList = new List<Position>();
                int howManyTimesIsDiffValue = 0;
                float currentValue = UnityEngine.Random.value * -1;
                foreach (Position position in list)
                {
                    if (property(position) != currentValue)
                    {
                        howManyTimesIsDiffValue++;
                        currentValue = property(position);
                    }

                    // Breaking at the first cell past the limit is enough because the list is
                    // sorted, so every later cell belongs to a later distinct value.
                    if (howManyTimesIsDiffValue > maxDif)
                    {
                        break;
                    }

                    newList.Add(position);
                }

                // OrderByDescending is stable, so re-sorting keeps equal-valued cells in row-major
                // order.
                list = newList.OrderByDescending(property).ToList();
            }

         


            if (removeStartingPercentRange > 0)
            {
                if (list.Any())
                {
                    Position pozycja = list[0];

                    // Same truncation as in the Advanced methods; 10 cells and 0.3 give (int)2.7 =
                    // 2 kept.
                    int wyodrebnienieProcent = (int)((list.Count - 1) * removeStartingPercentRange);


                    //Rozpoczyna się wyżej
                    list.RemoveRange(wyodrebnienieProcent, list.Count -wyodrebnienieProcent);

                    if (list.Count == 0)
                    {
                        list.Add(pozycja);
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Logs a debug message when the two lists differ in length or when any index holds
        /// different _SumExpandWaysAndCostSum values; neither list is changed.
        /// </summary>
        private static void CheckpositionsAreCorrect(List<Position> positions, List<Position> positionsNew, string method)
        {
            if (positions.Count != positionsNew.Count)
            {
                Log.Debug("Positions are not equal!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!  " + method);
            }
            else
            {
                for (int i = 0; i < positions.Count; i++)
                {
                    if (positions[i]._SumExpandWaysAndCostSum != positionsNew[i]._SumExpandWaysAndCostSum)
                    {
                        Log.Debug("Positions are not equal!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!  " + method);
                    }
                }
            }
        }

        /// <summary>
        /// Pairs a cell with a score computed for one direction, so the same Position can be ranked
        /// under several scores.
        /// </summary>
        public class SortPositionHelper
        {
            public Position _Position;
            public float _SortValue;

            public SortPositionHelper(Position position, float sortValue)
            {
                _Position = position;
                _SortValue = sortValue;
            }


            /// <summary>
            /// Keeps items whose Position's _SumExpandWaysAndCostSum is within 0.01 of the first
            /// item's, so the caller sorts by that field first.
            /// </summary>
            public static List<SortPositionHelper> SelectItemWithBestSameCostSum(List<SortPositionHelper> items)
            {
                if (items.Count == 0)
                {
                    return new List<SortPositionHelper>();
                }

                List<SortPositionHelper> result =
                    SelectItemWithBestSameValue(items, (x) => x._Position._SumExpandWaysAndCostSum);

                return result;
            }

            public static List<SortPositionHelper> SelectItemWithBestSameSortValue(List<SortPositionHelper> items)
            {
                if (items.Count == 0)
                {
                    return new List<SortPositionHelper>();
                }

                List<SortPositionHelper> result =
                    SelectItemWithBestSameValue(items, (x) => x._SortValue);

                return result;
            }


            /// <summary>
            /// Same tolerance rule as the Board version, applied to helper items.
            /// </summary>
            public static List<SortPositionHelper> SelectItemWithBestSameValue(List<SortPositionHelper> items,
                Func<SortPositionHelper, float> comparsionValue)
            {
                if (!items.Any())
                {
                    return new List<SortPositionHelper>();
                }

                float firstValue = comparsionValue(items[0]);
                return items.Where(x => IsEq(comparsionValue(x), firstValue)).ToList();
            }
        }

        /// <summary>
        /// This and the following getters return every empty cell sorted descending by one score;
        /// ties keep row-major order because OrderByDescending is stable.
        /// </summary>
        public List<Position> GetPositionsByCostSum()
        {
            return GetEmptyPositions().OrderByDescending(x => x._CostSum).ToList();
        }

        public List<Position> GetPositionsByCostVertical()
        {
            return GetEmptyPositions().OrderByDescending(x => x._CostVertical).ToList();
        }

        public List<Position> GetPositionsByCostHorizontal()
        {
            return GetEmptyPositions().OrderByDescending(x => x._CostHorizontal).ToList();
        }

        public List<Position> GetPositionsByCostDiagLeft()
        {
            return GetEmptyPositions().OrderByDescending(x => x._CostDiagLeft).ToList();
        }

        public List<Position> GetPositionsByCostDiagRight()
        {
            return GetEmptyPositions().OrderByDescending(x => x._CostDiaglRight).ToList();
        }

        public List<Position> GetPositionsByCostDiagLeftBasic()
        {
            return GetEmptyPositions().OrderByDescending(x => x._CostDiagLeftBasic).ToList();
        }
        public List<Position> GetPositionsByCostDiagRightBasic()
        {
            return GetEmptyPositions().OrderByDescending(x => x._CostDiagRightBasic).ToList();
        }
        public List<Position> GetPositionsByExpand()
        {
            return GetEmptyPositions().OrderByDescending(x => x._ExpandValue).ToList();
        }

        /// <summary>
        /// Collects empty cells where a diagonal cost reaches a threshold: open applies when that
        /// diagonal has two ways, block when it has one. A cell is added once per qualifying
        /// diagonal, so it can appear twice. With block 3 and open 2, a two-way cost of 1.995
        /// qualifies through the 0.01 tolerance.
        /// </summary>
        public List<Position> GetCriticalDiagPosition(float block, float open)
        {
            List<Position> list = new List<Position>();
            List<Position> all = GetEmptyPositions();
            for (int i = 0; i < all.Count; i++)
            {
                Position position = all[i];
                #region Diag 

                if (position._ExpandDiagLeftWays == 2)
                {
                    if (IsFirstEqOrBigger(position._CostDiagLeft, open))
                        list.Add(position);
                }
                else if (position._ExpandDiagLeftWays == 1)
                {
                    if (IsFirstEqOrBigger(position._CostDiagLeft, block))
                        list.Add(position);
                }


                if (position._ExpandDiagRightWays == 2)
                {
                    if (IsFirstEqOrBigger(position._CostDiaglRight, open))
                        list.Add(position);
                }
                else if (position._ExpandDiagRightWays == 1)
                {
                    if (IsFirstEqOrBigger(position._CostDiaglRight, block))
                        list.Add(position);
                }

                #endregion
            }

            return list;
        }

        /// <summary>
        /// Same rule as GetCriticalDiagPosition, applied to the vertical and horizontal costs.
        /// </summary>
        public List<Position> GetCriticalVHPosition(float block, float open)
        {

            List<Position> list = new List<Position>();
            List<Position> all = GetEmptyPositions();
            for (int i = 0; i < all.Count; i++)
            {
                Position position = all[i];

                #region VH

                if (position._ExpandVerticalWays == 2)
                {
                    if (IsFirstEqOrBigger(position._CostVertical, open))
                        list.Add(position);
                }
                else if (position._ExpandVerticalWays == 1)
                {
                    if (IsFirstEqOrBigger(position._CostVertical, block))
                        list.Add(position);
                }


                if (position._ExpandHorizontalWays == 2)
                {
                    if (IsFirstEqOrBigger(position._CostHorizontal, open))
                        list.Add(position);
                }
                else if (position._ExpandHorizontalWays == 1)
                {
                    if (IsFirstEqOrBigger(position._CostHorizontal, block))
                        list.Add(position);
                }

                #endregion
            }

            return list;
        }


        /// <summary>
        /// Scans row by row (y outer, x inner) and returns the board's own Position objects whose
        /// type is TYPE_NONE; this order is the tie order in every sorted query above.
        /// </summary>
        public List<Position> GetEmptyPositions()
        {
            List<Position> _emptyPositions = new List<Position>();

            for (var y = 0; y < _H; y++)
            {
                for (var x = 0; x < _W; x++)
                {
                    if (m_States[x, y]._Type == Tile.TYPE_NONE)
                    {
                        _emptyPositions.Add(m_States[x, y]);
                    }

                }
            }

            return _emptyPositions;
        }

        /// <summary>
        /// Same scan as GetEmptyPositions, matching _Type against playerType.
        /// </summary>
        public List<Position> GetPlayerPositions(int playerType)
        {
            List<Position> _positions = new List<Position>();

            for (var y = 0; y < _H; y++)
            {
                for (var x = 0; x < _W; x++)
                {
                    if (m_States[x, y]._Type == playerType)
                    {
                        _positions.Add(m_States[x, y]);
                    }

                }
            }

            return _positions;
        }

        /// <summary>
        /// Absolute tolerance of 0.01: 1.005 equals 1.0, but 1.02 does not.
        /// </summary>
        public static bool IsEq(float a, float b)
        {
            return Mathf.Abs(a - b) <= 0.01f;
        }

         
        /// <summary>
        /// Greater-or-equal with the same tolerance, so 2.995 counts as at least 3.0.
        /// </summary>
        public bool IsFirstEqOrBigger(float a, float b)
        {
            return a > b || Board.IsEq(a, b);
        }

        /// <summary>
        /// Writes one text line per row: "_" for empty, "X" for TYPE_CROSS and "O" for any other
        /// type, separated by "|"; a 3-wide row holding cross, empty, other gives "X|_|O".
        /// </summary>
        public string Visualize()
        {
            StringBuilder builder = new StringBuilder();

            for (var y = 0; y < _H; y++)
            {
                for (var x = 0; x < _W; x++)
                {
                    builder.Append((States[x, y]._Type == Tile.TYPE_NONE ? "_" : States[x, y]._Type == Tile.TYPE_CROSS ? "X" : "O"));
                    if (x != (_W - 1))
                    {
                        builder.Append("|");
                    }
                }

                builder.AppendLine();
            }

            return builder.ToString();
        }

        /// <summary>
        /// Same layout as Visualize(), with before written at the start of every row.
        /// </summary>
        public string Visualize(string before)
        {
            StringBuilder builder = new StringBuilder();

            for (var y = 0; y < _H; y++)
            {
                builder.Append(before);
                for (var x = 0; x < _W; x++)
                {
                    builder.Append((States[x, y]._Type == Tile.TYPE_NONE ? "_" : States[x, y]._Type == Tile.TYPE_CROSS ? "X" : "O"));
                    if (x != (_W - 1))
                    {
                        builder.Append("|");
                    }
                }

                builder.AppendLine();
            }

            return builder.ToString();
        }

        /// <summary>
        /// Prints _SumExpandWaysAndCostSum for empty cells as "{0:00.000}", so 3.5 becomes
        /// "03.500", six characters like the "__X___" and "__O___" used for occupied cells; values
        /// of 100 or more make wider columns.
        /// </summary>
        public string VisualizeSums()
        {
            StringBuilder builder = new StringBuilder();

            for (var y = 0; y < _H; y++)
            {
                for (var x = 0; x < _W; x++)
                {
                    builder.Append((States[x, y]._Type == Tile.TYPE_NONE ? String.Format("{0:00.000}", (States[x, y]._SumExpandWaysAndCostSum)) : States[x, y]._Type == Tile.TYPE_CROSS ? "__X___" : "__O___"));
                    if (x != (_W - 1))
                    {
                        builder.Append("|");
                    }
                }

                builder.AppendLine();
            }

            return builder.ToString();
        }


    }

    
}
