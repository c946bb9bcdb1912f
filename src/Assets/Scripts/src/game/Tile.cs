/*
 * One board cell: its x and y position and the symbol occupying it, using the type values below.
 */
namespace Assets.Scripts.src.game
{
    public class Tile
    {
        public static int
    TYPE_CROSS = 1,
    TYPE_CIRCLE = 2,
    TYPE_NONE = 0,
    EMPTY = 0;

        public int _X;
        public int _Y;
        public int _Type;

        public Tile(int x, int y, int type)
        {
            _X = x;
            _Y = y;
            _Type = type;
        }
    }
}
