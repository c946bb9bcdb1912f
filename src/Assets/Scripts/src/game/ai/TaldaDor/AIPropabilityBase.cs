/*
 * Base for engines whose blocking becomes less reliable as the game goes on. Each player threat is
 * blocked unless a roll against a skip chance succeeds, and those chances ramp upward after AI
 * moves. SetupProps must run before play to fix the start, step and end values. Play counts every
 * move and advances the ramp after each AI move, and GetBestMove reads the current chances.
 */
using System;
using System.Linq;

namespace Assets.Scripts.src.game.ai.TaldaDor
{
    /// <summary>
    /// Use of Propabilitys to decide behaviour on criticals and wins.
    /// </summary>
    public abstract class AIPropabilityBase: AIBase
    {
        /// <summary>
        /// Chance fed to Randomizer.Random to leave a player's winning move unblocked.
        /// FuckUpProbCrit does the same for player criticals.
        /// </summary>
        protected float FuckUpProbWin;
        protected float FuckUpProbCrit;

        /// <summary>
        /// Once startWin is true, each UpdateProb adds stepWin to FuckUpProbWin, capped at endWin.
        /// The crit fields below work the same way.
        /// </summary>
        protected bool startWin;
        protected float stepWin;
        protected float endWin;


        protected bool startCrit;
        protected float stepCrit;
        protected float endCrit;        

        /// <summary>
        /// Chance to play the AI's own critical tile when one exists.
        /// </summary>
        protected float critAIprob;
        
        /// <summary>
        /// Counts moves from both sides made through Play. It is public so AIManager can restore it
        /// when rebuilding on Undo.
        /// </summary>
        public int counter;
        protected bool blocked;

        public AIPropabilityBase(int width, int height, int symbolsToWin) : base(width, height, symbolsToWin)
        {
        }

        public AIPropabilityBase(LineBoard game, int width, int height, int symbolsToWin) : base(game, width, height, symbolsToWin)
        {
        }

        public virtual void SetupProps(float FuckUpProbWin, float FuckUpProbCrit, float stepCrit, float stepWin, float endCrit, float endWin, float critAIprob)
        {
            this.FuckUpProbWin = FuckUpProbWin;
            this.FuckUpProbCrit = FuckUpProbCrit;
            this.stepCrit = stepCrit;
            this.stepWin = stepWin;
            this.endCrit = endCrit;
            this.endWin = endWin;


            // Resets the ramp flags and counter, so calling SetupProps again restarts the ramp.
            startWin = false;
            startCrit = false;
            counter = 0;
            this.critAIprob = critAIprob;

            // On narrow boards stepWin is derived from stepCrit and the passed stepWin is ignored.
            // For example, stepCrit 18 gives 27 on width 6 and 36 on width 5.
            if (Width == 6)
                this.stepWin = this.stepCrit * 1.5f;
            if (Width == 5)
                this.stepWin = this.stepCrit * 2f;
            blocked = false;
            if (Width == 5 || Width == 6)
                if (SymbolsToWin >= 5)
                    blocked = true;
        }

        /// <summary>
        /// The counter advances for both figures, but the ramp moves only after the AI's own moves.
        /// </summary>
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
        /// With four to win, both chances jump straight to their end values. Otherwise the ramp
        /// starts once counter exceeds Width × 1.1666666 − 5.8333335. That is about 2.33 on width
        /// 7, so it starts at counter 3, and about 5.83 on width 10, so it starts at counter 6.
        /// Once started, every call adds a step until the end value.
        /// </summary>
        public void UpdateProb()
        {
            if (SymbolsToWin == 4)
            {
                FuckUpProbCrit = endCrit;
                FuckUpProbWin = endWin;
            }
            if (counter > Width * 1.1666666f - 5.8333335f)
            {
                startCrit = true;
            }
            if (startCrit)
            {
                FuckUpProbCrit = Math.Min(FuckUpProbCrit + stepCrit, endCrit);
            }
            if (counter > Width * 1.1666666f - 5.8333335f)
            {
                startWin = true;
            }
            if (startWin)
            {
                FuckUpProbWin = Math.Min(FuckUpProbWin + stepWin, endWin);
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
                // Fuckable() must also hold for the block to be skipped. The flag is kept so the
                // later branch choice can use it.
                fuckup = Randomizer.Random(FuckUpProbWin) && Fuckable();
                if (!fuckup)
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
                fuckup = Randomizer.Random(FuckUpProbCrit) && Fuckable();
                if (!fuckup)
                    return critical.Random().Position;                
            }
            // next picks a branch. Up to 30, or after a skipped block, the AI extends its longest
            // line, and 31 to 60 plays one of the best-ranked neighbours. A value of 30 itself
            // goes to the first branch.
            int next = Randomizer.RandomNumber();
            if ((next <= 30) || fuckup)
            {
                var aiLine = game.GetLongestTiles(Figure.AI);
                if (aiLine.Count > 0)
                    return aiLine.First().Position;
            }
            else if (30 <= next && next <= 60)
            {
                var neighbor = game.GetActiveTilesNeighbor();
                if(neighbor.Count>0)
                {
                    neighbor = neighbor.OrderByDescending(t => t.EvalFunction()).ToList();
                    // Lists longer than four are cut to the top three by EvalFunction; a list of
                    // four keeps all four.
                    if (neighbor.Count > 4)
                        neighbor.RemoveRange(3, neighbor.Count - 3);
                    return neighbor.Random().Position;
                }
            }            
            // Also reached when the chosen branch found no tiles.
            return game.GetActiveTilesNeighbor().Random().Position;
        }


        /// <summary>
        /// Returns a random empty tile within distance 2 of the centre, or (0, 0) when none is
        /// returned.
        /// </summary>
        public virtual Vector2 GetFirstBestMove()
        {

            var temp = game.GetEmptyTiles().Where(t => t.DistFromCenter(Width, Height) <= 2).ToList().Random();
            if(temp!=null)
                return temp.Position;
            return new Vector2(0, 0);
        }

    }

}
