/*
 * Turns a difficulty choice into a concrete AI level: it marks the play level already built by
 * grid selection as AI-controlled, draws a random Difficulty from a band of enum positions, then
 * fades to the game grid.
 */
using Assets.Scripts.src.app.model;
using Assets.Scripts.src.app.screens;
using Assets.Scripts.src.game.ai;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Assets.NordeDor.Unity.Framework.Screen.engine.Base;
using UnityEngine;

public class DifficultySelectionScreen : FadeableScreenView
{
    public override void Back()
    {
        base.Back();

        // Passes SinglePlayer again because GridSelectionScreen.Init reads the GameType from its
        // init parameters.
        ScreenHolder.Instance.FadeScreen(ScreenIds.GridSelectionScreen, ScreenIds.BaseAppScreen, GameType.SinglePlayer);
    }

    public void SelectDifficulty(int diff)
    {
        GameModel.Instance._GameState._TicTacToeGameState._PlayLevel._AiPlay = true;

        switch (diff)
        {
            case 1:
                {
                    // Unity's integer Random.Range excludes its max, so this picks index 2, 3 or 4
                    // of the enum values; bands overlap, so index 4 can also come from case 2, and
                    // case 2 reaches index 7, so the enum needs at least eight values.
                    GameModel.Instance._GameState._TicTacToeGameState._PlayLevel._LevelDefinition._Difficulty
                    = (Difficulty)System.Enum.GetValues(typeof(Difficulty)).GetValue(Random.Range(2, 5));
                }
                break;
            case 2:
                {
                    GameModel.Instance._GameState._TicTacToeGameState._PlayLevel._LevelDefinition._Difficulty
                    = (Difficulty)System.Enum.GetValues(typeof(Difficulty)).GetValue(Random.Range(4, 8));
                }
                break;
            default: // Easy
                {
                    GameModel.Instance._GameState._TicTacToeGameState._PlayLevel._LevelDefinition._Difficulty
                    = (Difficulty)System.Enum.GetValues(typeof(Difficulty)).GetValue(Random.Range(0, 3));
                 }
                break;
        }

        ScreenHolder.Instance.FadeScreen(ScreenIds.GridScreen, ScreenIds.DifficultySelectionScreen);
    }
}
