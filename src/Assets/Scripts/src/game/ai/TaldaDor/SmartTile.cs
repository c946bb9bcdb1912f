using System;

namespace Assets.Scripts.src.game.ai.TaldaDor
{
    /// <summary>
    /// A tile that knows, for each figure and direction, the line passing through it
    /// </summary>
    public class SmartTile : Tile
    {
        private static readonly int m_figureCount = Enum.GetValues(typeof(Figure)).Length;
        private static readonly int m_directionCount = Enum.GetValues(typeof(Direction)).Length;

        private Line[,] m_lines;

        public SmartTile(int x, int y, Figure type) : base(x, y, type)
        {
            m_lines = new Line[m_figureCount, m_directionCount];
        }

        /// <summary>
        /// The line of the figure through this tile in the direction, or null
        /// </summary>
        public Line Line(Direction dir, Figure fig)
        {
            return m_lines[(int)fig, (int)dir];
        }

        /// <summary>
        /// Registers the line under its own figure and direction
        /// </summary>
        public void SetLine(Line line)
        {
            m_lines[(int)line.Type, (int)line.Direction] = line;
        }

        public void NullLine(Figure type, Direction dir)
        {
            m_lines[(int)type, (int)dir] = null;
        }

        public int NumberOfLinesContaining(Figure fig)
        {
            int count = 0;
            for (int dir = 0; dir < m_directionCount; dir++)
            {
                if (m_lines[(int)fig, dir] != null)
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Number of the figure's lines through this tile in which playing here makes a run of exactly n
        /// </summary>
        public int IsNOptimal(int n, Figure fig)
        {
            int count = 0;
            for (int dir = 0; dir < m_directionCount; dir++)
            {
                if (RunThrough(m_lines[(int)fig, dir], fig) == n)
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Worth of playing here: the runs this tile would make for the AI (attack) and for the
        /// player (block), longer runs weighing more
        /// </summary>
        public int EvalFunction()
        {
            int value = 0;
            int run;
            for (int dir = 0; dir < m_directionCount; dir++)
            {
                run = RunThrough(m_lines[(int)Figure.AI, dir], Figure.AI);
                value += run * run;
                run = RunThrough(m_lines[(int)Figure.player, dir], Figure.player);
                value += run * run;
            }
            return value;
        }

        /// <summary>
        /// Chebyshev distance to the centre of the board (a half for the middle cells of even sizes)
        /// </summary>
        public float DistFromCenter(int width, int height)
        {
            float dx = Math.Abs(X - (width - 1) / 2f);
            float dy = Math.Abs(Y - (height - 1) / 2f);
            return Math.Max(dx, dy);
        }

        /// <summary>
        /// Copy with its own line storage, so lines registered on the copy leave this tile alone
        /// </summary>
        public override Tile Clone()
        {
            SmartTile clone = new SmartTile(X, Y, Type);
            clone.m_lines = (Line[,])m_lines.Clone();
            return clone;
        }

        /// <summary>
        /// Length of the run of fig along the line that a fig on this tile would be part of, 0 if no line
        /// </summary>
        private int RunThrough(Line line, Figure fig)
        {
            if (line == null)
            {
                return 0;
            }
            int index = line.tiles.IndexOf(this);
            if (index < 0)
            {
                return 0;
            }
            int run = 1;
            for (int i = index - 1; i >= 0 && line.tiles[i].Type == fig; i--)
            {
                run++;
            }
            for (int i = index + 1; i < line.tiles.Count && line.tiles[i].Type == fig; i++)
            {
                run++;
            }
            return run;
        }
    }
}
