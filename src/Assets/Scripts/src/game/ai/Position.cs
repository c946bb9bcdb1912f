/*
 * Models a board cell with coordinates, a symbol type and a set of float and int scoring fields
 * for each line direction. Clone copies every field. The + and - operators build on a clone,
 * adding or subtracting the right operand's scoring fields, while coordinates, type and
 * _WinningPosition stay those of the left. Equality and hashing look only at coordinates and type.
 * PositionList uses + to merge repeated cells instead of storing duplicates.
 */
using System.Collections.Generic;

namespace Assets.Scripts.src.game.ai {
    public class Position {
        public int _X;
        public int _Y;
        /// <summary>
        /// _Type is part of equality and hashing, unlike every scoring field.
        /// </summary>
        public int _Type;

        /// <summary>
        /// The cost and expand fields below are the ones that + and - combine field by field.
        /// </summary>
        public float _CostVertical;
        public float _CostHorizontal;
        public float _CostDiagLeft;
        public float _CostDiaglRight;
        public float _CostDiagLeftBasic;
        public float _CostDiagRightBasic;
        public float _CostSum;


        public float _ExpandVerticalValue;
        public float _ExpandHorizontalValue;
        public float _ExpandDiagLeftValue;
        public float _ExpandDiagRightValue;
        public float _ExpandValue;
        public int _ExpandDiagLeftWays;
        public int _ExpandDiagRightWays;
        public int _ExpandVerticalWays;
        public int _ExpandHorizontalWays;

        public float _ExpandWaysTotal;

        public float _SumExpandWaysAndCostSum;
        /// <summary>
        /// Neither operator combines this flag; their result keeps the left operand's value.
        /// </summary>
        public bool _WinningPosition;

        public Position() {
        }

        /// <summary>
        /// Returns a new instance, so callers can change the copy without touching this one.
        /// </summary>
        public Position Clone() {
            return new Position {
                _X = _X,
                _Y = _Y,
                _Type = _Type,
                _CostVertical = _CostVertical,
                _CostHorizontal = _CostHorizontal,
                _CostDiagLeft = _CostDiagLeft,
                _CostDiaglRight = _CostDiaglRight,
                _CostDiagLeftBasic = _CostDiagLeftBasic,
                _CostDiagRightBasic = _CostDiagRightBasic,
                _CostSum = _CostSum,
                _ExpandVerticalValue = _ExpandVerticalValue,
                _ExpandHorizontalValue = _ExpandHorizontalValue,
                _ExpandDiagLeftValue = _ExpandDiagLeftValue,
                _ExpandDiagRightValue = _ExpandDiagRightValue,
                _ExpandValue = _ExpandValue,
                _ExpandDiagLeftWays = _ExpandDiagLeftWays,
                _ExpandDiagRightWays = _ExpandDiagRightWays,
                _ExpandVerticalWays = _ExpandVerticalWays,
                _ExpandHorizontalWays = _ExpandHorizontalWays,
                _ExpandWaysTotal = _ExpandWaysTotal,
                _SumExpandWaysAndCostSum = _SumExpandWaysAndCostSum,
                _WinningPosition = _WinningPosition
            };
        }


        /// <summary>
        /// Never mutates c1 or c2. Example: c1 at (2,3) with _CostSum 2 plus c2 at (5,5) with
        /// _CostSum 3 gives a new position at (2,3) with _CostSum 5.
        /// </summary>
        public static Position operator +(Position c1, Position c2) {
            var position = c1.Clone();
            position._CostVertical += c2._CostVertical;
            position._CostHorizontal += c2._CostHorizontal;
            position._CostDiagLeft += c2._CostDiagLeft;
            position._CostDiaglRight += c2._CostDiaglRight;
            position._CostDiagLeftBasic += c2._CostDiagLeftBasic;
            position._CostDiagRightBasic += c2._CostDiagRightBasic;
            position._CostSum += c2._CostSum;
            position._ExpandVerticalValue += c2._ExpandVerticalValue;
            position._ExpandHorizontalValue += c2._ExpandHorizontalValue;
            position._ExpandDiagLeftValue += c2._ExpandDiagLeftValue;
            position._ExpandDiagRightValue += c2._ExpandDiagRightValue;
            position._ExpandValue += c2._ExpandValue;
            position._ExpandDiagLeftWays += c2._ExpandDiagLeftWays;
            position._ExpandDiagRightWays += c2._ExpandDiagRightWays;
            position._ExpandVerticalWays += c2._ExpandVerticalWays;
            position._ExpandHorizontalWays += c2._ExpandHorizontalWays;
            position._ExpandWaysTotal += c2._ExpandWaysTotal;
            position._SumExpandWaysAndCostSum += c2._SumExpandWaysAndCostSum;

            return position;
        }

