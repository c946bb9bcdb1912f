/*
 * Fills a panel with count fresh copies of a prefab, destroying the copies from the previous call
 * first. An optional size is applied to each copy's RectTransform.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.src.app.ui
{
    public class SymbolsToWinPanelScript : MonoBehaviour
    {

        public Transform _SymbolsPanel;
        public GameObject _SymbolPrefab;

        List<GameObject> m_createdObjects = new List<GameObject>();

        /// <summary>
        /// A count of zero or less just clears the panel.
        /// </summary>
        public void SetSymbolsToWin(int count, int playSymbol = -1, Vector2? size = null)
        {
            Clear();
            for (int i = 0; i < count; ++i)
            {
                var obj = Instantiate(_SymbolPrefab, _SymbolsPanel);
                // Scale is reset to one on each copy so that it matches the layout.
                obj.transform.localScale = Vector3.one;
                if (size.HasValue)
                {
                    obj.GetComponent<RectTransform>().sizeDelta = size.Value;
                }
                m_createdObjects.Add(obj);
            }
        }

        void Clear()
        {
            m_createdObjects.ForEach(Destroy);
            m_createdObjects.Clear();
        }


    }
}
