// Stand-in for the Google Mobile Ads Unity plug-in's callback delivery: the native SDK reports loads, closes and
// rewards some time after the call that caused them, never from inside it. Here they are queued and raised in the
// next frame step (EngineLoop.FrameSystems); an exception in a handler is logged as Unity logs it.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    internal static class AdEvents
    {
        private static readonly List<Action> s_Pending = new List<Action>();

        static AdEvents()
        {
            EngineLoop.FrameSystems += Deliver;
        }

        internal static void Post(Action callback)
        {
            s_Pending.Add(callback);
        }

        private static void Deliver()
        {
            if (s_Pending.Count == 0)
            {
                return;
            }
            var due = s_Pending.ToArray();
            s_Pending.Clear();
            foreach (var callback in due)
            {
                EngineLoop.Invoke(callback);
            }
        }
    }
}
