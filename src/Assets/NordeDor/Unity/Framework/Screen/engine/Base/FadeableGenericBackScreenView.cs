/*
 * Fadeable screen that remembers which screen to return to. Init takes that screen from the first
 * init parameter, or falls back to ScreenIds.BaseAppScreen, and Back fades to it.
 */
using UnityEngine;


namespace Assets.NordeDor.Unity.Framework.Screen.engine.Base
{
    public class FadeableGenericBackScreenView : FadeableScreenView
    {
        protected ScreenItem m_backScreen;
        public void SetBackScreen(ScreenItem screen)
        {
            m_backScreen = screen;
        }
        public ScreenItem _BackScreen
        {
            get { return m_backScreen; }
        }
        public override void Init(params object[] initParams)
        {
            base.Init(initParams);
            // The exact type check rejects subclasses of ScreenItem, and a null first parameter
            // throws on GetType.
            if (initParams.Length == 0 || initParams[0].GetType() != typeof(ScreenItem))
            {
                m_backScreen = ScreenIds.BaseAppScreen;
            }
            else
            {
                SetBackScreen((ScreenItem)initParams[0]);
            }
        }

        public override void Back()
        {
            NavigateBack();
        }

        public void NavigateBack(ScreenItem def = null, params object[] initParams)
        {

            // The stored back screen wins, so def is used only when none is stored, as before Init
            // or after SetBackScreen(null). BaseAppScreen is the last fallback.
            if (m_backScreen != null)
            {
                FadeScreen(m_backScreen, initParams);
            }
            else if (def != null)
            {
                FadeScreen(def, initParams);
            }
            else
            {
                FadeScreen(ScreenIds.BaseAppScreen, initParams);
            }
        }
    }
}
