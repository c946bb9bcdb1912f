/*
 * Keeps named parameter values on a game object and supplies them to the localization system.
 * Pairs are scanned in list order, so the first matching name wins and a missing name yields null.
 * Setting a value updates or appends a pair, then by default re-localizes this object's Localize
 * component.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


namespace I2.Loc
{
	public class LocalizationParamsManager : MonoBehaviour, ILocalizationParamsManager
	{
		[Serializable]
		public struct ParamValue
		{
			public string Name;
			public string Value;
		}

		// The Parameters dictionary is being stored as a list of Name/Value pairs because unity is not serializing dictionaries
		[SerializeField]
		public List<ParamValue> _Params = new List<ParamValue>();


		#region ILocalizationParamsManager implementation

		public string GetParameterValue (string ParamName)
		{
			if (_Params!=null)
			{
				var Count = _Params.Count;
				for (int i=0; i<Count; ++i) 
					if (_Params[i].Name == ParamName)
						return _Params[i].Value;
			}
			return null;
		}

		public void SetParameterValue (string ParamName, string ParamValue, bool localize=true)
		{
			bool found = false;
			var Count = _Params.Count;
			for (int i=0; i<Count; ++i)
			if (_Params[i].Name == ParamName)
			{
				// The pair is a struct, so it is copied, changed and written back into the list.
				ParamValue pair = _Params[i];
				pair.Value = ParamValue;
				_Params[i] = pair;
				found = true;
				break;
			}

			if (!found)
				_Params.Add(new ParamValue() { Name=ParamName, Value=ParamValue });

			if (localize)
				OnLocalize();
		}

		#endregion

		public void OnLocalize ()
		{
			Localize localize = GetComponent<Localize>();
			if (localize!=null)
				localize.OnLocalize(true);
		}
	}
}
