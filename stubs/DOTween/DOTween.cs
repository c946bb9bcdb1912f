// Stand-in for DOTween's entry points (DG.Tweening.DOTween, TweenSettingsExtensions, TweenExtensions): creating
// generic tweens and sequences, killing tweens by target, the chained settings (ease, loops, delay, From, update
// type, callbacks) and controls (Play, Complete, Kill). The running tweens advance once a frame from the
// engine loop's FrameSystems, by Time.deltaTime (unscaled with SetUpdate(true)); a finished tween fires
// OnComplete once and is killed; a tween whose target (a UnityEngine.Object) was destroyed stops silently.
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        private static readonly List<Tween> s_Tweens = new List<Tween>();

        /// <summary>The ease a new tweener gets (sequences use Linear).</summary>
        public static Ease defaultEaseType = Ease.OutQuad;

        static DOTween()
        {
            EngineLoop.FrameSystems += Update;
        }

        internal static void Add(Tween t)
        {
            s_Tweens.Add(t);
        }

        internal static void Remove(Tween t)
        {
            s_Tweens.Remove(t);
        }

        /// <summary>One frame: every playing root tween moves on by its delta time, in creation order.</summary>
        private static void Update()
        {
            foreach (var t in s_Tweens.ToArray())
            {
                if (!t.m_Active || t.m_Parent != null) continue;
                if (t.IsTargetGone)
                {
                    t.KillNow();
                    continue;
                }
                if (!t.m_IsPlaying) continue;
                var dt = (t.m_Unscaled ? Time.unscaledDeltaTime : Time.deltaTime) * t.timeScale;
                if (!t.Advance(t.m_Position + dt))
                {
                    t.KillNow();
                    continue;
                }
                if (t.m_Complete && t.m_Active) t.KillNow();
            }
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return new TweenerCore<float>(getter, setter, endValue, duration, LerpFloat);
        }

        public static Tweener To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
        {
            return new TweenerCore<Vector2>(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t);
        }

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return new TweenerCore<Vector3>(getter, setter, endValue, duration, Vector3.LerpUnclamped);
        }

        public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            return new TweenerCore<Color>(getter, setter, endValue, duration, LerpColor);
        }

        public static Tweener To(DOGetter<Rect> getter, DOSetter<Rect> setter, Rect endValue, float duration)
        {
            return new TweenerCore<Rect>(getter, setter, endValue, duration, (a, b, t) => new Rect(
                LerpFloat(a.x, b.x, t), LerpFloat(a.y, b.y, t), LerpFloat(a.width, b.width, t), LerpFloat(a.height, b.height, t)));
        }

        /// <summary>A virtual tween: calls the setter with values from startValue to endValue.</summary>
        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
        {
            float current = startValue;
            return new TweenerCore<float>(() => current, x => { current = x; setter(x); }, endValue, duration, LerpFloat)
                .WithStartValue(startValue);
        }

        public static Sequence Sequence()
        {
            return new Sequence();
        }

        /// <summary>Kills the running tweens whose target is the given object; returns how many.</summary>
        public static int Kill(object targetOrId, bool complete = false)
        {
            if (targetOrId == null) return 0;
            var killed = 0;
            foreach (var t in s_Tweens.ToArray())
            {
                if (!t.m_Active || t.m_Parent != null) continue;
                if (!ReferenceEquals(t.target, targetOrId)) continue;
                t.Kill(complete);
                killed++;
            }
            return killed;
        }

        public static int KillAll(bool complete = false)
        {
            var all = s_Tweens.Where(t => t.m_Active && t.m_Parent == null).ToArray();
            foreach (var t in all) t.Kill(complete);
            return all.Length;
        }

        internal static float LerpFloat(float a, float b, float t)
        {
            return a + (b - a) * t;
        }

        internal static Color LerpColor(Color a, Color b, float t)
        {
            return new Color(LerpFloat(a.r, b.r, t), LerpFloat(a.g, b.g, t), LerpFloat(a.b, b.b, t), LerpFloat(a.a, b.a, t));
        }
    }

    /// <summary>Settings chained on a new tween; each returns the tween itself.</summary>
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            if (t != null) t.m_Ease = ease == Ease.Unset ? DOTween.defaultEaseType : ease;
            return t;
        }

        /// <summary>Loops: -1 plays forever (not inside a Sequence, where it plays once).</summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            if (t != null && !t.m_Started) t.m_Loops = loops == 0 ? 1 : loops;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            if (t != null && !t.m_Started)
            {
                t.m_Loops = loops == 0 ? 1 : loops;
                t.m_LoopType = loopType;
            }
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            if (t != null && !t.m_Started) t.m_Delay = Math.Max(0f, delay);
            return t;
        }

        /// <summary>true: the tween runs on unscaled time (Time.timeScale does not slow it).</summary>
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            if (t != null) t.m_Unscaled = isIndependentUpdate;
            return t;
        }

        /// <summary>The target jumps to the given end value now and tweens back to the value it had.</summary>
        public static T From<T>(this T t) where T : Tweener
        {
            if (t != null) t.SetFrom();
            return t;
        }

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null) t.onStart = action;
            return t;
        }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null) t.onUpdate = action;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null) t.onComplete = action;
            return t;
        }
    }

    /// <summary>Controls on a tween. A tween nested in a Sequence is controlled by the Sequence only.</summary>
    public static class TweenExtensions
    {
        public static T Play<T>(this T t) where T : Tween
        {
            if (t != null && t.m_Active && t.m_Parent == null) t.m_IsPlaying = true;
            return t;
        }

        /// <summary>Sends the tween to its end (OnComplete fires) and kills it; endless loops are left alone.</summary>
        public static void Complete(this Tween t)
        {
            if (t == null || !t.m_Active || t.m_Parent != null) return;
            if (float.IsInfinity(t.FullDuration)) return;
            if (!t.Advance(t.FullDuration))
            {
                t.KillNow();
                return;
            }
            if (t.m_Complete && t.m_Active) t.KillNow();
        }

        /// <summary>Stops the tween where it is (complete: sends it to its end first, OnComplete included).</summary>
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || !t.m_Active) return;
            if (t.m_Parent != null)
            {
                Debug.LogWarning("DOTween: a tween nested in a Sequence cannot be killed on its own");
                return;
            }
            if (complete) t.Complete();
            t.KillNow();
        }
    }
}
