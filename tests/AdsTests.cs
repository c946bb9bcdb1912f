/*
 * Each test starts the game through TestGame, drives it with scripted commands (waits, clicks,
 * taps, back) and checks ad behaviour by counting lines in a LogCapture. The counts add up over
 * the whole test, so each assertion compares against the running total rather than against what
 * the last step added.
 */
using System;
using System.Collections.Generic;
using Assets.External_Assets.Utils.components;
using Assets.Main.src.app.components;
using Assets.Main.src.app.utils.timeManager;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Assets.Scripts.src.game.def;
using Assets.Main.src.app.screens.popup;
using strange.extensions.signal.impl;
using Tests.Support;
using Xunit;

namespace Tests
{
    /// <summary>Banner, interstitials, the rewarded video and the watch-video popup; analytics hits in the log.</summary>
    public class AdsTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance of the class for each test, so each test gets its own
        /// capture, and Dispose releases it afterwards.
        /// </summary>
        private readonly LogCapture m_Log = new LogCapture();

        public void Dispose()
        {
            m_Log.Dispose();
        }

        [Fact]
        public void BannerShowsTwoSecondsAfterStartAndAgainOnItsTwentySecondTimer()
        {
            TestGame.Start();
            Assert.Equal(0, m_Log.Count("AdMob banner shown"));
            TestGame.Run("wait 1.5");
            Assert.Equal(1, m_Log.Count("AdMob banner shown"));
            Assert.True(AdsHelper.Instance._AdMobBannerState._Visible);

            // The banner is hidden first, so the later count can only rise through a new show.
            AdsHelper.Instance.HideBanner();
            // The 23 then 1 second split checks that the second show falls inside that last second
            // and not earlier.
            TestGame.Run("wait 23");
            Assert.Equal(1, m_Log.Count("AdMob banner shown"));
            TestGame.Run("wait 1");
            Assert.Equal(2, m_Log.Count("AdMob banner shown"));
        }

        [Fact]
        public void InterstitialShowsAtGameOverAndBackOnlyOncePerTimeout()
        {
            TestGame.Start();
            // On the 3x3 grid the taps alternate between the two players, so the fifth tap, at
            // (0,2), fills column 0 for whoever tapped first and ends the game.
            TestGame.Run("click MainScreen.MultiplayerClick", "wait 1", "click GridSelectionScreen.SelectGrid 3", "wait 2",
                "tap 0 0", "tap 1 0", "tap 0 1", "tap 1 1", "tap 0 2", "wait 2.5");
            Assert.Equal(ScreenIds.GameOverPopup._ScreenId, TestGame.Top);
            Assert.Equal(1, m_Log.Count("AdMob interstitial shown YOUR_ADMOB_PRIORITY"));
            Assert.Equal(1, m_Log.Count("event Ads Impressions Interest Show"));

            TestGame.Run("wait 1", "back", "wait 1");
            // The shorter pattern matches an interstitial from any network, so this proves no
            // second one was shown on the way back.
            Assert.Equal(1, m_Log.Count("interstitial shown"));
            Assert.Equal(1, m_Log.Count("event Ads Impressions Interest  0"));

            // The 30 second wait outlasts the timeout, so this back is allowed a second
            // interstitial.
            TestGame.Run("click MainScreen.MultiplayerClick", "wait 1", "click GridSelectionScreen.SelectGrid 3", "wait 30", "back");
            Assert.Equal(2, m_Log.Count("interstitial shown"));
        }

        [Fact]
        public void RewardedVideoFromTheWatchVideoPopupPaysOnTheMainThreadAndUnlocksUndoFor420Seconds()
        {
            TestGame.Start();
            var popup = (WatchVideoPopupView)ScreenHolder.Instance.ShowScreen(ScreenIds.WatchVideoPopup, "Unlock Undo");
            Assert.Equal("Unlock Undo", popup._RewardText.text);

            popup._WatchButton.Press();
            Assert.Equal(1, m_Log.Count("AppLovin rewarded video shown"));
            // Pressing shows the video, but the reward is not paid yet; it is paid only after a
            // frame has run.
            Assert.False(TimeManager.Instance.IsExist(GameConstants.UNDO_BUTTON_TIMER_KEY));
            TestGame.Run("wait 0.1");

            // The range allows for the frames that ran after the 420 second timer started.
            Assert.InRange(TimeManager.GetTimerInfoExpireteTime(TimeManager.Instance.GetTimerInfo(GameConstants.UNDO_BUTTON_TIMER_KEY)), 415, 420);
            Assert.Equal(1, m_Log.Count("event VideoAdd VideoViewed"));
            Assert.Equal(ScreenIds.BaseAppScreen._ScreenId, TestGame.Top);
        }

        [Fact]
        public void AnInterstitialShownFromTheRewardedListStillPaysTheReward()
        {
            TestGame.Start();
            // A separate helper is given empty unit and network lists, so the rewarded request has
            // to be served by an interstitial, and the signal must still fire once.
            var ads = new AdsHelper();
            ads.Init(Company.NordeDor);
            ads.SetupAddPriorities(new List<AdUnit>(), new List<AdNetwork>());
            TestGame.Run("wait 0.1");
            var paid = 0;
            var signal = new Signal();
            signal.AddListener(() => paid++);

            Assert.True(ads.ShowRewardedVideo(signal));
            TestGame.Run("wait 0.1");
            Assert.Equal(1, m_Log.Count("AdMob interstitial shown YOUR_ADMOB_INTERSTITIAL"));
            Assert.Equal(1, paid);
        }
    }
}
