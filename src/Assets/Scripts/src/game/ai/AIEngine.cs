/*
 * Chooses moves for a computer player on a w by h board where symbolsToWin in a row wins. Before
 * each decision, two scoring boards (one per symbol) are rebuilt from the game engine's recorded
 * moves. An ordered list of strategies is then asked in turn, and the first non-null position is
 * played; if none answers, a random pick from the expansion scores is used. Calulate only raises a
 * start signal and, half a second later, a completed signal. The side type it stores is what
 * GetBestMove and GetInspectorMoves read, while subclasses set the strategy order and the
 * opening-move range.
 */
using Assets.Main.src.app.utils.timeoutManager;
using Assets.Scripts.src.app;
using Assets.Scripts.src.app.ui;
using Assets.Scripts.src.game.ai.Strategy;
using Assets.Scripts.src.game.view;
using strange.extensions.signal.impl;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Boosts = Assets.Scripts.src.app.ui.Boosts;

namespace Assets.Scripts.src.game.ai
{
    public class AIEngine : IAIEngine
    {
        public static bool DEBUG_MODE = false;
        protected GameEngine m_GameEngine;
        protected int m_SymbolsToWin;
        private int m_W;
        private int m_H;

        /// <summary>
        /// There is one scoring board per symbol. Each holds both sides' tiles but is summed and
        /// expanded for its own symbol only, and CanWin reuses the same boards, overwriting what
        /// RefreshBoards wrote.
        /// </summary>
        protected Board m_BoardCross;
        protected Board m_BoardCircle;
        /// <summary>
        /// Expanded for TYPE_NONE from all tiles only in the constructor and never refreshed
        /// afterwards, so it ranks cells for the opening move.
        /// </summary>
        protected Board m_BoardExpandDefault;
        /// <summary>
        /// Holds only TYPE_CROSS and TYPE_CIRCLE; any other type value is absent, which
        /// GetInspectorMoves checks before indexing.
        /// </summary>
        protected Dictionary<int, Board> m_BoardByType;
        
        /// <summary>
        /// Thresholds handed to every strategy; the diagonal variants weight the first term by
        /// 1.414.
        /// </summary>
        protected float m_BlockedCriticalValue;
        protected float m_OpenCriticalValue;
        protected float m_BlockedCriticalValueDiagonal;
        private float m_OpenCriticalValueDiagonal;
        private bool m_Calculating;

        /// <summary>
        /// Side the AI plays, set by Calulate; m_OponentType is derived from it only inside
        /// GetBestMove.
        /// </summary>
        protected int m_RequestType;
        protected int m_OponentType;

        /// <summary>
        /// Consulted in list order. Subclasses pass static lists, so every instance of a subclass
        /// shares the same strategy objects and whatever boards were last handed to them.
        /// </summary>
        protected List<IAIStrategy> m_Strategies;

        public Signal m_signalCompleted = new Signal();
        public Signal m_signalStart = new Signal();
        public Signal SIGNAL_COMPLETED
        {
            get { return m_signalCompleted; }
        }

        public Signal SIGNAL_START
        {
            get { return m_signalStart; }
        }

