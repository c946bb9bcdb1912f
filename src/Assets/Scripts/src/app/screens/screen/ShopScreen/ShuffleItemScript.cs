/*
 * Controls one box in the daily bonus panel. It holds the box's BoostBonus and animates a
 * container that lifts by 64 units while the open image fades in. Peek lifts the box and lowers it
 * again, and Show lifts it and leaves it open. Refresh resets the position, rotation, open image
 * and glow so the box can be reused. SetFlicker loops a glow pulse.
 */
using Assets.Scripts.src.app.model;
using Assets.NordeDor.Unity.Framework;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.src.app.screens.screen.ShopScreen
{
    public class ShuffleItemScript : MonoBehaviour
    {
        public GameObject _Container;

        public GameObject _RewardPanel;

        public Image _ContainerClose;

        public Image _ContainerOpen;

        public Image _ContainerGlow;

        public Image _RewardImage;

        public BoostBonus _Reward;

        public void SetBonus(BoostBonus bonus)
        {
            // Refresh runs before the new reward is stored, so the box is visually reset whenever
            // it is reassigned.
            Refresh();

            _Reward = bonus;
        }

        public void Refresh()
        {
            _Container.transform.localPosition = Vector3.zero;
            _Container.transform.localEulerAngles = Vector3.zero;

            _ContainerOpen.DOFade(0f, 0f);
            SetFlicker(false);
        }

        public void SetFlicker(bool on)
        {
            if (on)
            {
                _ContainerGlow.gameObject.Activate();

                // Each pulse fades in over 0.3s, holds for 0.7s and fades out over 0.3s, a 1.3s
                // cycle that loops forever (-1) until it is killed.
                DOTween.Sequence().Append(_ContainerGlow.DOFade(1f, 0.3f)).AppendInterval(0.7f).Append(_ContainerGlow.DOFade(0f, 0.3f)).SetLoops(-1);
            }
            else
            {
                _ContainerGlow.gameObject.Deactivate();
                // DOKill stops the tweens that target the glow image, which are the fades inside
                // the looping sequence.
                _ContainerGlow.DOKill();
            }
        }

        public void Peek(float animationTime = 0.8f)
        {
            // The lift is measured from wherever the container sits when Peek is called, and the
            // box returns to that spot rather than necessarily to zero.
            var basePosition = _Container.transform.localPosition;
            var seq = DOTween.Sequence();
            seq
                .Append(_Container.transform.DOLocalMoveY(basePosition.y + 64f, animationTime))
                .Join(_ContainerOpen.DOFade(1f, animationTime))
                .AppendInterval(animationTime)
                .Append(_Container.transform.DOLocalMoveY(basePosition.y, animationTime))
                .Join(_ContainerOpen.DOFade(0f, animationTime))
                .Play();
        }

        /// <summary>
        /// Show has no return leg, so the box stays raised with the open image visible until
        /// Refresh resets it.
        /// </summary>
        public void Show(float animationTime = 0.8f)
        {
            var basePosition = _Container.transform.localPosition;
            var seq = DOTween.Sequence();
            seq
                .Append(_Container.transform.DOLocalMoveY(basePosition.y + 64f, animationTime))
                .Join(_ContainerOpen.DOFade(1f, animationTime))
                .Play();
        }
    }
}
