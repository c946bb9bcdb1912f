/*
 * Selects the computer's next move. In order, it completes its own line, blocks the player's
 * winning tile, may take its own critical tile, and blocks the player's critical tile. Otherwise
 * it extends its longest line or picks from the best neighbor tiles. Rolls against FuckUpProb may
 * skip a block, with Fuckable() gating the skip. UpdateProb() sets FuckUpProb to end at once for
 * four-to-win; otherwise, once counter passes a width-based threshold, it adds step on each call
 * up to end.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Assets.Scripts.src.game.ai.TaldaDor.MediumHard._4
{
    class AIMediumHard : AIPropabilityHardBase, IAIEngine
    {
        public AIMediumHard(LineBoard game, int width, int height, int symbolsToWin) : base(game, width, height, symbolsToWin)
        {
            SetupProbs();
        }

        public AIMediumHard(int width, int height, int symbolsToWin) : base(width, height, symbolsToWin)
        {
            SetupProbs();
        }

        public void SetupProbs()
        {
            base.SetupProps(0.0f, 15.0f, 85.0f, 80.0f);
        }

        public override void UpdateProb()
        {
            if (SymbolsToWin == 4)
            {
                FuckUpProb = end;
            }
            // The threshold Width * 1.1666666 - 8.166667 is 3.5 for Width 10 and negative for
            // Width 6. start is never cleared here, so the growth continues on every later call.
            if (counter > (Width * 1.1666666f - 8.166667f))
            {
                start = true;
            }
            if (start)
            {
                FuckUpProb = Math.Min((FuckUpProb + step), end);
            }
        }

        public override Vector2 GetBestMove()
        {
            List<SmartTile> tiles;
            var fuck = false;
            tiles = game.GetWinning(Figure.AI);
            if (tiles.Count > 0)
            {
                return tiles.Random().Position;
            }
            tiles = game.GetWinning(Figure.player);
            if (tiles.Count > 0)
            {
                // For width 6 or less, Fuckable() always returns true, so the roll alone decides
                // the skip. Wider boards always block.
                if (Width <= 6)
                {
                    fuck = Randomizer.Random(FuckUpProb) && Fuckable();
                    if (!fuck)
                    {
                        return tiles.Random().Position;
                    }
                }
                else
                    return tiles.Random().Position;
            }

            tiles = game.GetCritical(Figure.AI);
            if (tiles.Count > 0)
            {
                // Here a true roll takes the move, and fuck is left unchanged; a false roll moves
                // on to the player's critical tiles.
                if (Randomizer.Random(80f))
                {
                    return tiles.Random().Position;
                }
            }

            tiles = game.GetCritical(Figure.player, mostLinesOnly: true);
            if (tiles.Count > 0)
            {
                fuck = Randomizer.Random(FuckUpProb) && Fuckable();
                if (!fuck)
                {
                    return tiles.Random().Position;
                }
            }

            // fuck holds the last block roll, so a skipped block forces the longest-line branch.
            if (Randomizer.Random(50f) || fuck)
            {

                tiles = game.GetLongestTiles(Figure.AI);
                if (tiles.Count > 0)
                {
                    return tiles.First().Position;
                }
            }
            else
            {
                tiles = game.GetActiveTilesNeighbor();
                if (tiles.Count > 0)
                {
                    tiles = tiles.OrderByDescending(t => t.EvalFunction()).ToList();
                    // Five or more ranked tiles shrink to the top three; four or fewer stay whole.
                    if (tiles.Count > 4)
                        tiles.RemoveRange(3, tiles.Count - 3);

                    return tiles.Random().Position;
                }
            }

            return game.GetActiveTilesNeighbor().Random().Position;
        }

        protected override bool Fuckable()
        {
            // Returning here also keeps Max() below from running on an empty AILines, which would
            // throw.
            if (game.AILines.Count < 1)
            {
                return true;
            }
            if (SymbolsToWin == 4 || Width <= 6)
            {
                return true;
            }
            if (SymbolsToWin > 4)
            {
                var length = game.AILines.Max(l => l.LengthPossible);
                if (length == 4)
                {
                    return true;
                }
            }
            if ((game.GetNOptimal(Figure.AI, 3).Count > 0 || game.GetNOptimal(Figure.AI, 4).Count > 0))
            {
                return true;
            }
            return false;


        }
    }
}
