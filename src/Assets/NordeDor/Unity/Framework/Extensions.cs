using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Assets.NordeDor.Unity.Framework.GameModels;
using System.Linq;
using System.Reflection;

namespace Assets.NordeDor.Unity.Framework {
	public static class Extensions {
		/// <summary>
		/// 	Provided an IEnumerable collection this ForEach extention will
		/// 	perform the supplied action on each element within the collection,
		/// 	passing the element together with its index.
		/// </summary>
		public static void ForEachWithindex<T>(this IEnumerable<T> ie, Action<T, int> action) {
			var i = 0;
			foreach (var e in ie) action(e, i++);
		}

		/// <summary>
		/// 	Swaps the element between indexA and indexB in the IList.
		/// </summary>
		/// <typeparam name="T">Type of IList</typeparam>
		/// <param name="list"></param>
		/// <param name="indexA">1st index of item to swap</param>
		/// <param name="indexB">2nd index of item to swap</param>
		/// <returns></returns>
		public static IList<T> Swap<T>(this IList<T> list, int indexA, int indexB) {
			T tmp = list[indexA];
			list[indexA] = list[indexB];
			list[indexB] = tmp;

			return list;
		}

		/// <summary>
		/// Sets the pivot point of a RectTransform.
		/// </summary>
		/// <param name="rectTransform"></param>
		/// <param name="pivot"></param>
		public static void SetPivot( this RectTransform rectTransform, Vector2 pivot )
		{
			if ( rectTransform == null ) return;

			var size = rectTransform.rect.size;
			var deltaPivot = rectTransform.pivot - pivot;
			var deltaPosition = new Vector3( deltaPivot.x * size.x, deltaPivot.y * size.y );
			rectTransform.pivot = pivot;
			rectTransform.localPosition -= deltaPosition;
		} 
        public static T GetComponentInChildrenByName<T>(this GameObject obj, string name)
        {
            var components = obj.GetComponentsInChildren<T>();
            foreach (var component in components)
            {
				var go = (GameObject)component.GetType ().GetProperty ("gameObject").GetValue(component, null);
                if (go.name== name)
                    return component;
            }
            return default(T);
        }

        public static void Activate(this ScreenItem item)
        {
            if (item._Screen != null)
            {
                if (!item._Screen.activeSelf)
                {
                    item._Screen.SetActive(true);
                }
            }
        }
        public static void Deactivate(this ScreenItem item)
        {
            if (item._Screen != null)
            {
                if (item._Screen.activeSelf)
                {
                    item._Screen.SetActive(false);
                }
            }
        }
        public static void Activate(this GameObject item)
        {
            if (!item.activeSelf)
            {
                item.SetActive(true);
            }
        }
        public static void Deactivate(this GameObject item)
        {
            if (item.activeSelf)
            {
                item.SetActive(false);
            }
        }
        public static int X(this Vector2 vector)
        {
            return (int)vector.x;
        }
        public static int Y(this Vector2 vector)
        {
            return (int)vector.y;
        }
        public static Level GetLevelStats(this List<Mission> missions, int missionId, int levelId)
        {
            var mission = missions.FirstOrDefault(x => x._ID == missionId);
            return mission != null ? mission._Levels.FirstOrDefault(x => x.ID == levelId) : null;
        }
        public static bool IsRange(this int value, int min, int max)
        {
            return value >= min && value <= max;
        }
	}
}
