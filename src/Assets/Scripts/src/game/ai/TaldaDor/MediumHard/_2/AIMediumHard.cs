/*
 * Picks the computer's move from a fixed order of checks. It plays its own winning tile, then
 * blocks the player's winning tile, then may take its own critical tile, then blocks the player's
 * critical tile. Otherwise it extends its longest line or chooses among the best neighbor tiles.
 * Rolls against FuckUpProb, which comes from the base class here, may skip a block, and Fuckable()
 * limits when that is allowed.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Assets.Scripts.src.game.ai.TaldaDor.MediumHard._2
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
                // With width 6 or less, Fuckable() always returns true, so the roll alone decides
                // whether the player's win is left open. Wider boards always block.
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
                // Unlike the block checks, a true roll here takes the move, and fuck is left
                // unchanged, so a false roll simply falls through.
                if (Randomizer.Random(60f))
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
                    // Five or more ranked tiles are cut to the top three; four or fewer stay
                    // whole.
                    if (tiles.Count > 4)
                        tiles.RemoveRange(3, tiles.Count - 3);

                    return tiles.Random().Position;
                }
            }

            return game.GetActiveTilesNeighbor().Random().Position;
        }

        protected override bool Fuckable()
        {
            // Returning here also stops Max() below from running on an empty AILines, which would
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
                // For wins longer than four, a mistake is allowed when the AI's best possible line
                // length is exactly 4.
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
