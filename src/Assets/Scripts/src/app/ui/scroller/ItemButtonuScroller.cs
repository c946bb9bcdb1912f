/*
 * Scrolls a panel vertically so a chosen level item comes into view, measuring from the panel's y
 * position at the first selection.
 */
using UnityEngine;
using Assets.NordeDor.Unity.Framework.MonoBehaviours;
using System.Collections.Generic;
using Assets.Scripts.src.app.ui;

namespace Assets.Scripts.src.app.ui.scroller
{
    public class ItemButtonuScroller : MonoBehaviour
    {
        public RectTransform panel;

        public int MAX_ITEMS = 12;

        public List<LevelItemButton> _LevelItems = new List<LevelItemButton>();

        public int playerLevel = 1;
        public float _OffsetY;
        private float? m_startingPosition;


        void Start()
        {
        }

        public void SelectItem(int level) 
        {

            // Levels at or above MAX_ITEMS clamp to the last index, e.g. 20 with the default 12
            // becomes 11.
            if (level >= MAX_ITEMS)
            {
                level = MAX_ITEMS - 1;
            }
            // The start is captured only once, so later calls offset from the original position
            // rather than adding up.
            if(m_startingPosition == null)
            {
                m_startingPosition = panel.anchoredPosition.y;
            }


            // Each level shifts the panel by a fixed 155 units: level 3 with _OffsetY 10 gives
            // start + 475.
            Vector2 newPosition = new Vector2(panel.anchoredPosition.x, (m_startingPosition.Value ) + (level * GetHeight(level) + _OffsetY));

            panel.anchoredPosition = newPosition;
           

        }

        Vector2 GetPositionByLevel(int level) 
        {
            GameObject button = _LevelItems[level].gameObject;
            // Returns the negation of the item's local position.
            Vector2 itemPosition = new Vector2(-button.transform.localPosition.x,-button.transform.localPosition.y);
            return itemPosition;
        }

        int  GetHeight(int level) 
        {
            return 155;
        }




    }
}
