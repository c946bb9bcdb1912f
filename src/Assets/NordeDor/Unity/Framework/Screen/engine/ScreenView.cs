/*
 * Base screen behaviour. Awake creates three signals, and Init, FadeIn and FadeOut only dispatch
 * them. RenderBackground puts a screenshot with a shader material on the screen's own Image, and
 * FadeOut destroys that screenshot.
 */
using Assets.Main.src.app.components;
using strange.extensions.signal.impl;

using UnityEngine;
using UnityEngine.UI;

namespace Assets.NordeDor.Unity.Framework.Screen.engine
{
    public class ScreenView : MonoBehaviour, IScreenView
    {
        public Image _BackgroundImage;

        private Material m_ShaderedMaterial;

        /// <summary>
        /// Created in Awake; a subclass that overrides Awake must call base.Awake or these stay
        /// null.
        /// </summary>
        public Signal SignalInitComplete { get; private set; }
        public Signal SignalFadeInComplete { get; private set; }
        public Signal SignalFadeOutComplete { get; private set; }

        protected virtual void Awake()
        {
            SignalInitComplete = new Signal();
            SignalFadeInComplete = new Signal();
            SignalFadeOutComplete = new Signal();

            // Replaces any inspector value with the Image on this GameObject, or with null if
            // there is none.
            _BackgroundImage = GetComponent<Image>();
        }

        public virtual void Back()
        {
        }

        // Use this for initialization
        protected virtual void Start()
        {
        }

        // Update is called once per frame
        protected virtual void Update()
        {
        }


        public virtual void RenderBackground()
        {
            if (_BackgroundImage != null)
            {
                // Makes a new screenshot sprite on each call.
                _BackgroundImage.sprite = ScreenshotHelper.TakeScreenshot(75, 2, 2);

                if (m_ShaderedMaterial == null)
                {
                    // Created once per view, looked up by shader name, and reused on later calls.
                    m_ShaderedMaterial = new Material(Shader.Find("ts/fast/PopUpBg"));
                }

                _BackgroundImage.material = m_ShaderedMaterial;
            }
        }

        public virtual void Init(params object[] initParams)
        {
            // Subclasses that override Init, FadeIn or FadeOut must call base or dispatch the
            // signal themselves, or listeners never hear of completion.
            SignalInitComplete.Dispatch();
        }

        public virtual void FadeIn()
        {
            SignalFadeInComplete.Dispatch();
        }

        public virtual void FadeOut()
        {
            // Only the screenshot that RenderBackground put on the image is the screen's own to destroy.
            if (_BackgroundImage != null && m_ShaderedMaterial != null && _BackgroundImage.sprite != null)
            {
                Destroy(_BackgroundImage.sprite.texture);
                Destroy(_BackgroundImage.sprite);
            }

            SignalFadeOutComplete.Dispatch();
        }
    }
}
