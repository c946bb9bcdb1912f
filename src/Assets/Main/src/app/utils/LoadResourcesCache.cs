using System.Collections.Generic;
using UnityEngine;

namespace Assets.Main.src.app.utils
{
    /// <summary>Loads each prefab from Resources once and instantiates it on demand.</summary>
    public class LoadResourcesCache
    {
        private static LoadResourcesCache m_Instance;

        private readonly Dictionary<string, GameObject> m_Prefabs = new Dictionary<string, GameObject>();

        public static LoadResourcesCache Instance
        {
            get { return m_Instance ?? (m_Instance = new LoadResourcesCache()); }
        }

        /// <summary>A new instance of the prefab at path, as the GameObject or its component T; null when there is no such prefab.</summary>
        public T LoadAndInit<T>(string path) where T : Object
        {
            GameObject prefab;
            if (!m_Prefabs.TryGetValue(path, out prefab) || prefab == null)
            {
                prefab = Resources.Load<GameObject>(path);
                m_Prefabs[path] = prefab;
            }

            if (prefab == null)
            {
                return null;
            }

            var instance = Object.Instantiate(prefab);
            if (typeof(T) == typeof(GameObject))
            {
                return instance as T;
            }
            return instance.GetComponent<T>();
        }
    }
}
