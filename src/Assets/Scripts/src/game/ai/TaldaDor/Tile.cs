namespace Assets.Scripts.src.game.ai.TaldaDor
{
    /// <summary>
    /// One cell of the board and the figure on it
    /// </summary>
    public class Tile
    {
        public Tile(int x, int y, Figure type)
        {
            X = x;
            Y = y;
            Type = type;
        }

        public int X { get; private set; }

        public int Y { get; private set; }

        public Figure Type { get; private set; }

        public Vector2 Position
        {
            get { return new Vector2(X, Y); }
        }

        public bool Empty
        {
            get { return Type == Figure.empty; }
        }

        public void SetType(Figure type)
        {
            Type = type;
        }

        public virtual Tile Clone()
        {
            return new Tile(X, Y, Type);
        }

        /// <summary>
        /// One character per cell, matched by the patterns in Line: "X" AI, "O" player, " " empty
        /// </summary>
        public override string ToString()
        {
            switch (Type)
            {
                case Figure.AI:
                    return "X";
                case Figure.player:
                    return "O";
                default:
                    return " ";
            }
        }
    }
}
