/*
 * Drives the game through scripted commands and checks its effect on services. The tests cover
 * analytics log lines, the server config a local server sends, the rate-us popup, the
 * required-update popup and its reward, and cross-promo impressions. Server tests use
 * Services.Serve, which points http_proxy at a local server and restores it on dispose. Tests that
 * reopen the same save folder rely on what the previous start wrote there. StartAs retries until
 * the saved ad company comes back, because the config is kept per company.
 */
using System;
using Assets.Main.src.app.storage;
using Assets.Main.src.app.utils.timeManager;
using Assets.NordeDor.Unity.Framework.GameModels;
using Assets.NordeDor.Unity.Framework.GameModels.server;
using Assets.NordeDor.Unity.Framework.MonoBehaviours;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Assets.Scripts.src;
using Assets.Scripts.src.app;
using Assets.Scripts.src.app.model;
using Tests.Support;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>Analytics, the server config, rate-us, the update check and cross-promo, through the host.</summary>
    public class ServicesTests : IDisposable
    {
        /// <summary>
        /// A JSON fragment in single quotes that is spliced into the server answers below.
        /// ShowFromSession 2 is why cross-promo stays hidden in the first session.
        /// </summary>
        private const string Promo = "'CrossPromoConfig':{'Enabled':true,'ShowFromSession':2,'EnabledSessionStart':1,'EnabledInGame':1,'MaxImpressionOnSession':5,'MaxImpressionTotal':30}";

        /// <summary>
        /// Each test gets a new instance of this class, so the capture covers one test only.
        /// Dispose unsubscribes it.
        /// </summary>
        private readonly LogCapture m_Log = new LogCapture();

        public void Dispose()
        {
            m_Log.Dispose();
        }

        private static int ConfigVersion
        {
            get { return ServerModel.Instance.CurrentServerConfig.Version; }
        }

        [Fact]
        public void ScreensAndEventsReachTheAnalyticsLogWithTheirValues()
        {
            TestGame.Start();
            // Players alternate taps, so the first player takes (0,0), (0,1) and (0,2). That fills
            // column 0 and ends the game. The 2.5 s wait lets the game-over popup open before back
            // is pressed.
            TestGame.Run("click MainScreen.MultiplayerClick", "wait 1", "click GridSelectionScreen.SelectGrid 3", "wait 2",
                "tap 0 0", "tap 1 0", "tap 0 1", "tap 1 1", "tap 0 2", "wait 2.5", "back");

            Assert.Contains("[analytics] screen Screen/MainScreen", m_Log.Lines);
            Assert.Contains("[analytics] screen Popup/GameOverPopup", m_Log.Lines);
            Assert.Contains("[analytics] event PlayWithHuman Grid:3x3 Symbols: 3 0", m_Log.Lines);
            Assert.Contains("[analytics] event 99_GameOverBack GameOverHuman  0", m_Log.Lines);
        }

        [Fact]
        public void ANewerConfigFromTheServerReplacesTheOfflineOneAndIsSaved()
        {
            var folder = TestGame.NewDataFolder();
            using (var run = Services.Serve("{'Version':79,'AppVersionRequired':32," + Promo + "}"))
            {
                TestGame.Start(folder);
                // Polls for up to 10 s of real time, because the download does not advance with
                // frames alone.
                Services.WaitFor(() => ConfigVersion == 79);
                Assert.Equal(79, ConfigVersion);
                Assert.True(ServerModel.Instance.CurrentServerConfig.CrossPromoConfig.Enabled);
            }
            // The server is gone, so version 79 can only come from the saved config. StartAs
            // repeats the start until the company under which it was saved is picked again.
            Services.StartAs(folder, ServerModel.Instance._CurrentCompany);
            Assert.Equal(79, ConfigVersion);
        }

        [Fact]
        public void ABadPayloadLeavesTheOfflineConfig()
        {
            // Encode yields a valid payload. Replacing its character at index 150 with Z corrupts
            // it, which needs an encoded length above 151.
            var good = ConfigServer.Encode("{'Version':79}");
            using (var run = Services.Serve(null, () => good.Substring(0, 150) + "Z" + good.Substring(151)))
            {
                TestGame.Start();
                Services.WaitFor(() => run.Server.Answered == 1);
                Assert.Equal(1, run.Server.Answered);
                // Twenty rounds of real sleep plus frames give the game time to handle the bad
                // answer before the checks.
                for (var i = 0; i < 20; i++)
                {
                    System.Threading.Thread.Sleep(20);
                    TestGame.Run("wait 0.1");
                }
                // The version stays at the offline config's value. LastCheckTime is not written,
                // so the failed check is not recorded as done.
                Assert.Equal(78, ConfigVersion);
                Assert.False(PlayerPrefs.HasKey("LastCheckTime"));
            }
        }

        [Fact]
        public void RateUsShowsAtGameOverAfterTwoAndAHalfMinutesAndRecordsTheAnswer()
        {
            TestGame.Start();
            TestGame.StartSinglePlayer(3, 0);
            Services.PlayToGameOver();
            Assert.Equal(ScreenIds.GameOverPopup._ScreenId, TestGame.Top);

            // The first game over came right after start and showed no rate-us. After 150 s of
            // play time, the next game over opens it.
            TestGame.Run("wait 150", "click GameOverPopupView.RestartClick", "wait 2");
            Services.PlayToGameOver();
            Assert.Equal(ScreenIds.RateUsPopUp._ScreenId, TestGame.Top);
            TestGame.Run("click RateUsMediator.LaterClicked", "back");
            Assert.Equal(ScreenIds.GameOverPopup._ScreenId, TestGame.Top);
            Assert.Equal(1, SimpleLocalStorage.Get<GameStateVO>("GameState").RateUsDialogShowCount);

            // With only 200 s more, the next game over shows no rate-us. After a further 300 s the
            // popup is expected, and this time it is answered with Rate.
            TestGame.Run("wait 200", "click GameOverPopupView.RestartClick", "wait 2");
            Services.PlayToGameOver();
            Assert.Equal(ScreenIds.GameOverPopup._ScreenId, TestGame.Top);
            TestGame.Run("wait 300", "click GameOverPopupView.RestartClick", "wait 2");
            Services.PlayToGameOver();
            TestGame.Run("click RateUsMediator.RateClicked", "back", "wait 300", "click GameOverPopupView.RestartClick", "wait 2");
            Services.PlayToGameOver();
            Assert.Equal(ScreenIds.GameOverPopup._ScreenId, TestGame.Top);
            Assert.Equal(1, SimpleLocalStorage.Get<GameStateVO>("GameState").RateUsDialogRated);
        }

        [Fact]
        public void AnUpdateRequiredByTheServerShowsItsPopupOnceAndTheUpdatedAppRecordsItsReward()
        {
            var folder = TestGame.NewDataFolder();
            TestGame.Start(folder);
            Assert.Equal(ScreenIds.BaseAppScreen._ScreenId, TestGame.Top);

            // The server requires version 41 while the app reports 40, so the update popup is due.
            // Its one impression is logged.
            using (Services.Serve("{'Version':80,'AppVersionRequired':41}"))
            {
                TestGame.Start(folder);
                Services.WaitFor(() => TestGame.Top == ScreenIds.UpdateVersionPopup._ScreenId);
                Assert.Equal(ScreenIds.UpdateVersionPopup._ScreenId, TestGame.Top);
                Assert.Equal(1, m_Log.Count("event UpdateVersion Impresion"));
                TestGame.Run("back");
                // A restart with the same folder and the same server no longer shows the popup.
                TestGame.Start(folder);
                Assert.Equal(ScreenIds.BaseAppScreen._ScreenId, TestGame.Top);
            }
            var state = SimpleLocalStorage.Get<CheckUpdateVO>(CheckUpdateMediator.CHECK_UPDATE_ID);
            Assert.True(state._RewardedUpdate);
            Assert.Equal(40, state._OldVersion);

            // Pretends the app was updated. The finally block restores 40 so later tests see the
            // normal version.
            SettingsConstats.APP_VERSION = 41;
            try
            {
                TestGame.Start(folder);
            }
            finally
            {
                SettingsConstats.APP_VERSION = 40;
            }
            Assert.Equal(ScreenIds.BaseAppScreen._ScreenId, TestGame.Top);
            // On the first start at 41, the install is logged once, the pending reward flag is
            // cleared and the update timer is removed.
            Assert.Equal(1, m_Log.Count("event UpdateVersion Installed"));
            Assert.False(GameModel.Instance._CheckUpdateState._RewardedUpdate);
            Assert.False(TimeManager.Instance.IsExist(CheckUpdateMediator.CHECK_UPDATE_ID));
        }

        [Fact]
        public void CrossPromoShowsFromItsSessionAtStartAndInGameAndCountsImpressions()
        {
            var folder = TestGame.NewDataFolder();
            using (Services.Serve("{'Version':80,'AppVersionRequired':32," + Promo + "}"))
            {
                // This is the first session, below ShowFromSession 2, so no cross-promo popup
                // shows at start.
                TestGame.Start(folder);
                Services.WaitFor(() => ConfigVersion == 80);
                Assert.Equal(ScreenIds.BaseAppScreen._ScreenId, TestGame.Top);
            }

            Services.StartAs(folder, ServerModel.Instance._CurrentCompany);
            Assert.Equal(ScreenIds.CrossPromoGamePopup._ScreenId, TestGame.Top);
            // The popup opens at the start of the later session, yet no impression has been
            // counted when it is first checked.
            Assert.Equal(0, GameModel.Instance._CrossPromoState.ImpressionTotal);
            TestGame.Run("back");
            TestGame.StartSinglePlayer(3, 0);
            Services.PlayToGameOver();
            Assert.Equal(ScreenIds.CrossPromoGamePopup._ScreenId, TestGame.Top);
            // After back and a full game, the popup opens again in game, and the stored total is
            // now 1.
            Assert.Equal(1, SimpleLocalStorage.Get<CrossPromoVO>("CrossPromoId").ImpressionTotal);
        }
    }
}
