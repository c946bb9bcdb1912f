/*
 * Maps an ad-slot key to a unit identifier or SDK key for one of two company configurations. Both
 * tables hold the same seven keys, so a key that resolves for one company also resolves for the
 * other.
 */
using System.Collections.Generic;
using Assets.Main.src.app.components;

namespace Assets.External_Assets.Utils.ads
{
    public static class AdsIds
    {
        #region vars
        private static readonly Dictionary<string, string> m_AdsIdsDrareRex = new Dictionary<string, string>
        {
            {"AdColonyUnskipable", "YOUR_ADCOLONY_UNSKIPABLE_ZONE_ID_1"},
            {"AdColonyInterest", "YOUR_ADCOLONY_INTEREST_ZONE_ID_1"},
            {"BannerSmart", "YOUR_ADMOB_BANNER_UNIT_ID_1"},
            {"Interest", "YOUR_ADMOB_INTERSTITIAL_UNIT_ID_1"},
            {"PriorityInterest", "YOUR_ADMOB_PRIORITY_INTERSTITIAL_UNIT_ID_1"},
            {"RewardedVideo", "YOUR_ADMOB_REWARDED_VIDEO_UNIT_ID_1"},
            {"AppLovinSDKKey", "YOUR_APPLOVIN_SDK_KEY_1"}
        };


        private static readonly Dictionary<string, string> m_adsIdsGalmeBexs = new Dictionary<string, string>
        {
            {"AdColonyUnskipable", "YOUR_ADCOLONY_UNSKIPABLE_ZONE_ID_2"},
            {"AdColonyInterest", "YOUR_ADCOLONY_INTEREST_ZONE_ID_2"},
            {"BannerSmart", "YOUR_ADMOB_BANNER_UNIT_ID_2"},
            {"Interest", "YOUR_ADMOB_INTERSTITIAL_UNIT_ID_2"},
            {"PriorityInterest", "YOUR_ADMOB_PRIORITY_INTERSTITIAL_UNIT_ID_2"},
            {"RewardedVideo", "YOUR_ADMOB_REWARDED_VIDEO_UNIT_ID_2"},
            {"AppLovinSDKKey", "YOUR_APPLOVIN_SDK_KEY_2"}
        };
        #endregion
        /// <summary>
        /// Company.NotSpecified throws ArgumentException. Company.GalmeBex reads the second table,
        /// and every other value reads the first. A key outside the table throws
        /// KeyNotFoundException from the dictionary indexer: GetAdId("Banner", ...) fails, because
        /// only "BannerSmart" exists.
        /// </summary>
        public static string GetAdId(string key, Company company)
        {
            if (company == Company.NotSpecified)
            {
                throw new System.ArgumentException("Not Specified Company");
            }
            if (company == Company.GalmeBex)
            {
                return m_adsIdsGalmeBexs[key];
            }
            return m_AdsIdsDrareRex[key];
        }
    }
}
