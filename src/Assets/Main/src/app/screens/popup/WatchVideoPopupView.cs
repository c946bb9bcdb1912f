/*
 * Shows a reward offer popup for a rewarded video and handles its two buttons. Init puts the
 * caller's reward text on screen. Watch hands AdsHelper a signal that runs only after the video
 * completes, while Cancel and Back close the topmost popup.
 */
using Assets.Main.src.app.components;
using Assets.Main.src.app.utils.timeManager;
using Assets.Scripts;
using Assets.Scripts.src.game.def;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Assets.NordeDor.Unity.Framework.Screen.engine.Base;
using strange.extensions.signal.impl;
using UnityEngine.UI;
using UnityEngine;

namespace Assets.Main.src.app.screens.popup
{
    public class WatchVideoPopupView : BasePopupScreen
    {
        public Text _RewardText;
        public Button _CancelButton;
        public Button _WatchButton;
        #region implemented abstract members of BasePopupScreen

        protected override void Awake()
        {
            base.Awake();

            _CancelButton.onClick.AddListener(CancelButtonClick);
            _WatchButton.onClick.AddListener(WatchButtonClick);
        }

        public override void Init(params object[] initParams)
        {
            // initParams[0] must be a string, since the cast throws for any other type and a
            // missing element throws too.
            var reward = (string)initParams[0];

            _RewardText.text = reward;
        }

        public override void Back()
        {
            CancelButtonClick();
        }

        #endregion

        #region buttonListeners
        private void CancelButtonClick()
        {
            ScreenHolder.Instance.CloseLastPopup();
        }

        private void WatchButtonClick()
        {
            var signal = new Signal();
            // Only AdsHelper raises this listener, after the video. It logs the view, starts a
            // 420-second (7-minute) timer under the undo key and then closes the popup.
            signal.AddListener((() =>
            {
                MainContext.Instance.GoogleAnalyticsV4.LogEvent("VideoAdd", "VideoViewed", string.Empty, 0);
                TimeManager.Instance.CreateTimer(GameConstants.UNDO_BUTTON_TIMER_KEY, 420f);
                ScreenHolder.Instance.CloseLastPopup();
            }));

            // When no video can be shown, the popup stays open and its reward text is replaced
            // with the notice.
            if (!AdsHelper.Instance.ShowRewardedVideo(signal))
            {
                _RewardText.text = "Sorry no video avaliable just now";
            }
        }

        #endregion
    }
}
