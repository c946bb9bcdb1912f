/*
 * Serializable root server configuration that bundles version numbers, the cross-promo, ads and
 * multiplayer sub-configs, and an update message with its show flag.
 */
using System;


namespace Assets.NordeDor.Unity.Framework.GameModels.server
{
    [Serializable]
    public class ServerConfingVO
    {
        public int Version;
        public int AppVersionRequired;
        public CrossPromoConfigVO CrossPromoConfig;
        public AdsConfigVO AdsConfig;
        public MultiplayerConfigVO MultiplayerConfig;
        public bool ShowUpdateMessage;
        public string UpdateMessage;
    }
}
