using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.src.game.view
{
	/// <summary>
	/// Pool of the game object loaded in a fastest way possible
	/// </summary>
	public class PoolFastGameObject : MonoBehaviour
	{
		/// <summary>
		/// Current pointer
		/// </summary>
		private int m_pointer;
		/// <summary>
		/// Size of the pool
		/// </summary>
		private int _Size;
		/// <summary>
		/// Inner data pool
		/// </summary>
		private List<TileView> m_pool;

		/// <summary>
		/// Object to ba copied to the pool
		/// </summary>
		public GameObject _TemplateObject;

		private int _SizeAdd = 25;

		/// <summary>
		/// Unity method - awake
		/// </summary>
		void Awake()
		{
			gameObject.SetActive(false);
		}

		/// <summary>
		/// Gets the instance.
		/// </summary>
		/// <returns>The instance of a TileView object.</returns>
		public TileView GetInstance()
		{
			if (_Size == m_pointer)
			{
				for (int i = 0; i < _SizeAdd; i++)
				{
					if (m_pool == null)
					{
						m_pool = new List<TileView>();
					}

					var instance = GameObject.Instantiate(_TemplateObject).GetComponent<TileView>();
					instance.Clean();
					m_pool.Add(instance);
					instance.transform.SetParent(this.transform);
					instance.transform.localScale = Vector3.one;
				}

				_Size = _Size + _SizeAdd;
			}

			var item = m_pool[m_pointer];
			m_pointer++;
			item.InPool = false;
			return item;
		}

		/// <summary>
		/// Sets the item to pool to be ready for the next loading.
		/// </summary>
		/// <param name="obj">Object</param>
		public void SetToPool(TileView obj)
		{
			if (!obj.InPool)
			{
				obj.InPool = true;
				obj.Clean();
				obj.transform.SetParent(this.gameObject.transform);

				m_pointer--;
				m_pool[m_pointer] = obj;
			}
		}
	}
}
