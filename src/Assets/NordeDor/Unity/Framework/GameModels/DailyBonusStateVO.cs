/*
 * Serializable daily bonus state: last pickup time and consecutive days picked.
 */
using System;
using UnityEngine;

namespace Assets.NordeDor.Unity.Framework.GameModels {
	[Serializable]
	public class DailyBonusStateVO {
		public DateTime _LastPickup;
		public int _ConsecutiveDaysPicked;
	}
}
