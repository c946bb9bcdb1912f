/*
 * Chooses the AI's next move through ordered checks: win, block the player's win, extend own
 * critical lines, block the player's critical lines, then longest line or a near candidate.
 * UpdateProb raises FuckUpProb once counter passes a width-based threshold, and the AI's own
 * critical moves may be passed over with a chance scaled from it by 0.9.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.src.game.ai.TaldaDor.MediumHard._11
{
    class AIMediumHard : AIPropabilityHardBase, IAIEngine
    {
        public AIMediumHard(LineBoard game, int width, int height, int symbolsToWin) : base(game, width, height, symbolsToWin)
        {
            this.SetupProbs();
        }

        public AIMediumHard(int width, int height, int symbolsToWin) : base(width, height, symbolsToWin)
        {
            this.SetupProbs();
        }

        public void SetupProbs()
        {
            this.SetupProps(0, 15, 80, 80);
        }

        /// <summary>
        /// SymbolsToWin 4 pins the value to end, since later steps are capped there. Otherwise
        /// start turns on once counter exceeds Width × 1.1666666 − 8.166667 (Width 7: about 0;
        /// Width 13: 7.0). After that each call adds step to FuckUpProb, up to end.
        /// </summary>
        public override void UpdateProb()
        {
            if (this.SymbolsToWin == 4)
            {
                this.FuckUpProb = end;
            }
            if (this.counter > this.Width * 1.1666666f - 8.166667f)
            {
                this.start = true;
            }
            if (this.start)
            {
                this.FuckUpProb = Math.Min(this.FuckUpProb + step, end);
            }
        }

        public override Vector2 GetBestMove()
        {
            List<SmartTile> moves;

            bool rand = false;

            //Forced win
            moves = this.game.GetWinning(Figure.AI);
            if (moves.Count > 0)
            {
                return moves.Random().Position;
            }


            moves = this.game.GetWinning(Figure.player);
            if (moves.Count > 0)
            {
                // Only on boards of Width 6 or less may the block be skipped. Fuckable runs only
                // after a successful draw, and a skip sets rand.
                if (this.Width <= 6)
                {
                    rand = Randomizer.Random(this.FuckUpProb) && Fuckable();
                    if (!rand)
                        return moves.Random().Position;
                }
                else
                {
                    return moves.Random().Position;
                }
            }


            //match next move
            moves = this.game.GetCritical(Figure.AI, false);
            if (moves.Count > 0)
            {
                // The draw uses FuckUpProb × 0.9 capped at 70 (60 gives 54, 80 gives 72 then 70).
                // Skipping sets rand, which the player check below may overwrite.
                rand = Randomizer.Random((float)Math.Min(this.FuckUpProb * 0.9, 70));
                if (!rand)
                    return moves.Random().Position;
            }

            moves = this.game.GetCritical(Figure.player, true);
            if (moves.Count > 0)
            {
                rand = Randomizer.Random(this.FuckUpProb) && Fuckable();
                if (!rand)
                    return moves.Random().Position;
            }


            // A still-true rand forces the longest-line branch.
            if (Randomizer.Random(50) || rand)
            {
                moves = this.game.GetLongestTiles(Figure.AI);

                if (moves.Count > 0)
                    return moves.First().Position;
            }
            else
            {
                moves = this.game.GetActiveTilesNeighbor();

                if (moves.Count > 0)
                {
                    // Best EvalFunction scores first; with more than four candidates only the top
                    // three are kept for the random pick.
                    moves = moves.OrderByDescending(t => t.EvalFunction()).ToList();
                    if (moves.Count > 4)
                    {
                        moves.RemoveRange(3, moves.Count - 3);
                    }
                    return moves.Random().Position;
                }
            }

            return this.game.GetActiveTilesNeighbor().Random().Position;
        }


        /// <summary>
        /// A skip is permitted when any of these holds: the AI has no lines, SymbolsToWin equals 4,
        /// or Width is 6 or less. It is also permitted when SymbolsToWin is above 4 and the AI's
        /// best LengthPossible is 4, or when GetNOptimal yields AI tiles for n 3 or 4.
        /// </summary>
        protected override bool Fuckable()
        {
            if (this.game.AILines.Count < 1)
            {
                return true;
            }

            if (this.SymbolsToWin == 4 || this.Width <= 6)
            {
                return true;
            }

            if (this.SymbolsToWin > 4)
            {
                if (this.game.AILines.Max(l => l.LengthPossible) == (4))
                {
                    return true;
                }
            }


            if (this.game.GetNOptimal(Figure.AI, 3).Count > 0 || this.game.GetNOptimal(Figure.AI, 4).Count > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
