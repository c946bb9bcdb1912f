/*
 * Scripted opponent for a 3x3, three-in-a-row tutorial with no strategies. It opens at (0,0) and
 * then plays (0,2), (2,2) and (2,0), whatever the human does.
 */
using Assets.Scripts.src.game.ai.Strategy;
using System.Collections.Generic;

namespace Assets.Scripts.src.game.ai
{
    public class AITutorial : AIEngine
    {
        private int m_step;
        public AITutorial(GameEngine gameEngine) : base(3, 3, 3, gameEngine, new List<IAIStrategy>())
        {
            
        }

        /// <summary>
        /// GetFirstBestMove resets the counter, and after the third reply null is returned.
        /// </summary>
        public override Position GetBestMove()
        {
            ++m_step;
            switch (m_step)
            {
                case 1: return new Position { _X = 0, _Y = 2 };
                case 2: return new Position { _X = 2, _Y = 2 };
                case 3: return new Position { _X = 2, _Y = 0 };
                default: return null;
            }
        }

        public override Position GetFirstBestMove(float rangeStart = 0, float rangeEnd = 0)
        {
            m_step = 0;
            return new Position { _X = 0, _Y = 0 };
        }
    }
}
