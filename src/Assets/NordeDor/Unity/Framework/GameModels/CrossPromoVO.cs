using System;
using UnityEngine;
 

namespace Assets.NordeDor.Unity.Framework.GameModels
{
	[Serializable]
	public class CrossPromoVO
	{
		public int InstallState = -1;
		public int ImpressionTotal;



	}


}
