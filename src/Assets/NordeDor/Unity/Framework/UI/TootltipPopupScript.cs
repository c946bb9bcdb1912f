/*
 * Shows a timed tooltip through a DOTween sequence. The panel activates, grows slightly past the
 * requested size and settles, then shows its caption and text for m_delay seconds. It then hides
 * the text, shrinks to 43×43 and destroys its own GameObject. Awake starts it inactive. SetTime
 * must come before ShowTooltip, because the delay is read when the sequence is built, and each
 * popup is gone once its sequence ends.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


namespace Assets.NordeDor.Unity.Framework.UI
{
	public class TootltipPopupScript : MonoBehaviour {

        public Text _TootltipCaption;
        public Text _TooltipText;
        
        private RectTransform   m_rectTransform;

        /// <summary>
        /// Default time in seconds that the caption and text stay visible.
        /// </summary>
        private float m_delay = 4.5f;
        
        private void Awake()
        {
            this.m_rectTransform = this.GetComponent<RectTransform>();
            // Stays hidden until the sequence's first callback activates it.
            this.gameObject.Deactivate();
        }

        public TootltipPopupScript SetTarget(Transform target)
        {
            this.transform.position = target.position;
            return this;
        }

        public TootltipPopupScript SetTime(float delay)
        {
            this.m_delay = delay;
            return this;
        }

        public void ShowTooltip(string caption, string text, Vector2 size, bool flip = false )
        {
            this._TootltipCaption.text = caption;
            this._TooltipText.text = text;

            // Awake does not run on a GameObject that has never been active, so the field may
            // still be unset here.
            this.m_rectTransform = this.m_rectTransform ?? this.GetComponent<RectTransform>();

            var seq = DOTween.Sequence();
            // flip mirrors the panel about Y and turns both texts by -180 so they still read
            // normally. The else branch sets all three rotations back to zero.
            if (flip)
            {
                this.m_rectTransform.localEulerAngles = new Vector3(0, 180, 0);
                this._TootltipCaption.transform.localEulerAngles = new Vector3(0, -180, 0);
                this._TooltipText.transform.localEulerAngles = new Vector3(0, -180, 0);
            }
            else
            {
                this.m_rectTransform.localEulerAngles = new Vector3(0, 0, 0);
                this._TootltipCaption.transform.localEulerAngles = new Vector3(0, 0, 0);
                this._TooltipText.transform.localEulerAngles = new Vector3(0, 0, 0);
            }

            // With size (w,h) and the default delay, the sequence runs: 1 s growing to (w+5,h+5),
            // 0.4 s settling to (w,h), text on, 4.5 s hold, text off, 0.4 s back to (w+5,h+5), 1 s
            // to 43×43, then destroy. That is 7.3 s in all.
            seq
                .AppendCallback(() => 
                {
                    this.gameObject.Activate();
                })
                .Append(this.m_rectTransform.DOSizeDelta(size + new Vector2(5f,5f), 1f))
                .Append(this.m_rectTransform.DOSizeDelta(size, 0.4f))

                .AppendCallback(() => 
                {
                    this._TootltipCaption.gameObject.Activate();
                    this._TooltipText.gameObject.Activate();
                })

                .AppendInterval(this.m_delay)

                .AppendCallback(() => 
                {
                    this._TootltipCaption.gameObject.Deactivate();
                    this._TooltipText.gameObject.Deactivate();
                })
                .Append(this.m_rectTransform.DOSizeDelta(size + new Vector2(5f, 5f), 0.4f))
                .Append(this.m_rectTransform.DOSizeDelta(new Vector2(43,43), 1f))
                .AppendCallback(()=>
                {
                    if (this.gameObject != null)
                    {
                        GameObject.Destroy(this.gameObject);
                    }
                });
        }
		
		private void Update () {
		
		}
	}
}
