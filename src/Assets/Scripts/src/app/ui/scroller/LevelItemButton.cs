using strange.extensions.signal.impl;
using System;
using UnityEngine;
using UnityEngine.UI;
using Assets.Main.src.app.utils;
using Assets.Scripts.src.game.def;
using Assets.NordeDor.Unity.Framework;

namespace Assets.Scripts.src.app.ui.scroller
{
    /// <summary>
    /// Represents an item in the scrollview Quest, contains references to the texts that display the data associate with the item
    /// </summary>
    public class LevelItemButton : MonoBehaviour 
    {
        /// <summary>
        /// Signal that will be disptached when the item is clicked
        /// </summary>
        public Signal<LevelItemButton> CLICK = new Signal<LevelItemButton>();

        /// <summary>
        /// GameObject referneced so that we can disable or enable it's children
        /// </summary>
        public GameObject _Locked;
        public GameObject _Layout;
        public RectTransform _RectTransform;
        public bool _Visible;

        public Text _Size;
        public Text _Win;
        public Text _Reward;
        public Text _Dificulty;


        public LevelDefVO _LevelDef;

        public BoxCollider2D _Collider;


        private Rect m_WorldRect;
        private Rect m_viewportRect;

        public int _LevelId;
        #region Unity API
        //Awake is called when the script instance is being loaded.
        //Awake is used to initialize any variables or game state before the game starts.
        //In the Awake method, you should set up references between scripts and create any
        //game state that will be required when the game starts (such as procedurally
        //generating a game level).
        public SaveMouseDown _SaveMouseDown;

        public bool _Lock;

        void Awake()
        {
            _SaveMouseDown.CLICK.AddListener(() => 
            {
                CLICK.Dispatch(this);
            });
        }

        //Update is called every frame, if the MonoBehaviour is enabled.
        //Update is the main workhorse function for frame updates.
        void Update()
        {
            _Visible = IsVisible();
            _Collider.enabled = IsVisible();

        }
        void OnEnable()
        {
            if(_LevelDef != null)
            {
                _Dificulty.text = I2.Loc.ScriptLocalization.Get(_LevelDef._Caption);
                _Reward.text = _LevelDef._RewardForWin + "<size=26>/" + I2.Loc.ScriptLocalization.Get("per win") + "</size>";
            }
        }
        #endregion

        #region Behaviour
        /// <summary>
        /// Sets the rectangle transform that represents the viewport,
        /// usefull to know when it is visible or not
        /// </summary>
        /// <param name="viewport"></param>
        public void SetVisibleViewport(RectTransform viewport)
        {
            m_viewportRect = viewport.GetWorldRect();
        }
        /// <summary>
        /// Sets the stats of the item with parameters given
        /// </summary>
        /// <param name="def"></param>
        /// <param name="locked"></param>
        public void SetStats(LevelDefVO def, bool locked)
        {
            _LevelDef = def;
            SetLocked(locked);
                                                                
            _Size.text = def._BoardDimension.X() + "x" + def._BoardDimension.Y() + "<size=26>(" + def._SymbolsToWin + ")</size>";
            _Reward.text = def._RewardForWin + "<size=26>/" + I2.Loc.ScriptLocalization.Get("per win") + "</size>";

            _Dificulty.text = I2.Loc.ScriptLocalization.Get(def._Caption);
        }
        public void SetWins(int wins, int winReq)
        {
            if (wins >= winReq)
            {
                _Win.text = wins + "";
                _Win.color = Color.white;
            }
            else
            {
                _Win.text = wins + "/" + winReq;
            }
        }
        /// <summary>
        /// Sets locked stats of the item, enable or disable ittes childrens based on given parameter
        /// </summary>
        /// <param name="loc"></param>
        public void SetLocked(bool loc)
        {
            if (loc)
            {
                _Layout.SetActive(false);
                _Locked.SetActive(true);
            }
            else
            {
                _Layout.SetActive(true);
                _Locked.SetActive(false);
            }
            _Lock = loc;
        }
        /// <summary>
        /// Returns a bool indicating wether or not this item is 
        /// visible in the viewport at the frame this function gets called,
        /// either fully visible or half visible
        /// </summary>
        /// <returns></returns>
        public bool IsVisible()
        {
            m_WorldRect = _RectTransform.GetWorldRect();
            var bottomLimit = m_WorldRect.yMax - _Collider.size.y * 0.3;
            var upLimit = m_WorldRect.yMax;

            return upLimit > m_viewportRect.yMin && bottomLimit < m_viewportRect.yMax;
        }
        #endregion
    }


    public static class Ext
    {
        public static Rect GetWorldRect(this RectTransform trans)
        {
            Vector3[] v = new Vector3[4];
            trans.GetWorldCorners(v);

            return new Rect(v[0].x, v[0].y, Math.Abs(v[0].x - v[3].x), Math.Abs(v[0].y - v[1].y));
        }
    }
}
