/*
 * Main menu buttons. The back action opens the exit popup, and the two mode buttons open grid
 * selection with BaseAppScreen and a GameType, which GridSelectionScreen.Init reads at index 1.
 * Campaign opens its own screen without a mode.
 */
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Assets.NordeDor.Unity.Framework.Screen.engine.Base;
using UnityEngine;
using Assets.Scripts.src.app.screens;

namespace Assets.Scripts.Screen
{
    public class MainScreen : FadeableScreenView
    {
        /// <summary>
        /// Back never leaves the menu directly; it goes through the same exit popup as the quit
        /// button.
        /// </summary>
        public override void Back()
        {
            QuitClick();
        }

        public void QuitClick()
        {
            ScreenHolder.Instance.ShowScreen(ScreenIds.ExitGamePopup);
        }

        public void MultiplayerClick()
        {
            Log.Debug("MultiplayerClick");
            ScreenHolder.Instance.FadeScreen(ScreenIds.GridSelectionScreen, ScreenIds.BaseAppScreen, GameType.LocalMultiplayer);

        }

        public void SingleplayerClick() 
        {
            Log.Debug("SingleplayerClick");
            
            ScreenHolder.Instance.FadeScreen(ScreenIds.GridSelectionScreen, ScreenIds.BaseAppScreen, GameType.SinglePlayer);
        }

        public void CampaignClick()
        {
            ScreenHolder.Instance.FadeScreen(ScreenIds.NewCampaignScreen, ScreenIds.BaseAppScreen);
        }
    }
}
