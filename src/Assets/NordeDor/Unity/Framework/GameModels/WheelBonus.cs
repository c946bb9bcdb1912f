/*
 * Serializable wheel bonus entry: id, a bonus type of type T, and a value.
 */
using System;

namespace Assets.NordeDor.Unity.Framework.GameModels
{
	[Serializable]
	public class WheelBonus<T>
	{
		public int _Id;

		public T _BonusType;

		public int _Value;

	}
}
