/*
 * Outcome of GameEngine.GetResault: a win flag, a draw flag and the tiles of the recorded run.
 */
using System.Collections.Generic;

namespace Assets.Scripts.src.game
{
    public class TurnResault
    {
        public bool _Completed;
        public bool _Draw;
        public List<Tile> _Tiles = new List<Tile>();

        public TurnResault()
        {
        }
    }
}
