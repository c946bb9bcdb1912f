using System;

namespace Assets.Scripts.src.game.ai.TaldaDor
{
    /// <summary>
    /// Integer cell coordinate on the board, also used as a step along a Direction
    /// </summary>
    public struct Vector2
    {
        public Vector2(int x, int y)
        {
            X = x;
            Y = y;
        }

        public int X { get; private set; }

        public int Y { get; private set; }

        public static Vector2 operator +(Vector2 a, Vector2 b)
        {
            return new Vector2(a.X + b.X, a.Y + b.Y);
        }

        public static Vector2 operator *(int n, Vector2 v)
        {
            return new Vector2(n * v.X, n * v.Y);
        }

        public static explicit operator Vector2(Direction dir)
        {
            switch (dir)
            {
                case Direction.Horizontal:
                    return new Vector2(1, 0);
                case Direction.Vertical:
                    return new Vector2(0, 1);
                case Direction.Diagonal:
                    return new Vector2(1, 1);
                case Direction.AntiDiagonal:
                    return new Vector2(1, -1);
                default:
                    throw new ArgumentOutOfRangeException("dir");
            }
        }

        /// <summary>
        /// True if the cell lies on a board of the given size
        /// </summary>
        public static bool IsInside(Vector2 v, int width, int height)
        {
            return v.X >= 0 && v.X < width && v.Y >= 0 && v.Y < height;
        }

        public override string ToString()
        {
            return "(" + X + ", " + Y + ")";
        }
    }
}
