/*
 * Serializable level progress with stars, lock and completion flags; ID defaults to -1.
 */
using System;


namespace Assets.NordeDor.Unity.Framework.GameModels
{
	[Serializable]
	public class Level
	{
		public int ID = -1;
		public int _Stars;
		public bool _IsLocked;
		public bool _Completed;

	}
}
