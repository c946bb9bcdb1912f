/*
 * Popup screen whose Back closes the topmost popup through ScreenHolder. Its fade-in scales _Panel
 * from 0.4 up to its current scale over 0.55 seconds with an OutBack overshoot.
 */
using UnityEngine;
using DG;
using DG.Tweening;
namespace Assets.NordeDor.Unity.Framework.Screen.engine.Base
{
    public class BasePopupScreen : ScreenView
    {
        public GameObject _Panel;

        public override void Back()
        {
            ScreenHolder.Instance.CloseLastPopup();
        }

        public override void FadeIn()
        {
            _Panel.transform.DOScale(0.4f, 0.55f).From().SetEase(Ease.OutBack);
        }
    }
}
