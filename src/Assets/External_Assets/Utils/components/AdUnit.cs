/*
 * Serializable record of an ad network, ad type and integer priority.
 */
using System;

namespace Assets.External_Assets.Utils.components
{
    [Serializable]
    public class AdUnit
    {
        public AdNetwork _Network;
        public AdType _Type;
        public int _Priority;
    }
}
