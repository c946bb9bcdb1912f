/*
 * Serializable flag for a rewarded update, plus a stored old version number.
 */
using System;


namespace Assets.NordeDor.Unity.Framework.GameModels
{
	[Serializable]
	public class CheckUpdateVO
	{
		public bool _RewardedUpdate;
		public int _OldVersion;
	}
}
