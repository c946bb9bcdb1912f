using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.src.app.ui.Boosts;
namespace Assets.Scripts.src.game.ai.TaldaDor
{
    public abstract class AIBase
    {
        protected LineBoard game;

        protected AIBase(int width, int height, int symbolsToWin)
        {
            this.Width = width;
            this.Height = height;
            this.SymbolsToWin = symbolsToWin;

            this.game = new LineBoard(this.Width, this.Height, this.SymbolsToWin);
        }

        protected AIBase(LineBoard game, int width, int height, int symbolsToWin)
        {
            this.game = game;
            this.Width = width;
            this.Height = height;
            this.SymbolsToWin = symbolsToWin;
        }

        public int Width { get; set; }

        public int Height { get; set; }

        public int SymbolsToWin { get; set; }

        /// <summary>
        /// Play at [CellX, CellY] with Figure fig.
        /// </summary>
        /// <param name="pos">Cell position</param>
        /// <param name="fig">X or O</param>
        virtual public void Play(Vector2 pos, Figure fig)
        {
            this.game.Play(pos, fig);
        }

        /// <summary>
        /// Check whether AI is able to fuck this up
        /// </summary>
        /// <returns>Able to fuck this up</returns>
        virtual protected bool Fuckable()
        {
            // Make the AI fuckable since there's nothing on the board
            if (this.game.AILines.Count < 1)
            {
                return true;
            }

            // Make it really hard since there will 100% be something on the board
            if (this.SymbolsToWin == 4 || this.Width <= 6)
            {
                return true;
            }

            // Make it fuckable for Gomoku 5
            if (this.SymbolsToWin > 4)
            {
                if (this.game.AILines.Max(l => l.LengthPossible) == 4)
                {
                    return true;
                }
            }

            // Make the AI descide which one represent the safest situation
            if (this.game.GetNOptimal(Figure.AI, 3).Count > 0 || this.game.GetNOptimal(Figure.AI, 4).Count > 0)
            {
                return true;
            }

            return false;
        }

        public InspectorHint GetInspector()
        {
            List<SmartTile> critical = game.GetWinning(Figure.player);
            if (critical.Count > 0)
                return new InspectorHint
                {
                    _PlayerTurnHint = true,
                    _PossibleWinningPos = critical.Select(x => new Position { _X = x.X, _Y = x.Y }).ToList()
                };

            critical = game.GetWinning(Figure.AI);
            if (critical.Count > 0)
                //AI winnning
                return new InspectorHint
                {
                    _PlayerTurnHint = false,
                    _PossibleWinningPos = critical.Select(x => new Position { _X = x.X, _Y = x.Y }).ToList()
                };

            critical = game.GetCritical(Figure.player, false);
            if (critical.Count > 0)
                return new InspectorHint
                {
                    _PlayerTurnHint = true,
                    _PossibleWinningPos = critical.Select(x => new Position { _X = x.X, _Y = x.Y }).ToList()
                };

            return new InspectorHint
            {
                _PlayerTurnHint = true,
                _PossibleWinningPos = critical.Select(x => new Position { _X = x.X, _Y = x.Y }).ToList()
            };
        }
    }
}
