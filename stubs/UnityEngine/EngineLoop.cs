// Stand-in for the Unity player loop. The host calls Frame(dt) (or RunFor) and it does what Unity does each
// frame: advance Time, call Start before a component's first Update, Update, resume coroutines, run posted
// callbacks and registered systems (tweens), LateUpdate, then carry out Destroy calls. It also calls Awake/OnEnable/OnDisable as objects
// are created, activated and deactivated. An exception in a callback is logged and the loop goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal static readonly List<GameObject> SceneObjects = new List<GameObject>();
        private static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        private static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        private static readonly List<KeyValuePair<float, Object>> s_Destroys = new List<KeyValuePair<float, Object>>();
        private static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();
        private static readonly List<Action> s_Posted = new List<Action>();
        private static int s_Suspended;

        internal static bool BuildingAssets;

        /// <summary>Systems run once a frame after the coroutines (the tween engine registers here).</summary>
        public static event Action FrameSystems;

        /// <summary>Runs one frame of dt seconds.</summary>
        public static void Frame(float dt)
        {
            Time.Advance(dt);

            // This frame step sends only Start, Update and LateUpdate messages. Unity's player
            // loop also sends FixedUpdate, which nothing here calls.
            foreach (var b in s_Behaviours.ToList())
            {
                if (b.m_Destroyed || b.m_Started || !b.m_Awoken || !b.isActiveAndEnabled) continue;
                b.m_Started = true;
                Call(b, "Start");
            }
            foreach (var b in s_Behaviours.ToList())
            {
                if (!b.m_Destroyed && b.m_Started && b.isActiveAndEnabled) Call(b, "Update");
            }
            foreach (var c in s_Coroutines.ToList())
            {
                if (c.IsReady()) c.Step();
            }
            s_Coroutines.RemoveAll(c => c.m_Done);
            var posted = s_Posted.ToArray();
            s_Posted.RemoveRange(0, posted.Length);
            foreach (var callback in posted)
            {
                Invoke(callback);
            }
            if (FrameSystems != null)
            {
                foreach (Action system in FrameSystems.GetInvocationList())
                {
                    Invoke(system);
                }
            }
            foreach (var b in s_Behaviours.ToList())
            {
                if (!b.m_Destroyed && b.m_Started && b.isActiveAndEnabled) Call(b, "LateUpdate");
            }
            foreach (var d in s_Destroys.Where(d => d.Key <= Time.time).ToList())
            {
                s_Destroys.Remove(d);
                Object.DestroyImmediate(d.Value);
            }
            Input.EndFrame();
        }

        /// <summary>Runs frames of dt seconds until the given time has passed or the application quits.</summary>
        public static void RunFor(float seconds, float dt = 1f / 30f)
        {
            for (var t = 0f; t < seconds - 1e-4f && !Application.QuitRequested; t += dt)
            {
                Frame(dt);
            }
        }

        /// <summary>Destroys every scene object and forgets pending work (a fresh scene, for a new start).</summary>
        public static void Reset()
        {
            foreach (var go in SceneObjects.Where(g => g.transform.parent == null).ToList())
            {
                Object.DestroyImmediate(go);
            }
            SceneObjects.Clear();
            s_Behaviours.Clear();
            s_Coroutines.Clear();
            s_Destroys.Clear();
            Application.QuitRequested = false;
        }

        /// <summary>Runs a callback in the next frame step (how a plug-in's native side calls back later, never from
        /// inside the call that caused it); an exception in it is logged.</summary>
        public static void Post(Action callback)
        {
            s_Posted.Add(callback);
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            s_Destroys.Add(new KeyValuePair<float, Object>(Time.time + delay, obj));
        }

        internal static IDisposable SuspendLifecycle()
        {
            s_Suspended++;
            return new Resume();
        }

        private class Resume : IDisposable
        {
            public void Dispose() { s_Suspended--; }
        }

        internal static void Register(Component c)
        {
            var mb = c as MonoBehaviour;
            if (mb != null && !c.gameObject.m_IsAsset) s_Behaviours.Add(mb);
        }

        internal static void Unregister(Component c)
        {
            var mb = c as MonoBehaviour;
            if (mb != null) s_Behaviours.Remove(mb);
        }

        /// <summary>Brings the components of go and its children in line with their active/enabled state:
        /// Awake on first activation, OnEnable/OnDisable on changes. Safe to re-enter from a callback.</summary>
        internal static void Sync(GameObject go)
        {
            if (s_Suspended > 0 || go == null || go.m_IsAsset || go.m_Destroyed) return;
            foreach (var c in go.m_Components.OfType<MonoBehaviour>().ToList())
            {
                if (c.m_Destroyed || c.gameObject != go) continue;
                if (go.activeInHierarchy && !c.m_Awoken)
                {
                    c.m_Awoken = true;
                    Call(c, "Awake");
                }
                var shouldBeEnabled = go.activeInHierarchy && c.m_Enabled && c.m_Awoken && !c.m_Destroyed;
                if (shouldBeEnabled && !c.m_OnEnableCalled)
                {
                    c.m_OnEnableCalled = true;
                    Call(c, "OnEnable");
                }
                else if (!shouldBeEnabled && c.m_OnEnableCalled)
                {
                    c.m_OnEnableCalled = false;
                    Call(c, "OnDisable");
                    if (!go.activeInHierarchy) StopAllCoroutines(c);
                }
            }
            foreach (var child in go.transform.m_Children.ToList())
            {
                Sync(child.gameObject);
            }
        }

        internal static void Teardown(MonoBehaviour c)
        {
            if (c.m_OnEnableCalled)
            {
                c.m_OnEnableCalled = false;
                Call(c, "OnDisable");
            }
            StopAllCoroutines(c);
            if (c.m_Awoken) Call(c, "OnDestroy");
        }

        /// <summary>Calls a message method (any visibility, declared on the type or a base class) if it exists.</summary>
        internal static void Call(MonoBehaviour target, string method)
        {
            var m = FindMessage(target.GetType(), method);
            if (m == null) return;
            Invoke(() =>
            {
                var result = m.Invoke(target, null);
                var routine = result as IEnumerator;
                // Here any message method that returns an IEnumerator is started as a coroutine.
                // Unity does this for Start, but it does not run Awake, Update or LateUpdate as
                // coroutines.
                if (routine != null) StartCoroutine(target, routine);
            });
        }

        private static MethodInfo FindMessage(Type type, string method)
        {
            var key = type.AssemblyQualifiedName + "::" + method;
            MethodInfo found;
            if (s_Methods.TryGetValue(key, out found)) return found;
            for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (found != null) break;
            }
            s_Methods[key] = found;
            return found;
        }

        /// <summary>Runs a callback as Unity does: an exception is logged, not thrown on.</summary>
        public static void Invoke(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                Debug.LogException(e);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine(owner, routine);
            s_Coroutines.Add(c);
            c.Step();
            return c;
        }

        internal static void StopCoroutine(Coroutine c)
        {
            if (c != null) c.m_Done = true;
        }

        internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (var c in s_Coroutines.Where(c => c.m_Owner == owner && c.m_Root == routine)) c.m_Done = true;
        }

        internal static void StopAllCoroutines(MonoBehaviour owner)
        {
            foreach (var c in s_Coroutines.Where(c => c.m_Owner == owner)) c.m_Done = true;
        }
    }

    public class YieldInstruction
    {
    }

    /// <summary>A running coroutine: a stack of nested enumerators and what the top one waits for.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_Owner;
        internal readonly IEnumerator m_Root;
        internal bool m_Done;
        private readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        private object m_Waiting;
        private float m_ResumeTime;
        private int m_ResumeFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_Owner = owner;
            m_Root = routine;
            m_Stack.Push(routine);
        }

        internal bool IsReady()
        {
            if (m_Done) return false;
            if (!m_Owner || !m_Owner.gameObject.activeInHierarchy)
            {
                m_Done = true;
                return false;
            }
            if (Time.frameCount < m_ResumeFrame) return false;
            if (m_Waiting is WaitForSeconds) return Time.time >= m_ResumeTime;
            if (m_Waiting is WaitForSecondsRealtime) return Time.realtimeSinceStartup >= m_ResumeTime;
            var custom = m_Waiting as CustomYieldInstruction;
            if (custom != null) return !custom.keepWaiting;
            var other = m_Waiting as Coroutine;
            if (other != null) return other.m_Done;
            var op = m_Waiting as AsyncOperation;
            if (op != null) return op.isDone;
            return true;
        }

        internal void Step()
        {
            while (!m_Done && m_Stack.Count > 0)
            {
                var top = m_Stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    m_Done = true;
                    return;
                }
                if (!moved)
                {
                    m_Stack.Pop();
                    continue;
                }
                var current = top.Current;
                var nested = current as IEnumerator;
                if (nested != null && !(current is CustomYieldInstruction))
                {
                    m_Stack.Push(nested);
                    continue;
                }
                m_Waiting = current;
                // A WaitForEndOfFrame, WaitForFixedUpdate or other unknown yielded value only
                // waits for this next frame here. It resumes in that frame's coroutine pass, the
                // same as yield return null.
                m_ResumeFrame = Time.frameCount + 1;
                var wait = current as WaitForSeconds;
                if (wait != null)
                {
                    m_ResumeTime = Time.time + wait.m_Seconds;
                    m_ResumeFrame = 0;
                }
                var realtime = current as WaitForSecondsRealtime;
                if (realtime != null)
                {
                    m_ResumeTime = Time.realtimeSinceStartup + realtime.waitTime;
                    m_ResumeFrame = 0;
                }
                return;
            }
            m_Done = true;
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    /// <summary>
    /// This stub gives it no special timing, so it resumes in the next frame's coroutine pass. In
    /// Unity it resumes later in the same frame, after rendering.
    /// </summary>
    public class WaitForEndOfFrame : YieldInstruction
    {
    }

    /// <summary>
    /// This stub gives it no special timing, so it resumes in the next frame's coroutine pass. In
    /// Unity it resumes after the next FixedUpdate.
    /// </summary>
    public class WaitForFixedUpdate : YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        public float waitTime { get; set; }
        private readonly float m_End;

        public WaitForSecondsRealtime(float time)
        {
            waitTime = time;
            m_End = Time.realtimeSinceStartup + time;
        }

        public override bool keepWaiting { get { return Time.realtimeSinceStartup < m_End; } }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        private readonly Func<bool> m_Predicate;

        public WaitUntil(Func<bool> predicate) { m_Predicate = predicate; }

        public override bool keepWaiting { get { return !m_Predicate(); } }
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        private readonly Func<bool> m_Predicate;

        public WaitWhile(Func<bool> predicate) { m_Predicate = predicate; }

        public override bool keepWaiting { get { return m_Predicate(); } }
    }

    public class AsyncOperation : YieldInstruction
    {
        public virtual bool isDone { get; internal set; }
        /// <summary>
        /// In this stub, progress only jumps from 0 to 1 when isDone turns true. Unity's
        /// AsyncOperation reports values in between while it loads.
        /// </summary>
        public virtual float progress { get { return isDone ? 1f : 0f; } }
    }
}
