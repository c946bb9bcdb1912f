/*
 * Base for components that supply parameter values from overridden code rather than stored data.
 * While enabled it is registered with the manager at most once, and each new registration
 * re-localizes every text; disabling removes it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace I2.Loc
{
	public class RegisterGlobalParameters : MonoBehaviour, ILocalizationParamsManager
	{
		public virtual void OnEnable()
		{
			if (!LocalizationManager.ParamManagers.Contains(this))
			{
				LocalizationManager.ParamManagers.Add(this);
				LocalizationManager.LocalizeAll(true);
			}
		}

		public virtual void OnDisable ()
		{ LocalizationManager.ParamManagers.Remove(this); }

		public virtual string GetParameterValue (string ParamName)
		{
			// This script doesn't store values, it provide them via overriden functions
			return null;
		}
	}
}
