using System;

namespace Assets.Main.src.app.utils.timeoutManager
{
    /// <summary>
    /// Delayed actions on the main thread. XUpdateFunction is ticked once a frame (MainContext hands it to
    /// UpdateSingleton); an action runs after its seconds, once for times 0 or 1, for ever for int.MaxValue.
    /// </summary>
    public static class TimeoutSingleton
    {
        private static readonly TimeoutEngine m_Engine = new TimeoutEngine();

        public static TimeoutElement Add(float seconds, Action action, int times = 1)
        {
            return m_Engine.Add(seconds, action, times);
        }

        public static void XUpdateFunction()
        {
            m_Engine.Update();
        }
    }
}
