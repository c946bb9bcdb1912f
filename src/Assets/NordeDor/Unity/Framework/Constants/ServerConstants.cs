using System;

namespace Assets.NordeDor.Unity.Framework.Constants
{
    /// <summary>
    /// Constants related with the server behavour
    /// </summary>
	public class ServerConstants
	{
        /// <summary>
        /// URL of server config, takes parameters:
        /// 0 - version (mjava tool)
        /// 1 - company (mcompany tool)
        /// </summary>
        public const string ServerUrl = "http://configserver.example/tictactoe/serverConfigv2.php?v={0}&company={1}";
        public static int APP_VERSION = 40; // Coule be uploade by file (Assets/Resources/AppVersion.txt), or manually type number
        /// <summary>
        /// Just a placholder for default server config request in a serialized fromat.
        /// Used only when editor is played or connction is nut absilable. It is necessary to copy/paste
        /// the string from server payload manually after hange oh server object.
        /// That kind of egg is lithe bit akward, but it can't be replaced
        /// with a file version because in the runtime is nesseray access to data during initalization,
        /// when file versions can't be used. </summary>
        public const string DEFAULT_SERVER_CONFIG = "{'Version':78,'AppVersionRequired':32,'ShowUpdateMessage':false,'UpdateMessage':'- minor bug fixes \n- added multiplayer','CrossPromoConfig':{'Enabled':false,'MaxImpressionOnSession':5,'MaxImpressionTotal':30,'ShowFromSession':10,'EnabledSessionStart':0.0,'EnabledSessionEnd':0.0,'EnabledInGame':0.0,'OverrideCrossPromoPackageName':'','Types':null},'AdsConfig':{'AppLovinInterestAdsOnOff':false,'FullscreenAdsTimeout':60,'ExitAddTimeout':10 , '_InterestsPriority': [{'_Network':'AdMob', '_Type':'PriorityInterest', '_Priority':1 }, {'_Network':'AppLovin', '_Type':'Interest', '_Priority':2 }, {'_Network':'UnityAds', '_Type':'Interest', '_Priority':3 }, {'_Network':'AdColony', '_Type':'Interest', '_Priority':4 }, {'_Network':'AdMob', '_Type':'Interest', '_Priority':5 }], '_RewardedVideoPriority':['AppLovin', 'AdColony', 'UnityAds','AdMob']}, 'MultiplayerConfig':{'EnableQuickGameMultiplayer':true, 'EnableHostGameMultiplayer':true, 'RewardForGameWon':5,'PenaltyForGameLose':2}}";
    }
}