        public AIEngine(int w, int h, int symbolsToWin, GameEngine gameEngine, List<IAIStrategy> strategies)
        {
            m_W = w;
            m_H = h;
            m_GameEngine = gameEngine;
            m_SymbolsToWin = symbolsToWin;

            m_BoardCross = new Board(w, h);
            m_BoardCircle = new Board(w, h);
            m_BoardExpandDefault = new Board(w, h);
            BoardHelper.ExpandBoard(gameEngine.GetAllTiles(), m_BoardExpandDefault, Tile.TYPE_NONE, symbolsToWin);

            m_BoardByType = new Dictionary<int, Board>();
            m_BoardByType[Tile.TYPE_CROSS] = m_BoardCross;
            m_BoardByType[Tile.TYPE_CIRCLE] = m_BoardCircle;
            
            // For symbolsToWin 5: blocked = 4*4 + 3*4 = 28, diagonal 16*1.414 + 12 ≈ 34.62; open =
            // 4*3 + 2*3 = 18, diagonal 12*1.414 + 6 ≈ 22.97. With 3 to win, the open value's
            // second term is zero (2*1 + 0 = 2).
            m_BlockedCriticalValue = (symbolsToWin - 1) * (symbolsToWin - 1) + (symbolsToWin - 2) * (symbolsToWin - 1);
            m_BlockedCriticalValueDiagonal = ((symbolsToWin - 1) * (symbolsToWin - 1) * 1.414f) + ((symbolsToWin - 2) * (symbolsToWin - 1));
            m_OpenCriticalValue = (symbolsToWin - 1) * (symbolsToWin - 2) + (symbolsToWin - 3) * (symbolsToWin - 2);
            m_OpenCriticalValueDiagonal = ((symbolsToWin - 1) * (symbolsToWin - 2) * 1.414f) + ((symbolsToWin - 3) * (symbolsToWin - 2));
            
            m_Strategies = strategies;
            // The thresholds are pushed into each strategy here, so strategy objects created
            // elsewhere need the same two calls, as GetInspectorMoves makes.
            m_Strategies.ForEach(x => x.UpdateDiagonalCriticalRates(m_OpenCriticalValueDiagonal, m_BlockedCriticalValueDiagonal));
            m_Strategies.ForEach(x => x.UpdateVerticalCriticalRates(m_OpenCriticalValue, m_BlockedCriticalValue));
            
            Log.Debug("Priority:", m_BlockedCriticalValue, m_BlockedCriticalValueDiagonal, m_OpenCriticalValue, m_OpenCriticalValueDiagonal);
        }

