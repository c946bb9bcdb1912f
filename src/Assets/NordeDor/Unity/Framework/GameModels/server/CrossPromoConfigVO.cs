/*
 * Serializable cross-promo settings; the defaults are disabled, 5 impressions per session, 30 in
 * total, and a start from session 10, plus an optional package override and type codes.
 */
using System;


namespace Assets.NordeDor.Unity.Framework.GameModels.server
{
	[Serializable]
	public class CrossPromoConfigVO
	{
		public bool Enabled = false;
		public float EnabledSessionStart = 0;
		public float EnabledSessionEnd = 0;
		public float EnabledInGame = 0;
		public int MaxImpressionOnSession = 5;
		public int MaxImpressionTotal = 30;
		public int ShowFromSession = 10;
		public string OverrideCrossPromoPackageName = string.Empty;
		public int[] Types;

	}
}
