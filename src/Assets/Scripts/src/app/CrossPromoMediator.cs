/*
 * Decides whether to show a cross-promotion popup for another app, based on server config, a
 * persisted install-tracking state and impression counters. Each public Try method first refreshes
 * install tracking. Then it rolls a random value against the server probability for its trigger
 * and checks IsEnabled before showing the popup. The session impression count lives only in this
 * lazily created singleton, while the total count and install state are kept in GameModel.
 */
using Assets.External_Assets.Utils;
using Assets.Scripts.src.app.model;
using Assets.Scripts.src.game.ai.TaldaDor;
using Assets.NordeDor.Unity.Framework;
using Assets.NordeDor.Unity.Framework.MonoBehaviours;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Assets.NordeDor.Unity.Framework.Screen.engine.Base;
using UnityEngine;

namespace Assets.Scripts.src.app
{
    public class CrossPromoMediator
	{
	    public const string CROSS_PROMO_SAVE_ZONE = "CrossPromoSaveZone";

        /// <summary>
        /// Counts impressions in this process only. It is raised just when the internet is reported
        /// available, and IsEnabled(false) compares it with MaxImpressionOnSession.
        /// </summary>
        private int m_ImpresionOnSession = 0;


		private static CrossPromoMediator m_Instance;

		public CrossPromoMediator()
		{
		    SettingsConstats.CrossPromoPackage = "air.pop.bubble.puzzle.game";
		    SettingsConstats.CrossPromoUrl = "https://play.google.com/store/apps/details?id=" + SettingsConstats.CrossPromoPackage;

		    // A non-empty override package name from the server replaces the default package and
		    // rebuilds the store URL from it.
		    if (ServerModel.Instance.CurrentServerConfig.CrossPromoConfig.OverrideCrossPromoPackageName != string.Empty)
		    {
		        SettingsConstats.CrossPromoPackage = ServerModel.Instance.CurrentServerConfig.CrossPromoConfig.OverrideCrossPromoPackageName;
		        SettingsConstats.CrossPromoUrl = "https://play.google.com/store/apps/details?id=" + SettingsConstats.CrossPromoPackage;
		    }

		    // Runs once at creation so a promoted app installed since the last run is detected
		    // before any popup logic.
		    RefreshAnalytics();
		}

	    /// <summary>
	    /// The native check can return null, and null counts as not installed. In that case the
	    /// saved state decides the result: an INSTALLED state is reset to NOTTRACK without saving,
	    /// and the method returns true exactly when the state is NOTTRACK.
	    /// </summary>
	    private bool IsInstalled()
	    {
	        var installed = AndroidNativeFunctions.isInstalledApp(SettingsConstats.CrossPromoPackage);
	        if (installed == null || (installed != null && installed == false))
	        {
                if (GameModel.Instance._CrossPromoState.InstallState == CrossPromoTrackState.INSTALLED)
                {
                    GameModel.Instance._CrossPromoState.InstallState = CrossPromoTrackState.NOTTRACK;
                }
	            return GameModel.Instance._CrossPromoState.InstallState == CrossPromoTrackState.NOTTRACK;
	        }

	        return true;
	    }

	    public bool TryToShowOnSessionStart()
	    {
	        RefreshAnalytics();

            // Random.value falls in [0, 1], so a server value of 0.25 passes about a quarter of
            // the time. IsEnabled(true) skips the per-session impression cap for this trigger.
            if (Random.value < ServerModel.Instance.CurrentServerConfig.CrossPromoConfig.EnabledSessionStart && IsEnabled(true))
	        {
	            // When SanceInTime refuses, nothing is shown and the call returns false after a
	            // debug log.
	            if (Randomizer.Instance().SanceInTime(CROSS_PROMO_SAVE_ZONE, 10, 1))
	            {
	                if (InternetChecker.Instance.IsInternetAvailable)
	                {
	                    // Only the session counter rises here. ImpressionTotal is not changed on
	                    // session start or end, and the popup is shown even when offline.
	                    m_ImpresionOnSession++;
	                }
	                 ShowCrossPromoPopUp();
	                
	                 return true;
	            }
	            else
	            {
	                Log.Debug("Ochranna zona na CrossPromo 10 sekund");
	                return false;
	            }
	        }

	        return false;

	    }

