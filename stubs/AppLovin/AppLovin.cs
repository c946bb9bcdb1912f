// Stand-in for the legacy AppLovin Unity plug-in (global static class AppLovin). Every preload succeeds; events
// go, as the plug-in sends them with UnitySendMessage, to the listener GameObject's onAppLovinEventReceived(string)
// in the next frame step: "LOADEDINTER", "DISPLAYEDINTER", "HIDDENINTER", "LOADEDREWARDED", "DISPLAYEDREWARDED",
// "REWARDAPPROVEDINFO|<amount>|<currency>", "HIDDENREWARDED". Each Show writes one line to the log and the ad
// closes at once; a shown ad must be preloaded again before its next Show.
using UnityEngine;

public static class AppLovin
{
    /// <summary>The method the plug-in calls on the listener GameObject.</summary>
    public const string EventMethod = "onAppLovinEventReceived";

    private static string s_SdkKey;
    private static string s_Listener;
    private static bool s_InterstitialLoading;
    private static bool s_InterstitialLoaded;
    private static bool s_RewardedLoading;
    private static bool s_RewardedLoaded;

    public static void InitializeSdk()
    {
        // The SDK starts with the app here; there is nothing to set up.
    }

    public static void SetSdkKey(string sdkKey)
    {
        s_SdkKey = sdkKey;
    }

    public static void SetUnityAdListener(string gameObjectName)
    {
        s_Listener = gameObjectName;
    }

    public static void PreloadInterstitial()
    {
        if (s_InterstitialLoading || s_InterstitialLoaded)
        {
            return;
        }
        s_InterstitialLoading = true;
        EngineLoop.Post(() =>
        {
            s_InterstitialLoading = false;
            s_InterstitialLoaded = true;
            Send("LOADEDINTER");
        });
    }

    public static bool HasPreloadedInterstitial()
    {
        return s_InterstitialLoaded;
    }

    public static void ShowInterstitial()
    {
        if (!s_InterstitialLoaded)
        {
            Debug.Log("[ads] AppLovin interstitial not loaded, nothing shown " + s_SdkKey);
            return;
        }
        s_InterstitialLoaded = false;
        Debug.Log("[ads] AppLovin interstitial shown " + s_SdkKey);
        EngineLoop.Post(() => Send("DISPLAYEDINTER"));
        EngineLoop.Post(() => Send("HIDDENINTER"));
    }

    public static void LoadRewardedInterstitial()
    {
        if (s_RewardedLoading || s_RewardedLoaded)
        {
            return;
        }
        s_RewardedLoading = true;
        EngineLoop.Post(() =>
        {
            s_RewardedLoading = false;
            s_RewardedLoaded = true;
            Send("LOADEDREWARDED");
        });
    }

    public static bool IsIncentInterstitialReady()
    {
        return s_RewardedLoaded;
    }

    public static void ShowRewardedInterstitial()
    {
        if (!s_RewardedLoaded)
        {
            Debug.Log("[ads] AppLovin rewarded video not loaded, nothing shown " + s_SdkKey);
            return;
        }
        s_RewardedLoaded = false;
        Debug.Log("[ads] AppLovin rewarded video shown " + s_SdkKey);
        EngineLoop.Post(() => Send("DISPLAYEDREWARDED"));
        EngineLoop.Post(() => Send("REWARDAPPROVEDINFO|1|reward"));
        EngineLoop.Post(() => Send("HIDDENREWARDED"));
    }

    private static void Send(string adEvent)
    {
        if (string.IsNullOrEmpty(s_Listener))
        {
            return;
        }
        var listener = GameObject.Find(s_Listener);
        if (listener != null)
        {
            listener.SendMessage(EventMethod, adEvent, SendMessageOptions.DontRequireReceiver);
        }
    }
}
