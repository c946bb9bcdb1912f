/*
 * Opens the first screen once the init scene starts and logs how the app was started. A pending
 * LoadState._LoadScreen, reported as a notification start, is shown with the main menu id as its
 * parameter. Otherwise the main menu opens directly.
 */
using Assets.NordeDor.Unity.Framework.GameModels;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using UnityEngine;

namespace Assets.Scripts.src.app
{
    public class InitScene : MonoBehaviour
    {
        private bool m_initialised = false;

        private void Start()
        {
            m_initialised = true;

            if (LoadState._LoadScreen != null)
            {
                Log.Debug("Notification Start in init screen " + LoadState._LoadScreen._ScreenId);
                MainContext.Instance.GoogleAnalyticsV4.LogEvent("Start", "Notification Start", string.Empty, 0);
                // The main menu id goes in as an init parameter, not as the screen shown, so that
                // screen receives the id in its initParams.
                ScreenHolder.Instance.ShowScreen(LoadState._LoadScreen, new object[] { Assets.NordeDor.Unity.Framework.Screen.engine.ScreenIds.MainMenuScreen });
            }
            else
            {
                ScreenHolder.Instance.ShowScreen(Assets.NordeDor.Unity.Framework.Screen.engine.ScreenIds.MainMenuScreen);
                MainContext.Instance.GoogleAnalyticsV4.LogEvent("Start", "Basic Start", string.Empty, 0);
            }
            Log.Debug("init finished");
        }

        private void Update()
        {
        }
    }
}
