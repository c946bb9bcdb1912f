/*
 * Runs a local two-player tic-tac-toe round on the shared InGameCore board. The engine holds the
 * grid marks, the logic object tracks turns, wins and symbols to win, and the grid view renders
 * them. Init sizes the board from the current play level and resets everything. Each grid click
 * places the current turn's mark, checks the result, and then either advances the turn or ends the
 * game. A finished game greys the board, highlights the winning tiles and, after a delay, opens
 * the game-over popup, whose buttons replay, continue or go back.
 */
using System.Linq;
using Assets.Scripts.src.app.model;
using Assets.Scripts.src.app.screens.screen;
using Assets.Scripts.src.app.ui.Boosts;
using Assets.Scripts.src.game;
using Assets.Scripts.src.game.ai;
using Assets.NordeDor.Unity.Framework;
using Assets.NordeDor.Unity.Framework.MonoBehaviours;
using DG.Tweening;
using UnityEngine.Events;
using UnityEngine.UI;

public class MultiplayerGridScreen : BaseGridView
{
  public MultiplayerGridScreen()
  {
  }

  /// <summary>
  /// Enabling shows the shared board and subscribes OnClick; OnDisable hides it and unsubscribes.
  /// Each enable therefore adds exactly one listener, and clicks never reach a hidden screen.
  /// </summary>
  protected override void OnEnable()
  {
    InGameCore.Instace.gameObject.SetActive(true);
    InGameCore.Instace._GridSpaceView.CLICK_ON_GRID.AddListener(OnClick);
  }

  protected override void OnDisable()
  {
    InGameCore.Instace.gameObject.SetActive(false);
    InGameCore.Instace._GridSpaceView.CLICK_ON_GRID.RemoveListener(OnClick);
  }

  protected override Assets.NordeDor.Unity.Framework.Screen.engine.ScreenItem GetScreenName()
  {
    return Assets.NordeDor.Unity.Framework.Screen.engine.ScreenIds.HumanGridScreen;
  }

  /// <summary>
  /// Ignores clicks after the game ends and clicks on occupied cells. Otherwise the mark placed
  /// belongs to whoever's turn it is, so both local players go through this same handler.
  /// </summary>
  public void OnClick(int x, int y)
  {
    if (m_GameCompleted) {
      return;
    }

    if (InGameCore.Instace._GameEngine.IsGridEmpty(x, y)) {
      int player = InGameCore.Instace._GameLogic.GetCurrentTurn();

      // -1 means no local symbol yet, and the first mark placed becomes the local player's. That
      // symbol decides the win or lose sound and the score order.
      if (m_PlayerSymbol == -1) {
        m_PlayerSymbol = player;
      }

      InGameCore.Instace._GameEngine.SetGrid(x, y, player);
      InGameCore.Instace._GridSpaceView.SetType(x, y, player);

      // Checked after every placement against the symbols-to-win count set in Init.
      TurnResault resault = InGameCore.Instace._GameEngine.GetResault(InGameCore.Instace._GameLogic._SymbolToWin);

      if (resault._Draw) {
        InGameCore.Instace._GridSpaceView.PlayDrawSound();
        m_GameCompleted = true;
        InGameCore.Instace._GridSpaceView.SetStyleGrey();
        InGameCore.Instace._GameLogic._LastWinner = Tile.TYPE_NONE;
        // The popup is delayed by 2 in TimeoutSingleton's units, so the finished board stays
        // visible first.
        Assets.Main.src.app.utils.timeoutManager.TimeoutSingleton.Add(2, () =>
        {
          ShowGameOverScreen(GameResult.Draw);
        });
      } else if (resault._Completed) {
        m_GameCompleted = true;

        // The winner is read from the first winning tile; only cross or circle reach SetWin.
        if (resault._Tiles[0]._Type == Tile.TYPE_CROSS) {
          InGameCore.Instace._GameLogic.SetWin(Tile.TYPE_CROSS);
        } else if (resault._Tiles[0]._Type == Tile.TYPE_CIRCLE) {
          InGameCore.Instace._GameLogic.SetWin(Tile.TYPE_CIRCLE);
        }
        if (resault._Tiles[0]._Type == m_PlayerSymbol)
            InGameCore.Instace._GridSpaceView.PlayWinSound();
        else
            InGameCore.Instace._GridSpaceView.PlayLoseSound();

        // The whole board is greyed first and only the winning tiles are restored afterwards, so
        // these two steps must stay in this order.
        InGameCore.Instace._GridSpaceView.SetStyleGrey();

        for (int i = 0; i < resault._Tiles.Count; i++) {
          Tile tile = resault._Tiles[i];
          InGameCore.Instace._GridSpaceView.SetStyleNormalOnGrid(tile._X, tile._Y);
        }

        // The line runs from the first to the last tile of the run. For tiles (0,0), (1,1), (2,2)
        // it goes from (0,0) to (2,2).
        InGameCore.Instace._GridSpaceView.ShowLine(resault._Tiles[0]._X, resault._Tiles[0]._Y, resault._Tiles[resault._Tiles.Count - 1]._X,
                                     resault._Tiles[resault._Tiles.Count - 1]._Y, resault._Tiles[0]._Type);
        InGameCore.Instace._GameLogic._LastWinner = resault._Tiles[0]._Type;

        Assets.Main.src.app.utils.timeoutManager.TimeoutSingleton.Add(2, () =>
        {
          ShowGameOverScreen(InGameCore.Instace._GameLogic._LastWinner == m_PlayerSymbol ? GameResult.Win : GameResult.Lose);
        });
      } else {
        InGameCore.Instace._GameLogic.NextTurn();
      }
      // The local player's wins are shown first. With circle 2 and cross 1, a circle player sees
      // 2:1 and a cross player sees 1:2.
      _WinScorePanelScript._WinsScore.text = m_PlayerSymbol == Tile.TYPE_CIRCLE ? InGameCore.Instace._GameLogic._CircleWin + ":" + InGameCore.Instace._GameLogic._CrossWin : InGameCore.Instace._GameLogic._CrossWin + ":" + InGameCore.Instace._GameLogic._CircleWin;
    }
  }

