/*
 * Tracks whose turn it is and the per-symbol win tally across a series of games. New sets or
 * randomly picks the first player and clears the tallies. Restart, StartWith and SetPlayerTurn
 * change who moves next, and NextTurn alternates between cross and circle through ReverseSymbol.
 */
using UnityEngine;

namespace Assets.Scripts.src.game
{
    public class GameModelTicTacToeLogic
    {
        /// <summary>
        /// Symbol to move now; m_InitStart keeps who started the current game so that Restart can
        /// alternate starters.
        /// </summary>
        private int m_Current;
        private int m_InitStart;

        public int _CircleWin;
        public int _CrossWin;

        public int _SymbolToWin;

        public int _LastWinner;

        public GameModelTicTacToeLogic()
        {
        }

        public void New(int startType)
        {
            if (startType == Tile.TYPE_NONE)
            {
                // TYPE_NONE means the starter is chosen at random between cross and circle.
                m_InitStart = m_Current = Randomizer.RandomObject(Tile.TYPE_CROSS, Tile.TYPE_CIRCLE);
            }
            else
            {
                m_InitStart = m_Current = startType;
            }
            _CrossWin = _CircleWin = 0;
            _LastWinner = Tile.TYPE_NONE;
        }

        public void Restart()
        {
            // The next game begins with the symbol that did not start the last one.
            m_InitStart = m_Current = ReverseSymbol(m_InitStart);
        }

        public void Restart(int type)
        {
            m_InitStart = m_Current = type;
        }

        public void StartWith(int type)
        {
            // Takes the symbol that should not start; for example, StartWith(TYPE_CROSS) lets
            // circle move first.
            m_InitStart = m_Current = ReverseSymbol(type);
        }

        public void SetWin(int symbol)
        {
            if (symbol == Tile.TYPE_CROSS)
            {
                _CrossWin++;
            }
            else if (symbol == Tile.TYPE_CIRCLE)
            {
                _CircleWin++;
            }
        }

        /// <summary>
        /// Decrements with no floor; symbols other than cross and circle change nothing.
        /// </summary>
        public void UndoWin(int symbol)
        {
            if (symbol == Tile.TYPE_CROSS)
            {
                _CrossWin--;
            }
            else if (symbol == Tile.TYPE_CIRCLE)
            {
                _CircleWin--;
            }
        }

        public int NextTurn()
        {
            m_Current = ReverseSymbol(m_Current);
            return m_Current;
        }

        public void SetPlayerTurn(int player)
        {
            m_Current = player;
        }

        public int GetCurrentTurn()
        {
            return m_Current;
        }

        /// <summary>
        /// Values other than cross and circle come back unchanged, so NextTurn keeps TYPE_NONE as
        /// it is.
        /// </summary>
        public int ReverseSymbol(int symbol)
        {
            if (symbol == Tile.TYPE_CROSS)
            {
                symbol = Tile.TYPE_CIRCLE;
            }
            else if (symbol == Tile.TYPE_CIRCLE)
            {
                symbol = Tile.TYPE_CROSS;
            }
            return symbol;
        }
    }
}
