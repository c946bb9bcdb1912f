/*
 * A serializable timer record whose expiry is checked against the clock on every read.
 */
using System;

namespace Assets.Main.src.app.utils.timeManager
{
    [Serializable]
    public class TimerInfoVO
    {
        public DateTime _ExpirateDateTime;

        public bool _IsExpired
        {
            get { return TimeManager.IsExpirated(_ExpirateDateTime); }
        }
    }
}
