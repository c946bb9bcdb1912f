/*
 * Pairs a list of board positions with a float score; the constructor starts the list empty.
 */
using System.Collections.Generic;

namespace Assets.Scripts.src.game.ai{
    public class Path {
        public Path() {
            _Positions = new List<Position>();
        }

        public float _Value {
            get;
            set;
        }

        public List<Position> _Positions {
            get;
            set;
        }


    }
}
