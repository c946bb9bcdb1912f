/*
 * Hard-difficulty base with one skip chance shared by player wins and player criticals. SetupProps
 * fixes the start, step and end values. Play counts every move and calls UpdateProb after each AI
 * move, which raises FuckUpProb after the same width-based threshold as the easier base.
 * GetBestMove always blocks a player's winning move on boards wider than 6, so there the skip
 * chance only affects criticals.
 */
using System;
using System.Linq;

namespace Assets.Scripts.src.game.ai.TaldaDor
{
    public abstract class AIPropabilityHardBase : AIBase
    {
        public AIPropabilityHardBase(int width, int height, int symbolsToWin) : base(width, height, symbolsToWin)
        {
        }

        public AIPropabilityHardBase(LineBoard game, int width, int height, int symbolsToWin) : base(game, width, height, symbolsToWin)
        {
        }

        /// <summary>
        /// Chance fed to Randomizer.Random to leave a player threat unblocked.
        /// </summary>
        protected float FuckUpProb;
        protected bool start;
        protected float step;
        protected float end;

        protected float critAIprob;

        /// <summary>
        /// Counts moves from both sides. It is public so AIManager can restore it when rebuilding
        /// after Undo.
        /// </summary>
        public int counter;
        public virtual void SetupProps(float FuckUpProb, float step, float end, float critAIprob)
        {
            this.critAIprob = critAIprob;
            this.FuckUpProb = FuckUpProb;
            this.step = step;
            this.end = end;
            start = false;
            counter = 0;
            // Width 5 boards ramp 1.5 times faster, so step 7 becomes 10.5.
            if (Width == 5)
                this.step = step * 1.5f;
        }

        public override void Play(Vector2 pos, Figure fig)
        {
            base.Play(pos, fig);
            counter++;
            if (fig == Figure.AI)
            {
                UpdateProb();
            }
        }

        /// <summary>
        /// Four to win sets the chance straight to end. Otherwise start latches once counter
        /// exceeds Width × 1.1666666 − 5.8333335 (about 2.33 on width 7). Each call then adds step
        /// up to end, so step 7 with end 60 goes 7, 14, … 56, 60.
        /// </summary>
        public virtual void UpdateProb()
        {
            if (SymbolsToWin == 4)
            {
                FuckUpProb = end;
            }
            if (counter > Width * 1.1666666f - 5.8333335f)
            {
                start = true;
            }
            if (start)
            {
                FuckUpProb = Math.Min(FuckUpProb + step, end);
            }
        }

        public virtual Vector2 GetBestMove()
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
                // Boards wider than 6 never skip blocking a winning move.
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
            // Half the time, or when the critical block was skipped, the AI extends its longest
            // line. Otherwise it plays one of the top-ranked neighbours.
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
                    // More than four candidates shrink to the best three; four stay.
                    if (neighbor.Count > 4)
                        neighbor.RemoveRange(3, neighbor.Count - 3);
                    return neighbor.Random().Position;
                }
            }
            return game.GetActiveTilesNeighbor().Random().Position;
        }

        /// <summary>
        /// Opening move. Width above 4 chooses within distance 1 of the centre and width above 7
        /// within distance 2; otherwise the empty tile nearest the centre is used.
        /// </summary>
        public virtual Vector2 GetFirstBestMove()
        {
            SmartTile temp = null;
            if (Width > 4)
                temp = game.GetEmptyTiles().Where(t => t.DistFromCenter(Width, Height) <= 1).ToList().Random();
            if (Width > 7)
                temp = game.GetEmptyTiles().Where(t => t.DistFromCenter(Width, Height) <= 2).ToList().Random();
            return (temp ?? game.GetEmptyTiles().OrderBy(t => t.DistFromCenter(Width, Height)).First()).Position;
        }
    }
}
