/*
 * Drives a language dropdown backed by I2 Localization. Start fills the dropdown from the static
 * language list in list order, so each option's position equals that language's _Index. OnEnable
 * then selects the option whose _Name matches LocalizationManager.CurrentLanguage, and Selectindex
 * writes the chosen entry's _Name back. The list, the dropdown options and Selectindex all rely on
 * that same order.
 */
using Assets.NordeDor.Unity.Framework.GameModels;
using I2.Loc;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.NordeDor.Unity.Framework.UI
{
    public class LanguageSelect : MonoBehaviour
    {
		public Sprite[] _LanguageIcons;
		public Dropdown _SelectDropdown;

        /// <summary>
        /// _Name is compared with LocalizationManager.CurrentLanguage, so it must match the
        /// language name I2 uses. _Index must equal the entry's position here, because OnEnable
        /// uses it as the dropdown value and Selectindex uses that value as a list position.
        /// </summary>
        public static List<Language> _Languages = new List<Language>()
        {
            new Language() { _Index=0, _Code="en", _Name = "English", _LocalizedName="English" },
            new Language() { _Index=1, _Code="cs", _Name = "Czech", _LocalizedName="Čeština" },
            new Language() { _Index=2, _Code="pt-BR", _Name = "Portuguese (Brazil)", _LocalizedName="Português (Brasil)" },
            
            new Language() { _Index=3, _Code="ar", _Name = "Arabic", _LocalizedName="عربى" },
			new Language() { _Index=4, _Code="ru", _Name = "Russian", _LocalizedName="Русский" },

			new Language() { _Index=5, _Code="pl", _Name = "Polish", _LocalizedName="Polski" },
			new Language() { _Index=6, _Code="de", _Name = "German", _LocalizedName="Deutsche" },
            new Language() { _Index=7, _Code="it", _Name = "Italian", _LocalizedName="Italiano" },
            new Language() { _Index=8, _Code="es", _Name = "Spanish", _LocalizedName="Español" },
            new Language() { _Index=9, _Code="th", _Name = "Thai", _LocalizedName="ไทย" },
            new Language() { _Index=10, _Code="fr", _Name = "French", _LocalizedName="Français" },
            new Language() { _Index=11, _Code="hi", _Name = "Hindi", _LocalizedName="हिंदी" },
		};

		// Use this for initialization
		void Start ()
		{
            var options = CreateOptions();
            this._SelectDropdown.AddOptions (options);
            // Unity runs OnEnable before Start, when the dropdown has no options yet, so it is
            // called again after AddOptions to select the current language.
            OnEnable();
		}

		void OnEnable() 
		{
            var lang = _Languages.FirstOrDefault(x => x._Name == LocalizationManager.CurrentLanguage);
            // A current language that is not in the list falls back to option 0, English.
            this._SelectDropdown.value = lang != null ? lang._Index : 0;
		}

		public List<Dropdown.OptionData> CreateOptions()
		{
			// Each option uses the localized name as its label and gets its icon from
			// GetLanguageIcon.
			return _Languages.Select (lang => new Dropdown.OptionData (lang._LocalizedName, GetLanguageIcon(lang._Code))).ToList();
		}

		public Sprite GetLanguageIcon(string code)
		{
			// Icon slots follow this switch, not _Index. For example, "es" has _Index 8 but takes
			// icon 4, and "de" has _Index 6 but takes icon 5, so _LanguageIcons must be filled in
			// this order. The array needs 12 entries, or a lookup throws, and unknown codes get
			// icon 0.
			switch (code)
			{
				case "en":      return this._LanguageIcons[0];
				case "cs":      return this._LanguageIcons[1];
				case "pt-BR":   return this._LanguageIcons[2];
				case "ar":      return this._LanguageIcons[3];
				case "es":      return this._LanguageIcons[4];
				case "de":		return this._LanguageIcons[5];
                case "pl":		return this._LanguageIcons[6];
                case "ru":		return this._LanguageIcons[7];
                case "th":		return this._LanguageIcons[8];
                case "it":		return this._LanguageIcons[9];
                case "fr":		return this._LanguageIcons[10];
				case "hi":		return this._LanguageIcons[11];
				default:		return this._LanguageIcons[0];
            }
		}

		public void Selectindex(int index)
		{
			// index is used directly as a list position, matching the option order from
			// CreateOptions. A value outside 0–11 throws ArgumentOutOfRangeException.
			LocalizationManager.CurrentLanguage = LanguageSelect._Languages[index]._Name;
		}
	}
}
