/*
 * Difficulty 7 engine with no skip chances: every threat is answered by a fixed priority list.
 * Randomness only chooses among equal candidates and gates one line-building step. After wins and
 * blocked wins, it orders critical moves by comparing the board's two danger values, then takes
 * forks. It then tries line-building moves, whose depth depends on SymbolsToWin, and finally
 * neighbouring tiles.
 */
using Assets.Scripts.src.app.ui.Boosts;
using System;
using System.Linq;

namespace Assets.Scripts.src.game.ai.TaldaDor
{
    class AINightmare : AIBase, IAIEngine
    {
        public AINightmare(int width, int height, int symbolsToWin) : base(width, height, symbolsToWin)
        {
        }

        public AINightmare(LineBoard game, int width, int height, int symbolsToWin) : base(game, width, height, symbolsToWin)
        {
        }

        /// <summary>
        /// Returns the best move for the ai.
        /// </summary>
        public Vector2 GetBestMove()
        {
            var winning = game.GetWinning(Figure.AI);
            if (winning.Count > 0)
            {
                return winning.Random().Position;
            }
            winning = game.GetWinning(Figure.player);
            if (winning.Count > 0)
            {
                return winning.Random().Position;
            }
            // If PlayerDanger exceeds AIDanger, the player's criticals are blocked before the AI's
            // own are played. On equal values the AI's criticals go first.
            if (game.PlayerDanger > game.AIDanger)
            {
                var pCritical = game.GetCritical(Figure.player, true);
                if (pCritical.Count > 0)
                {
                    return pCritical.Random().Position;
                }
                var aiCritical = game.GetCritical(Figure.AI, false);
                if (aiCritical.Count > 0)
                {
                    return aiCritical.Random().Position;
                }
            }
            else
            {
                var aiCritical = game.GetCritical(Figure.AI, false);
                if (aiCritical.Count > 0)
                {
                    return aiCritical.Random().Position;
                }
                var pCritical = game.GetCritical(Figure.player, true);
                if (pCritical.Count > 0)
                {
                    return pCritical.Random().Position;
                }
            }
            var forks = game.GetForks(Figure.AI);
            if (forks.Count > 0)
            {
                return forks.Random().Position;
            }
            forks = game.GetForks(Figure.player);
            if (forks.Count > 0)
            {
                return forks.Random().Position;
            }
            // Only on six-to-win boards, a tile from GetNOptimal for the AI at length 4 is taken
            // before other line moves.
            if (SymbolsToWin == 6)
            {
                var n4 = game.GetNOptimal(Figure.AI, 4);
                if (n4.Count > 0)
                {
                    return n4.Random().Position;
                }
            }
            // On a Randomizer.Random(50) roll, and only if the longest possible AI line is exactly
            // 4, the best-scoring tile of the longest AI line is played. Otherwise play falls
            // through.
            if (game.AILines.Count > 0 && Randomizer.Random(50))
            {
                if (game.AILines.Max(l => l.LengthPossible) == 4)
                {
                    var aiLine = game.GetLongestTiles(Figure.AI);
                    return aiLine.OrderByDescending(t => t.EvalFunction()).First().Position;
                }
            }
            // From five to win upward, GetNOptimal tiles at length 3 are ranked by EvalFunction
            // and the best is taken. From four upward a random length-2 tile follows, and smaller
            // targets skip both steps.
            if (SymbolsToWin >= 5)
            {
                var sortedTo3 = game.GetNOptimal(Figure.AI, 3);
                if (sortedTo3.Count > 0)
                {
                    return sortedTo3.OrderByDescending(t => t.EvalFunction()).First().Position;
                }
            }
            if (SymbolsToWin >= 4)
            {
                var n2 = game.GetNOptimal(Figure.AI, 2);
                if (n2.Count > 0)
                {
                    return n2.Random().Position;
                }
            }
            // Falls back to GetNeighbors for the AI, then to GetActiveTilesNeighbor.
            var neighbor = game.GetNeighbors(Figure.AI);
            if (neighbor.Count > 0)
            {
                return neighbor.Random().Position;
            }
            return game.GetActiveTilesNeighbor().Random().Position;
        }


        /// <summary>
        /// Opening move. Width above 5 picks a random empty tile within distance 1 of the centre,
        /// and width above 9 widens that to distance 2. Otherwise the empty tile nearest the centre
        /// is used. For example, width 7 uses distance 1, width 10 distance 2, and width 5 the
        /// nearest tile.
        /// </summary>
        public Vector2 GetFirstBestMove()
        {
            SmartTile temp = null;
            if (Width > 5)
                temp = game.GetEmptyTiles().Where(t => t.DistFromCenter(Width, Height) <= 1).ToList().Random();
            if (Width > 9)
                temp = game.GetEmptyTiles().Where(t => t.DistFromCenter(Width, Height) <= 2).ToList().Random();
            return (temp ?? game.GetEmptyTiles().OrderBy(t => t.DistFromCenter(Width, Height)).First()).Position;
        }
    }
}