        /// <summary>
        /// Reports a draw once neither side has any cell left through which a line can still be
        /// completed; onlyHuman is not read. Each CanWin call rebuilds that side's shared board as
        /// a side effect.
        /// </summary>
        public bool IsDraw(bool onlyHuman = false)
        {
            if (CanWin(Tile.TYPE_CROSS) || CanWin(Tile.TYPE_CIRCLE))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Rebuilds the board for symbolType with both sides' tiles and expands the empty tiles for
        /// that symbol. A null result from GetPositionsByExpansionSumRandom counts as no remaining
        /// way to win. Any type other than cross or circle makes the dictionary lookup throw.
        /// </summary>
        public bool CanWin(int symbolType)
        {
            var board = m_BoardByType[symbolType];
            board.Clear();
            BoardHelper.SetTiles(m_GameEngine._Moves[Tile.TYPE_CROSS], board);
            BoardHelper.SetTiles(m_GameEngine._Moves[Tile.TYPE_CIRCLE], board);
            BoardHelper.ExpandBoard(m_GameEngine.GetEmptyTiles(), board, symbolType, m_SymbolsToWin);

            var pos = board.GetPositionsByExpansionSumRandom();
            if (pos == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Picks an opening cell from the default board ranked by expansion value; at least one
        /// empty position is expected, since index 0 is read.
        /// </summary>
        public virtual Position GetFirstBestMove(float rangeStart = 0, float rangeEnd = 0)
        {
            var resaults = m_BoardExpandDefault.GetEmptyPositions();
            resaults = resaults.OrderByDescending(x => x._ExpandValue).ToList();

            if (rangeStart == 0f && rangeEnd == 0f)
            {
                // With no range given, only the cells tied for the top value are kept and one is
                // picked at random.
                var bestValue = resaults[0]._ExpandValue;
                resaults.RemoveAll(x => x._ExpandValue != bestValue);
                
                return Randomizer.RandomFromList(resaults);
            }
           
            // Otherwise the range is a fraction of the ranked list: with 20 cells and 0.1 to 0.35
            // the bounds are 2 and 7, and Unity's integer Random.Range excludes the upper bound,
            // so one of ranks 2 to 6 is chosen.
            return resaults[Random.Range((int)(rangeStart * resaults.Count), (int)(rangeEnd * resaults.Count))];
        }

        /// <summary>
        /// Does no search itself: it records the side to play, marks the engine busy and dispatches
        /// START at once. After 0.5 seconds it clears the flag and then dispatches COMPLETED.
        /// </summary>
        public void Calulate(int type)
        {
            m_Calculating = true;
            m_RequestType = type;
            TimeoutSingleton.Add(0.5f, delegate {
                m_Calculating = false;
                SIGNAL_COMPLETED.Dispatch();
            });
            SIGNAL_START.Dispatch();
        }

        public bool IsCalculating()
        {
            return m_Calculating;
        }

        public void Reset()
        {
        }

        public void Undo(Position pos)
        {
        }

        /// <summary>
        /// Builds a hint with fresh strategy instances, so the shared list is left untouched.
        /// Returns null until m_OponentType maps to a board, which only GetBestMove assigns.
        /// </summary>
        public virtual Boosts.InspectorHint GetInspectorMoves()
        {
            if (!m_BoardByType.ContainsKey(m_RequestType) || !m_BoardByType.ContainsKey(m_OponentType))
            {
                return null;
            }

            OffensiveAIStrategy offenseStrategy = new OffensiveAIStrategy();
            DefinitiveDefendingAIStrategy defensiveDefensiveStrategy = new DefinitiveDefendingAIStrategy();
            DefensiveAIStrategy defensiveStrategy = new DefensiveAIStrategy();

            offenseStrategy.UpdateDiagonalCriticalRates(m_OpenCriticalValueDiagonal, m_BlockedCriticalValueDiagonal);
            offenseStrategy.UpdateVerticalCriticalRates(m_OpenCriticalValue, m_BlockedCriticalValue);
            defensiveDefensiveStrategy.UpdateDiagonalCriticalRates(m_OpenCriticalValueDiagonal, m_BlockedCriticalValueDiagonal);
            defensiveDefensiveStrategy.UpdateVerticalCriticalRates(m_OpenCriticalValue, m_BlockedCriticalValue);
            defensiveStrategy.UpdateDiagonalCriticalRates(m_OpenCriticalValueDiagonal, m_BlockedCriticalValueDiagonal);
            defensiveStrategy.UpdateVerticalCriticalRates(m_OpenCriticalValue, m_BlockedCriticalValue);

            RefreshBoards();
            offenseStrategy.UpdateBoards(m_BoardByType[m_RequestType], m_BoardByType[m_OponentType]);
            offenseStrategy.SetDetails(m_SymbolsToWin, m_RequestType);
            defensiveDefensiveStrategy.UpdateBoards(m_BoardByType[m_RequestType], m_BoardByType[m_OponentType]);
            defensiveDefensiveStrategy.SetDetails(m_SymbolsToWin, m_RequestType);
            defensiveStrategy.UpdateBoards(m_BoardByType[m_RequestType], m_BoardByType[m_OponentType]);
            defensiveStrategy.SetDetails(m_SymbolsToWin, m_RequestType);
            
            // Priority runs from a forced defence, to a winning chance for the requesting side, to
            // a general defence; _PlayerTurnHint is false only in the offensive case.
            if (defensiveDefensiveStrategy.GetMoves().Any())
            {
                return new Boosts.InspectorHint { _PlayerTurnHint = true, _PossibleWinningPos = defensiveDefensiveStrategy.GetMoves()};
            }
            
            if (offenseStrategy.GetMoves().Any())
            {
                return new Boosts.InspectorHint { _PlayerTurnHint = false, _PossibleWinningPos = offenseStrategy.GetMoves() };
            }
            if (defensiveStrategy.GetMoves().Any())
            {
                return new Boosts.InspectorHint { _PlayerTurnHint = true, _PossibleWinningPos = defensiveStrategy.GetMoves() };
            }
            
            return null;
        }
        
        /// <summary>
        /// RefreshBoards must run before the strategies receive the boards, because CanWin may have
        /// left them rebuilt without the SumBoard pass.
        /// </summary>
        public virtual Position GetBestMove()
        {
            m_OponentType = InGameCore.Instace._GameLogic.ReverseSymbol(m_RequestType);
            RefreshBoards();
            RefreshAllViewGrid();

            m_Strategies.ForEach(x => x.UpdateBoards(m_BoardByType[m_RequestType], m_BoardByType[m_OponentType]));
            m_Strategies.ForEach(x => x.SetDetails(m_SymbolsToWin, m_RequestType));
            
            Position position = null;
            // The first strategy that returns a position wins, so list order is the AI's priority.
            foreach (var strategy in m_Strategies)
            {
                position = strategy.GetMove();
                if (position != null)
                {
                    break;
                }
            }

            // When no strategy answered, the fallback is a random expansion-sum pick on each
            // side's board. If both are null, neither side can still complete a line, and null is
            // returned.
            if (position == null)
            {
                var positionPLayer = m_BoardByType[m_RequestType].GetPositionsByExpansionSumRandom();
                var positionOponent = m_BoardByType[m_OponentType].GetPositionsByExpansionSumRandom();

                if (positionPLayer == null && positionOponent == null)
                {
                    Log.Debug("!! REMIZA !!");
                    return null;
                }
                if (positionPLayer != null && positionOponent == null)
                {
                    Log.Debug("AI 2.2 hra iba player");
                    return positionPLayer;
                }
                if (positionPLayer == null && positionOponent != null)
                {
                    Log.Debug("AI 2.2 hra iba opnent");
                    return positionOponent;
                }
                Log.Debug("AI 2.2 hra lepsi");
                // Both sides still have options, so a coin flip chooses between taking the
                // opponent's cell and extending its own.
                return Random.value >= 0.5 ? positionOponent : positionPLayer;
            }

            return position;
        }

        /// <summary>
        /// The coordinates and type are ignored; the result depends only on the stored request type
        /// and the game's moves.
        /// </summary>
        public Position GetBestMove(int x, int y, int type)
        {
            return GetBestMove();
        }

        /// <summary>
        /// Each board receives both sides' tiles so occupied cells are known, then sums only its
        /// own symbol's moves and expands the empty tiles for that symbol.
        /// </summary>
        private void RefreshBoards()
        {
            m_BoardCross.Clear();
            m_BoardCircle.Clear();
            BoardHelper.SetTiles(m_GameEngine._Moves[Tile.TYPE_CROSS], m_BoardCross);
            BoardHelper.SetTiles(m_GameEngine._Moves[Tile.TYPE_CIRCLE], m_BoardCross);
            BoardHelper.SumBoard(Tile.TYPE_CROSS, m_BoardCross, m_GameEngine._Moves[Tile.TYPE_CROSS], m_SymbolsToWin);
            BoardHelper.ExpandBoard(m_GameEngine.GetEmptyTiles(), m_BoardCross, Tile.TYPE_CROSS, m_SymbolsToWin);

            BoardHelper.SetTiles(m_GameEngine._Moves[Tile.TYPE_CROSS], m_BoardCircle);
            BoardHelper.SetTiles(m_GameEngine._Moves[Tile.TYPE_CIRCLE], m_BoardCircle);
            BoardHelper.SumBoard(Tile.TYPE_CIRCLE, m_BoardCircle, m_GameEngine._Moves[Tile.TYPE_CIRCLE], m_SymbolsToWin);
            BoardHelper.ExpandBoard(m_GameEngine.GetEmptyTiles(), m_BoardCircle, Tile.TYPE_CIRCLE, m_SymbolsToWin);
        }

        private void RefreshAllViewGrid()
        {
            for (var y = 0; y < m_H; y++)
            {
                for (var x = 0; x < m_W; x++)
                {
                    RefreshViewGrid(x, y);
                }
            }
        }
        
        private void RefreshViewGrid(int x, int y)
        {
            var view = InGameCore.Instace._GridSpaceView.GetTileView(x, y);
            if (DEBUG_MODE)
            {
            }
        }
    }
}
