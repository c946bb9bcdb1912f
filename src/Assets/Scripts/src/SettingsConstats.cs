/*
 * Holds the app's settings: ad-network app ids, placement keys that AdsIds looks up, remote-config
 * and coupon endpoints, a built-in server config string, the app version and the store link. Most
 * are compile-time constants; APP_VERSION and the cross-promo fields are mutable statics.
 */
namespace Assets.Scripts.src
{
  public class SettingsConstats
  {
    public const string ADCOLONY_APP_TS_ID = "ADCOLONY_APP_ID_PLACEHOLDER_1";
    public const string ADCOLONY_APP_AS_ID = "ADCOLONY_APP_ID_PLACEHOLDER_2";
    /// <summary>
    /// This and the keys below are lookup keys for AdsIds, not network ids. Only seven of them have
    /// entries there, so passing any other key to GetAdId throws.
    /// </summary>
    public const string ADCONOLNY_VIDEO_UNSKIPABLE_KEY = "AdColonyUnskipable";
    public const string ADCOLONY_INTERST = "AdColonyInterest";

    public const string LEADBOLT_APP_ID = "LEADBOLT_APP_ID_PLACEHOLDER";

    public const string APPLOVIN_SDK_KEY = "AppLovinSDKKey";

    public const string CHARTBOOST_APP_ID = "ChartboostAppId";
    public const string CHARTBOOST_APP_SIGNATURE = "ChartboostAppSignature";

    public const string BANNER_SMART_KEY = "BannerSmart";
    public const string BANNER_CLASSIC_KEY = "BannerClasic";
    public const string BANNER_CLASSIC_FALLBACK_KEY = "BannerClasicFallback";
    public const string BANNER_NATIVE_KEY = "BannerNative";
    public const string BANNER_NATIVE_FALLBACK_KEY = "BannerNativeFallback";
    public const string VIDEO_SKIPABLE_1_KEY = "SkipableVideo1";
    public const string VIDEO_SKIPABLE_2_KEY = "SkipableVideo2";
    public const string VIDEO_UNSKIPABLE_1_KEY = "UnskipableVideo1";
    public const string VIDEO_UNSKIPABLE_2_KEY = "UnskipableVideo2";
    public const string REWARDER_VIDEO_UNSKIPABLE_KEY = "RewardedVideo";
    public const string INTEREST_KEY = "Interest";
    public const string PRIORITY_INTEREST_KEY = "PriorityInterest";
    public const string INTEREST_NATIVE_KEY = "InterestNative";
    public const string DESIGNED_NATIVE_KEY = "DesignedNative";

    public const int FULLSCREEN_AD_TIMEOUT = 30;


    public const string UNITY_REWARDED_VIDEO_ZONE_ID = "rewardedVideo";
    public const string UNITY_APP_ID = "UNITY_GAME_ID_PLACEHOLDER";
    public const string UNITY_PROJECT_ID = "UNITY_PROJECT_ID_PLACEHOLDER";

    /// <summary>
    /// A composite format string for two arguments, version first and company second, matching its
    /// query names.
    /// </summary>
    public const string ServerUrl = "http://config.example/tictactoe/serverConfigv2.php?v={0}&company={1}";
    /// <summary>
    /// A single-quoted JSON-like document, so its parser must accept single quotes. It carries the
    /// ad network priorities, ad timeouts, cross-promo limits and multiplayer rewards.
    /// </summary>
    public const string DEFAULT_SERVER_CONFIG = "{'Version':78,'AppVersionRequired':32,'ShowUpdateMessage':false,'UpdateMessage':'- minor bug fixes \n- added multiplayer','CrossPromoConfig':{'Enabled':false,'MaxImpressionOnSession':5,'MaxImpressionTotal':30,'ShowFromSession':10,'EnabledSessionStart':0.0,'EnabledSessionEnd':0.0,'EnabledInGame':0.0,'OverrideCrossPromoPackageName':'','Types':null},'AdsConfig':{'AppLovinInterestAdsOnOff':false,'FullscreenAdsTimeout':60,'ExitAddTimeout':10 , '_InterestsPriority': [{'_Network':'AdMob', '_Type':'PriorityInterest', '_Priority':1 }, {'_Network':'AppLovin', '_Type':'Interest', '_Priority':2 }, {'_Network':'UnityAds', '_Type':'Interest', '_Priority':3 }, {'_Network':'AdColony', '_Type':'Interest', '_Priority':4 }, {'_Network':'AdMob', '_Type':'Interest', '_Priority':5 }], '_RewardedVideoPriority':['AppLovin', 'AdColony', 'UnityAds','AdMob']}, 'MultiplayerConfig':{'EnableQuickGameMultiplayer':true, 'EnableHostGameMultiplayer':true, 'RewardForGameWon':5,'PenaltyForGameLose':2}}";
    /// <summary>
    /// Ends at k=, so the coupon value is concatenated straight onto the end.
    /// </summary>
    public const string CouponServerUrl = "http://config.example/bubbla/coupons.php?k=";
    /// <summary>
    /// static rather than const, so it can be assigned at runtime and callers read the current
    /// value instead of an inlined one.
    /// </summary>
    public static int APP_VERSION = 40;

    public const string StoreUrl = "https://play.google.com/store/apps/details?id=com.example.tictactoe.free.puzzle";

    /// <summary>
    /// Mutable statics, unlike the constants above, so they can be assigned at runtime.
    /// </summary>
    public static string CrossPromoPackage = string.Empty;
    public static string CrossPromoUrl = string.Empty;

  }
}