  private void ShowGameOverScreen(GameResult result)
  {
    var gameOverParams = new GameOverPopupParams
              {
              _Score = GameModel.Instance._GameState.Experience,
              _NextLocked = true,
              _CanShowRateUs = false,
              _GameResult = result,
              _UseWinGraphic = result != GameResult.Draw,
              _WinGraphic = InGameCore.Instace._GameLogic._LastWinner > 0 ? DynamicSpritesHolder._Instance.GetPlaySymbol(InGameCore.Instace._GameLogic._LastWinner) : DynamicSpritesHolder._Instance.GetDrawSprite()
              };

    if (result == GameResult.Win) {
      ProcessWin(gameOverParams);
    }

    ProcessAditionalParams(gameOverParams, WIN.AI);

    // After the graphics are chosen, every non-draw result is turned into MP, so the popup only
    // ever receives Draw or MP.
    if (gameOverParams._GameResult != GameResult.Draw) {
      gameOverParams._GameResult = GameResult.MP;
    }

    Assets.Main.src.app.components.AdsHelper.Instance.TryToShowAdMobInterest(70, true, "POSITION_INTERESTIAL_BASIC", true);

    ShowScreen(gameOverParams);
  }

  public override void UndoClick()
  {
    _UndoButon.Click(Undo);
  }

  protected void Undo()
  {
    if (InGameCore.Instace._GameEngine.UndoableTiles() <= 0)
      return;

    var tile = InGameCore.Instace._GameEngine.Undo();

    if (tile != null) {
      InGameCore.Instace._GridSpaceView.SetType(tile._X, tile._Y, Tile.TYPE_NONE);
    }

    // A completed game never called NextTurn, so reopening it only restores the board style and
    // lines. A game still in progress flips the turn back to the player whose mark was undone.
    if (m_GameCompleted) {
      m_GameCompleted = false;
      InGameCore.Instace._GridSpaceView.SetStyleNormal();
      InGameCore.Instace._GridSpaceView.ClearLines();
    } else {
      InGameCore.Instace._GameLogic.NextTurn();
    }
  }

  /// <summary>
  /// m_PlayerSymbol is not reset here, so the local symbol carries into the rematch.
  /// </summary>
  private void PlayAgain()
  {
    m_GameCompleted = false;
    InGameCore.Instace._GridSpaceView.SetAnimation(Assets.Scripts.src.game.view.GridAnimationType.RefreshToLeft);
    InGameCore.Instace._GameEngine.Reset();
    InGameCore.Instace._GridSpaceView.SetGrid(m_w, m_h);
    InGameCore.Instace._GameLogic.Restart();
  }

  public override void Init(params object[] initParams)
  {
    FadeInit();

    // The local player is always circle on this screen; the opponent gets the reversed symbol.
    m_PlayerSymbol = Tile.TYPE_CIRCLE;
    m_AISymbol = InGameCore.Instace._GameLogic.ReverseSymbol(m_PlayerSymbol);
    m_GameCompleted = false;
    m_w = GameModel.Instance._GameState._TicTacToeGameState._PlayLevel._LevelDefinition._BoardDimension.X();
    m_h = GameModel.Instance._GameState._TicTacToeGameState._PlayLevel._LevelDefinition._BoardDimension.Y();
    m_symbolsToWin = GameModel.Instance._GameState._TicTacToeGameState._PlayLevel._LevelDefinition._SymbolsToWin;
    InGameCore.Instace._GridSpaceView.SetAnimation(Assets.Scripts.src.game.view.GridAnimationType.StartFromRight);
    InGameCore.Instace._GridSpaceView.Clear();
    InGameCore.Instace._GridSpaceView.SetGrid(m_w, m_h);
    InGameCore.Instace._GameEngine.NewGrid(m_w, m_h);
    InGameCore.Instace._GameLogic.New(m_PlayerSymbol);
    InGameCore.Instace._GameLogic._SymbolToWin = m_symbolsToWin;
    // Symbols to win is capped by board width only: a 3x3 level asking for 4 plays with 3.
    if (InGameCore.Instace._GameLogic._SymbolToWin > m_w)
      InGameCore.Instace._GameLogic._SymbolToWin = m_w;
    _SymbolToWinComponent.SetSymbolsToWin(InGameCore.Instace._GameLogic._SymbolToWin);

    // Circle's count comes first, matching the circle local player set above.
    _WinScorePanelScript._WinsScore.text = InGameCore.Instace._GameLogic._CircleWin + ":" + InGameCore.Instace._GameLogic._CrossWin;

    Assets.Scripts.MainContext.Instance.GoogleAnalyticsV4.LogEvent("PlayWithHuman", "Grid:" + m_w + "x" + m_h, "Symbols: " + InGameCore.Instace._GameLogic._SymbolToWin, 0);
    _SelectorSymbol.SetPlayerSymbol(m_PlayerSymbol);
    _PlayerThumbnails.SetPlayer(GameModel.Instance._GameState._PlayerName, null);
    FillBoosts();
  }

