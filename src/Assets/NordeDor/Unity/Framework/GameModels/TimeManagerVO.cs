/*
 * Serializable holder of the timers that TimeManager reads and writes, keyed by timer id.
 */
using System;
using System.Collections.Generic;
using Assets.Main.src.app.utils.timeManager;

namespace Assets.NordeDor.Unity.Framework.GameModels
{
    [Serializable]
    public class TimeManagerVO
    {
        public Dictionary<string, TimerInfoVO> _Timers = new Dictionary<string, TimerInfoVO>();
    }
}
