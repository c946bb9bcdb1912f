/*
 * Turns on culture-info changes in the localization manager as soon as the component starts.
 */
using UnityEngine;

namespace I2.Loc
{
	public class AutoChangeCultureInfo : MonoBehaviour {
		public void Start () { LocalizationManager.EnableChangingCultureInfo(true); }					
	}
}
