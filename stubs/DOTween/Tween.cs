// Stand-in for DOTween's tween types (DG.Tweening): Tween, Tweener, Sequence, their settings (ease, loops, delay,
// From, update type) and callbacks, and the easing curves. A tween plays on its own from creation; its position
// advances with the frame loop (see DOTween.cs) and each update applies the eased value through its setter.
// A Sequence owns the tweens added to it and plays them on its timeline; callbacks run through EngineLoop.Invoke.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// The stub's Ease stops at the Bounce eases, while DOTween's Ease also has Flash, InFlash,
    /// OutFlash, InOutFlash and internal values; code that names those does not compile against
    /// this stub.
    /// </summary>
    public enum Ease
    {
        Unset,
        Linear,
        InSine, OutSine, InOutSine,
        InQuad, OutQuad, InOutQuad,
        InCubic, OutCubic, InOutCubic,
        InQuart, OutQuart, InOutQuart,
        InQuint, OutQuint, InOutQuint,
        InExpo, OutExpo, InOutExpo,
        InCirc, OutCirc, InOutCirc,
        InElastic, OutElastic, InOutElastic,
        InBack, OutBack, InOutBack,
        InBounce, OutBounce, InOutBounce
    }

    public enum LoopType { Restart, Yoyo, Incremental }

    public enum PathType { Linear, CatmullRom }

    public enum PathMode { Ignore, Full3D, TopDown2D, Sidescroller2D }

    public enum UpdateType { Normal, Late, Fixed, Manual }

    /// <summary>Base of tweeners and sequences: timing (duration, loops, delay), play state and callbacks.</summary>
    public abstract class Tween
    {
        public object target;
        /// <summary>
        /// Here timeScale and the callbacks below are internal, while DOTween's Tween has them as
        /// public fields. DOTween's Tween also has further callbacks, such as onPlay, onKill and
        /// onStepComplete, which this stub lacks.
        /// </summary>
        internal float timeScale = 1f;

        internal TweenCallback onStart;
        internal TweenCallback onUpdate;
        internal TweenCallback onComplete;

        internal float m_Duration;
        internal int m_Loops = 1;
        internal LoopType m_LoopType = LoopType.Restart;
        internal float m_Delay;
        internal Ease m_Ease;
        internal bool m_Unscaled;
        internal bool m_IsPlaying = true;
        internal bool m_Active = true;
        internal Sequence m_Parent;

        // Position: time since creation, delay included (0 .. FullDuration).
        internal float m_Position;
        internal bool m_Started;
        internal bool m_Complete;
        internal int m_Loop = -1;

        internal Tween()
        {
            DOTween.Add(this);
        }

        /// <summary>Loops counted on a timeline: a nested endless tween or one of no length plays once.</summary>
        internal int EffectiveLoops
        {
            get
            {
                if (m_Duration <= 0f) return 1;
                if (m_Loops < 0) return m_Parent != null ? 1 : -1;
                return Math.Max(1, m_Loops);
            }
        }

        internal float FullDuration
        {
            get
            {
                var loops = EffectiveLoops;
                return loops < 0 ? float.PositiveInfinity : m_Delay + m_Duration * loops;
            }
        }

        internal bool IsTargetGone
        {
            get
            {
                var o = target as UnityEngine.Object;
                return !ReferenceEquals(o, null) && !o;
            }
        }

        /// <summary>Captures what the tween starts from, the first time it is reached. False if its target is gone.</summary>
        internal abstract bool Startup();

        /// <summary>Shows the tween at a time inside one loop. False if its target is gone or its setter failed.</summary>
        internal abstract bool Render(int loop, float loopTime);

        /// <summary>Goes back to its start values without callbacks (a parent sequence restarting a loop).</summary>
        internal virtual void Rewind()
        {
            if (!m_Started) return;
            Render(0, 0f);
            m_Position = 0f;
            m_Loop = -1;
            m_Complete = false;
        }

        /// <summary>Moves the tween to a position (delay included) and fires the callbacks on the way.
        /// False when the tween failed and must be dropped silently.</summary>
        internal bool Advance(float position)
        {
            if (!m_Active) return true;
            var full = FullDuration;
            if (position > full) position = full;
            if (position < 0f) position = 0f;
            m_Position = position;

            var time = position - m_Delay;
            if (time < 0f)
            {
                if (!m_Started) return true;
                time = 0f;
            }
            if (!m_Started)
            {
                if (IsTargetGone) return false;
                m_Started = true;
                if (!Startup()) return false;
                Fire(onStart);
                if (!m_Active) return true;
            }

            var loops = EffectiveLoops;
            int loop;
            float loopTime;
            bool complete;
            if (m_Duration <= 0f)
            {
                loop = 0;
                loopTime = 0f;
                complete = true;
            }
            else
            {
                loop = (int)Math.Floor(time / m_Duration);
                loopTime = time - loop * m_Duration;
                complete = loops > 0 && loop >= loops;
                if (complete)
                {
                    loop = loops - 1;
                    loopTime = m_Duration;
                }
            }

            if (!Render(loop, loopTime)) return false;
            m_Loop = loop;
            if (!m_Active) return true;
            Fire(onUpdate);
            if (!m_Active) return true;

            if (complete && !m_Complete)
            {
                m_Complete = true;
                Fire(onComplete);
            }
            else if (!complete)
            {
                m_Complete = false;
            }
            return true;
        }

        /// <summary>The eased share (0..1, may overshoot) of a loop at loopTime, played backwards on odd Yoyo loops.</summary>
        internal float EasedFraction(int loop, float loopTime)
        {
            var fraction = m_Duration <= 0f ? 1f : loopTime / m_Duration;
            if (m_LoopType == LoopType.Yoyo && loop % 2 == 1) fraction = 1f - fraction;
            return EaseFunctions.Evaluate(m_Ease, fraction);
        }

        internal void Fire(TweenCallback callback)
        {
            if (callback != null) EngineLoop.Invoke(() => callback());
        }

        internal void KillNow()
        {
            if (!m_Active) return;
            m_Active = false;
            m_IsPlaying = false;
            KillChildren();
            DOTween.Remove(this);
        }

        internal virtual void KillChildren()
        {
        }

        internal static float Snap(float value, bool snapping)
        {
            return snapping ? (float)Math.Round(value) : value;
        }
    }

    /// <summary>A tween of one value.</summary>
    public abstract class Tweener : Tween
    {
        internal Tweener()
        {
            m_Ease = DOTween.defaultEaseType;
        }

        /// <summary>Turns the tween around: the target jumps to the end value and tweens back to where it was.</summary>
        internal virtual void SetFrom()
        {
            Debug.LogWarning("DOTween: From() is not supported by this kind of tween");
        }

        /// <summary>Gives the target its value; false (the tween is killed) when the target or its field is gone.</summary>
        protected bool Apply<T>(DOSetter<T> setter, T value)
        {
            if (IsTargetGone) return false;
            try
            {
                setter(value);
                return true;
            }
            catch (Exception e)
            {
                Debug.LogWarning("DOTween: tween killed, its target or field is missing: " + e.Message);
                return false;
            }
        }
    }

    /// <summary>A tweener that moves a value of type T from its start (read when the tween starts) to an end value.</summary>
    internal sealed class TweenerCore<T> : Tweener
    {
        private readonly DOGetter<T> m_Getter;
        private readonly DOSetter<T> m_Setter;
        private readonly Func<T, T, float, T> m_Lerp;
        private T m_StartValue;
        private T m_EndValue;
        private bool m_HasStartValue;

        internal TweenerCore(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            m_Getter = getter;
            m_Setter = setter;
            m_EndValue = endValue;
            m_Duration = Math.Max(0f, duration);
            m_Lerp = lerp;
        }

        /// <summary>Starts from a given value instead of the one read at start.</summary>
        internal TweenerCore<T> WithStartValue(T value)
        {
            m_StartValue = value;
            m_HasStartValue = true;
            return this;
        }

        internal override void SetFrom()
        {
            if (m_Started) return;
            T current;
            try
            {
                current = m_Getter();
            }
            catch (Exception e)
            {
                Debug.LogWarning("DOTween: From() could not read the target's value: " + e.Message);
                return;
            }
            m_StartValue = m_EndValue;
            m_EndValue = current;
            m_HasStartValue = true;
            Set(m_StartValue);
        }

        internal override bool Startup()
        {
            if (m_HasStartValue) return true;
            try
            {
                m_StartValue = m_Getter();
            }
            catch (Exception e)
            {
                Debug.LogWarning("DOTween: tween killed, its target or field is missing: " + e.Message);
                return false;
            }
            m_HasStartValue = true;
            return true;
        }

        internal override bool Render(int loop, float loopTime)
        {
            var fraction = EasedFraction(loop, loopTime);
            if (m_LoopType == LoopType.Incremental) fraction += loop;
            return Set(m_Lerp(m_StartValue, m_EndValue, fraction));
        }

        private bool Set(T value)
        {
            return Apply(m_Setter, value);
        }
    }

    /// <summary>A tween along a path: starts at the target's position and passes through the waypoints at even
    /// speed, straight between them (Linear) or on a Catmull-Rom curve; it ends exactly at the last waypoint.</summary>
    internal sealed class PathTweener : Tweener
    {
        private readonly DOGetter<Vector3> m_Getter;
        private readonly DOSetter<Vector3> m_Setter;
        private readonly Vector3[] m_Waypoints;
        private readonly PathType m_PathType;
        private readonly int m_Resolution;
        private readonly List<Vector3> m_Points = new List<Vector3>();
        private readonly List<float> m_Lengths = new List<float>();

        internal PathTweener(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3[] waypoints, float duration, PathType pathType, int resolution)
        {
            m_Getter = getter;
            m_Setter = setter;
            m_Waypoints = waypoints == null ? new Vector3[0] : (Vector3[])waypoints.Clone();
            m_PathType = pathType;
            m_Resolution = Math.Max(1, resolution);
            m_Duration = Math.Max(0f, duration);
        }

        internal override bool Startup()
        {
            if (IsTargetGone) return false;
            var nodes = new List<Vector3> { m_Getter() };
            nodes.AddRange(m_Waypoints);
            m_Points.Clear();
            m_Points.Add(nodes[0]);
            for (var i = 0; i < nodes.Count - 1; i++)
            {
                if (m_PathType == PathType.CatmullRom)
                {
                    var p0 = nodes[Math.Max(i - 1, 0)];
                    var p1 = nodes[i];
                    var p2 = nodes[i + 1];
                    var p3 = nodes[Math.Min(i + 2, nodes.Count - 1)];
                    for (var s = 1; s < m_Resolution; s++)
                    {
                        m_Points.Add(CatmullRom(p0, p1, p2, p3, s / (float)m_Resolution));
                    }
                }
                m_Points.Add(nodes[i + 1]);
            }
            m_Lengths.Clear();
            m_Lengths.Add(0f);
            for (var i = 1; i < m_Points.Count; i++)
            {
                m_Lengths.Add(m_Lengths[i - 1] + Vector3.Distance(m_Points[i - 1], m_Points[i]));
            }
            return true;
        }

        private static Vector3 CatmullRom(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
        {
            var t2 = t * t;
            var t3 = t2 * t;
            return 0.5f * (2f * p1 + (p2 - p0) * t + (2f * p0 - 5f * p1 + 4f * p2 - p3) * t2 + (3f * p1 - p0 - 3f * p2 + p3) * t3);
        }

        internal override bool Render(int loop, float loopTime)
        {
            if (IsTargetGone) return false;
            var fraction = Mathf.Clamp01(EasedFraction(loop, loopTime));
            var last = m_Points.Count - 1;
            var total = m_Lengths[last];
            Vector3 position;
            if (fraction >= 1f || last == 0)
            {
                position = m_Points[last];
            }
            else if (total <= 0f)
            {
                position = m_Points[(int)(fraction * last)];
            }
            else
            {
                var distance = fraction * total;
                var i = 1;
                while (i < last && m_Lengths[i] < distance) i++;
                var segment = m_Lengths[i] - m_Lengths[i - 1];
                var t = segment <= 0f ? 1f : (distance - m_Lengths[i - 1]) / segment;
                position = Vector3.LerpUnclamped(m_Points[i - 1], m_Points[i], t);
            }
            return Apply(m_Setter, position);
        }
    }

    /// <summary>A shake: the value jumps around its start in random directions, strength fading to nothing,
    /// and comes back to the start at the end.</summary>
    internal sealed class ShakeTweener : Tweener
    {
        private readonly DOGetter<Vector3> m_Getter;
        private readonly DOSetter<Vector3> m_Setter;
        private readonly Vector3 m_Strength;
        private readonly int m_Vibrato;
        private readonly float m_Randomness;
        private readonly bool m_Snapping;
        private readonly bool m_FadeOut;
        private Vector3 m_Start;
        private Vector3[] m_Offsets;

        internal ShakeTweener(DOGetter<Vector3> getter, DOSetter<Vector3> setter, float duration, Vector3 strength, int vibrato, float randomness, bool snapping, bool fadeOut)
        {
            m_Getter = getter;
            m_Setter = setter;
            m_Duration = Math.Max(0f, duration);
            m_Strength = strength;
            m_Vibrato = vibrato;
            m_Randomness = randomness;
            m_Snapping = snapping;
            m_FadeOut = fadeOut;
            m_Ease = Ease.Linear;
        }

        internal override bool Startup()
        {
            if (IsTargetGone) return false;
            m_Start = m_Getter();
            var count = Math.Max(2, (int)(m_Vibrato * m_Duration));
            m_Offsets = new Vector3[count + 1];
            var angle = UnityEngine.Random.Range(0f, 360f);
            for (var i = 1; i < count; i++)
            {
                var strength = m_FadeOut ? 1f - (i - 1) / (float)count : 1f;
                var rad = angle * Mathf.Deg2Rad;
                var z = UnityEngine.Random.Range(-1f, 1f);
                m_Offsets[i] = new Vector3(Mathf.Cos(rad) * m_Strength.x, Mathf.Sin(rad) * m_Strength.y, z * m_Strength.z) * strength;
                angle = angle - 180f + UnityEngine.Random.Range(-m_Randomness, m_Randomness);
            }
            m_Offsets[0] = Vector3.zero;
            m_Offsets[count] = Vector3.zero;
            return true;
        }

        internal override bool Render(int loop, float loopTime)
        {
            if (IsTargetGone) return false;
            var fraction = Mathf.Clamp01(EasedFraction(loop, loopTime));
            var segments = m_Offsets.Length - 1;
            var scaled = fraction * segments;
            var i = Math.Min((int)scaled, segments - 1);
            var offset = Vector3.LerpUnclamped(m_Offsets[i], m_Offsets[i + 1], scaled - i);
            var value = m_Start + offset;
            return Apply(m_Setter, new Vector3(Snap(value.x, m_Snapping), Snap(value.y, m_Snapping), Snap(value.z, m_Snapping)));
        }
    }

    /// <summary>A timeline of tweens, intervals and callbacks. Append places after the current end, Join at the
    /// start of the last thing placed, Insert at a given time; the tweens added are played by the sequence only.</summary>
    public sealed class Sequence : Tween
    {
        private sealed class Item
        {
            public Tween Tween;
            public TweenCallback Callback;
            public float Start;
            public bool Fired;

            public float End { get { return Tween == null ? Start : Start + Tween.FullDuration; } }
        }

        private readonly List<Item> m_Items = new List<Item>();
        private float m_LastInsert;
        private float m_Local;

        internal Sequence()
        {
            m_Ease = Ease.Linear;
        }

        /// <summary>
        /// This stub's Sequence has only Append, Join, Insert, AppendInterval and AppendCallback,
        /// and its InsertCallback is private. DOTween's Sequence also has Prepend, PrependInterval,
        /// PrependCallback and a public InsertCallback.
        /// </summary>
        public Sequence Append(Tween t)
        {
            return Insert(m_Duration, t);
        }

        public Sequence Join(Tween t)
        {
            return Insert(m_LastInsert, t);
        }

        public Sequence Insert(float atPosition, Tween t)
        {
            if (!CanAdd()) return this;
            if (t == null || !t.m_Active || t.m_Parent != null || t == this)
            {
                Debug.LogWarning("DOTween: a tween that is killed, null or already nested cannot be added to a Sequence");
                return this;
            }
            DOTween.Remove(t);
            t.m_Parent = this;
            t.m_IsPlaying = true;
            var item = new Item { Tween = t, Start = Math.Max(0f, atPosition) };
            m_Items.Add(item);
            m_LastInsert = item.Start;
            m_Duration = Math.Max(m_Duration, item.End);
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            if (!CanAdd()) return this;
            m_Duration += Math.Max(0f, interval);
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            return InsertCallback(m_Duration, callback);
        }

        private Sequence InsertCallback(float atPosition, TweenCallback callback)
        {
            if (!CanAdd() || callback == null) return this;
            var item = new Item { Callback = callback, Start = Math.Max(0f, atPosition) };
            m_Items.Add(item);
            m_LastInsert = item.Start;
            m_Duration = Math.Max(m_Duration, item.Start);
            return this;
        }

        private bool CanAdd()
        {
            if (!m_Active) return false;
            if (m_Started)
            {
                Debug.LogWarning("DOTween: a Sequence cannot be changed once it has started");
                return false;
            }
            return true;
        }

        internal override bool Startup()
        {
            m_Local = 0f;
            return true;
        }

        internal override bool Render(int loop, float loopTime)
        {
            if (m_Loop >= 0 && loop != m_Loop)
            {
                // Finish the loop that ended, then start the new one: Restart rewinds the nested tweens.
                if (!RenderLocal(LoopForward(m_Loop) ? m_Duration : 0f)) return false;
                if (!m_Active) return true;
                if (m_LoopType != LoopType.Yoyo)
                {
                    RewindItems();
                    m_Local = 0f;
                }
                foreach (var item in m_Items) item.Fired = false;
            }
            var raw = LoopForward(loop) ? loopTime : m_Duration - loopTime;
            var local = m_Duration <= 0f ? 0f : EaseFunctions.Evaluate(m_Ease, raw / m_Duration) * m_Duration;
            return RenderLocal(local);
        }

        private bool LoopForward(int loop)
        {
            return m_LoopType != LoopType.Yoyo || loop % 2 == 0;
        }

        /// <summary>Moves the timeline to a local time, playing the nested tweens and callbacks passed on the way.</summary>
        private bool RenderLocal(float local)
        {
            var forward = local >= m_Local;
            var items = m_Items.ToArray();
            if (!forward) Array.Reverse(items);
            foreach (var item in items)
            {
                if (!m_Active) return true;
                if (item.Callback != null)
                {
                    var reached = forward ? item.Start <= local : item.Start >= local;
                    if (!item.Fired && reached)
                    {
                        item.Fired = true;
                        Fire(item.Callback);
                    }
                    continue;
                }
                var child = item.Tween;
                if (!child.m_Active) continue;
                if (forward ? item.Start > local : (!child.m_Started || item.End < local)) continue;
                var position = Mathf.Clamp(local - item.Start, 0f, child.FullDuration);
                if (child.m_Started && position == child.m_Position && (child.m_Complete || position < child.FullDuration)) continue;
                if (child.IsTargetGone || !child.Advance(position))
                {
                    // A nested tween whose target is gone leaves the sequence; an empty sequence dies.
                    child.KillNow();
                    m_Items.Remove(item);
                    if (m_Items.Count == 0) return false;
                }
            }
            m_Local = local;
            return true;
        }

        private void RewindItems()
        {
            for (var i = m_Items.Count - 1; i >= 0; i--)
            {
                var child = m_Items[i].Tween;
                if (child != null && child.m_Active && !child.IsTargetGone) child.Rewind();
            }
        }

        internal override void Rewind()
        {
            if (!m_Started) return;
            RewindItems();
            foreach (var item in m_Items) item.Fired = false;
            m_Local = 0f;
            m_Position = 0f;
            m_Loop = -1;
            m_Complete = false;
        }

        internal override void KillChildren()
        {
            foreach (var item in m_Items)
            {
                if (item.Tween != null) item.Tween.KillNow();
            }
        }
    }

    /// <summary>The easing curves: a share of time (0..1) to a share of the change (Robert Penner's equations).</summary>
    internal static class EaseFunctions
    {
        /// <summary>
        /// The Back eases always use this fixed overshoot, and the Elastic eases below use fixed
        /// amplitude and period constants. In DOTween these come from the tween, set through
        /// SetEase's overshoot, amplitude and period arguments, and this same overshoot is only the
        /// default there.
        /// </summary>
        private const float Overshoot = 1.70158f;
        private const float HalfPi = (float)(Math.PI / 2);
        private const float TwoPi = (float)(Math.PI * 2);

        public static float Evaluate(Ease ease, float t)
        {
            if (t <= 0f) return 0f;
            if (t >= 1f) return 1f;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1f - (float)Math.Cos(t * HalfPi);
                case Ease.OutSine: return (float)Math.Sin(t * HalfPi);
                case Ease.InOutSine: return -0.5f * ((float)Math.Cos(Math.PI * t) - 1f);
                case Ease.InQuad: return t * t;
                case Ease.OutQuad: return -t * (t - 2f);
                case Ease.InOutQuad: return t < 0.5f ? 2f * t * t : -1f + (4f - 2f * t) * t;
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: { var u = t - 1f; return u * u * u + 1f; }
                case Ease.InOutCubic: return t < 0.5f ? 4f * t * t * t : 1f + 4f * (t - 1f) * (t - 1f) * (t - 1f);
                case Ease.InQuart: return t * t * t * t;
                case Ease.OutQuart: { var u = t - 1f; return 1f - u * u * u * u; }
                case Ease.InOutQuart: { if (t < 0.5f) return 8f * t * t * t * t; var u = t - 1f; return 1f - 8f * u * u * u * u; }
                case Ease.InQuint: return t * t * t * t * t;
                case Ease.OutQuint: { var u = t - 1f; return 1f + u * u * u * u * u; }
                case Ease.InOutQuint: { if (t < 0.5f) return 16f * t * t * t * t * t; var u = t - 1f; return 1f + 16f * u * u * u * u * u; }
                case Ease.InExpo: return (float)Math.Pow(2, 10 * (t - 1));
                case Ease.OutExpo: return 1f - (float)Math.Pow(2, -10 * t);
                case Ease.InOutExpo: return t < 0.5f ? 0.5f * (float)Math.Pow(2, 20 * t - 10) : 1f - 0.5f * (float)Math.Pow(2, -20 * t + 10);
                case Ease.InCirc: return 1f - (float)Math.Sqrt(1 - t * t);
                case Ease.OutCirc: return (float)Math.Sqrt(1 - (t - 1) * (t - 1));
                case Ease.InOutCirc: return t < 0.5f ? 0.5f * (1f - (float)Math.Sqrt(1 - 4 * t * t)) : 0.5f * ((float)Math.Sqrt(1 - (2 * t - 2) * (2 * t - 2)) + 1f);
                case Ease.InElastic: return -(float)(Math.Pow(2, 10 * (t - 1)) * Math.Sin((t - 1.075) * TwoPi / 0.3));
                case Ease.OutElastic: return (float)(Math.Pow(2, -10 * t) * Math.Sin((t - 0.075) * TwoPi / 0.3)) + 1f;
                case Ease.InOutElastic:
                    {
                        var u = 2 * t - 1;
                        if (u < 0) return -0.5f * (float)(Math.Pow(2, 10 * u) * Math.Sin((u - 0.1125) * TwoPi / 0.45));
                        return 0.5f * (float)(Math.Pow(2, -10 * u) * Math.Sin((u - 0.1125) * TwoPi / 0.45)) + 1f;
                    }
                case Ease.InBack: return t * t * ((Overshoot + 1f) * t - Overshoot);
                case Ease.OutBack: { var u = t - 1f; return u * u * ((Overshoot + 1f) * u + Overshoot) + 1f; }
                case Ease.InOutBack:
                    {
                        const float s = Overshoot * 1.525f;
                        var u = t * 2f;
                        if (u < 1f) return 0.5f * (u * u * ((s + 1f) * u - s));
                        u -= 2f;
                        return 0.5f * (u * u * ((s + 1f) * u + s) + 2f);
                    }
                case Ease.InBounce: return 1f - OutBounce(1f - t);
                case Ease.OutBounce: return OutBounce(t);
                case Ease.InOutBounce: return t < 0.5f ? 0.5f * (1f - OutBounce(1f - 2f * t)) : 0.5f * OutBounce(2f * t - 1f) + 0.5f;
                default: return -t * (t - 2f);
            }
        }

        private static float OutBounce(float t)
        {
            if (t < 1f / 2.75f) return 7.5625f * t * t;
            if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
            if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
            t -= 2.625f / 2.75f;
            return 7.5625f * t * t + 0.984375f;
        }
    }
}
