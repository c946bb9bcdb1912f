// Stand-in for I2 Localization's LocalizationManager (namespace I2.Loc). The terms come from a plain CSV file that
// ships with the game, Resources/I2Languages.csv beside the program: the first row is "Key" then one column per
// language (English first), then one row per term. It is read once, on first use. A term answers the current
// language's cell, else the English cell, else its own key (the part after the last '/'). Parameters written
// {[NAME]} are filled from the local managers on a given object and then from the global ParamManagers. Setting
// CurrentLanguage to a language of the file switches every translation and re-localizes the Localize components;
// the choice is kept in PlayerPrefs ("I2 Language") and is the language at the next start (English when none is kept).
// The right-to-left glyph fix is not done: nothing here draws text, so translations stay in logical order.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        private const string DefaultLanguage = "English";
        private const string LanguageKey = "I2 Language";

        private static readonly string[] s_RightToLeftLanguages =
        {
            "Arabic", "Hebrew", "Persian", "Farsi", "Urdu", "Pashto", "Dhivehi", "Yiddish", "Sindhi", "Uyghur"
        };

        private static readonly object s_Lock = new object();
        private static List<string> s_Languages;
        private static Dictionary<string, string[]> s_Terms;
        private static int s_EnglishIndex;
        private static int s_CurrentIndex;
        private static string s_CurrentLanguage;
        private static bool s_ChangeCultureInfo;

        /// <summary>The global parameter managers, asked in order for {[NAME]} values.</summary>
        public static List<ILocalizationParamsManager> ParamManagers = new List<ILocalizationParamsManager>();

        /// <summary>True while the current language is written right to left.</summary>
        public static bool IsRight2Left { get; private set; }

        public static string DataFilePath
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Resources", "I2Languages.csv"); }
        }

        /// <summary>
        /// The current language's name as the data file's header writes it. Setting a name the file has (or the
        /// same name without its region, e.g. "Portuguese") switches to it and re-localizes; others are ignored.
        /// </summary>
        public static string CurrentLanguage
        {
            get
            {
                EnsureLoaded();
                return s_CurrentLanguage;
            }
            set
            {
                EnsureLoaded();
                int index = FindLanguage(value, true);
                if (index < 0 || index == s_CurrentIndex)
                {
                    return;
                }
                SelectLanguage(s_Languages, index);
                PlayerPrefs.SetString(LanguageKey, s_CurrentLanguage);
                if (s_ChangeCultureInfo)
                {
                    SetCurrentCultureInfo();
                }
                LocalizeAll();
            }
        }

        public static bool HasLanguage(string Language, bool AllowDiscartingRegion = true, bool Initialize = true, bool SkipDisabled = true)
        {
            EnsureLoaded();
            return FindLanguage(Language, AllowDiscartingRegion) >= 0;
        }

        /// <summary>
        /// The term's text in the current language (falling back to English, then to the key after its last '/').
        /// The RTL arguments are accepted as I2 takes them; the fix itself is not applied (see the file header).
        /// With applyParameters the {[NAME]} parameters are filled in as ApplyLocalizationParams does.
        /// </summary>
        public static string GetTermTranslation(string Term, bool FixForRTL = true, int maxLineLengthForRTL = 0, bool ignoreRTLnumbers = true,
                                                bool applyParameters = false, GameObject localParametersRoot = null)
        {
            if (string.IsNullOrEmpty(Term))
            {
                return string.Empty;
            }
            EnsureLoaded();

            string translation = null;
            string[] cells;
            if (s_Terms.TryGetValue(Term, out cells))
            {
                translation = Cell(cells, s_CurrentIndex);
                if (string.IsNullOrEmpty(translation))
                {
                    translation = Cell(cells, s_EnglishIndex);
                }
            }
            if (string.IsNullOrEmpty(translation))
            {
                translation = Term.Substring(Term.LastIndexOf('/') + 1);
            }

            if (applyParameters)
            {
                ApplyLocalizationParams(ref translation, localParametersRoot);
            }
            return translation;
        }

        /// <summary>
        /// Replaces every {[NAME]} in the text whose value a manager knows: first the managers on root (when given),
        /// then the global ParamManagers in order; the first non-null value wins. Unknown parameters stay as written.
        /// </summary>
        public static void ApplyLocalizationParams(ref string translation, GameObject root)
        {
            if (string.IsNullOrEmpty(translation) || translation.IndexOf("{[", StringComparison.Ordinal) < 0)
            {
                return;
            }

            var result = new StringBuilder(translation.Length);
            int position = 0;
            while (position < translation.Length)
            {
                int start = translation.IndexOf("{[", position, StringComparison.Ordinal);
                int end = start < 0 ? -1 : translation.IndexOf("]}", start + 2, StringComparison.Ordinal);
                if (end < 0)
                {
                    result.Append(translation, position, translation.Length - position);
                    break;
                }

                result.Append(translation, position, start - position);
                string name = translation.Substring(start + 2, end - start - 2);
                string value = GetParameterValue(name, root);
                if (value != null)
                {
                    result.Append(value);
                }
                else
                {
                    result.Append(translation, start, end + 2 - start);
                }
                position = end + 2;
            }
            translation = result.ToString();
        }

        /// <summary>Tells every active Localize component to localize again (all of them when forced).</summary>
        public static void LocalizeAll(bool Force = false)
        {
            foreach (var localize in UnityEngine.Object.FindObjectsOfType<Localize>())
            {
                localize.OnLocalize(Force);
            }
        }

        /// <summary>
        /// While enabled, the thread's culture follows the current language (found by its English name), so numbers
        /// and dates format as in that language.
        /// </summary>
        public static void EnableChangingCultureInfo(bool bEnable)
        {
            if (!s_ChangeCultureInfo && bEnable)
            {
                SetCurrentCultureInfo();
            }
            s_ChangeCultureInfo = bEnable;
        }

        private static string GetParameterValue(string name, GameObject root)
        {
            if (root)
            {
                foreach (var manager in root.GetComponents<ILocalizationParamsManager>())
                {
                    string value = manager.GetParameterValue(name);
                    if (value != null)
                    {
                        return value;
                    }
                }
            }
            foreach (var manager in ParamManagers.ToArray())
            {
                var unityObject = manager as UnityEngine.Object;
                if (manager == null || (unityObject is object && !unityObject))
                {
                    continue;
                }
                string value = manager.GetParameterValue(name);
                if (value != null)
                {
                    return value;
                }
            }
            return null;
        }

        private static string Cell(string[] cells, int index)
        {
            return index < cells.Length ? cells[index] : null;
        }

        private static int FindLanguage(string language, bool allowDiscardingRegion)
        {
            if (string.IsNullOrEmpty(language))
            {
                return -1;
            }
            int index = s_Languages.FindIndex(x => string.Equals(x, language, StringComparison.OrdinalIgnoreCase));
            if (index < 0 && allowDiscardingRegion)
            {
                string wanted = WithoutRegion(language);
                index = s_Languages.FindIndex(x => string.Equals(WithoutRegion(x), wanted, StringComparison.OrdinalIgnoreCase));
            }
            return index;
        }

        private static string WithoutRegion(string language)
        {
            int bracket = language.IndexOfAny(new[] { '(', '[' });
            return (bracket < 0 ? language : language.Substring(0, bracket)).Trim();
        }

        private static void SelectLanguage(List<string> languages, int index)
        {
            s_CurrentIndex = index;
            s_CurrentLanguage = languages[index];
            IsRight2Left = Array.IndexOf(s_RightToLeftLanguages, WithoutRegion(s_CurrentLanguage)) >= 0;
        }

        private static void SetCurrentCultureInfo()
        {
            string language = CurrentLanguage;
            try
            {
                foreach (var culture in CultureInfo.GetCultures(CultureTypes.AllCultures))
                {
                    if (string.Equals(culture.EnglishName, language, StringComparison.OrdinalIgnoreCase))
                    {
                        CultureInfo.CurrentCulture = culture;
                        return;
                    }
                }
            }
            catch (Exception e)
            {
                Debug.LogWarning("I2 Localization: no culture for " + language + ": " + e.Message);
            }
        }

        private static void EnsureLoaded()
        {
            if (s_Languages != null)
            {
                return;
            }
            lock (s_Lock)
            {
                if (s_Languages != null)
                {
                    return;
                }

                var languages = new List<string>();
                var terms = new Dictionary<string, string[]>(StringComparer.Ordinal);
                string path = DataFilePath;
                if (File.Exists(path))
                {
                    List<List<string>> rows = ReadCsv(File.ReadAllText(path, Encoding.UTF8));
                    if (rows.Count > 0)
                    {
                        for (int i = 1; i < rows[0].Count; ++i)
                        {
                            languages.Add(rows[0][i].Trim());
                        }
                    }
                    for (int r = 1; r < rows.Count; ++r)
                    {
                        var row = rows[r];
                        if (row.Count == 0 || string.IsNullOrEmpty(row[0]))
                        {
                            continue;
                        }
                        if (terms.ContainsKey(row[0]))
                        {
                            Debug.LogWarning("I2 Localization: term '" + row[0] + "' is listed twice in " + path + "; the first row is kept");
                            continue;
                        }
                        terms[row[0]] = row.GetRange(1, row.Count - 1).ToArray();
                    }
                }
                else
                {
                    Debug.LogWarning("I2 Localization: " + path + " not found; every term shows its key");
                }
                if (languages.Count == 0)
                {
                    languages.Add(DefaultLanguage);
                }

                // s_Languages is set last: once it is not null, everything else is ready.
                s_Terms = terms;
                s_EnglishIndex = Math.Max(0, languages.FindIndex(x => x == DefaultLanguage));
                int stored = languages.IndexOf(PlayerPrefs.GetString(LanguageKey, DefaultLanguage));
                SelectLanguage(languages, stored >= 0 ? stored : s_EnglishIndex);
                s_Languages = languages;
            }
        }

        /// <summary>Splits CSV text into rows of fields: commas separate, quoted fields may hold commas, quotes ("") and line breaks.</summary>
        private static List<List<string>> ReadCsv(string text)
        {
            var rows = new List<List<string>>();
            var row = new List<string>();
            var field = new StringBuilder();
            bool quoted = false;
            bool rowHasContent = false;
            int i = text.Length > 0 && text[0] == '\uFEFF' ? 1 : 0;

            for (; i < text.Length; ++i)
            {
                char c = text[i];
                if (quoted)
                {
                    if (c == '"')
                    {
                        if (i + 1 < text.Length && text[i + 1] == '"')
                        {
                            field.Append('"');
                            ++i;
                        }
                        else
                        {
                            quoted = false;
                        }
                    }
                    else
                    {
                        field.Append(c);
                    }
                }
                else if (c == '"')
                {
                    quoted = true;
                    rowHasContent = true;
                }
                else if (c == ',')
                {
                    row.Add(field.ToString());
                    field.Clear();
                    rowHasContent = true;
                }
                else if (c == '\r' || c == '\n')
                {
                    if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n')
                    {
                        ++i;
                    }
                    if (rowHasContent || field.Length > 0)
                    {
                        row.Add(field.ToString());
                        rows.Add(row);
                    }
                    row = new List<string>();
                    field.Clear();
                    rowHasContent = false;
                }
                else
                {
                    field.Append(c);
                    rowHasContent = true;
                }
            }
            if (rowHasContent || field.Length > 0)
            {
                row.Add(field.ToString());
                rows.Add(row);
            }
            return rows;
        }
    }
}
