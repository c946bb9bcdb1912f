/*
 * Shows either the cross panel or the circle panel and lays out the given number of symbols. It
 * also sizes a line under them to match the count.
 */
using Assets.Main.src.app.utils;
using Assets.Scripts.src.game;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.src.app.ui
{
    public class SymbolToWinComponent : MonoBehaviour
    {
        public AlignHelper _AlignCross;
        public AlignHelper _AlignCircle;
        public GameObject _CirclesPanel;
        public GameObject _CrossPanel;
        public Image _Line;


        void Awake()
        {


        }

        /// <summary>
        /// Any type other than Tile.TYPE_CROSS shows the circle panel.
        /// </summary>
        public void SetSymbolToWin(int type,int symbol)
        {
            if(type == Tile.TYPE_CROSS)
            {
                _CirclesPanel.SetActive(false);
                _CrossPanel.SetActive(true);
            }
            else
            {
                _CirclesPanel.SetActive(true);
                _CrossPanel.SetActive(false);
            }

            _AlignCircle._ItemsWidth = symbol;
            _AlignCross._ItemsWidth = symbol;
            // The line is 27 units per gap plus 5, so 3 symbols give 27 × 2 + 5 = 59 wide, with a
            // fixed height of 77.
            _Line.GetComponent<RectTransform>().sizeDelta = new Vector2((27 * (symbol - 1) + 5), 77);
            _AlignCross.RefreshPosition();
            _AlignCircle.RefreshPosition();
        }
    }
}