  protected override void FillBoosts()
  {
    // Inspector is never offered here. Unlocked boosts other than Rewind and BlackOut get a null
    // action from GetBoostAction.
    foreach (var boost in GameModel.Instance._GameState._TicTacToeGameState._BoostTypesUnlocked.Where((x) => x != BoostType.Inspector))
      _BoostPanel.AddBoost(boost, GetBoostAction(boost), GetBoostCondition(boost));
  }

  protected override UnityAction GetBoostAction(BoostType boost)
  {
    switch (boost) {
      case BoostType.Rewind:
        return RewindBoostCallback;
      case BoostType.BlackOut:
        return BlackOutBoostCallback;
    }

    return null;
  }

  public void RewindBoostCallback()
  {
    LogBoostUse(BoostType.Rewind, "Local");
    _BoostsEffects.PlayEffect(BoostType.Rewind);
    _BoostsEffects.AnimateAffectedTiles(BoostType.Rewind, Rewind());
  }

  public void BlackOutBoostCallback()
  {
    LogBoostUse(BoostType.BlackOut, "Local");
    _BoostsEffects.PlayEffect(BoostType.BlackOut);
    _BoostsEffects.AnimateAffectedTiles(BoostType.BlackOut, BlackOut());
  }

  protected override void SetPlayers()
  {
    _PlayerThumbnails.SetPlayer(GameModel.Instance._GameState._PlayerName, m_PlayerSymbol);
    // The opponent label is fixed text paired with the reversed symbol.
    _PlayerThumbnails.SetOponent("My Oponent", m_AISymbol);
  }

  protected override void LogStart()
  {
    // Nothin to log right now
  }

  public override Assets.NordeDor.Unity.Framework.Screen.engine.ScreenItem GetBackScreen()
  {
    return Assets.NordeDor.Unity.Framework.Screen.engine.ScreenIds.BaseAppScreen;
  }

  protected override void ProcessWin(GameOverPopupParams gameOverParams)
  {
    gameOverParams._WinGraphic = DynamicSpritesHolder._Instance.GetPlaySymbol(m_PlayerSymbol);
  }

  protected override void ProcessDraw(GameOverPopupParams gameOverParams)
  {
    gameOverParams._GameResult = GameResult.Draw;
    gameOverParams._WinGraphic = DynamicSpritesHolder._Instance.GetDrawSprite();
  }

  protected override void ProcessLose(GameOverPopupParams gameOverParams)
  {
    gameOverParams._GameResult = GameResult.Lose;
    gameOverParams._WinGraphic = DynamicSpritesHolder._Instance.GetPlaySymbol(m_AISymbol);
  }

  protected override void ProcessAditionalParams(GameOverPopupParams gameOverParams, WIN win)
  {
  }

  protected override void RefreshScoreText()
  {
    _WinScorePanelScript._WinsScore.text = InGameCore.Instace._GameLogic._CircleWin + ":" + InGameCore.Instace._GameLogic._CrossWin;
  }

  /// <summary>
  /// The cast expects GameOverPopup to resolve to a GameOverPopupView and throws
  /// InvalidCastException otherwise.
  /// </summary>
  protected override void ShowScreen(GameOverPopupParams gameOverParams)
  {
    var gameOverScreen = (Assets.Scripts.src.app.screens.popup.GameOverPopupView)Assets.NordeDor.Unity.Framework.Screen.engine.ScreenHolder.Instance.ShowScreen(
                                                                                                                                                           Assets.NordeDor.Unity.Framework.Screen.engine.
                                                                                                                                                             ScreenIds.GameOverPopup,
                                                                                                                                                           GetBackScreen(), gameOverParams,
                                                                                                                                                           m_LevelStats);
    // The popup buttons map to PlayAgain on this screen, the base class's next-stage listener, and
    // a fade back to BaseAppScreen.
    gameOverScreen.Setlisteners(PlayAgain, NextStageListener(), () => { Assets.NordeDor.Unity.Framework.Screen.engine.ScreenHolder.Instance.FadeScreen(GetBackScreen()); });
  }
}
