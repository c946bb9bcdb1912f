/*
 * Serializable ad timing and share settings; per the inline notes, the delays are in seconds and
 * the shares in percent, with defaults of 45, 105, 60 and 50.
 */
using System;


namespace Assets.NordeDor.Unity.Framework.GameModels.server
{
	[Serializable]
	public class ServerAdsConfigVO
	{
		public int StartFromSession=0;
		public int DelayOnStart=45; //sec

		public int InterestialDelay=105;//sec

		public int InterestialExitDelay=60;//sec

		public int InterestialBackButonDelay=60;//sec

		public int InterestialAdmobShare=50;//%
		public int InterestialStartupShare=50;//%
		public int VideoUnityShare=50;//%
		public int VideoAdColonyShare=50;//%
 
	}
}