        /// <summary>
        /// Mirror of +: c1 with _CostSum 5 minus c2 with _CostSum 3 gives a clone of c1 with
        /// _CostSum 2.
        /// </summary>
        public static Position operator -(Position c1, Position c2) {
            var position = c1.Clone();
            position._CostVertical -= c2._CostVertical;
            position._CostHorizontal -= c2._CostHorizontal;
            position._CostDiagLeft -= c2._CostDiagLeft;
            position._CostDiaglRight -= c2._CostDiaglRight;
            position._CostDiagLeftBasic -= c2._CostDiagLeftBasic;
            position._CostDiagRightBasic -= c2._CostDiagRightBasic;
            position._CostSum -= c2._CostSum;
            position._ExpandVerticalValue -= c2._ExpandVerticalValue;
            position._ExpandHorizontalValue -= c2._ExpandHorizontalValue;
            position._ExpandDiagLeftValue -= c2._ExpandDiagLeftValue;
            position._ExpandDiagRightValue -= c2._ExpandDiagRightValue;
            position._ExpandValue -= c2._ExpandValue;
            position._ExpandDiagLeftWays -= c2._ExpandDiagLeftWays;
            position._ExpandDiagRightWays -= c2._ExpandDiagRightWays;
            position._ExpandVerticalWays -= c2._ExpandVerticalWays;
            position._ExpandHorizontalWays -= c2._ExpandHorizontalWays;
            position._ExpandWaysTotal -= c2._ExpandWaysTotal;
            position._SumExpandWaysAndCostSum -= c2._SumExpandWaysAndCostSum;

            return position;
        }

        /// <summary>
        /// Two positions with different scores are equal if their coordinates and type match, and
        /// List.Contains relies on this.
        /// </summary>
        protected bool Equals(Position other) {
            return _X == other._X && _Y == other._Y && _Type == other._Type;
        }

        public override bool Equals(object obj) {
            if (ReferenceEquals(null, obj)) {
                return false;
            }

            if (ReferenceEquals(this, obj)) {
                return true;
            }

            // Compares exact runtime types, so an instance of a subclass never equals a plain
            // Position.
            if (obj.GetType() != GetType()) {
                return false;
            }

            return Equals((Position) obj);
        }

        public override int GetHashCode() {
            unchecked {
                // unchecked lets the multiplications wrap on overflow. Example: X 1, Y 2, Type 0
                // gives 397 ^ 2 = 399, then 399 * 397 ^ 0 = 158403.
                var hashCode = _X;
                hashCode = (hashCode*397) ^ _Y;
                hashCode = (hashCode*397) ^ _Type;
                return hashCode;
            }
        }
    }

    public class PositionList : List<Position> {
        public PositionList() {
        }

        /// <summary>
        /// new hides List.Add rather than overriding it, so Add called through a
        /// List&lt;Position&gt; reference appends without merging.
        /// </summary>
        public new void Add(Position item) {
            // Matches on X and Y only, so an item of another type at the same cell is merged as
            // well.
            var index = FindIndex(x => x._X == item._X && x._Y == item._Y);
            if (index != -1) {
                // += stores a new summed clone in the slot; the object previously stored there
                // keeps its old values.
                this[index] += item;
            } else {
                base.Add(item);
            }
        }
    }
}
