/*
 * Wraps one DateTime in a serializable class for serializing as an object.
 */
using System;


namespace Assets.NordeDor.Unity.Framework.GameModels
{
	[Serializable]
	public class DateTimeSerializeVO
	{
		public DateTime DateTime;

	}
}
