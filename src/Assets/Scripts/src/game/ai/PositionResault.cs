/*
 * Pairs a board position with a float score.
 */
using DG.Tweening;

namespace Assets.Scripts.src.game.ai
{
    public class PositionResault
    {
        public Position _Position;
        public float _Value;
        
        public PositionResault(Position pos, float value)
        {
            _Position = pos;
            _Value = value;
        }
    }
}
