/*
 * Defines what an ad object offers: a network tag and an ad type tag, both readable and writable,
 * a loaded check, and a Show call that returns a bool.
 */
using UnityEngine;

namespace Assets.External_Assets.Utils.components
{
    public enum AdNetwork
    {
        NotSpecified,
        AdMob,
        AdColony,
        AppLovin,
        UnityAds
    }

    public enum AdType
    {
        NotSpecified,
        Banner,
        Interest,
        PriorityInterest,
        Video,
        RewardedVideo,
        RewardedInterest,
    }

    public interface IAd
    {
        AdNetwork _AdNetwork { get; set; }
        AdType _AdType { get; set; }

        bool Show();
        bool IsLoaded();
    }
}
