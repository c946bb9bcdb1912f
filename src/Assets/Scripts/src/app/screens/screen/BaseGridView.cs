/*
 * Runs one human-versus-AI grid game screen on the shared InGameCore singleton, which holds the
 * game engine, turn logic and grid view. Init reads board size, symbols to win, difficulty and
 * reward, either from its parameters or from the current play level, and then NewGame picks the
 * starting side, builds a new AI engine and resets the board. A human click goes from OnClick into
 * the engine and the view, then through CheckWin, then into an AI calculation; the engine's
 * SIGNAL_COMPLETED signal calls AI_Completed, which places the AI symbol and checks again.
 * CheckWin marks the game complete and schedules ShowGameOverScreen. Rewind and BlackOut remove
 * tiles from the engine and the AI together, and UncompleteGame then reverses the recorded
 * outcome.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Main.src.app.components;
using Assets.Main.src.app.utils.timeoutManager;
using Assets.Scripts.src.app.model;
using Assets.Scripts.src.app.screens.popup;
using Assets.Scripts.src.app.ui;
using Assets.Scripts.src.app.ui.Boosts;
using Assets.Scripts.src.game;
using Assets.Scripts.src.game.ai;
using Assets.Scripts.src.game.def;
using Assets.Scripts.src.game.view;
using Assets.NordeDor.Unity.Framework;
using Assets.NordeDor.Unity.Framework.Factories;
using Assets.NordeDor.Unity.Framework.MonoBehaviours;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Assets.NordeDor.Unity.Framework.Screen.engine.Base;
using Assets.NordeDor.Unity.Framework.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.src.app.screens.screen
{
    /// <summary>
    /// Abstract base for the game screen. Subclasses supply the back screen, the start logging and
    /// the win, draw and loss handling through the abstract hooks.
    /// </summary>
    public abstract class BaseGridView : FadeableGenericBackScreenView
    {
        /// <summary>
        /// Side that moves first. NewGame sets it at random or, when m_RotateChange is set, flips
        /// it on each replay.
        /// </summary>
        public enum FIRST_TURN
        {
            AI,
            HUMAN
        }

        /// <summary>
        /// Outcome passed to ShowGameOverScreen and then to ProcessAditionalParams.
        /// </summary>
        public enum WIN
        {
            AI,
            HUMAN,
            DRAW
        }

        public SymbolsToWinPanelScript _SymbolToWinComponent;
        public Grid.PlayerThumbnailsScript _PlayerThumbnails;

        public SelectorSymbol _SelectorSymbol;

        public BoostPanelScript _BoostPanel;

        public Grid.WinScorePanelScript _WinScorePanelScript;

        public Grid.GameResultPanel _GameResultPanel;

        public Button _CalcDebugButton;
        public Text _DifficultyDebugLabel;

        public Text _GamesCountLabel;

        public BoostsEffectsScript _BoostsEffects;
        public UndoButtonScript _UndoButon;

        /// <summary>
        /// Inspector hint waiting to be drawn. Update draws it on the next frame and then nulls it,
        /// and InspectorPredictionsCallback nulls it after drawing.
        /// </summary>
        protected InspectorHint _InspectorHintPosition;

        /// <summary>
        /// True while the Inspector boost is active. NewGame keeps it across replays but clears it
        /// for a new game.
        /// </summary>
        protected bool m_predictWin;
        protected bool m_GameCompleted;

        protected int m_PlayerSymbol;
        protected int m_AISymbol;
        protected FIRST_TURN m_FistTurn = FIRST_TURN.AI;

        /// <summary>
        /// Replaced by InitAI on every NewGame, so a reference held from an earlier game is stale.
        /// </summary>
        protected IAIEngine m_AiEngine;
        protected int m_w;
        protected int m_h;

        /// <summary>
        /// Experience for a win. UncompleteGame subtracts it again when a win, or a draw that
        /// counts as a win, is undone.
        /// </summary>
        protected int m_RewardFromLevel;

        /// <summary>
        /// Null when Init's long form is given fewer than five entries. In that case Init skips the
        /// per-level screen log.
        /// </summary>
        protected LevelStatsVO m_LevelStats;
        /// <summary>
        /// Compared with Random.value in NewGame, where the AI starts when the roll is at least
        /// this value. A value of 0.3 therefore lets the AI start about 70% of the time.
        /// </summary>
        protected float m_sanceToHumanStart = 0.5f;

        protected bool m_inicializedWindow;

        /// <summary>
        /// Controls whether ShowGameOverScreen runs the ProcessWin, ProcessDraw and ProcessLose
        /// hooks. NewGame and UncompleteGame set it, and ShowGameOverScreen clears it after the
        /// popup.
        /// </summary>
        protected bool m_firstGameOverWithOutUndo;

        /// <summary>
        /// Difficulty in use, which may be shifted away from m_BaseDiff by AdjustDifficulty.
        /// m_BaseDiff stays as the level's own value, so shifts never build on earlier shifts.
        /// </summary>
        protected Difficulty m_Difficuly;
        protected Difficulty m_BaseDiff;
        protected bool m_RotateChange;

        protected int m_symbolsToWin;
        protected float m_winAnimationTime = 1.0f;
        /// <summary>
        /// Set by NewGame and read once by Update, which starts FirstAiMove and then clears it.
        /// </summary>
        protected bool m_isAIStart;
        protected DateTime m_StartTime;

        protected int m_wins;
        protected int m_gamesCount;
        /// <summary>
        /// Last human move, passed to the AI as context for its reply. It stays null until the
        /// first click.
        /// </summary>
        protected Vector2? m_LastClickMove = null;

        private bool m_useCustomDynamicAi;
        /// <summary>
        /// Value that m_wins falls back to when an AI win is undone. It is reset to 0 on a new
        /// game.
        /// </summary>
        protected int m_previousWinsCount;
        /// <summary>
        /// Last outcome set by CheckWin. On a replay, ProcessGameProgeress reads it to pick the
        /// grid restart animation.
        /// </summary>
        protected GameResult m_gameResult;
        public virtual bool _GameInProgress
        {
            get { return !m_GameCompleted; }
        }


        protected abstract void LogStart();
        public abstract ScreenItem GetBackScreen();
        protected abstract void ProcessWin(GameOverPopupParams gameOverParams);
        protected abstract void ProcessDraw(GameOverPopupParams gameOverParams);
        protected abstract void ProcessLose(GameOverPopupParams gameOverParams);
        protected abstract void ProcessAditionalParams(GameOverPopupParams gameOverParams, WIN win);

        protected override void Awake()
        {
            base.Awake();
        }

        /// <summary>
        /// Turns the shared core on and subscribes to grid clicks. If the Inspector is active in a
        /// running game, it asks for a new hint and draws it at once, since OnDisable cleared the
        /// highlight.
        /// </summary>
        protected virtual void OnEnable()
        {
            InGameCore.Instace.gameObject.SetActive(true);

            InGameCore.Instace._GridSpaceView.CLICK_ON_GRID.AddListener(OnClick);
            if (!m_GameCompleted && m_predictWin)
            {
                // InspectorPredictionsCallback reads its colour from this field, so the field must
                // hold the hint before the call.
                _InspectorHintPosition = m_AiEngine.GetInspectorMoves();
                InspectorPredictionsCallback(_InspectorHintPosition);
            }
        }

        /// <summary>
        /// Clears the Inspector highlight and the pressed state of its button, but keeps
        /// m_predictWin so that OnEnable can restore the hint. The click listener is removed here
        /// so that a disabled screen gets no clicks.
        /// </summary>
        protected virtual void OnDisable()
        {
            if (m_predictWin)
            {
                _BoostsEffects.AnimateAffectedTiles(BoostType.Inspector, null, null);
                _BoostPanel.GetBoostGraphic(BoostType.Inspector).PressedButton(false);
            }
            InGameCore.Instace.gameObject.SetActive(false);
            InGameCore.Instace._GridSpaceView.CLICK_ON_GRID.RemoveListener(OnClick);
        }

        /// <summary>
        /// The debug button is shown only in AI debug mode, and it asks the current engine for a
        /// best move directly.
        /// </summary>
        protected override void Start()
        {
            base.Start();
            if (_CalcDebugButton != null)
            {
                _CalcDebugButton.gameObject.SetActive(AIEngine.DEBUG_MODE);
                _CalcDebugButton.onClick.AddListener(() => m_AiEngine.GetBestMove());
            }
        }

        /// <summary>
        /// The first AI move starts here, once per game, as a delayed coroutine. The turn selector
        /// is refreshed from the game logic on every frame, and a waiting Inspector hint is drawn
        /// and then dropped.
        /// </summary>
        protected override void Update()
        {
            base.Update();
            if (m_isAIStart)
            {
                StartCoroutine(FirstAiMove(0.3f));
                m_isAIStart = false;
            }
            int turn = InGameCore.Instace._GameLogic.GetCurrentTurn();
            _SelectorSymbol.Select(turn);

            if (m_predictWin && _InspectorHintPosition != null)
            {
                InspectorPredictionsCallback(_InspectorHintPosition);
                _InspectorHintPosition = null;
            }
        }


        /// <summary>
        /// Navigates to the screen that the subclass returns from GetBackScreen and sets the grid's
        /// entry animation for the next use.
        /// </summary>
        public override void Back()
        {
            AdsHelper.Instance.TryToShowAdMobInterest(30f, false, "POSITION_INTERESTIAL_BASIC", true);
            NavigateBack(GetBackScreen());
            InGameCore.Instace._GridSpaceView.SetAnimation(GridAnimationType.StartFromRight);
        }

        protected virtual ScreenItem GetScreenName()
        {
            return null;
        }

        /// <summary>
        /// When this returns false, AI_Completed ends the game as a draw as soon as the human can
        /// no longer win. An override that returns true turns that early draw off.
        /// </summary>
        protected virtual bool DrawWinGame()
        {
            return false;
        }

        /// <summary>
        /// Ignored while the AI is calculating, so the board is not rewound under a pending AI
        /// move. The undo button runs the callback, and every tile that Rewind removed is set empty
        /// in the view with the flag passed as true.
        /// </summary>
        public virtual void UndoClick()
        {
            if (m_AiEngine == null || !m_AiEngine.IsCalculating())
            {
                _UndoButon.Click(() =>
                {
                    List<TileView> tiles = Rewind();
                    tiles.ForEach(
                        x =>
                            InGameCore.Instace._GridSpaceView.SetType(x._X, x._Y, Tile.TYPE_NONE, true));
                });
            }

        }

        /// <summary>
        /// Accepts a click only in a running game, while the AI is idle and the turn belongs to the
        /// human. A free cell is written to the engine and the view, and CheckWin either ends the
        /// game or advances the turn to the AI before the calculation starts. A click on a taken
        /// cell only makes the view match the engine.
        /// </summary>
        public virtual void OnClick(int x, int y)
        {
            if (m_GameCompleted || m_AiEngine.IsCalculating() || InGameCore.Instace._GameLogic.GetCurrentTurn() != m_PlayerSymbol)
            {
                return;
            }
            if (InGameCore.Instace._GameEngine.IsGridEmpty(x, y))
            {
                InGameCore.Instace._GameEngine.SetGrid(x, y, m_PlayerSymbol);
                InGameCore.Instace._GridSpaceView.SetType(x, y, m_PlayerSymbol);
                m_LastClickMove = new Vector2(x, y);

                // Must run before the AI starts. CheckWin calls NextTurn, which hands the turn to
                // the AI, or it sets m_GameCompleted so that no AI move is asked for.
                CheckWin();

                if (!m_GameCompleted)
                {
                    // The old hint is dropped so that it is not drawn while the AI is thinking.
                    _InspectorHintPosition = null;
                    // The result comes back through SIGNAL_COMPLETED, which InitAI wired to
                    // AI_Completed.
                    m_AiEngine.Calulate(m_AISymbol);
                }

                RefreshScoreText();
            }
            else
            {
                // The view shows something other than the engine for this cell, so the engine's
                // type is written back to the view without animation.
                if (InGameCore.Instace._GridSpaceView.GetTileView(x, y)._Type != InGameCore.Instace._GameEngine.m_Grid[x, y]._Type)
                {
                    Tile t = InGameCore.Instace._GameEngine.m_Grid[x, y];
                    InGameCore.Instace._GridSpaceView.SetType(x, y, t._Type, false);
                }
            }
        }

        /// <summary>
        /// Default next-stage action for the game-over popup: close every popup and fade to the
        /// back screen.
        /// </summary>
        protected virtual Action NextStageListener()
        {
            return () =>
            {
                ScreenHolder.Instance.CloseAllPopups();
                FadeScreen(GetBackScreen());
            };
        }

        /// <summary>
        /// Undo and black-out actions are hooks for subclasses and are null here.
        /// </summary>
        protected virtual Action UndoListener()
        {
            return null;
        }

        protected virtual Action BlackOutListener()
        {
            return null;
        }

        /// <summary>
        /// Turns each predicted winning position into its tile view and highlights it. The colour
        /// is green when the hint is for the human's turn and red otherwise. The colour and the
        /// player flag come from _InspectorHintPosition, not from hintPositions, so both callers
        /// pass that field itself, and it is nulled afterwards so the hint draws once.
        /// </summary>
        protected virtual void InspectorPredictionsCallback(InspectorHint hintPositions)
        {
            if (hintPositions != null && m_predictWin)
            {
                _BoostsEffects.AnimateAffectedTiles(BoostType.Inspector,
                    hintPositions._PossibleWinningPos.Select(x => InGameCore.Instace._GridSpaceView.GetTileView(x._X, x._Y)).
                        ToList(),
                    new BoostEffectOtions
                    {
                        _Color = _InspectorHintPosition._PlayerTurnHint ? Color.green : Color.red,
                        _Player = _InspectorHintPosition._PlayerTurnHint 
                    });
                _InspectorHintPosition = null;
            }
        }

        /// <summary>
        /// Does nothing in Tutorial or when the engine has no undoable tiles, and then returns an
        /// empty list. The result is read before any tile is removed, so UncompleteGame can tell
        /// whether a win, a loss or a draw must be reversed. Each removed tile is also undone in
        /// the AI so that its model matches the board.
        /// </summary>
        protected virtual List<TileView> Rewind()
        {
            List<TileView> clearedTiles = new List<TileView>();
            if (InGameCore.Instace._GameEngine.UndoableTiles() > 0 && m_Difficuly != Difficulty.Tutorial)
            {
                TurnResault res = InGameCore.Instace._GameEngine.GetResault(InGameCore.Instace._GameLogic._SymbolToWin);
                if (!res._Completed && !res._Draw)
                {
                    // Adds the AI's forced-draw verdict, in the same way CheckWin does, so that an
                    // early draw is also recognised as an outcome to reverse.
                    res._Draw = m_AiEngine != null && m_AiEngine.IsDraw(false);
                }
                Tile tile = InGameCore.Instace._GameEngine.Undo();
                if (tile != null)
                {
                    clearedTiles.Add(InGameCore.Instace._GridSpaceView.GetTileView(tile._X, tile._Y));
                    if (m_AiEngine != null)
                    {
                        m_AiEngine.Undo(new Position { _X = tile._X, _Y = tile._Y, _Type = tile._Type });
                    }
                }
                // Outside debug mode, a second tile is removed when the next undo would remove the
                // other symbol. This takes back a whole exchange. For example, with human X at
                // (1,1) and then AI O at (2,2), the first undo removes O and the preview shows X,
                // so X is removed too and the human moves again.
                if (!AIEngine.DEBUG_MODE && InGameCore.Instace._GameEngine.UndoableTiles() > 0)
                {
                    Tile t = InGameCore.Instace._GameEngine.UndoPreview();
                    if (t != null && tile._Type != t._Type)
                    {
                        tile = InGameCore.Instace._GameEngine.Undo();
                        clearedTiles.Add(InGameCore.Instace._GridSpaceView.GetTileView(tile._X, tile._Y));
                        if (m_AiEngine != null)
                        {
                            m_AiEngine.Undo(new Position { _X = tile._X, _Y = tile._Y, _Type = tile._Type });
                        }
                    }
                }
                UncompleteGame(res);
                InGameCore.Instace._GameLogic.SetPlayerTurn(m_PlayerSymbol);
            }

            return clearedTiles;
        }
        
        /// <summary>
        /// Clears randomly chosen tiles of both symbols through RandomCleanUp, and clears more if a
        /// completed line is still on the board. Every cleared tile is undone in the AI, the
        /// outcome captured beforehand is reversed, and the cleared tile views are returned for
        /// animation. In Tutorial or on a board with nothing to undo it returns an empty list and
        /// changes nothing.
        /// </summary>
        protected List<TileView> BlackOut()
        {
            if (InGameCore.Instace._GameEngine.UndoableTiles() > 0 && m_Difficuly != Difficulty.Tutorial)
            {
                TurnResault res = InGameCore.Instace._GameEngine.GetResault(InGameCore.Instace._GameLogic._SymbolToWin);
                if (!res._Completed && !res._Draw)
                {
                    res._Draw = m_AiEngine != null && m_AiEngine.IsDraw(false);
                }
                List<Tile> tiles = InGameCore.Instace._GameEngine.RandomCleanUp(m_PlayerSymbol, m_AISymbol);
                if (InGameCore.Instace._GameEngine.GetResault(InGameCore.Instace._GameLogic._SymbolToWin)._Completed)
                {
                    tiles.AddRange(InGameCore.Instace._GameEngine.RandomCleanUp(m_PlayerSymbol, m_AISymbol).ToList());
                }
                if (m_AiEngine != null)
                {
                    tiles.ForEach(x => m_AiEngine.Undo(new Position { _X = x._X, _Y = x._Y, _Type = x._Type }));
                }
                UncompleteGame(res);
                return tiles.Select(x => InGameCore.Instace._GridSpaceView.GetTileView(x._X, x._Y)).ToList();
            }

            return new List<TileView>();
        }

        /// <summary>
        /// Plays the Inspector effect starting from the boost panel and marks its button pressed.
        /// It asks for a hint only when it is the human's turn in a running game, and Update then
        /// draws that hint.
        /// </summary>
        protected void InspectorTurnOn()
        {
            _BoostsEffects.PlayEffect(BoostType.Inspector,
                new BoostEffectOtions {_StartPosition = _BoostPanel.transform.position});
            _BoostPanel.GetBoostGraphic(BoostType.Inspector).PressedButton(true);
            m_predictWin = true;
            if (!m_GameCompleted && InGameCore.Instace._GameLogic.GetCurrentTurn() == m_PlayerSymbol)
            {
                _InspectorHintPosition = m_AiEngine.GetInspectorMoves();
            }
        }

        /// <summary>
        /// Acts only when the game was completed. It clears the finished look of the grid and the
        /// last winner, and reverses the counters for the outcome recorded in res. A human win
        /// takes back the experience reward, the win counters and the game logic's win. An AI win
        /// takes back the loss counter and the win, and m_wins returns to m_previousWinsCount. A
        /// draw takes back the draw counter and the engine's draw override. The human gets the
        /// turn, and the game-over hooks are armed again.
        /// </summary>
        private void UncompleteGame(TurnResault res)
        {
            if (m_GameCompleted)
            {
                m_GameCompleted = false;
                m_winAnimationTime = 1.0f;
                InGameCore.Instace._GridSpaceView.SetStyleNormal();
                InGameCore.Instace._GridSpaceView.ClearLines();
                InGameCore.Instace._GameLogic._LastWinner = Tile.TYPE_NONE;
                if (res._Tiles[0]._Type == m_PlayerSymbol && !res._Draw)
                {
                    GameModel.Instance._GameState.Experience -= m_RewardFromLevel;
                    if (
                        GameModel.Instance._GameState._TicTacToeGameState._CampaingType ==
                        CampaignType.Old)
                        m_LevelStats._Wins--;
                    m_wins--;
                    GameModel.Instance._GameState._Statistics._CampainSinglePlayerWins--;

                    InGameCore.Instace._GameLogic.UndoWin(res._Tiles[0]._Type);
                    RefreshScoreText();
                }

                if (res._Tiles[0]._Type == InGameCore.Instace._GameLogic.ReverseSymbol(m_PlayerSymbol) && !res._Draw)
                {
                    if (
                        GameModel.Instance._GameState._TicTacToeGameState._CampaingType ==
                        CampaignType.Old)
                        m_LevelStats._Lose--;
                    InGameCore.Instace._GameLogic.UndoWin(res._Tiles[0]._Type);
                    m_wins = m_previousWinsCount;
                    RefreshScoreText();
                }
                if (res._Draw)
                {
                    if (
                        GameModel.Instance._GameState._TicTacToeGameState._CampaingType ==
                        CampaignType.Old)
                    {
                        m_LevelStats._Draw--;
                        // A level whose definition counts a draw as a win also gave experience for
                        // the draw, so that experience is taken back as well.
                        if (GameSettings.GetLevelDefinition(m_LevelStats._LevelId)._DrawWinGame)
                        {
                            GameModel.Instance._GameState.Experience -= m_RewardFromLevel;
                        }
                    }
                    InGameCore.Instace._GameEngine.OverrideDraw(false);
                }
                InGameCore.Instace._GameLogic.SetPlayerTurn(m_PlayerSymbol);
                m_firstGameOverWithOutUndo = true;
            }
        }

        /// <summary>
        /// Click action for a boost button, handed to the boost panel by FillBoosts. It is null
        /// here.
        /// </summary>
        protected virtual UnityEngine.Events.UnityAction GetBoostAction(BoostType boost)
        {
            return null;
        }


        protected virtual void RefreshScoreText()
        {

        }

        /// <summary>
        /// Writes the engine and the view together, but only once the grid view is ready. Until
        /// then it schedules itself again every 0.3 seconds, with no limit on retries.
        /// </summary>
        protected void SetGrid(int x, int y, int type)
        {
            if (InGameCore.Instace._GridSpaceView._Ready)
            {
                InGameCore.Instace._GameEngine.SetGrid(x, y, type);
                InGameCore.Instace._GridSpaceView.SetType(x, y, type);
            }
            else
            {
                Log.Debug("RETRY GRID " + x + " " + y);
                TimeoutSingleton.Add(0.3f, () =>
                {
                    SetGrid(x, y, type);
                });
            }
        }

        /// <summary>
        /// With no res, the outcome is read from the engine, and the AI decides whether the
        /// position is already a forced draw. A res passed in by AI_Completed pushes its draw flag
        /// into the engine instead. The method returns true only when the AI completed a line. A
        /// draw or a human win returns false, and a game that goes on advances the turn.
        /// </summary>
        protected bool CheckWin(TurnResault res = null)
        {
            Log.Debug("Check Win");
            if (res == null)
            {
                res = InGameCore.Instace._GameEngine.GetResault(InGameCore.Instace._GameLogic._SymbolToWin);
                if (!res._Completed && !res._Draw)
                {
                    res._Draw = m_AiEngine.IsDraw(false);
                }
            }
            else
            {
                InGameCore.Instace._GameEngine.OverrideDraw(res._Draw);
            }
            if (res._Draw)
            {
                m_GameCompleted = true;
                InGameCore.Instace._GridSpaceView.SetStyleGrey();
                InGameCore.Instace._GridSpaceView.PlayDrawSound();
                InGameCore.Instace._GameLogic._LastWinner = Tile.TYPE_NONE;
                m_gameResult = GameResult.Draw;
                PreDrawGridResult(m_gameResult);
                // The popup callbacks check m_GameCompleted again, so an undo within the delay
                // cancels the popup. A draw waits 2 seconds and a line waits 1 second.
                TimeoutSingleton.Add(2,
                    () => { if (m_GameCompleted) ShowGameOverScreen(WIN.DRAW); });
            }
            else
            {
                if (res._Completed)
                {
                    m_GameCompleted = true;
                    if (res._Tiles[0]._Type == m_PlayerSymbol)
                    {
                        InGameCore.Instace._GridSpaceView.PlayWinSound();
                    }
                    else
                    {
                        InGameCore.Instace._GridSpaceView.PlayLoseSound();
                    }
                    m_gameResult = res._Tiles[0]._Type == m_PlayerSymbol ? GameResult.Win : GameResult.Lose;
                    if (res._Tiles[0]._Type == Tile.TYPE_CROSS)
                    {
                        InGameCore.Instace._GameLogic.SetWin(Tile.TYPE_CROSS);
                    }
                    else
                    {
                        if (res._Tiles[0]._Type == Tile.TYPE_CIRCLE)
                        {
                            InGameCore.Instace._GameLogic.SetWin(Tile.TYPE_CIRCLE);
                        }
                    }
                    // The whole board is greyed first, and then only the winning tiles are set
                    // back to normal so that the line stands out.
                    InGameCore.Instace._GridSpaceView.SetStyleGrey();
                    for (int i = 0; i < res._Tiles.Count; i++)
                    {
                        Tile t = res._Tiles[i];
                        InGameCore.Instace._GridSpaceView.SetStyleNormalOnGrid(t._X, t._Y);
                    }
                    PreDrawGridResult(m_gameResult);
                    // The line runs from the first to the last winning tile and animates over
                    // m_winAnimationTime, which UncompleteGame and NewGame reset to 1.
                    InGameCore.Instace._GridSpaceView.ShowLine(res._Tiles[0]._X, res._Tiles[0]._Y, res._Tiles[res._Tiles.Count - 1]._X, res._Tiles[res._Tiles.Count - 1]._Y, res._Tiles[0]._Type, true, m_winAnimationTime);
                    InGameCore.Instace._GameLogic._LastWinner = res._Tiles[0]._Type;
                    TimeoutSingleton.Add(1,
                        () => { if (m_GameCompleted) ShowGameOverScreen(res._Tiles[0]._Type == m_PlayerSymbol ? WIN.HUMAN : WIN.AI); });
                    return res._Tiles[0]._Type != m_PlayerSymbol;
                }
                InGameCore.Instace._GameLogic.NextTurn();
            }

            return false;

        }

        protected virtual void PreDrawGridResult(GameResult result)
        {
        }

        /// <summary>
        /// Starts the popup parameters from the current experience. The subclass outcome hooks run
        /// only while m_firstGameOverWithOutUndo is set, but ProcessAditionalParams always runs.
        /// After the popup, a rate dialog is tried when allowed, and the cross-promotion is tried
        /// when that is not allowed or shows nothing. Every call saves the model and counts one
        /// more level played in the session.
        /// </summary>
        public void ShowGameOverScreen(WIN win)
        {

            GameOverPopupParams gameOverParams = new GameOverPopupParams() { _Score = GameModel.Instance._GameState.Experience };

            if (m_firstGameOverWithOutUndo)
            {
                if (win == WIN.HUMAN)
                {
                    ProcessWin(gameOverParams);
                }
                if (win == WIN.DRAW)
                {
                    ProcessDraw(gameOverParams);
                }
                if (win == WIN.AI)
                {
                    ProcessLose(gameOverParams);
                }
            }

            ProcessAditionalParams(gameOverParams, win);

            ShowScreen(gameOverParams);
            if (!gameOverParams._CanShowRateUs || !RateUsMediator.Instance.TryShowRateDialog())
            {
                CrossPromoMediator.Instance.TryToShowInGame(false);
            }
            GameModel.Instance.Save();
            m_firstGameOverWithOutUndo = false;
            GameModel.Instance._SessionLog._LevelsPlayed++;
        }

        /// <summary>
        /// The popup's replay action starts a follow-up game with NewGame(false), its next action
        /// uses NextStageListener, and its third listener is null.
        /// </summary>
        protected virtual void ShowScreen(GameOverPopupParams gameOverParams)
        {
            var gameOverPopup = (GameOverPopupView)ScreenHolder.Instance.ShowScreen(ScreenIds.GameOverPopup,
                GetBackScreen(), gameOverParams, m_LevelStats);
            gameOverPopup.Setlisteners(
                () => NewGame(false),
                NextStageListener()
                , null
                );
        }

        protected void SaveStatictics()
        {
            // The board size is passed as height first and width second.
            StatisticsHelper.SaveLevelStatictics(new Vector2(m_h, m_w), m_symbolsToWin, m_PlayerSymbol,
                m_StartTime);
        }


        protected void SendAnalyticsScore()
        {

            int score = GameModel.Instance._GameState.Experience;
            AnalyticsHelper.LogScore("Score", score);
        }

        /// <summary>
        /// The long form, used with more than one entry, reads these positions: 0 is a Vector2
        /// board size (X width, Y height), 1 is the symbols to win, 2 is the Difficulty, 3 is the
        /// reward, and the optional 4, 5 and 6 are level stats, the start chance and the rotate
        /// flag. Entries 2 and 3 are always read, so that form needs at least four. The short form
        /// copies the same values from the current play level definition. SetPlayers runs both
        /// before NewGame and after it, so an override also sees the symbols and starting side that
        /// NewGame chose.
        /// </summary>
        public override void Init(params object[] initParams)
        {
            base.Init(GetBackScreen());
            int len = initParams.Length;
            if (len > 1)
            {
                m_GameCompleted = false;
                m_w = ((Vector2)initParams[0]).X();
                m_h = ((Vector2)initParams[0]).Y();
                m_symbolsToWin = (int)initParams[1];
                _SymbolToWinComponent.SetSymbolsToWin(m_symbolsToWin);
                m_Difficuly = m_BaseDiff = (Difficulty)initParams[2];
                m_RewardFromLevel = (int)initParams[3];
                if (len > 4)
                {
                    m_LevelStats = (LevelStatsVO)initParams[4];
                }
                if (len > 5)
                {
                    m_sanceToHumanStart = (float)initParams[5];
                }
                if (len > 6)
                {
                    m_RotateChange = (bool)initParams[6];
                }
                m_StartTime = DateTime.UtcNow;
            }
            else
            {
                m_w = GameModel.Instance._GameState._TicTacToeGameState._PlayLevel._LevelDefinition._BoardDimension.X();
                m_h = GameModel.Instance._GameState._TicTacToeGameState._PlayLevel._LevelDefinition._BoardDimension.Y();
                m_symbolsToWin = GameModel.Instance._GameState._TicTacToeGameState._PlayLevel._LevelDefinition._SymbolsToWin;
                _SymbolToWinComponent.SetSymbolsToWin(m_symbolsToWin);
                m_Difficuly = m_BaseDiff = GameModel.Instance._GameState._TicTacToeGameState._PlayLevel._LevelDefinition._Difficulty;
                m_RewardFromLevel = GameModel.Instance._GameState._TicTacToeGameState._PlayLevel._LevelDefinition._RewardForWin;
                m_sanceToHumanStart = GameModel.Instance._GameState._TicTacToeGameState._PlayLevel._LevelDefinition._ChanceToHumanStart;
                m_RotateChange = GameModel.Instance._GameState._TicTacToeGameState._PlayLevel._LevelDefinition._RotateChange;
                m_StartTime = DateTime.UtcNow;

            }
            InGameCore.Instace._GameEngine.NewGrid(m_w, m_h);
            InGameCore.Instace._GameLogic._SymbolToWin = m_symbolsToWin;

            if (m_LevelStats != null)
            {
                MainContext.Instance.GoogleAnalyticsV4.LogScreen("Level " + m_LevelStats._LevelId + " Screen");
            }

            if (InGameCore.Instace._GameLogic._SymbolToWin > m_w)
            {
                InGameCore.Instace._GameLogic._SymbolToWin = m_symbolsToWin;
            }

            // Dynamic difficulty shifting is used for every difficulty except Tutorial.
            m_useCustomDynamicAi = (m_Difficuly != Difficulty.Tutorial);

            SetPlayers();
            NewGame(true);

            SetPlayers();
            FillBoosts();
        }

        protected virtual void SetPlayers()
        {
            _PlayerThumbnails.SetPlayer(GameModel.Instance._GameState._PlayerName);
        }

        /// <summary>
        /// Adds each unlocked boost to the panel with its action and its enabling condition.
        /// </summary>
        protected virtual void FillBoosts()
        {
            var boostTypesUnlocked = GameModel.Instance._GameState._TicTacToeGameState._BoostTypesUnlocked;

            foreach (var boostType in boostTypesUnlocked)
            {
                _BoostPanel.AddBoost(boostType,
                                                 GetBoostAction(boostType),
                                                 GetBoostCondition(boostType));
            }
        }

        /// <summary>
        /// Rewind is enabled when the engine has more than one used tile, and BlackOut when it has
        /// more than two. The Inspector is enabled only while it is not already active. Every other
        /// boost gets no condition.
        /// </summary>
        protected virtual Func<bool> GetBoostCondition(BoostType boost)
        {
            if (boost == BoostType.Rewind)
            {
                return () =>
                {
                    bool canUndoMore = InGameCore.Instace._GameEngine.m_usedTiles.Count > 1;

                    return canUndoMore;
                };
            }
            if (boost == BoostType.BlackOut)
            {
                return () =>
                {
                    bool canBlackOut = InGameCore.Instace._GameEngine.m_usedTiles.Count > 2;

                    return canBlackOut;
                };
            }
            if (boost == BoostType.Inspector)
            {
                return () => !m_predictWin;
            }
            return null;
        }



        /// <summary>
        /// Init passes true for a new session, and the popup's replay passes false for a follow-up
        /// game. A new session resets the win and game counters, while a replay lets
        /// ProcessGameProgeress count the extra game. The game logic is then started with New or
        /// Restart, a new AI engine is built, and the engine and the grid view are reset to m_w by
        /// m_h.
        /// </summary>
        protected void NewGame(bool isNewGame)
        {
            Log.Debug("======= New Game =======");
            m_isAIStart = false;
            m_winAnimationTime = 1.0f;
            if (isNewGame)
            {
                m_wins = 0;
                m_previousWinsCount = 0;
                m_gamesCount = 1;
                InGameCore.Instace._GridSpaceView.SetAnimation(GridAnimationType.StartFromRight);
                if (_GamesCountLabel != null)
                {
                    _GamesCountLabel.transform.localScale = Vector3.zero;
                }
            }
            else
            {
                InGameCore.Instace._GridSpaceView.SetAnimation(GridAnimationType.RefreshToLeft);
                Log.Debug("wins" + m_wins);
            }
            ProcessGameProgeress(isNewGame);
            m_predictWin = m_predictWin && !isNewGame;
            _InspectorHintPosition = null;
            _SelectorSymbol.SetPlayerSymbol(m_PlayerSymbol);
            // The starting side is drawn at random for a new session or when rotation is off. With
            // rotation on, each replay swaps the side that started last. For example, a roll of
            // 0.7 against a chance of 0.5 lets the AI start, and with rotation the next game is
            // started by the human.
            if (isNewGame || !m_RotateChange)
            {
                m_isAIStart = UnityEngine.Random.value >= m_sanceToHumanStart;

                if (m_isAIStart)
                {
                    m_FistTurn = FIRST_TURN.AI;
                }
                else
                {
                    m_FistTurn = FIRST_TURN.HUMAN;
                }
            }
            else if (m_RotateChange)
            {
                if (m_FistTurn == FIRST_TURN.HUMAN)
                {
                    m_FistTurn = FIRST_TURN.AI;
                }
                else
                {
                    m_FistTurn = FIRST_TURN.HUMAN;
                }
            }
            // Recomputed from m_FistTurn so that the rotation branch also sets the flag Update
            // uses to start FirstAiMove.
            m_isAIStart = m_FistTurn == FIRST_TURN.AI;
            m_firstGameOverWithOutUndo = true;
            m_AISymbol = InGameCore.Instace._GameLogic.ReverseSymbol(m_PlayerSymbol);
            InGameCore.Instace._GameLogic.SetPlayerTurn(m_isAIStart ? m_AISymbol : m_PlayerSymbol);
            _SelectorSymbol.Select(m_isAIStart ? m_AISymbol : m_PlayerSymbol);

            m_GameCompleted = false;
            if (isNewGame)
            {
                InGameCore.Instace._GameLogic.New(m_isAIStart ? m_AISymbol : m_PlayerSymbol);
            }
            else
            {
                InGameCore.Instace._GameLogic.Restart(m_isAIStart ? m_AISymbol : m_PlayerSymbol);
            }
            InitAI();
            InGameCore.Instace._GameEngine.Reset();
            InGameCore.Instace._GridSpaceView.SetGrid(m_w, m_h);
            LogStart();

            RefreshScoreText();
        }

        /// <summary>
        /// Outside Tutorial, the difficulty is adjusted first and a custom AI is built for the
        /// current symbols to win, board size, AI symbol and difficulty. Tutorial gets the tutorial
        /// engine. Each new engine has its own listener, so AI_Completed answers only to the
        /// current one.
        /// </summary>
        private void InitAI()
        {
            if (m_Difficuly != Difficulty.Tutorial)
            {
                AdjustDifficulty();
                m_AiEngine = new CustomAIEngine(new CustomAI(InGameCore.Instace._GameLogic._SymbolToWin, m_w, m_h, m_AISymbol, m_Difficuly), InGameCore.Instace._GameEngine, m_AISymbol);
            }
            else
            {
                m_AiEngine = new AITutorial(InGameCore.Instace._GameEngine);
                if (_DifficultyDebugLabel != null)
                {
                    _DifficultyDebugLabel.gameObject.SetActive(false);
                }
            }

            m_AiEngine.SIGNAL_COMPLETED.AddListener(AI_Completed);
        }

        /// <summary>
        /// Waits for the delay and asks for an opening move, then waits until the grid view is in
        /// place and ready before placing it. It advances the turn itself, because this path never
        /// calls CheckWin.
        /// </summary>
        private IEnumerator FirstAiMove(float delay)
        {
            yield return new WaitForSeconds(delay);
            Position pos = m_AiEngine.GetFirstBestMove(0, 0);
            int x = pos._X;
            int y = pos._Y;
            yield return WaitForGridReady();
            Log.Debug("Starting ai x " + x + " y " + y);
            SetGrid(x, y, m_AISymbol);
            InGameCore.Instace._GameLogic.NextTurn();
            _SelectorSymbol.Select(InGameCore.Instace._GameLogic.GetCurrentTurn());
        }

        /// <summary>
        /// Yields one frame at a time until the grid view reports both in-place and ready.
        /// </summary>
        public IEnumerator WaitForGridReady()
        {
            while (!InGameCore.Instace._GridSpaceView._IsInPlace || !InGameCore.Instace._GridSpaceView._Ready)
            {
                yield return null;
            }
        }

        /// <summary>
        /// Asks StatisticsHelper for a shifted difficulty based on m_BaseDiff. The base is kept
        /// when there is no shift or dynamic difficulty is off. Otherwise the shift is logged to
        /// analytics, starting from the current difficulty, which may itself be an earlier shift,
        /// and it becomes the difficulty in use. The debug label is filled in and then hidden.
        /// </summary>
        private void AdjustDifficulty()
        {
            Difficulty diffShift = StatisticsHelper.GetDifficulty(m_BaseDiff);

            if (diffShift == m_BaseDiff || m_useCustomDynamicAi == false)
            {
                Log.Debug("Cutom Ai diff " + m_Difficuly + " no shif score " +
                          StatisticsHelper.GetPlayerDifficultyScore(m_Difficuly));
                m_Difficuly = m_BaseDiff;
                if (_DifficultyDebugLabel != null)
                {
                    _DifficultyDebugLabel.text = string.Format("Diff - {0} No Shift Score {1}", m_Difficuly,
                        StatisticsHelper.GetPlayerDifficultyScore(m_Difficuly));
                }
            }
            else
            {
                Log.Debug("Cutom Ai diff " + m_Difficuly + " diff shift " + diffShift);
                LogDiffShift(m_Difficuly, diffShift);
                if (_DifficultyDebugLabel != null)
                {
                    _DifficultyDebugLabel.text = string.Format("Diff - {0} Shif from {1} - Score {2}", diffShift,
                        m_BaseDiff, StatisticsHelper.GetPlayerDifficultyScore(m_BaseDiff));
                }
                m_Difficuly = diffShift;

            }
            if (_DifficultyDebugLabel != null)
            {
                _DifficultyDebugLabel.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Handles SIGNAL_COMPLETED. It asks for the best move, passing the last human move when
        /// there is one. If that cell is taken, it asks again with the cell and its occupant and
        /// places the second answer as given. A null move ends the game as a draw. The Inspector
        /// hint is refreshed unless the AI has just won.
        /// </summary>
        protected void AI_Completed()
        {
            Position pos = m_LastClickMove == null ? m_AiEngine.GetBestMove() : m_AiEngine.GetBestMove(m_LastClickMove.Value.X(), m_LastClickMove.Value.Y(), m_PlayerSymbol);

            if (pos != null)
            {
                int x = pos._X;
                int y = pos._Y;
                if (InGameCore.Instace._GameEngine.IsGridEmpty(x, y))
                {
                    SetGrid(x, y, m_AISymbol);
                }
                else
                {
                    pos = m_AiEngine.GetBestMove(x, y, InGameCore.Instace._GameEngine.m_Grid[x, y]._Type);
                    SetGrid(pos._X, pos._Y, m_AISymbol);
                }
                bool winCheck = CheckWin();

                if (!winCheck && m_predictWin)
                {
                    _InspectorHintPosition = m_AiEngine.GetInspectorMoves();
                }
            }
            else
            {
                TurnResault res = new TurnResault
                {
                    _Completed = false,
                    _Draw = true,
                    _Tiles = new List<Tile>()
                };
                CheckWin(res);
            }
            // An early draw is forced when the game goes on, DrawWinGame allows it, and the AI
            // reports that the human can no longer complete a line.
            if (!m_GameCompleted && !DrawWinGame() && !m_AiEngine.CanWin(m_PlayerSymbol))
            {
                TurnResault res = new TurnResault
                {
                    _Completed = false,
                    _Draw = true,
                    _Tiles = new List<Tile>()
                };
                CheckWin(res);
            }
        }
        /// <summary>
        /// For a 5 by 5 board needing 4 in a row with the human starting, the string ends "Sym: 4:
        /// Start Human".
        /// </summary>
        protected string GetAnalyticstString()
        {
            return "Grid: " + m_w + "x" + m_h + " Dif: " + m_Difficuly + " Sym: " +
                       InGameCore.Instace._GameLogic._SymbolToWin + ": " +
                       (m_isAIStart ? "Start AI" : "Start Human");
        }

        /// <summary>
        /// On a replay, the games count goes up and the label shows either the plain count or the
        /// count over the level's required wins. For example, the third game of a level needing 5
        /// wins shows "3/5". A new session shows m_wins + 1 against winsRequired on the score
        /// panel, which is 1 after the reset. A replay after a loss or a draw picks the restart
        /// animation, passing m_previousWinsCount or 0.
        /// </summary>
        protected virtual void ProcessGameProgeress(bool newGame, int winsRequired = 0)
        {
            if (!newGame)
            {
                m_gamesCount++;
                if (_GamesCountLabel != null)
                {
                    _GamesCountLabel.text = winsRequired == 0 ? m_gamesCount.ToString() : string.Format("{0}/{1}", m_gamesCount,
                           GameModel.Instance._GameState._TicTacToeGameState._PlayLevel._LevelDefinition._WinsRequired);
                }
            }
            if (newGame)
            {
                _WinScorePanelScript.ProcessScore(m_wins + 1, winsRequired);
            }
            else
            {
                if (m_gameResult == GameResult.Lose)
                {
                    InGameCore.Instace._GridSpaceView.SetAnimation(GridAnimationType.RestartToRight, m_previousWinsCount);
                }
                if (m_gameResult == GameResult.Draw)
                {
                    InGameCore.Instace._GridSpaceView.SetAnimation(GridAnimationType.RestartToRight, 0);
                }
            }
        }


        /// <summary>
        /// Animates the score panel down to boardCount + 1 out of the level's required wins. It
        /// also sends a pooled, rotating star, 20 units smaller in each dimension than the result
        /// star, from the score panel to a random offset.
        /// </summary>
        private void DecrementScore(int boardCount)
        {
            Log.Debug("Decrement wins " + boardCount);
            _WinScorePanelScript.AnimateScore(false, boardCount + 1,
                GameModel.Instance._GameState._TicTacToeGameState._PlayLevel._LevelDefinition._WinsRequired, 1);
            var graphic = PoolableGameObjectFactory.GetInstance<PoolablePointGraphic>("Prefabs/PoolableStageGraphic");
            ScaleComponent scale = graphic._Graphic.gameObject.AddComponent<ScaleComponent>();
            scale.animateRotation = true;
            scale._rotationSpeed = 1;
            graphic
                .SetSize(_GameResultPanel._ResultStar.GetComponent<RectTransform>().sizeDelta - new Vector2(20f, 20f))
                .SetSprite(DynamicSpritesHolder._Instance.GetMainStar(0)).Move(_WinScorePanelScript.transform.position,
                    new Vector3(UnityEngine.Random.Range(-270, 27),
    UnityEngine.Random.Range(-480, 480))
                    );
        }

        /// <summary>
        /// The event label is the level number when a play level is set, otherwise a board
        /// description such as "Board 5x5(4)".
        /// </summary>
        public void LogDiffShift(Difficulty from, Difficulty to)
        {
            var lvl = GameModel.Instance._GameState._TicTacToeGameState._PlayLevel;
            MainContext.Instance.GoogleAnalyticsV4.LogEvent("Difficulty Shift", string.Format("{0} - > {1}", from.ToString(), to.ToString()), lvl != null ? "Level " + lvl.GetLevelNumber() : string.Format("Board {0}x{1}({2})", m_w, m_h, m_symbolsToWin));
        }

        /// <summary>
        /// The event category is "99_" followed by the boost type, and the label tells whether the
        /// boost was used after or during the game.
        /// </summary>
        public void LogBoostUse(BoostType type, string source)
        {
            MainContext.Instance.GoogleAnalyticsV4.LogEvent(String.Format("99_{0}", type), source, m_GameCompleted ? "After" : "During");
        }
    }
}
