// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour.
// Objects live in one scene; components get Awake/OnEnable/Start/Update/OnDisable/OnDestroy as Unity calls them
// (see EngineLoop), Instantiate clones a hierarchy, and a destroyed object compares equal to null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8, DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61 }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Object
    {
        private static int s_NextId = 1;

        internal bool m_Destroyed;
        private readonly int m_Id = s_NextId++;

        private string m_Name;

        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        public HideFlags hideFlags { get; set; }

        public Object()
        {
            m_Name = GetType().Name;
        }

        internal virtual string GetName() { return m_Name; }
        internal virtual void SetName(string value) { m_Name = value; }

        public int GetInstanceID() { return m_Id; }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public override bool Equals(object other)
        {
            var o = other as Object;
            if (o == null && other != null) return false;
            return this == o;
        }

        public override int GetHashCode() { return m_Id; }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.m_Destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        /// <summary>Copy of a plain asset (Sprite, Material, ...); GameObjects and components clone through Instantiate.</summary>
        internal virtual Object CloneAsset()
        {
            var clone = (Object)MemberwiseClone();
            clone.m_Destroyed = false;
            return clone;
        }

        internal virtual void DestroyNow()
        {
            m_Destroyed = true;
        }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t)
        {
            if (!obj) return;
            EngineLoop.ScheduleDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }

        /// <summary>
        /// allowDestroyingAssets is ignored here, so an asset is destroyed like any other object;
        /// Unity refuses to destroy an asset unless this flag is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            if (!obj) return;
            obj.DestroyNow();
        }

        /// <summary>
        /// Does nothing in this stub; in Unity it keeps the target alive when a new scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }

        public static Object Instantiate(Object original) { return Clone(original, null, false, null); }
        public static Object Instantiate(Object original, Transform parent) { return Clone(original, parent, false, null); }
        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) { return Clone(original, parent, instantiateInWorldSpace, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, null, true, position, rotation); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) { return Clone(original, parent, true, position, rotation); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null, false, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Clone(original, parent, false, null); }
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Clone(original, parent, worldPositionStays, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Clone(original, null, true, position, rotation); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Clone(original, parent, true, position, rotation); }

        private static Object Clone(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation = null)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject sourceRoot = original as GameObject ?? (original as Component)?.gameObject;
            if (sourceRoot == null)
            {
                return original.CloneAsset();
            }

            var map = new Dictionary<Object, Object>();
            GameObject clone;
            using (EngineLoop.SuspendLifecycle())
            {
                clone = Cloner.CloneTree(sourceRoot, map);
                clone.name = sourceRoot.name + "(Clone)";
                if (position.HasValue)
                {
                    clone.transform.SetParent(parent, false);
                    clone.transform.position = position.Value;
                    clone.transform.rotation = rotation ?? Quaternion.identity;
                }
                else
                {
                    clone.transform.SetParent(parent, worldSpace);
                }
            }
            EngineLoop.Sync(clone);
            return original is GameObject ? clone : map[original];
        }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
        public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }

        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (var go in EngineLoop.SceneObjects)
            {
                if (!go || !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                foreach (var c in go.m_Components)
                {
                    if (c && type.IsInstanceOfType(c)) found.Add(c);
                }
            }
            return found.ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        internal bool m_IsAsset;
        private readonly Transform m_Transform;

        /// <summary>
        /// Any string is accepted as a tag here, unlike Unity, which throws when the tag is not
        /// defined in the project's tag list.
        /// </summary>
        public string tag { get; set; }
        public int layer { get; set; }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, new Type[0]) { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            tag = "Untagged";
            m_IsAsset = EngineLoop.BuildingAssets;
            // Every GameObject here gets a RectTransform, while Unity gives a new GameObject a
            // plain Transform.
            m_Transform = new RectTransform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            if (!m_IsAsset) EngineLoop.SceneObjects.Add(this);
            foreach (var t in components)
            {
                AddComponent(t);
            }
        }

        public Transform transform { get { return m_Transform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_ActiveSelf; } }
        public bool isStatic { get; set; }

        public bool activeInHierarchy
        {
            get
            {
                if (m_Destroyed || m_IsAsset || !m_ActiveSelf) return false;
                var parent = m_Transform.parent;
                return parent == null || parent.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            m_ActiveSelf = value;
            EngineLoop.Sync(this);
        }

        public bool CompareTag(string value) { return tag == value; }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType)) return m_Transform;
            // Only the first type each RequireComponent names is added here; Unity adds every type
            // the attribute lists.
            foreach (RequireComponent required in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (!required.m_Type0.IsAbstract && GetComponent(required.m_Type0) == null) AddComponent(required.m_Type0);
            }
            var c = (Component)Activator.CreateInstance(componentType);
            c.m_GameObject = this;
            m_Components.Add(c);
            EngineLoop.Register(c);
            var mb = c as MonoBehaviour;
            if (mb != null && !m_IsAsset)
            {
                EngineLoop.Sync(this);
            }
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (var c in m_Components)
            {
                if (c && type.IsInstanceOfType(c)) return c;
            }
            return null;
        }

        public Component GetComponent(string type)
        {
            return m_Components.FirstOrDefault(c => c && c.GetType().Name == type);
        }

        public T[] GetComponents<T>() { return m_Components.Where(c => c && c is T).Cast<T>().ToArray(); }
        public Component[] GetComponents(Type type) { return m_Components.Where(c => c && type.IsInstanceOfType(c)).ToArray(); }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            var all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public Component GetComponentInChildren(Type type) { return GetComponentsInChildren(type, false).FirstOrDefault(); }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray();
        }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            var result = new List<Component>();
            CollectInChildren(this, type, includeInactive, result, true);
            return result.ToArray();
        }

        private static void CollectInChildren(GameObject go, Type type, bool includeInactive, List<Component> result, bool root)
        {
            if (!go) return;
            if (!includeInactive && !go.m_IsAsset && !go.activeInHierarchy) return;
            if (!includeInactive && go.m_IsAsset && !go.m_ActiveSelf) return;
            result.AddRange(go.m_Components.Where(c => c && type.IsInstanceOfType(c)));
            foreach (var child in go.m_Transform.m_Children.ToList())
            {
                CollectInChildren(child.gameObject, type, includeInactive, result, false);
            }
        }

        /// <summary>
        /// Inactive parents are searched too, while Unity's GetComponentInParent skips inactive
        /// GameObjects by default.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (var t = m_Transform; t != null; t = t.parent)
            {
                var c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        /// <summary>
        /// includeInactive is ignored: parents are searched whether or not they are active, while
        /// Unity skips inactive GameObjects unless includeInactive is true.
        /// </summary>
        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            var result = new List<T>();
            for (var t = m_Transform; t != null; t = t.parent)
            {
                result.AddRange(t.gameObject.GetComponents<T>());
            }
            return result.ToArray();
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            var received = false;
            foreach (var c in m_Components.OfType<MonoBehaviour>().ToList())
            {
                if (!c) continue;
                for (var t = c.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    var m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length <= 1);
                    if (m == null) continue;
                    received = true;
                    var args = m.GetParameters().Length == 1 ? new[] { value } : null;
                    EngineLoop.Invoke(() => m.Invoke(c, args));
                    break;
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        /// <summary>
        /// The options argument is ignored, so no error is logged when nothing in the tree receives
        /// the message; Unity logs one under RequireReceiver.
        /// </summary>
        public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            SendMessage(methodName, parameter, SendMessageOptions.DontRequireReceiver);
            foreach (var child in m_Transform.m_Children.ToList())
            {
                child.gameObject.BroadcastMessage(methodName, parameter, SendMessageOptions.DontRequireReceiver);
            }
        }

        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                var parts = name.Trim('/').Split('/');
                var root = EngineLoop.SceneObjects.FirstOrDefault(g => g && g.activeInHierarchy && g.transform.parent == null && g.name == parts[0]);
                if (root == null) return null;
                var found = root.transform.Find(string.Join("/", parts.Skip(1)));
                return found != null && found.gameObject.activeInHierarchy ? found.gameObject : null;
            }
            return EngineLoop.SceneObjects.FirstOrDefault(g => g && g.activeInHierarchy && g.name == name);
        }

        public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

        /// <summary>
        /// An unknown tag gives an empty array here; Unity throws when the tag is not defined.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return EngineLoop.SceneObjects.Where(g => g && g.activeInHierarchy && g.tag == tag).ToArray();
        }

        internal override void DestroyNow()
        {
            if (m_Destroyed) return;
            foreach (var child in m_Transform.m_Children.ToList())
            {
                child.gameObject.DestroyNow();
            }
            foreach (var c in m_Components.ToList())
            {
                var mb = c as MonoBehaviour;
                if (mb != null) EngineLoop.Teardown(mb);
            }
            foreach (var c in m_Components)
            {
                c.m_Destroyed = true;
                EngineLoop.Unregister(c);
            }
            m_Destroyed = true;
            if (m_Transform.parent != null) m_Transform.parent.m_Children.Remove(m_Transform);
            EngineLoop.SceneObjects.Remove(this);
        }
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject == null ? null : m_GameObject.transform; } }

        internal override string GetName() { return m_GameObject == null ? base.GetName() : m_GameObject.name; }

        internal override void SetName(string value)
        {
            if (m_GameObject == null) base.SetName(value); else m_GameObject.name = value;
        }

        public string tag
        {
            get { return m_GameObject.tag; }
            set { m_GameObject.tag = value; }
        }

        public bool CompareTag(string value) { return m_GameObject.CompareTag(value); }

        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
        public Component GetComponent(string type) { return m_GameObject.GetComponent(type); }
        public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return m_GameObject.GetComponentInParent<T>(); }
        public T[] GetComponentsInParent<T>(bool includeInactive = false) { return m_GameObject.GetComponentsInParent<T>(includeInactive); }

        public void SendMessage(string methodName) { m_GameObject.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { m_GameObject.SendMessage(methodName, value); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { m_GameObject.SendMessage(methodName, value, options); }
        public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { m_GameObject.BroadcastMessage(methodName, parameter, options); }

        internal override void DestroyNow()
        {
            if (m_Destroyed) return;
            if (this is Transform)
            {
                m_GameObject.DestroyNow();
                return;
            }
            var mb = this as MonoBehaviour;
            if (mb != null) EngineLoop.Teardown(mb);
            m_Destroyed = true;
            EngineLoop.Unregister(this);
            m_GameObject.m_Components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        internal bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (m_GameObject != null && !m_GameObject.m_IsAsset) EngineLoop.Sync(m_GameObject);
            }
        }

        public bool isActiveAndEnabled { get { return m_Enabled && m_GameObject != null && m_GameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken;
        internal bool m_Started;
        internal bool m_OnEnableCalled;

        public bool useGUILayout { get; set; }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!isActiveAndEnabled && m_GameObject != null && !m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return EngineLoop.StartCoroutine(this, routine);
        }

        public void StopCoroutine(Coroutine routine) { EngineLoop.StopCoroutine(routine); }
        public void StopCoroutine(IEnumerator routine) { EngineLoop.StopCoroutine(this, routine); }
        public void StopAllCoroutines() { EngineLoop.StopAllCoroutines(this); }

        public void Invoke(string methodName, float time)
        {
            var m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // The delayed call runs as a coroutine of this behaviour, so StopAllCoroutines cancels
            // it here, while in Unity only CancelInvoke stops a pending Invoke.
            EngineLoop.StartCoroutine(this, InvokeLater(m, time));
        }

        private IEnumerator InvokeLater(MethodInfo m, float time)
        {
            yield return new WaitForSeconds(time);
            m.Invoke(this, null);
        }

        public static void print(object message) { Debug.Log(message); }
    }
}
