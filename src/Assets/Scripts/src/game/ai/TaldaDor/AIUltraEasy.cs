/*
 * Picks moves for the computer player on a LineBoard through a fixed chain of priorities, with
 * random chances of skipping steps. GetBestMove takes an AI win first. It then tries to block a
 * player win, plays an AI critical tile with probability critAIprob, and tries to block a player
 * critical tile. After that it falls back on a random roll. The constructors call SetupProps after
 * the base setup, and GetFirstBestMove picks a random empty tile near the centre.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Assets.Scripts.src.game.ai.TaldaDor
{
    class AIUltraEasy : AIPropabilityBase, IAIEngine
    {
        public AIUltraEasy(int width, int height, int symbolsToWin)
            : base(width, height, symbolsToWin)
        {
            SetupProps();
        }

        public AIUltraEasy(LineBoard game, int width, int height, int symbolsToWin) : base (game, width, height, symbolsToWin) 
        {
            SetupProps();
        }

        public void SetupProps()
        {
            SetupProps(30, 30, 25, 15, 100, 100, 80);
        }

        public override Vector2 GetBestMove()
        {
            List<SmartTile> tiles = new List<SmartTile>();
            bool fuckup = false;

            tiles = game.GetWinning(Figure.AI);
            if (tiles.Count > 0)
                return tiles.Random().Position;

            tiles = game.GetWinning(Figure.player);
            if (tiles.Count > 0)
            {
                // A block is skipped when both the random roll and the inherited Fuckable check
                // succeed; a skip also forces the longest-run branch of the fallback below.
                fuckup = Randomizer.Random(FuckUpProbWin) && Fuckable();
                if (!fuckup && !blocked)
                {
                    // While the inherited blocked flag stays true, both block steps are passed
                    // over on later calls; this class only ever sets it.
                    blocked = true;
                    return tiles.Random().Position;
                }
            }

            tiles = game.GetCritical(Figure.AI, false);
            if (tiles.Count > 0 && Randomizer.Random(critAIprob))
            {
                return tiles.Random().Position;
            }

            tiles = game.GetCritical(Figure.player, true);
            if (tiles.Count > 0)
            {
                fuckup = Randomizer.Random(FuckUpProbCrit) && Fuckable();
                if (!fuckup && !blocked)
                {
                    blocked = true;
                    return tiles.Random().Position;
                }
            }

            // Up to 30, or after a skipped block, plays the first longest AI tile. From 31 to 60
            // it plays one of the three best-scored neighbours; e.g. scores 9,7,7,4,2 are cut to
            // 9,7,7. Otherwise, or when the chosen list is empty, it plays any active neighbour.
            int random = Randomizer.RandomNumber();
            if (random <= 30 || fuckup)
            {
                tiles = game.GetLongestTiles(Figure.AI);
                if (tiles.Count > 0)
                    return tiles.First().Position;
            }
            else if (30 < random && random <= 60) 
            {
                tiles = game.GetActiveTilesNeighbor();
                if (tiles.Count > 0)
                {
                    tiles = tiles.OrderByDescending((SmartTile t) => { return t.EvalFunction();}).ToList();
                    if (tiles.Count > 3)
                        tiles.RemoveRange(3, (tiles.Count - 3));
                    return tiles.Random().Position;
                }
            }
            return game.GetActiveTilesNeighbor().Random().Position;                
        }

        public override Vector2 GetFirstBestMove()
        {
            // Random returns null for an empty list, so with no empty tile within distance 3 of
            // the centre the move is (0, 0).
            SmartTile t = game.GetEmptyTiles().Where((SmartTile tile) => { return tile.DistFromCenter(Width, Height) <= 3; }).ToList().Random();
            if (t != null)
                return t.Position;

            return new Vector2(0, 0);
        }

    }
}
