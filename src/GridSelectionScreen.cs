/*
 * Turns a chosen board size into a fresh level setup and routes to the next screen by game type.
 * Init stores the GameType from initParams[1]. SelectGrid replaces the whole play level in
 * GameModel with a square board, a win length and a 0.5 chance that the human starts, sets AI play
 * only for single player, then calls Proceed. Proceed sends single player to difficulty selection
 * and local multiplayer straight to the multiplayer grid.
 */
using Assets.Scripts.src.app.model;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Assets.NordeDor.Unity.Framework.Screen.engine.Base;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.src.app.screens;

public class GridSelectionScreen : FadeableGenericBackScreenView
{
    /// <summary>
    /// Only assigned in Init, so SelectGrid and Proceed depend on Init having run with a GameType
    /// at index 1.
    /// </summary>
    private GameType m_gameType;
    public override void Back()
    {
        NavigateBack(null);
    }

    public override void Init(params object[] initParams)
    {
        base.Init(initParams);
        // The array must hold at least two items, and the cast throws if index 1 is not a
        // GameType.
        m_gameType = (GameType) initParams[1];
    }

    public void SelectGrid(int size)
    {
        Log.Debug("GridSize " + size);

        // Win length grows with the board: 6x6 needs 4 in a row, 9x9 needs 5 and 11x11 needs 6;
        // any other size, such as 3 or 7, falls to the 3x3 default with 3.
        switch (size)
        {
            case 6:
                {
                    int symbolsToWin = 4;

                    // A new setup object replaces the old one, so a difficulty set in an earlier
                    // round is dropped until DifficultySelectionScreen writes a new one.
                    GameModel.Instance._GameState._TicTacToeGameState._PlayLevel = new TicTacToeGameLevelSetup
                    {
                        _AiPlay = m_gameType == GameType.SinglePlayer,
                        _LevelDefinition =
                            new global::Assets.Scripts.src.game.def.LevelDefVO()
                            {
                                _BoardDimension = new Vector2(6, 6),
                                _SymbolsToWin = symbolsToWin,
                                _ChanceToHumanStart = .5f
                            }
                    };

                    
                }
                break;
            case 9:
                {
                    int symbolsToWin = 5;

                    GameModel.Instance._GameState._TicTacToeGameState._PlayLevel = new TicTacToeGameLevelSetup
                    {
                        _AiPlay = m_gameType == GameType.SinglePlayer,
                        _LevelDefinition =
                            new global::Assets.Scripts.src.game.def.LevelDefVO()
                            {
                                _BoardDimension = new Vector2(9, 9),
                                _SymbolsToWin = symbolsToWin,
                                _ChanceToHumanStart = .5f
                            }
                    };
                }
                break;
            case 11:
                {
                    int symbolsToWin = 6;

                    GameModel.Instance._GameState._TicTacToeGameState._PlayLevel = new TicTacToeGameLevelSetup
                    {
                        _AiPlay = m_gameType == GameType.SinglePlayer,
                        _LevelDefinition =
                            new global::Assets.Scripts.src.game.def.LevelDefVO()
                            {
                                _BoardDimension = new Vector2(11, 11),
                                _SymbolsToWin = symbolsToWin,
                                _ChanceToHumanStart = .5f
                            }
                    };
                }
                break;
            default: // 3x3
                {
                    int symbolsToWin = 3;

                    GameModel.Instance._GameState._TicTacToeGameState._PlayLevel =
                        new TicTacToeGameLevelSetup
                        {
                            _AiPlay = m_gameType == GameType.SinglePlayer,
                            _LevelDefinition =
                                new global::Assets.Scripts.src.game.def.LevelDefVO()
                                {
                                    _BoardDimension = new Vector2(3, 3),
                                    _SymbolsToWin = symbolsToWin,
                                    _ChanceToHumanStart = .5f
                                }
                        };
                }
                break;

        }
        Proceed();
    }

    public void Proceed()
    {
        // Two separate checks; any other GameType makes Proceed do nothing.
        if (m_gameType == GameType.SinglePlayer)
        {
            ScreenHolder.Instance.FadeScreen(ScreenIds.DifficultySelectionScreen, ScreenIds.GridSelectionScreen);
        }

        if (m_gameType == GameType.LocalMultiplayer)
        {
            ScreenHolder.Instance.FadeScreen(ScreenIds.MultiplayerGridScreen, ScreenIds.GridSelectionScreen);
        }
    }
}
