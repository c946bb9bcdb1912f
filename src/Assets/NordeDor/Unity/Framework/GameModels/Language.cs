/*
 * Plain data for one language: index, code, name and localized name.
 */
using UnityEngine;

namespace Assets.NordeDor.Unity.Framework.GameModels {
	public class Language {
		public int _Index;
		public string _Code;
		public string _Name;
		public string _LocalizedName;
	}
}
