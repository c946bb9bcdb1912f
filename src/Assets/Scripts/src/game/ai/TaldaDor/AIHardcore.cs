/*
 * Difficulty 6 engine: it keeps the hard base's skip-chance ramp with lower values but replaces
 * the move choice with one that also weighs forks. A move comes from a fixed priority list: AI
 * win, block the player's win, AI critical, block the player's critical, AI fork, block the
 * player's fork. After those, a coin flip chooses between extending the longest AI line and
 * playing a top-ranked neighbour. Blocks can be skipped by a roll against FuckUpProb.
 */
using Assets.Scripts.src.app.ui.Boosts;
using System;
using System.Linq;

namespace Assets.Scripts.src.game.ai.TaldaDor
{
    internal class AIHardcore : AIPropabilityHardBase, IAIEngine
    {
        public AIHardcore(LineBoard game, int width, int height, int symbolsToWin) : base(game, width, height, symbolsToWin)
        {
            SetupProbs();
        }

        public AIHardcore(int width, int height, int symbolsToWin) : base(width, height, symbolsToWin)
        {
            SetupProbs();
        }

        private void SetupProbs()
        {
            // With step 4 and end 30, FuckUpProb needs eight ramp steps to reach its cap. On width
            // 5 the base raises the step to 6, so five steps are enough.
            SetupProps(0, 4, 30, 80);
        }

        public override Vector2 GetBestMove()
        {
            var winning = game.GetWinning(Figure.AI);
            bool fuckup = false;
            if (winning.Count > 0)
            {
                return winning.Random().Position;
            }
            winning = game.GetWinning(Figure.player);
            if (winning.Count > 0)
            {
                // On boards wider than 6 a player's winning move is always blocked. Only narrower
                // boards roll FuckUpProb to possibly skip it.
                if (Width <= 6)
                {
                    fuckup = Randomizer.Random(FuckUpProb) && Fuckable();
                    if (!fuckup)
                        return winning.Random().Position;
                }
                else
                    return winning.Random().Position;
            }
            var critical = game.GetCritical(Figure.AI, false);
            if (critical.Count > 0 && Randomizer.Random(critAIprob))
            {
                return critical.Random().Position;
            }
            critical = game.GetCritical(Figure.player, true);
            if (critical.Count > 0)
            {
                fuckup = Randomizer.Random(FuckUpProb) && Fuckable();
                if (!fuckup)
                    return critical.Random().Position;
            }


            var forks = game.GetForks(Figure.AI);
            // The AI's own fork is only taken on a Randomizer.Random(70) roll.
            if (forks.Count > 0 && Randomizer.Random(70))
            {
                return forks.Random().Position;
            }
            forks = game.GetForks(Figure.player);
            // Player forks are only considered on a Randomizer.Random(50) roll, and then the block
            // can still be skipped by the FuckUpProb roll. That roll overwrites any earlier fuckup
            // value.
            if (forks.Count > 0 && Randomizer.Random(50))
            {
                fuckup = Randomizer.Random(FuckUpProb) && Fuckable();
                if (!fuckup)
                    return forks.Random().Position;
            }
            // A block skipped by the latest roll forces the longest-line branch.
            if (Randomizer.Random(50) || fuckup)
            {
                var aiLine = game.GetLongestTiles(Figure.AI);
                if (aiLine.Count > 0)
                    return aiLine.First().Position;
            }
            else
            {
                var neighbor = game.GetActiveTilesNeighbor();
                if (neighbor.Count > 0)
                {
                    neighbor = neighbor.OrderByDescending(t => t.EvalFunction()).ToList();
                    // More than four neighbours are cut to the best three by EvalFunction, while
                    // exactly four stay. For example, 5 sorted tiles become 3 and 4 stay 4.
                    if (neighbor.Count > 4)
                        neighbor.RemoveRange(3, neighbor.Count - 3);
                    return neighbor.Random().Position;
                }
            }

            // Reached when the chosen branch found no tiles.
            return game.GetActiveTilesNeighbor().Random().Position;
        }
    }
}
