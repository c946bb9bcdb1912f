/*
 * Runs one game against a single AI engine. The constructor maps a difficulty from 0 to 7 to an
 * engine, and every move by either side passes through here so the engine's board and the moves
 * list stay in step. The player's move is recorded and played before the engine is asked for a
 * reply, and that reply is then played and recorded too. Undo drops a recorded move and rebuilds
 * the engine from what remains, replaying its probability ramp. CanWin and Tie work only from the
 * moves list, not from the engine.
 */
using System; 
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.src.game.ai.TaldaDor
{
    internal class AIManager
    {

        public int Width { get; private set; }
        public int Height { get; private set; }
        public int SymbolsToWin { get; private set; }

        /// <summary>
        /// Every move played so far by both sides, in order. It is the source for Undo rebuilds and
        /// for CanWin.
        /// </summary>
        private List<Tile> moves;
        int difficulty;
        /// <summary>
        /// Scratch board, rebuilt on each CanWin call.
        /// </summary>
        private SmartTile[,] grid;
        IAIEngine ai;
        public AIManager(int width, int height, int symbolsToWin, int difficulty)
        {
            this.difficulty = difficulty;
            Width = width;
            Height = height;
            SymbolsToWin = symbolsToWin;
                        
            if (difficulty == 0)
                ai = new AIUltraEasy(width, height, symbolsToWin);
            if (difficulty == 1)
                ai = new AIEasy(width, height, symbolsToWin);
            if (difficulty == 2)
                ai = new AIEasyMedium(width, height, symbolsToWin);
            if (difficulty == 3)
                ai = new AIMedium(width, height, symbolsToWin);
            // Difficulty 4 takes one of several AIMediumHard variants, picked at random by
            // AISelector.
            if (difficulty == 4)
                ai = AISelector.GetMediumHardAi(width, height, symbolsToWin);
            if (difficulty == 5)
                ai = new AIHard(width, height, symbolsToWin);
            if (difficulty == 6)
                ai = new AIHardcore(width, height, symbolsToWin);
            if (difficulty == 7)
                ai = new AINightmare(width, height, symbolsToWin);
            
            Randomizer.Instance();
            moves = new List<Tile>();
        }

        /// <summary>
        /// Takes the player's move at pos and returns the AI's reply. The engine must Play the
        /// player's figure before GetBestMove so its threat checks see it. It must also Play its
        /// own reply afterwards so counters and ramps advance.
        /// </summary>
        public Vector2 GetBestMove(Vector2 pos)
        {                                               
            var selected = new Tile(pos.X, pos.Y, Figure.player);
            moves.Add(selected);                        
            ai.Play(pos, Figure.player);
            var bestMove = ai.GetBestMove();            
            ai.Play(bestMove, Figure.AI);
            moves.Add(new Tile(bestMove.X, bestMove.Y, Figure.AI));
            return bestMove;
        }

        /// <summary>
        /// Used when the AI moves first: only the AI's opening is played and recorded.
        /// </summary>
        public Vector2 GetFirstBestMove()
        {
            var bestMove = ai.GetFirstBestMove();
            ai.Play(bestMove, Figure.AI);
            moves.Add(new Tile(bestMove.X, bestMove.Y, Figure.AI));
            return bestMove;
        }
        
        /// <summary>
        /// Removes the first recorded move at the tile's coordinates, so one move per call, then
        /// rebuilds the engine from the remaining moves. A tile with no recorded move changes
        /// nothing.
        /// </summary>
        public void Undo(Tile tile)
        {
            var lastRemoved = moves.FirstOrDefault(x => x.Position.X == tile.X && x.Position.Y == tile.Y);
            if (lastRemoved != null)
            {
                moves.Remove(lastRemoved);

                // A fresh engine starts with a zero counter and no ramp, so counter is set to the
                // number of remaining moves and UpdateProb runs once per remaining AI move. Each
                // of those calls sees that final counter, so once past the width threshold the
                // ramp advances one step per AI move.
                if (difficulty == 0)
                {
                    ai = new AIUltraEasy(LineBoard.MoveListToLineBoard(moves, Width, Height, SymbolsToWin), Width, Height, SymbolsToWin);
                    (ai as AIUltraEasy).counter = moves.Count;
                    foreach (var m in moves.Where(x => x.Type == Figure.AI))
                    {
                        (ai as AIUltraEasy).UpdateProb();
                    }
                }
                if (difficulty == 1)
                {
                    ai = new AIEasy(LineBoard.MoveListToLineBoard(moves, Width, Height, SymbolsToWin), Width, Height, SymbolsToWin);
                    (ai as AIEasy).counter = moves.Count;
                    foreach (var m in moves.Where(x => x.Type == Figure.AI))
                    {
                        (ai as AIEasy).UpdateProb();
                    }
                }
                if (difficulty == 2)
                {
                    ai = new AIEasyMedium(LineBoard.MoveListToLineBoard(moves, Width, Height, SymbolsToWin), Width, Height, SymbolsToWin);
                    (ai as AIEasyMedium).counter = moves.Count;
                    foreach (var m in moves.Where(x => x.Type == Figure.AI))
                    {
                        (ai as AIEasyMedium).UpdateProb();
                    }
                }
                if (difficulty == 3)
                {
                    ai = new AIMedium(LineBoard.MoveListToLineBoard(moves, Width, Height, SymbolsToWin), Width, Height, SymbolsToWin);
                    (ai as AIMedium).counter = moves.Count;
                    foreach (var m in moves.Where(x => x.Type == Figure.AI))
                    {
                        (ai as AIMedium).UpdateProb();
                    }
                }
                if (difficulty == 4)
                {
                    ai = new AIMediumHard(LineBoard.MoveListToLineBoard(moves, Width, Height, SymbolsToWin), Width, Height, SymbolsToWin);
                    (ai as AIMediumHard).counter = moves.Count;
                    foreach (var m in moves.Where(x => x.Type == Figure.AI))
                    {
                        (ai as AIMediumHard).UpdateProb();
                    }
                }
                if (difficulty == 5)
                {
                    ai = new AIHard(LineBoard.MoveListToLineBoard(moves, Width, Height, SymbolsToWin), Width, Height, SymbolsToWin);
                    (ai as AIHard).counter = moves.Count;
                    foreach (var m in moves.Where(x => x.Type == Figure.AI))
                    {
                        (ai as AIHard).UpdateProb();
                    }
                }
                if (difficulty == 6)
                {
                    ai = new AIHardcore(LineBoard.MoveListToLineBoard(moves, Width, Height, SymbolsToWin), Width, Height, SymbolsToWin);
                    (ai as AIHardcore).counter = moves.Count;
                    foreach (var m in moves.Where(x => x.Type == Figure.AI))
                    {
                        (ai as AIHardcore).UpdateProb();
                    }
                }
                // This engine has no counter or ramp, so only the board is rebuilt.
                if (difficulty == 7)
                {
                    ai = new AINightmare(LineBoard.MoveListToLineBoard(moves, Width, Height, SymbolsToWin), Width, Height, SymbolsToWin);
                }
            }
        }

        /// <summary>
        /// Answers whether fig could still win. Every cell starts as fig, the recorded moves are
        /// laid over them, and the board is scored. For example, if some line of SymbolsToWin cells
        /// holds no opponent piece, filling its free cells with fig completes it and the state is a
        /// win for fig.
        /// </summary>
        public bool CanWin(Figure fig)
        {
            grid = new SmartTile[Width, Height];
            for (int i = 0; i < Width; i++)
            {
                for (int j = 0; j < Height; j++)
                {
                    grid[i, j] = new SmartTile(i, j, fig);
                }
            }
            foreach (var m in moves)
            {
                grid[m.X, m.Y].SetType(m.Type);
            }
            var state = LineBoard.GridToLineBoard(grid, SymbolsToWin).State;
            if (state == BoardState.AIWin && fig == Figure.AI)
                return true;
            if (state == BoardState.playerWin && fig == Figure.player)
                return true;
            // Reached only when fig cannot win; the filled grid is logged.
            Log.Debug(grid.ToString());
            return false;
        }

        /// <summary>
        /// A tie is declared when neither side could win even by taking every free cell, so it can
        /// be found before the board is full.
        /// </summary>
        public bool Tie()
        {
            return !(CanWin(Figure.AI) || CanWin(Figure.player));
        }

        /// <summary>
        /// Forwards to the current engine, which is replaced after each Undo.
        /// </summary>
        public Assets.Scripts.src.app.ui.Boosts.InspectorHint GetInspector()
        {
            return ai.GetInspector();
        }
    }
}
