/*
 * Keeps the registry of screens and popups and switches between them. Awake collects the
 * ScreenItem fields of ScreenIds. ShowScreen resolves an id, loading a prefab from Resources when
 * needed, and hands it to OpenScreen or OpenPopup. One screen is current while popups stack in
 * _OpenedPopups above it, and every change ends with ScreenChange running the callbacks. Escape is
 * routed to the Back of the top popup or the current screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Assets.Scripts;
using Assets.NordeDor.Unity.Framework.MonoBehaviours;
using Assets.NordeDor.Unity.Framework.Screen.engine.Base;
using Assets.NordeDor.Unity.Framework.UI;
using DG.Tweening;
using UnityEngine;

namespace Assets.NordeDor.Unity.Framework.Screen.engine
{
    /// <summary>
    /// The id doubles as the Resources path used when _Screen is null, and _IsPopup decides between
    /// OpenPopup and OpenScreen.
    /// </summary>
    [Serializable]
    public class ScreenItem
    {
        public string _ScreenId;
        public GameObject _Screen;
        public bool _IsPopup;
        /// <summary>
        /// When true, opening this popup deactivates every popup already open below it.
        /// </summary>
        public bool _HideScreensUnder = true;


        public ScreenItem()
        {
        }

        public ScreenItem(string screenId, GameObject screen, bool isPopup, bool hideScreensUnder)
        {
            _ScreenId = screenId;
            _Screen = screen;
            _IsPopup = isPopup;
            _HideScreensUnder = hideScreensUnder;
        }
    }

    public class ScreenHolder : MonoBehaviour
    {
        public static ScreenHolder Instance;
        /// <summary>
        /// Static copy of the current screen's id, updated only in OpenScreen, so opening a popup
        /// leaves it unchanged.
        /// </summary>
        public static String _CurrentScreen;
        public ScreenItem _CurrentScreenItem;


        public List<ScreenItem> _OpenedPopups = new List<ScreenItem>();


        [SerializeField] public bool _Active = true;

        private readonly List<ScreenItem> _Screens = new List<ScreenItem>();

        public MonoCallback[] _ScreenChangeCallbacks;
        private bool m_preventEscapeClick;

        public bool _PreventEscapeClick
        {
            get { return m_preventEscapeClick; }
            set { m_preventEscapeClick = value; }
        }


        private void Awake()
        {
            Instance = this;

            foreach (
                var fieldInfo in
                    typeof (ScreenIds).GetFields(BindingFlags.Static | BindingFlags.Public |
                                                 BindingFlags.FlattenHierarchy))
            {
                // Every public static field of ScreenIds, inherited ones included, must hold a
                // ScreenItem, otherwise the cast throws.
                _Screens.Add((ScreenItem)fieldInfo.GetValue(null));
            }

            foreach (var screen in _Screens)
            {
                if (screen._Screen != null)
                {
                    // worldPositionStays false keeps the prefab's local layout under the holder.
                    // Each registered object starts inactive until ShowScreen opens it.
                    screen._Screen.transform.SetParent(transform, false);
                    screen._Screen.SetActive(false);
                }
            }
        }

        /// <summary>
        ///     This is main method to operate with screens. Use it to open screen.
        ///     -if you open screen that is popup it will automatically detect it and will handle correct behaviour so don't worry
        /// </summary>
        /// <param name="screenId"></param>
        /// <param name="initParams"></param>
        /// <returns></returns>
        public IScreenView ShowScreen(string screenId, params object[] initParams)
        {

            IndependentPopupHandler._Instance.ClearAlive();

            //if this screen is already active
            if (_CurrentScreenItem != null && _CurrentScreenItem._ScreenId == screenId)
            {
                // Re-showing the current screen only reactivates it: there is no Init, FadeIn,
                // analytics or callbacks, and initParams are ignored.
                _CurrentScreenItem._Screen.gameObject.Activate();
                return _CurrentScreenItem._Screen.GetComponent<IScreenView>();
            }

            //if this popup is already Opened
            if (_OpenedPopups.Count > 0)
            {
                var module = _OpenedPopups.Find(x => x._ScreenId == screenId);
                if (module != null)
                {
                 
                    // An already open popup is returned as is, without Init and without moving it
                    // to the top of the stack.
                    return module._Screen.GetComponent<IScreenView>();
                }
            }


            //find screen
            var screen = _Screens.Find(x => x._ScreenId == screenId);

            //if screen doesn't exist - create one
            if (screen == null)
            {
                // An unregistered id becomes a popup entry that hides the popups under it, and it
                // stays registered for later calls.
                screen = new ScreenItem(screenId, null, true, true);
                _Screens.Add(screen);
            }

            //if screen exist but gameObject is null - create one
            if (screen._Screen == null)
            {
                // The prefab is deactivated after loading so that OpenScreen or OpenPopup decide
                // when it appears.
                screen._Screen = Instantiate(Resources.Load<GameObject>(screen._ScreenId));
                screen._Screen.transform.SetParent(transform, false);
                screen.Deactivate();
            }

            MainContext.Instance.GoogleAnalyticsV4.LogScreen(screen._ScreenId);

            if (screen._IsPopup)
            {
                return OpenPopup(screen, initParams);
            }
            return OpenScreen(screen, initParams);
        }

        /// <summary>
        ///     Opens new screen
        /// </summary>
        /// <param name="screenItem"></param>
        /// <param name="initParams"></param>
        /// <returns></returns>
        private IScreenView OpenScreen(ScreenItem screenItem, params object[] initParams)
        {
            // The outgoing screen fades out and is deactivated before the new one is initialised.
            // Open popups stay in _OpenedPopups.
            if (_CurrentScreenItem._Screen != null)
            {
                _CurrentScreenItem._Screen.GetComponent<IScreenView>().FadeOut();
                _CurrentScreenItem.Deactivate();
            }

            // Init runs before activation and FadeIn, so the view is set up before it becomes
            // visible.
            screenItem._Screen.GetComponent<IScreenView>().Init(initParams);
            _CurrentScreenItem = screenItem;
            _CurrentScreen = screenItem._ScreenId;

            screenItem.Activate();
            screenItem._Screen.GetComponent<IScreenView>().FadeIn();

            ScreenChange();

            return screenItem._Screen.GetComponent<IScreenView>();
        }

        private IScreenView OpenPopup(ScreenItem screenItem, params object[] initParams)
        {
            // RenderBackground runs while the popup is still inactive and before Init.
            screenItem._Screen.GetComponent<IScreenView>().RenderBackground();
            screenItem._Screen.GetComponent<IScreenView>().Init(initParams);

            screenItem.Activate();
            screenItem._Screen.transform.SetAsLastSibling();

            _OpenedPopups.Add(screenItem);
            screenItem._Screen.GetComponent<IScreenView>().FadeIn();

            if (_CurrentScreenItem != null)
            {
                // The underlying screen is deactivated but stays current, so closing the popups
                // brings it back.
                _CurrentScreenItem.Deactivate();
            }
            if (screenItem._HideScreensUnder)
            {
                // Example: with A and B open, opening C with _HideScreensUnder deactivates A and B
                // and leaves only C active. Without it, A and B keep their state.
                for (var i = 0; i < _OpenedPopups.Count - 1; i++) //exclude last one
                {
                    _OpenedPopups[i].Deactivate();
                }
            }

            ScreenChange();

            return screenItem._Screen.GetComponent<IScreenView>();
        }

        /// <summary>
        ///     Close all popups that are opened
        /// </summary>
        public void CloseAllPopups()
        {
            // Walks from the top down, so removing index i never shifts the entries still to
            // visit.
            for (var i = _OpenedPopups.Count - 1; i >= 0; i--)
            {
                _OpenedPopups[i]._Screen.GetComponent<IScreenView>().FadeOut();
                _OpenedPopups[i].Deactivate();

                _OpenedPopups.Remove(_OpenedPopups[i]);
            }

            if (_CurrentScreenItem != null)
                _CurrentScreenItem.Activate();

            ScreenChange();
        }

        /// <summary>
        ///     Closs only last popup that was opened and activates previus one
        /// </summary>
        public void CloseLastPopup()
        {
            // With an empty stack nothing is removed, but the current screen is still reactivated
            // and the callbacks still run.
            if (_OpenedPopups.Count > 0)
            {
                _OpenedPopups[_OpenedPopups.Count - 1]._Screen.GetComponent<IScreenView>().FadeOut();
                _OpenedPopups[_OpenedPopups.Count - 1].Deactivate();
                _OpenedPopups.Remove(_OpenedPopups[_OpenedPopups.Count - 1]);
            }

            if (_OpenedPopups.Count > 0)
            {
                // Only the new top popup is reactivated; popups below it that were hidden by
                // _HideScreensUnder stay inactive.
                _OpenedPopups[_OpenedPopups.Count - 1].Activate();
            }
            else if (_CurrentScreenItem != null)
            {
                _CurrentScreenItem.Activate();
            }

            ScreenChange();
        }

        public void FadeScreen(ScreenItem screen, params object[] initParams)
        {
            // Uses the current screen's overlay, not that of an open popup. When that screen is
            // not fadeable, it switches immediately.
            if (_CurrentScreenItem != null && _CurrentScreenItem._Screen.GetComponent<FadeableScreenView>() != null)
            {
                var fadeableScreenView = _CurrentScreenItem._Screen.GetComponent<FadeableScreenView>();
                EffectLayer.Instance.ParticleChanceScreen();
                fadeableScreenView._FadeInBlack.enabled = true;
                // Game id 0 at alpha 0, so the 0.25 s tween fades the overlay in and the switch
                // happens on completion.
                fadeableScreenView._FadeInBlack.color = FadeableScreenView.GetGameColor(0, 0f);
               
                fadeableScreenView._FadeInBlack.DOFade(1f, 0.25f)
                    .SetEase(Ease.OutSine)
                    .OnComplete(() => { Instance.ShowScreen(screen, initParams); });
            }
            else
            {
                ShowScreen(screen, initParams);
            }
        }


        public ScreenItem GetCurrentOpenedScreen()
        {
            return _OpenedPopups.Any() ? _OpenedPopups.Last() : _CurrentScreenItem;
        }

        public IScreenView ShowScreen(ScreenItem screen, params object[] initParams)
        {
            return ShowScreen(screen._ScreenId, initParams);
        }


        /// <summary>
        ///     Handle Navigation Back
        /// </summary>
        private void NavigationBackClicked()
        {
            //close open Popup if it's available
            if (_OpenedPopups.Count > 0)
            {
                // The top popup's object is expected to carry a BasePopupScreen component, which
                // receives Back.
                _OpenedPopups[_OpenedPopups.Count - 1]._Screen.GetComponent<BasePopupScreen>().Back();
            }
            else
            {
                _CurrentScreenItem._Screen.GetComponent<ScreenView>().Back();
            }
        }


        private void Update()
        {
            // Unity reports the Android back button as Escape; _PreventEscapeClick turns this
            // handling off.
            if (!m_preventEscapeClick && Input.GetKeyDown(KeyCode.Escape))
            {
                NavigationBackClicked();
            }
        }


        private void ScreenChange()
        {
            // Callbacks run in array order after every screen or popup change.
            _ScreenChangeCallbacks.ToList().ForEach(x => { x.Call(); });
        }
    }
}
