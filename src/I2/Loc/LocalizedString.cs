/*
 * Lets a serialized field or a plain string stand for a term key; converting to string translates
 * the key, applies the RTL fix unless told to ignore it, then fills in global parameters.
 */
using UnityEngine;

namespace I2.Loc
{
	[System.Serializable]
	public struct LocalizedString
	{
		public string mTerm;
		public bool mRTL_IgnoreArabicFix;
		public int  mRTL_MaxLineLength;
		public bool mRTL_ConvertNumbers;

		public static implicit operator string(LocalizedString s) { return s.ToString(); }
		public static implicit operator LocalizedString(string term) { return new LocalizedString() {mTerm=term}; }

		public override string ToString () 
		{
			bool fixRTL = !mRTL_IgnoreArabicFix;
			// ignoreNumbers is passed as true unless mRTL_ConvertNumbers is set.
			string translation = LocalizationManager.GetTermTranslation( mTerm, fixRTL, mRTL_MaxLineLength, !mRTL_ConvertNumbers );

			// Apply Localization Params
			LocalizationManager.ApplyLocalizationParams(ref translation, null);
			
			return translation;
		}
	}
}
