/*
 * A lazily created singleton that checks Unity's reachability each time IsInternetAvailable is
 * read, and dispatches CHANGE_STATUS only when the result differs from the previous read.
 */
using strange.extensions.signal.impl;
using UnityEngine;

namespace Assets.External_Assets.Utils
{
    /// <summary>Whether the device can reach the network; CHANGE_STATUS tells when that changes.</summary>
    public class InternetChecker
    {
        private static InternetChecker m_Instance;

        private bool? m_LastStatus;

        public Signal<bool> CHANGE_STATUS = new Signal<bool>();

        public static InternetChecker Instance
        {
            get { return m_Instance ?? (m_Instance = new InternetChecker()); }
        }

        public bool IsInternetAvailable
        {
            get
            {
                // A change is noticed only when this property is read. The first read just records
                // the state without dispatching, because there is nothing yet to compare it with.
                var available = Application.internetReachability != NetworkReachability.NotReachable;
                if (m_LastStatus.HasValue && m_LastStatus.Value != available)
                {
                    CHANGE_STATUS.Dispatch(available);
                }
                m_LastStatus = available;
                return available;
            }
        }
    }
}
