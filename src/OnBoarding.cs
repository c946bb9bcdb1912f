/*
 * Guides a first-run player through three highlighted clicks: choose single player, choose a 3x3
 * board, then start a game. A RectView highlight is tweened onto rectangles from _Steps. Each
 * click on its viewport performs one navigation step and advances m_step. Between steps the
 * highlight collapses to an empty rectangle until Callback tweens it onto the next step's
 * rectangle. After the third click the object deactivates and Escape handling is restored.
 */
using System;
using Assets.Scripts;
using Assets.Scripts.src.app.model;
using Assets.Scripts.src.app.screens;
using Assets.Scripts.src.app.screens.screen;
using Assets.Scripts.src.app.ui.Boosts;
using Assets.Scripts.src.game;
using Assets.Scripts.src.game.ai;
using Assets.Scripts.src.game.def;
using Assets.Scripts.src.game.view;
using Assets.Main.src.app.tutorial;
using Assets.NordeDor.Unity.Framework;
using Assets.NordeDor.Unity.Framework.MonoBehaviours;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using DG.Tweening;
using UnityEngine;

public class OnBoarding: MonoBehaviour, ICallbackReciever
{
  public RectView _RectView;
  /// <summary>
  /// Indexed by m_step, and Start and Callback read indices 0 to 2, so at least three entries are
  /// needed.
  /// </summary>
  public Rect[] _Steps;
  private int m_step;

  private void Start()
  {
    if (GameModel.Instance._GameState._OnBoarding) {
      gameObject.Activate();
      // Escape is blocked while the tutorial runs and is released after the last step.
      ScreenHolder.Instance._PreventEscapeClick = true;
      DOTween.To(() => _RectView._VisibleRect, (x) => _RectView.SetRectangle(x), _Steps[0], 0.5f);
    } else {
      gameObject.Deactivate();
    }
    _RectView.VIEW_PORT_CLICK.AddListener(Click   );
  }

  public void Click()
  {
      
    switch (m_step) {
      case 0:
        Log.Debug("SingleplayerClick");
        ScreenHolder.Instance.FadeScreen(Assets.NordeDor.Unity.Framework.Screen.engine.ScreenIds.GridSelectionScreen, Assets.NordeDor.Unity.Framework.Screen.engine.ScreenIds.BaseAppScreen, GameType.SinglePlayer);
        break;
      case 1:
        GameModel.Instance._GameState._TicTacToeGameState._PlayLevel = new TicTacToeGameLevelSetup
                                                                       {
                                                                         _AiPlay = true,
                                                                         _LevelDefinition = new LevelDefVO
                                                                                         {
                                                                                           _BoardDimension = new Vector2(3, 3),
                                                                                           _SymbolsToWin = 3,
                                                                                           _ChanceToHumanStart = 1
                                                                                         }
                                                                       };

        ScreenHolder.Instance.FadeScreen(Assets.NordeDor.Unity.Framework.Screen.engine.ScreenIds.DifficultySelectionScreen, Assets.NordeDor.Unity.Framework.Screen.engine.ScreenIds.GridSelectionScreen);
        break;
      case 2:
        // Random.Range with ints excludes its upper bound, so one of the first three Difficulty
        // values is picked, at index 0, 1 or 2.
        GameModel.Instance._GameState._TicTacToeGameState._PlayLevel._LevelDefinition._Difficulty = (Difficulty)Enum.GetValues(typeof (Difficulty)).GetValue(UnityEngine.Random.Range(0, 3));
        ScreenHolder.Instance.FadeScreen(Assets.NordeDor.Unity.Framework.Screen.engine.ScreenIds.GridScreen, Assets.NordeDor.Unity.Framework.Screen.engine.ScreenIds.DifficultySelectionScreen);
        break;
    }
    

    m_step++;
    // m_step counts completed clicks. At 3 the tutorial ends; otherwise the highlight is emptied
    // until Callback moves it.
    if (m_step > 2) {
      gameObject.Deactivate();
      ScreenHolder.Instance._PreventEscapeClick = false;
    } else {
      _RectView.SetRectangle(new Rect(0, 0, 0, 0));
    }
  }

  public void Callback()
  {
    // Ignored once all three steps are done, which also keeps the _Steps index in range.
    if (m_step < 3) {
      DOTween.To(() => _RectView._VisibleRect, (x) => _RectView.SetRectangle(x), _Steps[m_step], 0.5f);
    }
  }

}
