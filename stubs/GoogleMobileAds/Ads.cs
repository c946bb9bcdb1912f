// Stand-in for the Google Mobile Ads Unity plug-in (GoogleMobileAds.Api, v3-era API): banner, interstitial and
// rewarded video. Every load succeeds: the ad is loaded and OnAdLoaded raised in the next frame step. Show writes
// one line to the log (there is no screen to put the ad on) and the ad closes at once: an interstitial raises
// OnAdClosed, a rewarded video OnAdRewarded then OnAdClosed; either must be loaded again before its next Show.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class BannerView
    {
        private readonly string m_AdUnitId;
        private readonly AdSize m_Size;
        private readonly AdPosition m_Position;
        private bool m_Loading;
        private bool m_Loaded;
        private bool m_Visible = true;

        public event EventHandler<EventArgs> OnAdLoaded;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            m_AdUnitId = adUnitId;
            m_Size = adSize;
            m_Position = position;
        }

        public void LoadAd(AdRequest request)
        {
            if (m_Loading)
            {
                return;
            }
            m_Loading = true;
            EngineLoop.Post(() =>
            {
                m_Loading = false;
                m_Loaded = true;
                var handler = OnAdLoaded;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            });
        }

        public void Show()
        {
            m_Visible = true;
            // Show and Hide only write to the log in this stub; the real plug-in draws the banner
            // on screen at its size and position.
            Debug.Log("[ads] AdMob banner shown " + m_AdUnitId + " (" + m_Size + ", " + m_Position + (m_Loaded ? ")" : ", once loaded)"));
        }

        public void Hide()
        {
            if (m_Visible)
            {
                Debug.Log("[ads] AdMob banner hidden " + m_AdUnitId);
            }
            m_Visible = false;
        }

        public override string ToString()
        {
            return "BannerView " + m_AdUnitId;
        }
    }

    public class InterstitialAd
    {
        private readonly string m_AdUnitId;
        private bool m_Loading;
        private bool m_Loaded;

        public event EventHandler<EventArgs> OnAdLoaded;
        /// <summary>
        /// OnAdFailedToLoad is never raised by this stub, since every load succeeds; the real
        /// plug-in raises it when a request fails.
        /// </summary>
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId)
        {
            m_AdUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            if (m_Loading)
            {
                return;
            }
            m_Loading = true;
            EngineLoop.Post(() =>
            {
                m_Loading = false;
                m_Loaded = true;
                var handler = OnAdLoaded;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            });
        }

        public bool IsLoaded()
        {
            return m_Loaded;
        }

        public void Show()
        {
            if (!m_Loaded)
            {
                Debug.Log("[ads] AdMob interstitial not loaded, nothing shown " + m_AdUnitId);
                return;
            }
            m_Loaded = false;
            Debug.Log("[ads] AdMob interstitial shown " + m_AdUnitId);
            EngineLoop.Post(() =>
            {
                var handler = OnAdClosed;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            });
        }

        public override string ToString()
        {
            return "InterstitialAd " + m_AdUnitId;
        }
    }

    public class RewardBasedVideoAd
    {
        private static RewardBasedVideoAd s_Instance;

        private string m_AdUnitId;
        private bool m_Loading;
        private bool m_Loaded;

        public event EventHandler<EventArgs> OnAdLoaded;
        /// <summary>
        /// As with the interstitial, OnAdFailedToLoad is never raised here; the real plug-in raises
        /// it when a video request fails.
        /// </summary>
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;

        private RewardBasedVideoAd()
        {
        }

        public static RewardBasedVideoAd Instance
        {
            get
            {
                if (s_Instance == null)
                {
                    s_Instance = new RewardBasedVideoAd();
                }
                return s_Instance;
            }
        }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            if (m_Loading)
            {
                return;
            }
            m_Loading = true;
            EngineLoop.Post(() =>
            {
                m_Loading = false;
                m_AdUnitId = adUnitId;
                m_Loaded = true;
                var handler = OnAdLoaded;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            });
        }

        public bool IsLoaded()
        {
            return m_Loaded;
        }

        public void Show()
        {
            if (!m_Loaded)
            {
                Debug.Log("[ads] AdMob rewarded video not loaded, nothing shown");
                return;
            }
            m_Loaded = false;
            Debug.Log("[ads] AdMob rewarded video shown " + m_AdUnitId);
            EngineLoop.Post(() =>
            {
                var rewarded = OnAdRewarded;
                if (rewarded != null)
                {
                    // The reward is fixed here, type "reward" and amount 1, whatever the ad unit;
                    // the real plug-in passes the currency name and amount set for the ad unit.
                    rewarded(this, new Reward { Type = "reward", Amount = 1 });
                }
            });
            EngineLoop.Post(() =>
            {
                var closed = OnAdClosed;
                if (closed != null)
                {
                    closed(this, EventArgs.Empty);
                }
            });
        }

        public override string ToString()
        {
            return "RewardBasedVideoAd " + m_AdUnitId;
        }
    }
}
