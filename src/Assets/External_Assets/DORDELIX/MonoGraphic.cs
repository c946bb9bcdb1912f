/*
 * Gives any GameObject a color and sprite interface, plus DOTween color and alpha tweens, by
 * routing every call through a RendererWrapper bound to that GameObject.
 */
using DG.Tweening;

namespace Assets.External_Assets.DORDELIX
{
    using UnityEngine;

    public class MonoGraphic : MonoBehaviour
    {
        private RendererWrapper m_wrapper;

        public Color color
        {
            get { SetupWraper(); return m_wrapper.GetColor(); }
            set { SetupWraper(); m_wrapper.SetColor(value); }
        }

        public Sprite sprite
        {
            get {SetupWraper();  return m_wrapper.GetSprite(); }
            set { SetupWraper(); m_wrapper.SetSprite(value); }
        }

        private void Awake()
        {
            SetupWraper();
        }

        /// <summary>
        /// Unlike the properties, these plain methods skip SetupWraper and rely on Awake having
        /// already created the wrapper.
        /// </summary>
        public void SetSprite(Sprite sprite)
        {
            m_wrapper.SetSprite(sprite);
        }

        public Sprite GetSprite()
        {
            return m_wrapper.GetSprite();
        }

        public void SetColor(Color color)
        {
            m_wrapper.SetColor(color);
        }

        public void DOColor(Color color,float animationTime)
        {
            SetupWraper();
          
            // The tween reads and writes through the wrapper on each step, and it is not stored or
            // killed here, so a second call during a running tween leaves both tweens setting the
            // color.
            DOTween.To(() => m_wrapper.GetColor(), x => { m_wrapper.SetColor(x); }, color, animationTime);
        }

        public void DOFade(float value, float animationTime)
        {
            SetupWraper();

            DOTween.To(() => m_wrapper.GetAlpha(), x => { m_wrapper.SetAlpha(x); }, value, animationTime);
        }


        private void SetupWraper(){

            if (m_wrapper == null)
            {
                m_wrapper = new RendererWrapper();
                m_wrapper.SetGameObject(gameObject);
            }


            // A wrapper that reports IsEmpty is bound to this GameObject again before use.
            if (m_wrapper.IsEmpty()) {

                m_wrapper.SetGameObject(gameObject);
            }

        }

    }

}
