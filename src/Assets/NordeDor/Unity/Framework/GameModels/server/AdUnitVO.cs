/*
 * Serializable ad unit entry pairing an ad network and an ad type with an integer priority.
 */
using System;
using Assets.External_Assets.Utils.components;
 

namespace Assets.NordeDor.Unity.Framework.GameModels.server
{
	[Serializable]
	public class AdUnitVO
	{

		public AdNetwork _Network;
		public AdType _Type; 
		public int _Priority;

	}
}
