/*
 * Runs the game's ad placements through one lazily created instance. Init stores the company and
 * creates the AdMob banner, interstitial, priority interstitial and rewarded video and the
 * AppLovin interstitial and rewarded video. It starts the interstitial and video loads and
 * registers each unit as an IAd wrapper in _Ads. SetupAddPriorities must run afterwards to copy
 * those wrappers into the ordered _InterestList and _RewardedVideoList. Show methods walk those
 * lists and stop at the first unit that succeeds, while AdMob event handlers keep the AdState
 * objects current and reload a unit once it closes. Rewards reach the game only by setting
 * AdsSignalDispatcher._TriggerReward.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.External_Assets.Utils.components;
using GoogleMobileAds.Api;
using Assets.External_Assets.Utils.ads;
using Assets.Scripts;
using strange.extensions.signal.impl;
using UnityEngine;

namespace Assets.Main.src.app.components
{
    public class AdsHelper
    {
        /// <summary>
        /// Placement keys handed to Randomizer by TryToShowAdMobInterest; only
        /// POSITION_INTERESTIAL_BASIC is used here, as that method's default.
        /// </summary>
        public const string POSITION_INTERESTIAL_BASIC = "POSITION_INTERESTIAL_BASIC";
        public const string POSITION_INTERESTIAL_BACKBUTTON = "POSITION_INTERESTIAL_BACKBUTTON";
        public const string POSITION_INTERESTIAL_EXIT_GAME = "POSITION_INTERESTIAL_EXIT_GAME";

        public const bool AD_LOGING_ENABLED = true;
        public Signal SIGNAL_REWARDED_AD_LOAD_FAILED = new Signal();

        private bool m_showNativeBanner;
        private String[] m_AdColonyVideoV4SkipableIds;
        private String[] m_AdColonyVideoV4UnskipableIds;

        /// <summary>
        /// Load state and visibility for each AdMob unit; the rewarded video has no AdState, and
        /// its readiness is read from IsLoaded instead.
        /// </summary>
        public AdState _AdMobBannerState = new AdState("_AdMobBanner");
        public AdState _PriorityAdMobInterestState = new AdState("_PriorityAdMobInterest");
        public AdState _AdMobInterestState = new AdState("_AdMobInterest");

        /// <summary>
        /// _Ads holds each wrapper created during setup; the two lists below hold subsets in show
        /// order and stay empty until SetupAddPriorities runs.
        /// </summary>
        public List<IAd> _Ads = new List<IAd>();
        public List<IAd> _InterestList = new List<IAd>();
        public List<IAd> _RewardedVideoList = new List<IAd>();

        private bool m_showAdModBanner = true;

        private BanerType m_bannerType = BanerType.Native;

        private static AdsHelper m_Instance;
        private Company m_company;
        /// <summary>
        /// Starts true so no banner appears before Init or EnableBanner clears it; DisableBanner
        /// sets it again.
        /// </summary>
        private bool m_disabledBanner = true;
        private bool m_disableNative;

        private string m_bannerId;
        /// <summary>
        /// Identifier of the AdMob unit most recently shown or requested for display, returned by
        /// GetLastId; AppLovin shows leave it unchanged.
        /// </summary>
        private string m_lastIdSeen;
        private static int m_banerShowCalled;
        /// <summary>
        /// Once DisableAds sets this, banners and AdMob interstitials refuse to show. Nothing here
        /// clears it, and ShowAdMobRewardedVideo and the AppLovin show methods do not consult it.
        /// </summary>
        private bool m_DisableAds;

        private BannerView m_banner;
        private InterstitialAd m_interest;
        private InterstitialAd m_Priorityinterest;
        private RewardBasedVideoAd m_rewardVideoAd;

        public static AdsHelper Instance
        {
            get
            {
                // The instance is created with no company; Init must run before any Load or Show
                // call, or the Load methods throw NullReferenceException.
                if (m_Instance == null)
                {
                    m_Instance = new AdsHelper();
                }
                return m_Instance;
            }
        }

        public string GetLastId()
        {
            return m_lastIdSeen;
        }

        public Company GetCompany()
        {
            return m_company;
        }

        public void SetCompany(Company company)
        {
            m_company = company;
        }

        public BanerType BannerType()
        {
            return m_bannerType;
        }

        public void Init(Company comapny)
        {
            // The company is stored first because both setup methods look up unit IDs with it;
            // Company.NotSpecified makes the first lookup throw ArgumentException. The banner is
            // enabled only after both setups complete.
            m_company = comapny;
            Log.Debug(m_company);
            var banner = BanerType.Banner;
            SetupAdmob(banner);
            SetupAppLovin();
            m_disabledBanner = false;
        }

        /// <summary>
        /// Must run after Init, because it only matches wrappers already in _Ads; an entry with no
        /// matching wrapper is skipped silently. The lists are appended to, not cleared, so a
        /// second call duplicates every entry.
        /// </summary>
        public void SetupAddPriorities(List<AdUnit> interestialPriorities, List<AdNetwork> rewardedVideoPriorities)
        {
            // Interstitials are ordered by ascending _Priority: (AppLovin, Interest, 2) and
            // (AdMob, PriorityInterest, 1) give [AdMob PriorityInterest, AppLovin Interest]. An
            // AdColony Video wrapper, if one has been added to _Ads, is then appended last.
            foreach (var adunit in interestialPriorities.OrderBy(x => x._Priority))
            {
                var ad = _Ads.FirstOrDefault(x => x._AdNetwork == adunit._Network && x._AdType == adunit._Type);
                if (ad != null)
                {
                    _InterestList.Add(ad);
                }
            }
            var adIntetest = _Ads.FirstOrDefault(x => x._AdNetwork == AdNetwork.AdColony && x._AdType == AdType.Video);
            if (adIntetest != null)
            {
                _InterestList.Add(adIntetest);
            }
            int count = 0;
            // ++count inside the lambda numbers the log lines from 1.
            _InterestList.ForEach(x => Log.Debug("Interest priority " + ++count + " " + x._AdNetwork + " " + x._AdType));
            // Rewarded networks keep the caller's order, unsorted, and each is matched only to
            // that network's RewardedVideo wrapper.
            foreach (var videoNetwork in rewardedVideoPriorities)
            {
                var ad = _Ads.FirstOrDefault(x => x._AdNetwork == videoNetwork && x._AdType == AdType.RewardedVideo);
                if (ad != null)
                {
                    _RewardedVideoList.Add(ad);
                }
            }
            // The AdMob interstitial is appended as the last rewarded fallback; ShowRewardedVideo
            // grants the reward at once when an Interest-type unit wins, since interstitials raise
            // no reward event.
            var adRewardedVideo = _Ads.FirstOrDefault(x => x._AdNetwork == AdNetwork.AdMob && x._AdType == AdType.Interest);
            if (adRewardedVideo != null)
            {
                _RewardedVideoList.Add(adRewardedVideo);
            }
            count = 0;
            _RewardedVideoList.ForEach(x => Log.Debug("RewardVideo priority " + ++count + " " + x._AdNetwork + " " + x._AdType));
        }

        #region SetupAds

        public void SetupAdmob(BanerType banner)
        {
            // The banner is created but not loaded here; its first load happens in
            // ShowAdMobBanner. Its wrapper reports ready through ReturnTrueMock, so list walks
            // treat it as always available.
            m_banner = new BannerView(AdsIds.GetAdId("BannerSmart", m_company), AdSize.SmartBanner, AdPosition.Bottom);
            m_banner.OnAdLoaded += OnLoadBannerEventHandler;
            _Ads.Add(new Ad(AdNetwork.AdMob, AdType.Banner, ShowAdMobBanner, ReturnTrueMock));
            m_interest = new InterstitialAd(AdsIds.GetAdId("Interest", m_company));
            m_interest.OnAdLoaded += OnLoadInterstitialEventHandler;
            m_interest.OnAdClosed += OnCloseInterstitialEventHandler;
            m_interest.OnAdFailedToLoad += OnFailedToLoadInterestEventHandler;
            // Interstitials and the rewarded video start loading at setup, so a later show can
            // find them ready.
            LoadAdMobInterestial();
            _Ads.Add(new Ad(AdNetwork.AdMob, AdType.Interest, ShowAdMobInterestialIsLoaded, IsAdMobInterestReady));
            m_Priorityinterest = new InterstitialAd(AdsIds.GetAdId("PriorityInterest", m_company));
            m_Priorityinterest.OnAdLoaded += OnLoadPriorityInterstitialEventHandler;
            m_Priorityinterest.OnAdClosed += OnClosePriorityInterstitialEventHandler;
            m_Priorityinterest.OnAdFailedToLoad += OnFailedToLoadPriorityInterestEventHandler;
            LoadAdMobPriorityInterestial();
            // m_Priorityinterest.IsLoaded is bound as a method group, so readiness is queried on
            // this instance at each check.
            _Ads.Add(new Ad(AdNetwork.AdMob, AdType.PriorityInterest, ShowAdMobPriorityInterestialIsLoaded, m_Priorityinterest.IsLoaded));
            // RewardBasedVideoAd is a shared SDK object; its unit ID is supplied per load in
            // LoadAdMobRewardedVideo rather than here.
            m_rewardVideoAd = RewardBasedVideoAd.Instance;
            m_rewardVideoAd.OnAdLoaded += OnLoadRewardedVideoEventHandler;
            m_rewardVideoAd.OnAdFailedToLoad += OnFailToLoadRewardedVideoEventHandler;
            m_rewardVideoAd.OnAdRewarded += OnRewardedRewardedVideoEventHandler;
            m_rewardVideoAd.OnAdClosed += OnClosedRewardedVideoEventHandler;
            LoadAdMobRewardedVideo();
            _Ads.Add(new Ad(AdNetwork.AdMob, AdType.RewardedVideo, ShowAdMobRewardedVideo, IsAdMobRewarderdVideoReady));
        }

        public AdRequest CreasteAdMobRequest()
        {
            return new AdRequest.Builder().Build();
        }

        public void SetupAppLovin()
        {
            AppLovin.InitializeSdk();
            AppLovin.SetSdkKey(AdsIds.GetAdId("AppLovinSDKKey", m_company));
            // Both AppLovin formats are preloaded at setup, after the SDK key is set.
            AppLovin.PreloadInterstitial();
            AppLovin.LoadRewardedInterstitial();
            AppLovin.SetUnityAdListener("GameContext");
            _Ads.Add(new Ad(AdNetwork.AppLovin, AdType.Interest, ShowAppLovinInterest, AppLovin.HasPreloadedInterstitial));
            // This wrapper uses ReturnTrueMock for readiness because ShowAppLovinRewardedVideo
            // performs its own ready check and returns false when nothing is loaded.
            _Ads.Add(new Ad(AdNetwork.AppLovin, AdType.RewardedVideo, ShowAppLovinRewardedVideo, ReturnTrueMock));
        }
        #endregion
        /// <summary>
        /// Readiness stub for wrappers whose show method does its own check; TryToShowAdMobInterest
        /// treats such a wrapper as loaded whenever it is in _InterestList.
        /// </summary>
        public bool ReturnTrueMock()
        {
            return true;
        }
        public void LoadAdMobBanner()
        {
            Log.Debug("Ad mob banner loading");
            if (m_banner == null)
            {
                throw new System.NullReferenceException("Admob banner not initialized check Ad initialization");
            }
            m_banner.LoadAd(this.CreasteAdMobRequest());
            // The state becomes Loading right after the request; OnLoadBannerEventHandler later
            // moves it to Loaded.
            _AdMobBannerState._AdState = AdViewState.Loading;
        }

        public void LoadAdMobInterestial()
        {
            Log.Debug("Ad mob interestial loading");
            if (m_interest == null)
            {
                throw new System.NullReferenceException("Admob Interest not initialized check Ad initialization");
            }
            m_interest.LoadAd(this.CreasteAdMobRequest());
            _AdMobInterestState._AdState = AdViewState.Loading;
        }
        public void LoadAdMobPriorityInterestial()
        {
            Log.Debug("Ad mob interestial loading");
            if (m_Priorityinterest == null)
            {
                throw new System.NullReferenceException("Admob Priority Interest not initialized check Ad initialization");
            }
            m_Priorityinterest.LoadAd(this.CreasteAdMobRequest());
            _PriorityAdMobInterestState._AdState = AdViewState.Loading;
        }

        public void LoadAdMobRewardedVideo()
        {
            Log.Debug("Ad mob video loading");
            if (m_rewardVideoAd == null)
            {
                throw new System.NullReferenceException("Admob Interest not initialized check Ad initialization");
            }
            // The rewarded unit ID is resolved on every load, because RewardBasedVideoAd takes it
            // per request; no AdState is updated.
            m_rewardVideoAd.LoadAd(CreasteAdMobRequest(), AdsIds.GetAdId("RewardedVideo", m_company));
        }

        public void OnLoadInterstitialEventHandler(object sender, EventArgs args)
        {
            Log.Debug("Interest Loaded "+sender);
            _AdMobInterestState._AdState = AdViewState.Loaded;          
        }

        public void OnFailedToLoadInterestEventHandler(object sender, AdFailedToLoadEventArgs args)
        {
            // The ScreenShowingAds overlay is turned off on load failure as well as on close,
            // since TryToShowAdMobInterest may have enabled it before calling Show.
            ScreenShowingAds.Instance.gameObject.SetActive(false);
            Log.Debug("Admob interest load fail " + args.Message);
            _AdMobInterestState._AdState = AdViewState.LoadFailed;
        }

        public void OnCloseInterstitialEventHandler(object sender, EventArgs args)
        {
            ScreenShowingAds.Instance.gameObject.SetActive(false);
            Log.Debug("Interest closed " + sender);
            // Closing resets the state and starts the next load at once, so the following show
            // normally finds a ready interstitial.
            _AdMobInterestState._AdState = AdViewState.NotRequested;
            _AdMobInterestState._Visible = false;
            this.LoadAdMobInterestial();
        }

        public void OnLoadPriorityInterstitialEventHandler(object sender, EventArgs args)
        {
            Log.Debug("Interest Loaded " + sender);
            _PriorityAdMobInterestState._AdState = AdViewState.Loaded;
        }

        public void OnFailedToLoadPriorityInterestEventHandler(object sender, AdFailedToLoadEventArgs args)
        {
            ScreenShowingAds.Instance.gameObject.SetActive(false);
            Log.Debug("Admob interest load fail " + args.Message);
            _PriorityAdMobInterestState._AdState = AdViewState.LoadFailed;
        }

        public void OnClosePriorityInterstitialEventHandler(object sender, EventArgs args)
        {
            // The priority interstitial follows the same close-and-reload cycle as the regular
            // one, with its own AdState.
            ScreenShowingAds.Instance.gameObject.SetActive(false);
            Log.Debug("Interest closed " + sender);
            _PriorityAdMobInterestState._AdState = AdViewState.NotRequested;
            _PriorityAdMobInterestState._Visible = false;
            this.LoadAdMobPriorityInterestial();
        }

        public void OnLoadBannerEventHandler(object sender, EventArgs args)
        {
            Log.Debug("Banner Loaded "+sender);
            _AdMobBannerState._AdState = AdViewState.Loaded;
            // Marking the banner visible on load keeps ShowAdMobBanner from calling Show again
            // while the banner is displayed.
            _AdMobBannerState._Visible = true;
        }

        public void OnLoadRewardedVideoEventHandler(object sender, EventArgs args)
        {
            // Rewarded load results are only logged; readiness is read from IsLoaded when showing.
            Log.Debug("Video loaded" + sender);
        }
        public void OnFailToLoadRewardedVideoEventHandler(object sender, AdFailedToLoadEventArgs args)
        {
            Log.Debug("Failed to load: " + sender + " Arg " + args.Message);
        }
        public void OnRewardedRewardedVideoEventHandler(object sender, EventArgs args)
        {
            ScreenShowingAds.Instance.gameObject.SetActive(false);
            Log.Debug("Rewardedvideo rewarded: " + sender + " Arg " + args);
            // The reward is only flagged here; AdsSignalDispatcher dispatches the signal on its
            // next Update.
            AdsSignalDispatcher._TriggerReward = true;
        }
        public void OnClosedRewardedVideoEventHandler(object sender, EventArgs args)
        {
            ScreenShowingAds.Instance.gameObject.SetActive(false);
            Log.Debug("Rewardedvideo Closed: " + sender + " Arg " + args);
            // Reloading on close prepares the next rewarded video; the reward itself comes from
            // the rewarded event, not from closing.
            this.LoadAdMobRewardedVideo();
        }

        public void EnableBanner()
        {
            // Only clears the flag; the banner appears on the next ShowBanner or ShowAdMobBanner
            // call.
            m_disabledBanner = false;
        }

        #region LogicToAdMob
        /// <summary>
        /// The height scales by the density factor round(dpi / 160). At dpi 320 on a 1280-pixel
        /// screen the factor is 2, and 1280 ≤ 720 × 2, so the result is 50 × 2 = 100. A dpi of 80
        /// or less, including 0 when Unity cannot read the density, gives factor 0 and a height of
        /// 0.
        /// </summary>
        private int CalculateBannerHeight()
        {
            if (UnityEngine.Screen.height <= 400 * UnityEngine.Mathf.RoundToInt(UnityEngine.Screen.dpi / 160f))
            {
                return 32 * UnityEngine.Mathf.RoundToInt(UnityEngine.Screen.dpi / 160f);
            }
            else if (UnityEngine.Screen.height <= 720 * UnityEngine.Mathf.RoundToInt(UnityEngine.Screen.dpi / 160f))
            {
                return 50 * UnityEngine.Mathf.RoundToInt(UnityEngine.Screen.dpi / 160f);
            }
            else
            {
                return 90 * UnityEngine.Mathf.RoundToInt(UnityEngine.Screen.dpi / 160f);
            }
        }

        public bool IsAdMobRewarderdVideoReady()
        {
            // Throws NullReferenceException if called before SetupAdmob, since the field is set
            // only there.
            return m_rewardVideoAd.IsLoaded();
        }
        public bool IsAdMobInterestReady()
        {
            return m_interest.IsLoaded();
        }

        public void DisableAds()
        {
            m_DisableAds = true;
        }

        /// <summary>
        /// Returns true whenever banners are allowed, whether or not the banner is on screen yet.
        /// It returns false only when ads or banners are disabled, and the disabled-ads case also
        /// hides a shown banner.
        /// </summary>
        public bool ShowAdMobBanner()
        {
            if (m_DisableAds)
            {
                HideAdMobBanner();
                return false;
            }
            if (m_disabledBanner)
            {
                return false;
            }
            var id = AdsIds.GetAdId("BannerSmart", m_company);
            // The ID is recorded before loading or showing, so GetLastId reports the banner even
            // if it never appears.
            m_lastIdSeen = id;

            // Any state other than Loaded, including Loading and LoadFailed, issues a fresh load
            // request on each call.
            if (_AdMobBannerState._AdState != AdViewState.Loaded)
            {
                LoadAdMobBanner();
            }
            if (!_AdMobBannerState._Visible)
            {
                // The step above leaves the state Loaded or Loading, so this condition holds
                // whenever it is reached, and Show is called right after a load request.
                if (_AdMobBannerState._AdState == AdViewState.Loaded || _AdMobBannerState._AdState == AdViewState.Loading)
                {
                    Log.Debug("Show AdMobBanner");
                    m_banner.Show();
                    _AdMobBannerState._Visible = true;
                }
            }
            return true;
        }

        public void HideAdMobBanner()
        {
            if (_AdMobBannerState._Visible && m_banner != null)
            {
                Log.Debug("Hide AdMobBanner");
                m_banner.Hide();
            }
            // _Visible is cleared even when no banner exists, so the next ShowAdMobBanner will
            // call Show.
            _AdMobBannerState._Visible = false;
        }

        #endregion

        public void ShowBanner()
        {
            if (m_DisableAds)
            {
                return;
            }
            if (m_disabledBanner)
            {
                return;
            }
            // m_showAdModBanner starts true and nothing here changes it, so this path depends only
            // on the two flags above.
            if (m_showAdModBanner)
            {
                this.ShowAdMobBanner();
            }
        }

        public bool ShowAppLovinInterest()
        {
            // A successful show starts preloading the next interstitial; a miss also requests one,
            // so a later attempt may succeed.
            if (AppLovin.HasPreloadedInterstitial())
            {
                AppLovin.ShowInterstitial();
                AppLovin.PreloadInterstitial();
                return true;
            }
            else
            {
                AppLovin.PreloadInterstitial();
                return false;
            }
        }

        public void DisableBanner()
        {
            // The flag is set before hiding, so ShowBanner and ShowAdMobBanner keep the banner off
            // screen until EnableBanner runs.
            m_disabledBanner = true;
            this.HideBanner();
        }

        #region HideBanner
        public void HideBanner()
        {
            Log.Debug("Hide Banner");
            this.HideAdMobBanner();
        }
        #endregion


        public bool ShowRewardedVideo(Signal rewardSignal)
        {
            // The caller's signal replaces the static one, so the next dispatch goes to it, and
            // listeners on the previous signal no longer receive rewards.
            AdsSignalDispatcher.SIGNAL_REWARDED_AD_FINISHED = rewardSignal;
            Log.Debug("Trying to show ad mob video");

            bool adShowed = false;
            // The first unit whose Show returns true wins. The AdMob and AppLovin show methods
            // request a load and return false when they are not ready, so the walk falls through
            // to the next entry.
            foreach (var adUnit in _RewardedVideoList)
            {
                adShowed = adUnit.Show();
                if (adShowed)
                {
                    Log.Debug("Video chosen " + adUnit._AdNetwork + " " + adUnit._AdType);
                    // Interstitials give no reward event, so an Interest-type winner grants the
                    // reward immediately.
                    if (adUnit._AdType == AdType.Interest)
                    {
                        AdsSignalDispatcher._TriggerReward = true;
                    }
                    break;
                }
            }
            if (!adShowed)
            {
                // Analytics record whether the list produced an ad before the AdMob interstitial
                // fallback is tried.
                MainContext.Instance.GoogleAnalyticsV4.LogEvent("Ads Impressions", "No Video from Applovin & AdColony", string.Empty, 0);
            }
            else
            {
                MainContext.Instance.GoogleAnalyticsV4.LogEvent("Ads Impressions", "No Video from Applovin & AdColony SHOW", string.Empty, 0);
            }
            if (!adShowed)
            {
                Log.Debug("Trying to ad mob video");
                // The final fallback shows the AdMob interstitial directly and flags the reward if
                // it appears; this repeats an attempt the list already made when that interstitial
                // is in _RewardedVideoList.
                adShowed = ShowAdMobInterestialIsLoaded();
                if (adShowed)
                {
                    MainContext.Instance.GoogleAnalyticsV4.LogEvent("Ads Impressions", "No Video Show AdMob", string.Empty, 0);
                    AdsSignalDispatcher._TriggerReward = true;
                }
                else
                {
                    MainContext.Instance.GoogleAnalyticsV4.LogEvent("Ads Impressions", "No Video Show Nod AdMob Show", string.Empty, 0);
                }
            }
            return adShowed;
        }

        public bool ShowAppLovinRewardedVideo()
        {
            // Readiness is checked here rather than in the wrapper, which uses ReturnTrueMock.
            // Both outcomes request another rewarded load, so one is pending for the next call.
            if (!AppLovin.IsIncentInterstitialReady())
            {
                Log.Debug("AppLovin video not ready");
                AppLovin.LoadRewardedInterstitial();
                return false;
            }
            else
            {
                Log.Debug("Showing AppLovin video");
                AppLovin.ShowRewardedInterstitial();
                AppLovin.LoadRewardedInterstitial();
                return true;
            }
        }

        public bool ShowAdMobRewardedVideo()
        {
            // Unlike the interstitial show methods, this does not check m_DisableAds. The reward
            // is granted later by OnRewardedRewardedVideoEventHandler, not here.
            if (!IsAdMobRewarderdVideoReady())
            {
                Log.Debug("Ad mob video not ready");
                this.LoadAdMobRewardedVideo();
                return false;
            }
            Log.Debug("Showing ad mob video");
            m_rewardVideoAd.Show();
            m_lastIdSeen = AdsIds.GetAdId("RewardedVideo", m_company);
            return true;

        }

        public bool ShowAdMobInterestialIsLoaded()
        {
            if (m_DisableAds)
            {
                return false;
            }
            if (IsAdMobInterestReady() == false)
            {
                this.LoadAdMobInterestial();
                return false;
            }
            else
            {
                Log.Debug("Admob Interest Show");
                // _Visible is set on show and cleared by the close handler; the ID is recorded
                // only after Show has been called.
                m_interest.Show();
                _AdMobInterestState._Visible = true;
                m_lastIdSeen = AdsIds.GetAdId("Interest", m_company);
                return true;
            }
        }
        public bool ShowAdMobPriorityInterestialIsLoaded()
        {
            if (m_DisableAds)
            {
                return false;
            }
            // Same flow as ShowAdMobInterestialIsLoaded, but for the priority unit: a miss starts
            // a load and returns false.
            if (m_Priorityinterest.IsLoaded() == false)
            {
                this.LoadAdMobPriorityInterestial();
                return false;
            }
            else
            {
                Log.Debug("Admob Interest Show");
                m_Priorityinterest.Show();
                _PriorityAdMobInterestState._Visible = true;
                m_lastIdSeen = AdsIds.GetAdId("PriorityInterest", m_company);
                return true;
            }
        }
        public void TryToShowAdMobInterest(float maxTime, bool fadeInDelay = false, string position = POSITION_INTERESTIAL_BASIC, bool saveZone = true)
        {
            if (m_DisableAds)
            {
                return;
            }
            Log.Debug("TryToShowAdMobInterest");
            bool adShowed = false;
            // Randomizer.SanceInTime gates the attempt for this position and maxTime; when it
            // returns false, no unit is tried and the call is logged as not shown.
            if(Randomizer.Instance().SanceInTime(position, maxTime, 1f))
            {
                foreach (var adUnit in _InterestList)
                {
                    // Units are tried in _InterestList order, and the first that reports loaded is
                    // shown. Show's return value is not checked, so that unit counts as shown.
                    if (adUnit.IsLoaded())
                    {
                        // The overlay is enabled before Show; the AdMob close and failure handlers
                        // disable it again.
                        ScreenShowingAds.Instance.gameObject.SetActive(true);
                        adUnit.Show();
                        adShowed = true;
                    }
                    if (adShowed)
                    {
                        Log.Debug("Video chosen " + adUnit._AdNetwork + " " + adUnit._AdType);
                        break;
                    }
                }
                if (!adShowed)
                {
                    Log.Debug("Reklama nezobrazena");
                    // When the gate passed but nothing was loaded, Randomizer is asked to remove
                    // its entry for this position.
                    Randomizer.Instance().SanceInTimeRemove(position);
                }
                else
                {
                    Log.Debug("Reklama zobrazena");
                }
            }            
            // Analytics log "Interest" both when the gate refused and when no unit was ready, and
            // log "Interest Show" only after a show.
            if (!adShowed)
            {

                MainContext.Instance.GoogleAnalyticsV4.LogEvent("Ads Impressions", "Interest", string.Empty, 0);
                Log.Debug("Reklama nezobrazena 2");
            }
            else
            {
                MainContext.Instance.GoogleAnalyticsV4.LogEvent("Ads Impressions", "Interest Show", string.Empty, 0);
            }
        }

        public void ClearAllAds()
        {
            Log.Debug("Clear all Ads");

            // Only the banner is hidden; interstitials and videos stay loaded, and the priority
            // lists are kept.
            this.HideBanner();
        }
    }
}
