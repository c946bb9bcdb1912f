/*
 * Serializable cross-promo state: install state (initially NOTINSTALLED) and impression total.
 */
using System;
using UnityEngine;
 

namespace Assets.NordeDor.Unity.Framework.GameModels
{
	[Serializable]
	public class CrossPromoVO
	{
		public int InstallState = CrossPromoTrackState.NOTINSTALLED;
		public int ImpressionTotal;



	}


}
