/*
 * Checks three rules with plain assertions: which empty cells give the AI a fork on a 3x3
 * LineBoard, that a timeout with a repeat count of 0 or 1 fires exactly once, and that a hidden
 * banner comes back after twenty seconds in each of two rounds.
 */
using System.Linq;
using Assets.Main.src.app.components;
using Assets.Main.src.app.utils.timeoutManager;
using Assets.Scripts.src.game.ai.TaldaDor;
using Tests.Support;
using Xunit;
using Vector2 = Assets.Scripts.src.game.ai.TaldaDor.Vector2;

namespace Tests
{
    /// <summary>Rules the AI and the game loop rest on: forks on the AI's line board, delayed actions.</summary>
    public class RulesTests
    {
        [Fact]
        public void ForksAreFoundOnA3x3Board()
        {
            var board = new LineBoard(3, 3, 3);
            board.Play(new Vector2(0, 0), Figure.AI);
            board.Play(new Vector2(1, 1), Figure.player);
            board.Play(new Vector2(2, 2), Figure.AI);

            // The AI holds opposite corners (0,0) and (2,2) and the player holds the centre, so
            // only the two empty corners are expected. OrderBy sorts the tuples, so the order
            // GetForks returns them in does not matter.
            Assert.Equal(new[] { (0, 2), (2, 0) }, board.GetForks(Figure.AI).Select(t => (t.X, t.Y)).OrderBy(p => p));
            Assert.Empty(board.GetForks(Figure.player));
        }

        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        public void ATimeoutOfZeroOrOneTimesRunsOnce(int times)
        {
            // Reset clears pending timeouts left by earlier tests, so only this timeout can change
            // runs.
            TestGame.Reset();
            var runs = 0;
            TimeoutSingleton.Add(0.45f, () => runs++, times);
            for (var frame = 0; frame < 30; frame++)
            {
                UnityEngine.EngineLoop.Frame(0.1f);
                TimeoutSingleton.XUpdateFunction();
                // Each pass adds 0.1 s before ticking the timeouts. After passes 0 to 3 (0.4 s)
                // the 0.45 s timeout has not fired; on pass 4 (0.5 s) it fires. The remaining 25
                // passes show it does not fire again.
                Assert.Equal(frame < 4 ? 0 : 1, runs);
            }
        }

        [Fact]
        public void TheBannerComesBackEveryTwentySecondsForEver()
        {
            TestGame.Start();
            TestGame.Run("wait 6");
            // The first round follows the 6 s wait after start. The second round shows the cycle
            // starts again after each hide.
            for (var round = 0; round < 2; round++)
            {
                AdsHelper.Instance.HideBanner();
                TestGame.Run("wait 18");
                Assert.False(AdsHelper.Instance._AdMobBannerState._Visible);
                TestGame.Run("wait 2");
                Assert.True(AdsHelper.Instance._AdMobBannerState._Visible);
            }
        }
    }
}
