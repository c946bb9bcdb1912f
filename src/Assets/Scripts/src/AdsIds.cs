/*
 * Maps ad-placement keys from SettingsConstats to network identifiers, with one table per company.
 * GetAdId picks the table from its Company argument and indexes it directly, so callers must pass
 * a key present in that table. Both tables hold the same seven keys.
 */
using System.Collections.Generic;
using Assets.Main.src.app.components;

namespace Assets.Scripts.src
{
  public static class AdsIds
  {
    /// <summary>
    /// Keyed by SettingsConstats names. A key not listed here, such as BANNER_CLASSIC_KEY, makes
    /// the indexer throw KeyNotFoundException.
    /// </summary>
    private static readonly Dictionary<string, string> m_AdsIdsDrareRex = new Dictionary<string, string>
                                                                           {
                                                                           {SettingsConstats.ADCONOLNY_VIDEO_UNSKIPABLE_KEY,  "ADCOLONY_ZONE_ID_PLACEHOLDER"},
                                                                           {SettingsConstats.ADCOLONY_INTERST, "ADCOLONY_ZONE_ID_PLACEHOLDER"},
                                                                           {SettingsConstats.BANNER_SMART_KEY, "ADMOB_AD_UNIT_ID_PLACEHOLDER"},
                                                                           {SettingsConstats.INTEREST_KEY, "ADMOB_AD_UNIT_ID_PLACEHOLDER"},
                                                                           {SettingsConstats.PRIORITY_INTEREST_KEY, "ADMOB_AD_UNIT_ID_PLACEHOLDER"},
                                                                           {SettingsConstats.REWARDER_VIDEO_UNSKIPABLE_KEY, "ADMOB_AD_UNIT_ID_PLACEHOLDER"},
                                                                           {SettingsConstats.APPLOVIN_SDK_KEY, "APPLOVIN_SDK_KEY_PLACEHOLDER"},
                                                                           };

    /// <summary>
    /// Used only for GalmeBex. It keeps the same key set as the other table, so a key that works
    /// for one company works for both.
    /// </summary>
    private static readonly Dictionary<string, string> m_adsIdsGalmeBexs = new Dictionary<string, string>
                                                                           {
                                                                           {SettingsConstats.ADCONOLNY_VIDEO_UNSKIPABLE_KEY, "ADCOLONY_ZONE_ID_PLACEHOLDER"},
                                                                           {SettingsConstats.ADCOLONY_INTERST, "ADCOLONY_ZONE_ID_PLACEHOLDER"},
                                                                           {SettingsConstats.BANNER_SMART_KEY, "ADMOB_AD_UNIT_ID_PLACEHOLDER"},
                                                                           {SettingsConstats.INTEREST_KEY, "ADMOB_AD_UNIT_ID_PLACEHOLDER"},
                                                                           {SettingsConstats.PRIORITY_INTEREST_KEY, "ADMOB_AD_UNIT_ID_PLACEHOLDER"},
                                                                           {SettingsConstats.REWARDER_VIDEO_UNSKIPABLE_KEY, "ADMOB_AD_UNIT_ID_PLACEHOLDER"},
                                                                           {SettingsConstats.APPLOVIN_SDK_KEY, "APPLOVIN_SDK_KEY_PLACEHOLDER"},
                                                                           };

    public static string GetAdId(string key, Company company)
    {
      // NotSpecified is rejected with ArgumentException before any lookup, rather than falling
      // through to the default table.
      if (company == Company.NotSpecified)
        throw new System.ArgumentException("Not Specified Company");

      if (company == Company.GalmeBex)
        return m_adsIdsGalmeBexs[key];

      // Every Company value other than NotSpecified and GalmeBex ends up here.
      return m_AdsIdsDrareRex[key];
    }
  }
}