	    public bool TryToShowOnSessionEnd()
	    {
	        RefreshAnalytics();

            // Same flow as TryToShowOnSessionStart, but using the server's session-end
            // probability.
            if (Random.value < ServerModel.Instance.CurrentServerConfig.CrossPromoConfig.EnabledSessionEnd && IsEnabled(true))
	        {
	            if (Randomizer.Instance().SanceInTime(CROSS_PROMO_SAVE_ZONE, 10, 1))
	            {
	                if (InternetChecker.Instance.IsInternetAvailable)
	                {
	                    m_ImpresionOnSession++;
	                }

	                ShowCrossPromoPopUp();

	                return true;
	            }
	            else
	            {
	                Log.Debug("Ochranna zona na CrossPromo 10 sekund");
	                return false;
	            }
            }

	        return false;
	    }

        public bool TryToShowInGame(bool forceShow)
	    {
            RefreshAnalytics();

            // With forceShow the random roll is skipped, but only while EnabledInGame is above
            // zero, so a server value of 0 still turns in-game promos off.
            if (Random.value < ServerModel.Instance.CurrentServerConfig.CrossPromoConfig.EnabledInGame ||
	            (forceShow && ServerModel.Instance.CurrentServerConfig.CrossPromoConfig.EnabledInGame > 0))
	        {
	            // This path applies the per-session cap. It is also the only one that raises and
	            // saves ImpressionTotal, which IsEnabled compares with MaxImpressionTotal.
	            if (IsEnabled(false))
	            {
	                if (InternetChecker.Instance.IsInternetAvailable)
	                {
	                    m_ImpresionOnSession++;
                        GameModel.Instance._CrossPromoState.ImpressionTotal++;
                        GameModel.Instance.SaveCrossPromo();
	                }
	                ShowCrossPromoPopUp();

	                return true;
	            }
	        }

	        return false;
	    }

        /// <summary>
        /// Acts only while the state is NOTINSTALLED. The first time the app is seen as installed,
        /// the state moves to INSTALLED, is saved, and the "Installed" event is logged, so later
        /// calls skip the check.
        /// </summary>
        private void RefreshAnalytics()
        {
            if (GameModel.Instance._CrossPromoState.InstallState == CrossPromoTrackState.NOTINSTALLED)
            {
                if (IsInstalled())
                {
                    Log.Debug("Instaleed ===================================");
                    GameModel.Instance._CrossPromoState.InstallState = CrossPromoTrackState.INSTALLED;
                    GameModel.Instance.SaveCrossPromo();
                    MainContext.Instance.GoogleAnalyticsV4.LogEvent("CrossPromo", "Installed", string.Empty, 0);

                }
            }
        }

	    private void ShowCrossPromoPopUp()
	    {
	        // The popup receives a random entry from the server's Types list as its screen
	        // parameter.
	        var type = Randomizer.RandomFromArray(ServerModel.Instance.CurrentServerConfig.CrossPromoConfig.Types);
            ScreenHolder.Instance.ShowScreen(ScreenIds.CrossPromoGamePopup, type);
        }

	    /// <summary>
	    /// The type defaults to -1 when the caller gives none, and is logged with the click.
	    /// </summary>
	    public void MoreGameClick(int type = -1)
	    {
            Application.OpenURL(SettingsConstats.CrossPromoUrl);
            MainContext.Instance.GoogleAnalyticsV4.LogEvent("CrossPromo", "Click", "type: " + type, 0);
        }

	    /// <summary>
	    /// Every condition must hold: promo enabled, total impressions under the maximum, session
	    /// impressions under their cap unless ignored, enough sessions played, and the promoted app
	    /// not reported installed by IsInstalled.
	    /// </summary>
	    public bool IsEnabled(bool ignoreImpresionOnSession)
	    {
	        return ServerModel.Instance.CurrentServerConfig.CrossPromoConfig.Enabled 
                && ServerModel.Instance.CurrentServerConfig.CrossPromoConfig.MaxImpressionTotal > GameModel.Instance._CrossPromoState.ImpressionTotal
                && (ignoreImpresionOnSession || ServerModel.Instance.CurrentServerConfig.CrossPromoConfig.MaxImpressionOnSession > m_ImpresionOnSession) 
                && ServerModel.Instance.CurrentServerConfig.CrossPromoConfig.ShowFromSession <= GameModel.Instance._GameState.SessionCounter 
                && !IsInstalled();
        }


		public static CrossPromoMediator Instance
		{
			get
			{
				if (m_Instance == null) {
					m_Instance = new CrossPromoMediator();
				}
				return m_Instance;
			}
		}
	}
}
