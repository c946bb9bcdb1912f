// Stand-in for DOTween's shortcut extensions (DG.Tweening.ShortcutExtensions and the UI module): tweens of a
// Transform's position, local position, scale, shake and path, of a RectTransform's sizeDelta, of a UI Graphic's
// colour or alpha and an Image's fill; each tween's target is the component, so DOKill and DOTween.Kill find it.
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        private static Tweener Vector3Tween(Component target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration, bool snapping)
        {
            var tween = new TweenerCore<Vector3>(getter, setter, endValue, duration, (a, b, t) =>
            {
                var v = Vector3.LerpUnclamped(a, b, t);
                return new Vector3(Tween.Snap(v.x, snapping), Tween.Snap(v.y, snapping), Tween.Snap(v.z, snapping));
            });
            tween.target = target;
            return tween;
        }

        private static Tweener FloatTween(object target, DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration, bool snapping)
        {
            var tween = new TweenerCore<float>(getter, setter, endValue, duration, (a, b, t) => Tween.Snap(DOTween.LerpFloat(a, b, t), snapping));
            tween.target = target;
            return tween;
        }

        // Transform: world position.

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Vector3Tween(target, () => target.position, x => target.position = x, endValue, duration, snapping);
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return FloatTween(target, () => target.position.x, x => { var p = target.position; p.x = x; target.position = p; }, endValue, duration, snapping);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return FloatTween(target, () => target.position.y, x => { var p = target.position; p.y = x; target.position = p; }, endValue, duration, snapping);
        }

        // Transform: local position.

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Vector3Tween(target, () => target.localPosition, x => target.localPosition = x, endValue, duration, snapping);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return FloatTween(target, () => target.localPosition.x, x => { var p = target.localPosition; p.x = x; target.localPosition = p; }, endValue, duration, snapping);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return FloatTween(target, () => target.localPosition.y, x => { var p = target.localPosition; p.y = x; target.localPosition = p; }, endValue, duration, snapping);
        }

        /// <summary>Moves the local position by an offset, adding only its own change each frame, so it blends
        /// with other tweens of the same position.</summary>
        public static Tweener DOBlendableLocalMoveBy(this Transform target, Vector3 byValue, float duration, bool snapping = false)
        {
            var applied = Vector3.zero;
            var tween = new TweenerCore<Vector3>(() => applied, x =>
            {
                var step = new Vector3(Tween.Snap(x.x, snapping), Tween.Snap(x.y, snapping), Tween.Snap(x.z, snapping)) - applied;
                target.localPosition = target.localPosition + step;
                applied = applied + step;
            }, byValue, duration, Vector3.LerpUnclamped).WithStartValue(Vector3.zero);
            tween.target = target;
            return tween;
        }

        // Transform: scale.

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Vector3Tween(target, () => target.localScale, x => target.localScale = x, endValue, duration, false);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScaleX(this Transform target, float endValue, float duration)
        {
            return FloatTween(target, () => target.localScale.x, x => { var s = target.localScale; s.x = x; target.localScale = s; }, endValue, duration, false);
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return FloatTween(target, () => target.localScale.y, x => { var s = target.localScale; s.y = x; target.localScale = s; }, endValue, duration, false);
        }

        // Transform: shake and paths.

        /// <summary>Shakes the local position around where it is and brings it back there.</summary>
        public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true)
        {
            var tween = new ShakeTweener(() => target.localPosition, x => target.localPosition = x, duration, strength, vibrato, randomness, snapping, fadeOut);
            tween.target = target;
            return tween;
        }

        /// <summary>Moves the world position from where it is through the waypoints (orientation is not applied).</summary>
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            var tween = new PathTweener(() => target.position, x => target.position = x, path, duration, pathType, resolution);
            tween.target = target;
            return tween;
        }

        /// <summary>Moves the local position from where it is through the waypoints (orientation is not applied).</summary>
        public static Tweener DOLocalPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            var tween = new PathTweener(() => target.localPosition, x => target.localPosition = x, path, duration, pathType, resolution);
            tween.target = target;
            return tween;
        }

        // RectTransform.

        public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            var tween = new TweenerCore<Vector2>(() => target.sizeDelta, x => target.sizeDelta = x, endValue, duration, (a, b, t) =>
                new Vector2(Tween.Snap(DOTween.LerpFloat(a.x, b.x, t), snapping), Tween.Snap(DOTween.LerpFloat(a.y, b.y, t), snapping)));
            tween.target = target;
            return tween;
        }

        // UI graphics (Image, Text, ...).

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            var tween = new TweenerCore<Color>(() => target.color, x => target.color = x, endValue, duration, DOTween.LerpColor);
            tween.target = target;
            return tween;
        }

        /// <summary>Tweens the alpha only; the colour's other channels stay as they are each frame.</summary>
        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return FloatTween(target, () => target.color.a, x => { var c = target.color; c.a = x; target.color = c; }, endValue, duration, false);
        }

        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            return FloatTween(target, () => target.fillAmount, x => target.fillAmount = x, Mathf.Clamp01(endValue), duration, false);
        }

        // Killing by target.

        /// <summary>Kills the running tweens whose target is this component (complete: sends them to their end first).</summary>
        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }
    }
}
