/*
 * Hands out a ready PoolableGameObject, reusing a pooled instance when the pool has one and
 * otherwise loading the resource and calling _init with the identifier. Either way, the instance
 * is reparented under the MainCanvas-tagged object and activated.
 */
using Assets.NordeDor.Unity.Framework.Framework;
using Assets.NordeDor.Unity.Framework.MonoBehaviours;
using Assets.Main.src.app.utils;
using UnityEngine;
 

namespace Assets.NordeDor.Unity.Framework.Factories {
	public static class PoolableGameObjectFactory {
		public static T GetInstance<T>(string identifier) where T : PoolableGameObject {
			T tempTile = null;
			// Checking _hasType first is what keeps _pop from running on an empty list; when no
			// pool exists, a fresh load is used.
			if (GameObjectPool.Instance && GameObjectPool.Instance._hasType(identifier))
				tempTile = (T)GameObjectPool.Instance._pop(identifier);
			else {
				var go = LoadResourcesCache.Instance.LoadAndInit<GameObject>(identifier);
				if (go != null) {
					tempTile = go.GetComponent<T>();
					tempTile._init(identifier);
				} else {
					Debug.Log("resource can not be laoded prefabID:" + identifier);
					return null;
				}
			}
			var canvas= GameObject.FindGameObjectWithTag("MainCanvas");
			tempTile.gameObject.transform.SetParent(canvas.transform);
			tempTile.gameObject.Activate();
			return tempTile;
		}
	}
}
