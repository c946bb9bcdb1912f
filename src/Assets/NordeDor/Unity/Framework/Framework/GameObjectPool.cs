/*
 * Keeps inactive PoolableGameObjects in FIFO lists keyed by type string, reachable through the
 * static Instance set in Awake. Objects are pushed back under this pool's transform and popped out
 * for reuse, with _hasType checked before _pop.
 */
using System.Collections.Generic;
using UnityEngine;
using Assets.NordeDor.Unity.Framework.MonoBehaviours;

namespace Assets.NordeDor.Unity.Framework.Framework
{
    public class GameObjectPool : MonoBehaviour
    {
        public Dictionary<string, List<PoolableGameObject>> m_poolDict;

        public static GameObjectPool Instance;

        void Awake()
        {
            Instance = this;
            m_poolDict = new Dictionary<string, List<PoolableGameObject>>();
        }

        void Start()
        {
            // Deactivating the pool object hides every pooled child, since _push reparents them
            // under this transform.
            gameObject.SetActive(false);
        }

        public bool _hasType(string type)
        {
            // The key is created lazily, so asking about an unknown type leaves an empty list
            // behind and answers false.
            if (!m_poolDict.ContainsKey(type))
                m_poolDict.Add(type, new List<PoolableGameObject>());
            var items = m_poolDict[type];
            if (items.Count == 0)
                return false;
            return true;
        }

        public void _push(PoolableGameObject tile)
        {
            if (!m_poolDict.ContainsKey(tile._itemType))
                m_poolDict.Add(tile._itemType, new List<PoolableGameObject>());

            var pool = m_poolDict[tile._itemType];

            pool.Add(tile);
            // Reparenting under the inactive pool hides the object, and its world position is
            // reset to the origin.
            tile.gameObject.transform.SetParent(transform);
            tile.gameObject.transform.position = new Vector3();
        }

        public PoolableGameObject _pop(string type)
        {
            if (!m_poolDict.ContainsKey(type))
                m_poolDict.Add(type, new List<PoolableGameObject>());

            var pool = m_poolDict[type];

            // Removal is from the front, so the oldest pushed item comes out first; an empty list
            // throws here.
            var tile = pool[0];
            pool.RemoveAt(0);
            return tile;

        }
    }
}
