/*
 * Pairs a network and ad type with two delegates supplied by the creator; Show and IsLoaded just
 * invoke them, so both must be non-null or those calls throw.
 */
using System;

namespace Assets.External_Assets.Utils.components
{
    public class Ad : IAd
    {
        private Func<bool> m_showCall;
        private Func<bool> m_isLoaded;

        public Ad(AdNetwork network, AdType type, Func<bool> showCall, Func<bool> isLoaded)
        {
            _AdNetwork = network;
            _AdType = type;

            m_showCall = showCall;
            m_isLoaded = isLoaded;
        }

        public AdNetwork _AdNetwork { get; set; }
        public AdType _AdType { get; set; }

        public bool Show()
        {
            return m_showCall();
        }

        public bool IsLoaded()
        {
            return m_isLoaded();
        }
    }
}
