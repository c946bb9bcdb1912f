using System;
using Assets.NordeDor.Unity.Framework.GameModels;
using strange.extensions.signal.impl;

namespace Assets.Main.src.app.utils.timeManager
{
    /// <summary>
    /// Named timers with a UTC expiry, kept in a TimeManagerVO that the GameModel saves (SignalRefresh tells it
    /// to), so a timer goes on running across restarts.
    /// </summary>
    public class TimeManager
    {
        private readonly TimeManagerVO m_State;

        public Signal SignalRefresh = new Signal();

        public static TimeManager Instance { get; private set; }

        private TimeManager(TimeManagerVO state)
        {
            m_State = state;
        }

        public static void Init(TimeManagerVO state)
        {
            Instance = new TimeManager(state);
        }

        public void CreateTimer(string id, float seconds)
        {
            m_State._Timers[id] = new TimerInfoVO { _ExpirateDateTime = DateTime.UtcNow.AddSeconds(seconds) };
            SignalRefresh.Dispatch();
        }

        public bool IsExist(string id)
        {
            return m_State._Timers.ContainsKey(id);
        }

        public bool IsRunning(string id)
        {
            return IsExist(id) && !m_State._Timers[id]._IsExpired;
        }

        public TimerInfoVO GetTimerInfo(string id)
        {
            TimerInfoVO timer;
            return m_State._Timers.TryGetValue(id, out timer) ? timer : null;
        }

        public void RemoveTimer(string id)
        {
            if (m_State._Timers.Remove(id))
            {
                SignalRefresh.Dispatch();
            }
        }

        public static bool IsExpirated(DateTime utcTime)
        {
            return utcTime <= DateTime.UtcNow;
        }

        /// <summary>Seconds left until the timer expires (0 once it has).</summary>
        public static double GetTimerInfoExpireteTime(TimerInfoVO timer)
        {
            return Math.Max(0d, (timer._ExpirateDateTime - DateTime.UtcNow).TotalSeconds);
        }
    }
}
