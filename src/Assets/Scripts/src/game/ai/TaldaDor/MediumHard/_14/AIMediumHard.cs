/*
 * Selects the computer's move in a fixed order. It takes a win, then blocks the player's win, then
 * plays its own critical tile, then blocks the player's critical tile. Failing those, it extends
 * its longest line or chooses from the highest-scoring neighbor tiles. Rolls against FuckUpProb
 * may skip a block or its own critical move, and Fuckable() restricts when a skipped block is
 * allowed. UpdateProb() sets FuckUpProb to end at once for four-to-win; otherwise, once counter
 * exceeds a width-based threshold, it adds step on each call up to end.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Assets.Scripts.src.game.ai.TaldaDor.MediumHard._14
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
            base.SetupProps(0.0f, 17.0f, 85.0f, 80.0f);
        }

        public override void UpdateProb()
        {
            if (SymbolsToWin == 4)
            {
                FuckUpProb = end;
            }
            // The threshold Width * 1.1666666 - 8.166667 is 3.5 for Width 10 and below zero for
            // Width 6. start is not reset here, so FuckUpProb keeps rising on every later call.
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
                // Fuckable() always returns true when width is 6 or less, so here only the roll
                // decides whether the block is skipped. Wider boards always block.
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
                // A true roll skips the AI's critical tile, with the chance FuckUpProb * 0.9
                // capped at 70; 60 gives 54, and 85 gives 70 after the cap.
                fuck = Randomizer.Random((float)Math.Min(FuckUpProb * 0.9, 70));
                if (!fuck)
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

            // fuck carries the last roll made, so a skipped block always sends play to the
            // longest-line branch.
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
                    // Five or more tiles are trimmed to the three best; four or fewer are left
                    // whole for the random pick.
                    if (tiles.Count > 4)
                        tiles.RemoveRange(3, tiles.Count - 3);

                    return tiles.Random().Position;
                }
            }

            return game.GetActiveTilesNeighbor().Random().Position;
        }

        protected override bool Fuckable()
        {
            // Returning first also keeps Max() below from being called on an empty AILines, which
            // would throw.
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
