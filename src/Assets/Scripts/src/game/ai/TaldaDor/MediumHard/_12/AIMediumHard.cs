/*
 * Chooses the computer's move by walking a fixed order of checks. First it takes its own winning
 * tile. Then it blocks the player's winning tile, takes its own critical tile, and blocks the
 * player's critical tile. Last, it plays either its longest line or a top-ranked neighbor tile.
 * Rolls against FuckUpProb can skip a block or its own critical move, and Fuckable() decides
 * whether a skipped block is allowed. UpdateProb() sets FuckUpProb to end at once for four-to-win;
 * otherwise, once counter passes a width-based threshold, it adds step on each call up to end.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Assets.Scripts.src.game.ai.TaldaDor.MediumHard._12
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
            base.SetupProps(0.0f, 15.0f, 80.0f, 80.0f);
        }

        public override void UpdateProb()
        {
            if (SymbolsToWin == 4)
            {
                FuckUpProb = end;
            }
            // The threshold is Width * 1.1666666 - 8.166667: Width 10 needs counter above 3.5,
            // while Width 6 gives about -1.17. start is never cleared here, so every later call
            // keeps raising FuckUpProb.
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
                // On boards of width 6 or less, Fuckable() always returns true, so leaving the
                // player's win open rests on the roll alone. Wider boards always block.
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
                // Here a true roll skips the move, with the chance FuckUpProb * 0.7 capped at 70;
                // FuckUpProb 80 gives 56.
                fuck = Randomizer.Random((float)Math.Min(FuckUpProb * 0.7, 70));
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

            // fuck keeps the result of the last roll that was made, so a skipped block forces the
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
                    // Lists of five or more tiles are cut to their three best; lists of four or
                    // fewer stay whole before the random pick.
                    if (tiles.Count > 4)
                        tiles.RemoveRange(3, tiles.Count - 3);

                    return tiles.Random().Position;
                }
            }

            return game.GetActiveTilesNeighbor().Random().Position;
        }

        protected override bool Fuckable()
        {
            // Returning here also keeps the Max() below from running on an empty AILines, which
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
