/*
 * Bootstraps the app from one persistent object. Awake sets the static instance, keeps the screen
 * awake and keeps the object alive across scene loads. Start wires the frame-update and timeout
 * systems, restores time-manager state, picks an ad provider, and configures and schedules ads. It
 * then opens the base screen, counts the session and runs the update check. Each frame, Update
 * calls UpdateSingleton.CoreUpdate, and the timeout function registered in Start is added to that
 * update list.
 */
using System.Collections.Generic;
using UnityEngine;
using Assets.Main.src.app.components;
using Assets.Main.src.app.utils.timeManager;
using Assets.Main.src.app.utils.timeoutManager;
using Assets.Scripts.src.app.model;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Assets.External_Assets.Utils.components;
using Assets.NordeDor.Unity.Framework.MonoBehaviours;
using Assets.Scripts.src.app;

namespace Assets.Scripts
{
    public class MainContext : MonoBehaviour
    {
        public static MainContext Instance;

        public GoogleAnalyticsV4 GoogleAnalyticsV4;

        // Core
        public bool _LoggingEnabled;

        void Awake()
        {
            // Set in Awake, which Unity runs before Start for objects loaded with the scene, so
            // other scripts can read Instance from their own Start.
            Instance = this;

            Application.runInBackground = true;
            UnityEngine.Screen.sleepTimeout = SleepTimeout.NeverSleep;
            DontDestroyOnLoad(transform.gameObject);
        }

        void Start()
        {
            // Ticks once here before the timeout function is added, then again every frame from
            // Update.
            UpdateSingleton.Instance.CoreUpdate();
            UpdateSingleton.Instance.Add(TimeoutSingleton.XUpdateFunction);

            GoogleAnalyticsV4.dryRun = false;
            Log.ENABLED = _LoggingEnabled;

            // Init has to come before the next line, which reads TimeManager.Instance; after that,
            // each refresh signal saves the time state through the game model.
            TimeManager.Init(GameModel.Instance._TimeManagerState);
            TimeManager.Instance.SignalRefresh.AddListener(GameModel.Instance.SaveTimeManazer);

            // Weighted draw between two Company values, 0.3 for the first and 0.7 for the second;
            // the same result goes to both AdsHelper and ServerModel so they use the same
            // provider.
            Company adCompany = ProbabilityItemSelector.Select(
                new ProbabilityItem<Company> { Probability = 0.3, Value = Company.GalmeBex },
                new ProbabilityItem<Company> { Probability = 0.7, Value = Company.NordeDor }
            ).Value;

            AdsHelper.Instance.Init(adCompany);
            ServerModel.Instance.Init(adCompany);

            AdsHelper.Instance.SetupAddPriorities(new List<AdUnit>()
            {
                new AdUnit()
                {
                    _Network = AdNetwork.AdMob,
                    _Type = AdType.PriorityInterest,
                    _Priority = 1
                },
                new AdUnit()
                {
                    _Network = AdNetwork.AppLovin,
                    _Type = AdType.Interest,
                    _Priority = 2
                },  
                new AdUnit()
                {
                    _Network = AdNetwork.AdMob,
                    _Type = AdType.Interest,
                    _Priority = 3
                }
            },
              new List<AdNetwork>()
            {
                AdNetwork.AppLovin,
                AdNetwork.AdMob
            });
            TimeoutSingleton.Add(2, AdsHelper.Instance.ShowBanner);
            // The repeating banner entry is only registered when this outer entry fires, so the
            // 20-second ShowBanner calls begin after the outer delay rather than at startup.
            TimeoutSingleton.Add(6, () => {
                TimeoutSingleton.Add(20f, () => { AdsHelper.Instance.ShowBanner(); }, int.MaxValue);
            }, 1);

            ScreenHolder.Instance.ShowScreen(ScreenIds.BaseAppScreen);

            // Incremented and saved right away so the new count is stored before the update and
            // cross-promo checks run.
            GameModel.Instance._GameState.SessionCounter++;
            GameModel.Instance.Save();
            CheckUpdateMediator.Init(GameModel.Instance._CheckUpdateState);
            CheckUpdateMediator.Instance.TryToShoRewardFromUpdate();
            // Rechecks the required version whenever the server config changes, not only at start.
            ServerModel.Instance.CurrentServerConfigChanged.AddListener(() => CheckUpdate());
            // Cross-promo is tried only when CheckUpdate returns false.
            if (!CheckUpdate())
            {
                CrossPromoMediator.Instance.TryToShowOnSessionStart();
            }
        }

        private bool CheckUpdate()
        {
            return CheckUpdateMediator.Instance.TryToShowUpdateUpdateVersionWindow(ServerModel.Instance.CurrentServerConfig.AppVersionRequired);
        }

        [Main.EditorAtributes.ShowAsButton("", "Clear")]
        public void Clear()
        {
            // Removes every PlayerPrefs key; Save then writes the deletion to storage.
            PlayerPrefs.DeleteAll();
            PlayerPrefs.Save();
        }

        void Update()
        {
            UpdateSingleton.Instance.CoreUpdate();
        }
    }
}
