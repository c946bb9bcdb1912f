/*
 * Moves a click hint onto a target. StartAnimation activates the object, tweens its local position
 * to the target's local x and y over _AnimationTime, then enables the scale component. Deactivate
 * returns it to _StartingPosition, hides it and turns the scale off.
 */
using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts.src.app.ui
{
    public class ClickGuideAnimate : MonoBehaviour
    {
        public Transform _Target;
        public float _AnimationTime;
        public ScaleComponent _ScaleComponent;
        public Vector3 _StartingPosition;

        public void StartAnimation()
        {
            if(!gameObject.activeSelf)
            {
                Assets.NordeDor.Unity.Framework.Extensions.Activate(this.gameObject);
            }

            var canvas = GameObject.FindObjectOfType<Canvas>();
            var rectTransform = canvas.GetComponent<RectTransform>();

            Log.Debug("" + rectTransform.rect.width / 2 + "x" + rectTransform.rect.height / 2);

            // The Vector3 is built from x and y only, so the tween always ends at local z 0.
            var tweener = transform.DOLocalMove(new Vector3(this._Target.transform.localPosition.x, this._Target.transform.localPosition.y), this._AnimationTime);
            tweener.OnComplete(() => {
                this._ScaleComponent.enabled = true;
            });
        }

        public void Deactivate()
        {
            if(this.gameObject.activeSelf)
            {
                this.transform.position = this._StartingPosition;
                Assets.NordeDor.Unity.Framework.Extensions.Deactivate(this.gameObject);
                this._ScaleComponent.enabled = false;
            }
        }
    }
}
