/*
 * Collects compile-time constants: string keys for ad network app ids and SDK credentials, keys
 * for banner, video, Interest and native ad slots, an integer timeout for full-screen ads, and
 * Unity Ads identifiers.
 */
namespace Assets.External_Assets.Utils.ads
{
    /// <summary>
    /// Has only const members, read as AdsConstants.NAME without creating an instance.
    /// </summary>
    public class AdsConstants
    {
        /// <summary>
        /// Ad colony app
        /// </summary>
        public const string ADCOLONY_APP_TS_ID = "ADCOLONY_TS_APP_ID";

        public const string ADCOLONY_APP_AS_ID = "ADCOLONY_AS_APP_ID";

        public const string ADCONOLNY_VIDEO_UNSKIPABLE_KEY = "AdColonyUnskipable";
        public const string ADCOLONY_INTERST = "AdColonyInterest";

        /// <summary>
        /// LEAD VOLT
        /// </summary>
        public const string LEADBOLT_APP_ID = "LEADBOLT_APP_ID";

        /// <summary>
        /// AppLovin ads
        /// </summary>
        public const string APPLOVIN_SDK_KEY = "AppLovinSDKKey";

        public const string CHARTBOOST_APP_ID = "ChartboostAppId";

        public const string CHARTBOOST_APP_SIGNATURE = "ChartboostAppSignature";
        /// <summary>
        /// Bannery Ads
        /// </summary>
        public const string BANNER_SMART_KEY = "BannerSmart";
        public const string BANNER_CLASSIC_KEY = "BannerClasic";
        public const string BANNER_CLASSIC_FALLBACK_KEY = "BannerClasicFallback";
        public const string BANNER_NATIVE_KEY = "BannerNative";
        public const string BANNER_NATIVE_FALLBACK_KEY = "BannerNativeFallback";
        /// <summary>
        /// videos 
        /// </summary>
        public const string VIDEO_SKIPABLE_1_KEY = "SkipableVideo1";
        public const string VIDEO_SKIPABLE_2_KEY = "SkipableVideo2";
        public const string VIDEO_UNSKIPABLE_1_KEY = "UnskipableVideo1";
        public const string VIDEO_UNSKIPABLE_2_KEY = "UnskipableVideo2";
        public const string REWARDER_VIDEO_UNSKIPABLE_KEY = "RewardedVideo";
        /// <summary>
        /// interst
        /// </summary>
        public const string INTEREST_KEY = "Interest";
        public const string PRIORITY_INTEREST_KEY = "PriorityInterest";
        public const string INTEREST_NATIVE_KEY = "InterestNative";
        public const string DESIGNED_NATIVE_KEY = "DesignedNative";
        /// <summary>
        /// fullscreen add timeout
        /// </summary>
        public const int FULLSCREEN_AD_TIMEOUT = 75;

        public const string UNITY_REWARDED_VIDEO_ZONE_ID = "rewardedVideo";
        public const string UNITY_APP_ID = "UNITY_GAME_ID";
        public const string UNITY_PROJECT_ID = "UNITY_PROJECT_ID";
    }
}
