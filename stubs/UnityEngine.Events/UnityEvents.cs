// Stand-in for UnityEngine.Events: UnityAction delegates and UnityEvent with runtime listeners.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public abstract class UnityEventBase
    {
        /// <summary>
        /// Unity also keeps persistent listeners set in the Inspector, beside runtime ones, and
        /// clears only the runtime ones here; this stub has runtime listeners only.
        /// </summary>
        public abstract void RemoveAllListeners();
    }

    public class UnityEvent : UnityEventBase
    {
        private readonly List<UnityAction> m_Listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { m_Listeners.Add(call); }
        public void RemoveListener(UnityAction call) { m_Listeners.Remove(call); }
        public override void RemoveAllListeners() { m_Listeners.Clear(); }

        public void Invoke()
        {
            foreach (var l in m_Listeners.ToArray()) l();
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        private readonly List<UnityAction<T0>> m_Listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { m_Listeners.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { m_Listeners.Remove(call); }
        public override void RemoveAllListeners() { m_Listeners.Clear(); }

        public void Invoke(T0 arg0)
        {
            foreach (var l in m_Listeners.ToArray()) l(arg0);
        }
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>Stand-in for UnityEngine.EventSystems: the base of the UI components.</summary>
    public class UIBehaviour : MonoBehaviour
    {
    }
}

namespace UnityEngine.Rendering
{
    public enum BlendMode { Zero = 0, One = 1, DstColor = 2, SrcColor = 3, OneMinusDstColor = 4, SrcAlpha = 5, OneMinusSrcColor = 6, DstAlpha = 7, OneMinusDstAlpha = 8, SrcAlphaSaturate = 9, OneMinusSrcAlpha = 10 }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>Stand-in for scene loading: the one scene the host builds.</summary>
    public struct Scene
    {
        public string name { get; set; }
        public int buildIndex { get; set; }
    }

    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        public static event UnityEngine.Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>
        /// Always gives a scene named MainScene with build index 0, even after RaiseSceneLoaded
        /// reported another name; Unity returns the scene actually active.
        /// </summary>
        public static Scene GetActiveScene() { return new Scene { name = "MainScene" }; }

        /// <summary>The host reports that its scene is built and loaded.</summary>
        public static void RaiseSceneLoaded(string name)
        {
            var handler = sceneLoaded;
            if (handler != null) handler(new Scene { name = name }, LoadSceneMode.Single);
        }
    }
}
