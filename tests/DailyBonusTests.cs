/*
 * Drives the shop screen's daily bonus through the test host, restarting on one data folder so
 * that the saved timer and boost counts carry from one start to the next. On the first start there
 * is no daily bonus timer, so the panel is locked and shows the localized unlock prompt. Creating
 * the timer with a past expiry and restarting makes the bonus available. Scripted clicks and waits
 * then pick boxes, and the test checks the saved Inspector count, the locked overlay and a fresh
 * countdown just under a day. A final restart shows that all of these persisted.
 */
using Assets.Main.src.app.utils.timeManager;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Assets.Scripts.src.app.model;
using Assets.Scripts.src.app.screens.screen.ShopScreen;
using Assets.Scripts.src.app.ui.Boosts;
using Assets.Scripts.src.game.def;
using I2.Loc;
using Tests.Support;
using Xunit;

namespace Tests
{
    /// <summary>The daily bonus of the shop screen: locked, picked once its timer has run out, then counting down.</summary>
    public class DailyBonusTests
    {
        [Fact]
        public void ARunOutTimerLetsThePlayerPickABoxWhoseBoostIsSavedAndTheTimerCountsDown()
        {
            // Every start in this test reuses this folder, which is what lets the timer and boosts
            // from one start reach the next.
            var folder = TestGame.NewDataFolder();
            TestGame.Start(folder);
            var panel = OpenShop();
            Assert.False(panel._BonusAvaliable);
            Assert.Equal(ScriptLocalization.Get("PleasePlayToUnlockBoosts"), panel._DailyBonusTimer.text);

            // A negative length gives a timer that has already run out; the test restarts and
            // reopens the shop before checking that the panel offers the bonus.
            TimeManager.Instance.CreateTimer(GameConstants.DAILY_BONUS_TIMER_KEY, -1);
            TestGame.Start(folder);
            panel = OpenShop();
            Assert.True(panel._BonusAvaliable);
            Assert.True(panel._TriggerDailyBonusButton.gameObject.activeSelf);
            Assert.False(panel._LockedDailyBonus.activeSelf);

            // The trigger, one pick of Box2 and an eight-second wait still leave the Inspector
            // count at 0. It reaches 2 only after the further selections on the next line, and
            // Rewind stays 0.
            TestGame.Run("click DailyBonusPanelScript.TrigerDailyBonus", "click DailyBonusPanelScript.BonusSelected Box2", "wait 8");
            Assert.Equal(0, GameModel.Instance._GameState._TicTacToeGameState._Boosts[BoostType.Inspector]);
            TestGame.Run("click DailyBonusPanelScript.BonusSelected Box2", "wait 5", "click DailyBonusPanelScript.BonusSelected Box1", "wait 5");
            Assert.Equal(2, GameModel.Instance._GameState._TicTacToeGameState._Boosts[BoostType.Inspector]);
            Assert.Equal(0, GameModel.Instance._GameState._TicTacToeGameState._Boosts[BoostType.Rewind]);
            // Once a box has been taken, the locked overlay comes back.
            Assert.True(panel._LockedDailyBonus.activeSelf);
            // A countdown text starting with 23:59 means a timer of about a day began when the
            // bonus was taken.
            Assert.StartsWith("23:59:", panel._DailyBonusTimer.text);

            // Restarting on the same folder shows that the boost count and the running timer were
            // saved: the bonus is unavailable and its trigger button is hidden.
            TestGame.Start(folder);
            Assert.Equal(2, GameModel.Instance._GameState._TicTacToeGameState._Boosts[BoostType.Inspector]);
            panel = OpenShop();
            Assert.False(panel._BonusAvaliable);
            Assert.False(panel._TriggerDailyBonusButton.gameObject.activeSelf);
            Assert.StartsWith("23:59:", panel._DailyBonusTimer.text);
            // Back from the shop returns to the main screen.
            TestGame.Run("back", "wait 1");
            Assert.Equal(ScreenIds.BaseAppScreen._ScreenId, TestGame.Screen);
        }

        /// <summary>The shop as a boost button whose boost has run out opens it.</summary>
        private static DailyBonusPanelScript OpenShop()
        {
            ScreenHolder.Instance.ShowScreen(ScreenIds.ShopScreen);
            TestGame.Run("wait 1");
            Assert.Equal(ScreenIds.ShopScreen._ScreenId, TestGame.Screen);
            return TestGame.Active<DailyBonusPanelScript>();
        }
    }
}
