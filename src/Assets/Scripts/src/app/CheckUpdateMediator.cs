/*
 * Handles the prompt to update the app and the follow-up once the update is installed. When the
 * server asks for a newer version, it shows the popup at most once per cooldown timer and records
 * that an update reward is pending, along with the current version. On a later run with a higher
 * version, the pending flag is cleared and the timer removed. Init must be called exactly once
 * before Instance is used.
 */
using Assets.Main.src.app.utils.timeManager;
using Assets.Scripts.src.app.model;
using Assets.NordeDor.Unity.Framework;
using Assets.NordeDor.Unity.Framework.GameModels;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Assets.NordeDor.Unity.Framework.Screen.engine.Base;

namespace Assets.Scripts.src.app
{
    public class CheckUpdateMediator
    {
        public const string CHECK_UPDATE_ID = "CheckUpdateId";

        public const float CHECK_UPDATE_TIME = 10800; //cas kedy sa moze zmenit check update state

        private CheckUpdateVO m_CheckUpdateVO;


        private static CheckUpdateMediator m_Instance;

        public CheckUpdateMediator(CheckUpdateVO checkUpdateVO)
        {
            m_CheckUpdateVO = checkUpdateVO;
        }

        /// <summary>
        /// Needs both conditions: the required version must be above the built-in APP_VERSION, and
        /// the cooldown timer must not be running. A false result means nothing was shown.
        /// </summary>
        public bool TryToShowUpdateUpdateVersionWindow(int appVersionRequired)
        {
            if (appVersionRequired > SettingsConstats.APP_VERSION &&
                !TimeManager.Instance.IsRunning(CHECK_UPDATE_ID))
            {
                ScreenHolder.Instance.ShowScreen(ScreenIds.UpdateVersionPopup);
                MainContext.Instance.GoogleAnalyticsV4.LogEvent("UpdateVersion", "Impresion", string.Empty, 0);
                // Storing the current version lets TryToShoRewardFromUpdate see later that the
                // running version has gone up.
                m_CheckUpdateVO._RewardedUpdate = true;
                m_CheckUpdateVO._OldVersion = SettingsConstats.APP_VERSION;
                // 10800 seconds is three hours before the popup can be offered again. The state is
                // then saved so the pending flag and old version outlive the session.
                TimeManager.Instance.CreateTimer(CHECK_UPDATE_ID, CHECK_UPDATE_TIME);
                GameModel.Instance.SaveCheckUpdate();

                return true;
            }

            return false;
        }

        /// <summary>
        /// True only once per pending update. The flag is cleared and saved, so later calls return
        /// false until another update popup is shown.
        /// </summary>
        public bool TryToShoRewardFromUpdate()
        {
            if (m_CheckUpdateVO._RewardedUpdate && SettingsConstats.APP_VERSION > m_CheckUpdateVO._OldVersion)
            {
                MainContext.Instance.GoogleAnalyticsV4.LogEvent("UpdateVersion", "Installed", string.Empty, 0);
                TimeManager.Instance.RemoveTimer(CHECK_UPDATE_ID);
                m_CheckUpdateVO._RewardedUpdate = false;
                GameModel.Instance.SaveCheckUpdate();

                return true;
            }

            return false;
        }

        /// <summary>
        /// A second call throws instead of replacing the instance, so the CheckUpdateVO passed
        /// first stays in use.
        /// </summary>
        public static void Init(CheckUpdateVO updateVO)
        {
            if (m_Instance == null)
            {
                m_Instance = new CheckUpdateMediator(updateVO);
            }
            else
            {
                throw new System.NotImplementedException("Instancia uz bola z inicializovana");
            }
        }

        /// <summary>
        /// Throws if read before Init.
        /// </summary>
        public static CheckUpdateMediator Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    throw new System.NotImplementedException("aplikacia nieje z inicializovana");
                }
                return m_Instance;
            }
        }
    }
}
