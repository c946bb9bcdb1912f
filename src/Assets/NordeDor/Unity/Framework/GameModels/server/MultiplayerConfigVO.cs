/*
 * Serializable multiplayer settings: quick and host games off by default, win reward 5, lose
 * penalty 2.
 */
using System;


namespace Assets.NordeDor.Unity.Framework.GameModels.server
{
	[Serializable]
	public class MultiplayerConfigVO
	{
		public bool EnableQuickGameMultiplayer = false;
		public bool EnableHostGameMultiplayer = false;
		public int RewardForGameWon = 5;
		public int PenaltyForGameLose = 2;
	}
}
