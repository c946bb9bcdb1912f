/*
 * Makes the configured language current, on click or when called, but only if the manager reports
 * that the language exists.
 */
using UnityEngine;
using System;

namespace I2.Loc
{
	[AddComponentMenu("I2/Localization/SetLanguage")]
	public class SetLanguage : MonoBehaviour
	{
		public String _Language;
		
		void OnClick () { ApplyLanguage(); }

		public void ApplyLanguage ()
		{
			if (LocalizationManager.HasLanguage(_Language, true, true))
				LocalizationManager.CurrentLanguage = _Language;
		}
	}
}
