/*
 * Serializable ads settings: float timeouts defaulting to 75 and 20, priority lists for
 * interstitial units and rewarded-video networks, and an AppLovin toggle.
 */
using System;
using System.Collections.Generic;
using Assets.External_Assets.Utils.components;
 

namespace Assets.NordeDor.Unity.Framework.GameModels.server
{
	[Serializable]
	public class AdsConfigVO
	{
		public float FullscreenAdsTimeout = 75;
		public float ExitAddTimeout = 20;
        public List<AdUnitVO> _InterestsPriority;
        public List<AdNetwork> _RewardedVideoPriority;
		public bool AppLovinInterestAdsOnOff= true;
	}
}
