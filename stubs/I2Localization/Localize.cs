// Stand-in for I2 Localization's Localize component (namespace I2.Loc): it puts the translation of its term, with
// {[NAME]} parameters filled in, into the Text on its own object. With no term set it takes the Text's first
// content as the term. It localizes when enabled and again whenever the language has changed since (LocalizeAll),
// or at once when forced (SetTerm, LocalizationParamsManager.SetParameterValue).
using UnityEngine;
using UnityEngine.UI;

namespace I2.Loc
{
    [AddComponentMenu("I2/Localization/I2 Localize")]
    public class Localize : MonoBehaviour
    {
        /// <summary>The term to show; empty means "the Text's original content".</summary>
        public string mTerm = string.Empty;

        private string m_FinalTerm;
        private string m_LastLanguage;

        public string Term
        {
            get { return mTerm; }
            set { SetTerm(value); }
        }

        /// <summary>The text last produced, whether or not a Text received it.</summary>
        public string Translation { get; private set; }

        private void OnEnable()
        {
            OnLocalize();
        }

        public void SetTerm(string primary)
        {
            mTerm = primary ?? string.Empty;
            m_FinalTerm = null;
            OnLocalize(true);
        }

        public void OnLocalize(bool Force = false)
        {
            if (!Force && (!enabled || !gameObject.activeInHierarchy))
            {
                return;
            }

            string language = LocalizationManager.CurrentLanguage;
            if (!Force && language == m_LastLanguage)
            {
                return;
            }

            var target = GetComponent<Text>();
            string term = GetFinalTerm(target);
            if (string.IsNullOrEmpty(term))
            {
                return;
            }

            string translation = LocalizationManager.GetTermTranslation(term, LocalizationManager.IsRight2Left);
            LocalizationManager.ApplyLocalizationParams(ref translation, gameObject);

            m_LastLanguage = language;
            Translation = translation;
            if (target != null)
            {
                target.text = translation;
            }
        }

        private string GetFinalTerm(Text target)
        {
            if (!string.IsNullOrEmpty(mTerm))
            {
                return mTerm;
            }
            if (m_FinalTerm == null && target != null && !string.IsNullOrEmpty(target.text))
            {
                m_FinalTerm = target.text;
            }
            return m_FinalTerm;
        }
    }
}
