/*
 * Chooses the computer's move in a fixed order. It takes a win, then blocks the player's win, then
 * may take its own critical tile, then blocks the player's critical tile. Otherwise it grows its
 * longest line or picks among the top neighbor tiles. Rolls against FuckUpProb may skip a block,
 * and Fuckable() decides when that skip is allowed. UpdateProb() sets FuckUpProb to end at once
 * for four-to-win; otherwise, once counter passes a width-based threshold, it adds step on each
 * call up to end.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Assets.Scripts.src.game.ai.TaldaDor.MediumHard._3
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
            base.SetupProps(0.0f, 13.0f, 75.0f, 80.0f);
        }

        public override void UpdateProb()
        {
            if (SymbolsToWin == 4)
            {
                FuckUpProb = end;
            }
            // Width * 1.1666666 - 8.166667 is 3.5 for Width 10 and about 7 for Width 13. start
            // stays set, so every later call keeps raising FuckUpProb.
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
                // Fuckable() is always true for width 6 or less, so only the roll decides whether
                // the player's win is left open. Wider boards always block.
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
                // A true roll here takes the move, and fuck is left unchanged; a false roll falls
                // through to the player's critical tiles.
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

            // fuck keeps the last block roll, so a skipped block forces the longest-line branch.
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
                    // Lists of five or more are cut to their three best; four or fewer stay whole
                    // before the random pick.
                    if (tiles.Count > 4)
                        tiles.RemoveRange(3, tiles.Count - 3);

                    return tiles.Random().Position;
                }
            }

            return game.GetActiveTilesNeighbor().Random().Position;
        }

        protected override bool Fuckable()
        {
            // This early return also keeps Max() below off an empty AILines, which would throw.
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
