/*
 * Runs the in-game boost bar. AddBoost creates or refreshes one button per BoostType from a
 * prefab, and later calls find those buttons by type to show, hide or make them glow. FocusBosts
 * and UnfocusBoosts switch between a resting layout and a focused one with a countdown. They work
 * as a pair, since the spacer and countdown that one creates are cleared by the other.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Main.src.app.utils.timeoutManager;
using Assets.NordeDor.Unity.Framework;
using Assets.NordeDor.Unity.Framework.MonoBehaviours;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Assets.NordeDor.Unity.Framework.UI;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.src.app.ui.Boosts
{
    public class BoostPanelScript : MonoBehaviour
    {
        /// <summary>
        /// Instantiated once per boost type. It must carry a BoostButtonScript, because AddBoost
        /// reads that component straight off the new instance.
        /// </summary>
        public GameObject _ButtonPrefab;
        public HorizontalLayoutGroup _BoostPanelContent;

        public GameObject _CountDownPanel;
        public CountdownTimerScript _CountdownTimer;

        /// <summary>
        /// Spacer created by FocusBosts when fewer than three buttons exist and destroyed by
        /// UnfocusBoosts; it is null while the bar is at rest.
        /// </summary>
        private GameObject m_emptyFillerGO;

        public List<BoostButtonScript>    _Boosts        = new List<BoostButtonScript>();
        private ScreenItem m_backFromShopScreen;

        /// <summary>
        /// Writes straight to the layout group's spacing, so the buttons re-space in place: 30 at
        /// rest, 150 while focused.
        /// </summary>
        public float _Spacing
        {
            get { return this._BoostPanelContent.spacing; }
            set { this._BoostPanelContent.spacing = value; }
        }

        public void SetShopBackScreen(ScreenItem screen)
        {
            m_backFromShopScreen = screen;
        }

        public GameObject AddBoost(BoostType boost, UnityEngine.Events.UnityAction boostActionMethod,
                                                    Func<bool> condition = null, Vector3? scale  = null)
        {
            // Reusing the button already made for this type means repeated calls refresh its uses
            // and handlers instead of adding a duplicate.
            BoostButtonScript button = _Boosts.FirstOrDefault(x => x._BoostType == boost);

            if (button == null)
            {
                button = Instantiate(_ButtonPrefab,
                                     this._BoostPanelContent.transform).GetComponent<BoostButtonScript>();
                _Boosts.Add(button);
                button._BoostType = boost;
            }

            // The remaining uses are copied from the current game state on every call, so calling
            // AddBoost again updates the count shown.
            button._RemainingUses = Assets.Scripts.src.app.model.GameModel.Instance._GameState._TicTacToeGameState._Boosts[boost];

            // A null action keeps any earlier click action, but the condition below is always
            // replaced, so passing null clears it.
            if (boostActionMethod != null)
            {
                button._ButtonEvent = (boostActionMethod);
            }
            button._ButtonConditionEvent = condition;

            return button.gameObject;
        }

        /// <summary>
        /// The countdown follows the panel's active state: disabling the panel pauses it and
        /// enabling the panel resumes it.
        /// </summary>
        public void OnEnable()
        {
            _CountdownTimer.Resume();
        }

        public void OnDisable()
        {
            _CountdownTimer.Pause();
        }

        public void HideBoost(BoostType boost)
        {
            BoostButtonScript button = _Boosts.FirstOrDefault(x => x._BoostType == boost);

            if (button != null)
            {
                button.gameObject.Deactivate();
            }
        }

        public void ShowBoost(BoostType boost)
        {
            BoostButtonScript button = _Boosts.FirstOrDefault(x => x._BoostType == boost);
            
            if (button != null)
            {
                button.gameObject.Activate();
            }
        }

        public void HighlightBoost(BoostType boost)
        {
            BoostButtonScript button = _Boosts.FirstOrDefault(x => x._BoostType == boost);
            
            if (button != null)
            {
                button._GlowImage.gameObject.Activate();
            }
        }

        public void UnHighlightBoost(BoostType boost)
        {
            BoostButtonScript button = _Boosts.FirstOrDefault(x => x._BoostType == boost);
            
            if (button != null)
            {
                button._GlowImage.gameObject.Deactivate();
            }
        }

        /// <summary>
        /// Undoes FocusBosts: Inspector is shown again, the glows go off, spacing narrows, the bar
        /// slides down in 0.2 s, the countdown stops and any spacer is destroyed.
        /// </summary>
        public void UnfocusBoosts()
        {
            ShowBoost(BoostType.Inspector);
            UnHighlightBoost(BoostType.Rewind);
            UnHighlightBoost(BoostType.BlackOut);
            _Spacing = 30f;
            transform.DOLocalMoveY(-398.2f, 0.2f);
            StopCountdown();

            if (m_emptyFillerGO != null)
            {
                Destroy(m_emptyFillerGO);
                m_emptyFillerGO = null;
            }
        }

        /// <summary>
        /// Hides Inspector and widens the spacing. It also makes Rewind and BlackOut glow, starts a
        /// five-second countdown that runs countdownCallback, and slides the bar up over 0.8 s.
        /// </summary>
        public void FocusBosts(Action countdownCallback = null)
        {
            HideBoost(BoostType.Inspector);
            _Spacing = 150f;
            HighlightBoost(BoostType.Rewind);
            HighlightBoost(BoostType.BlackOut);

            // With fewer than three buttons, for example two, an empty child with a LayoutElement
            // takes an extra slot in the horizontal group, so the wide spacing is laid out over
            // three children.
            if (_Boosts.Count < 3)
            {
                m_emptyFillerGO = new GameObject();
                m_emptyFillerGO.AddComponent<RectTransform>();
                m_emptyFillerGO.AddComponent<LayoutElement>();
                m_emptyFillerGO.transform.SetParent(this._BoostPanelContent.transform);
            }
            
            SetCountdown(5, countdownCallback);
            transform.DOLocalMoveY(-35f, 0.8f);
        }

        /// <summary>
        /// Shows the countdown panel, then chains the timer calls: add the seconds, register the
        /// callback, start.
        /// </summary>
        public void SetCountdown(int seconds, Action callback = null)
        {
            _CountDownPanel.gameObject.Activate();
            _CountdownTimer.AddSeconds(seconds)
                           .AddCallback(callback)
                           .TimerStart();
        }

        public void StopCountdown()
        {
            _CountDownPanel.gameObject.Deactivate();
            _CountdownTimer.TimerStop();
        }

        public BoostButtonScript GetBoostGraphic(BoostType boost)
        {
            return _Boosts.FirstOrDefault(x => x._BoostType == boost);
        }

        /// <summary>
        /// Attaches a looping idle animation to the button's icon, chosen by boost type. Types
        /// other than these three get no animation.
        /// </summary>
        public void AddAnimationEffectAndSound(BoostButtonScript button)
        {
            switch (button._BoostType)
            {
                case BoostType.BlackOut:
                    ScaleComponent bo = button._BoostIcon.gameObject.AddComponent<ScaleComponent>();
                    bo._rotationSpeed       = 5f;
                    bo.animateRotation      = true;
                    break;

                case BoostType.Rewind:
                    // Rewind waits 1 s, shakes the icon sideways by up to 10 units for 1 s, then
                    // waits 2 s. SetLoops(-1) repeats this 4-second cycle forever.
                    Sequence rew = DOTween.Sequence(); 
                    rew.AppendInterval(1f);
                    rew.Append(button._BoostIcon.transform.DOShakePosition(1f, new Vector3(10f, 0f), 10, 90f, false));
                    rew.AppendInterval(2f);
                    rew.SetLoops(-1);
                    break;

                case BoostType.Inspector:
                    // For Inspector, a copy of the icon is made a child of the button and given
                    // the closed sprite with a vertical fill starting at zero.
                    // OriginHorizontal.Right equals 1, which a vertical fill reads as its top
                    // origin.
                    Image clone = Instantiate(button._BoostIcon, button.transform);
                    clone.transform.localScale = Vector3.one;
                    Image image = clone.GetComponent<Image>();
                    image.sprite = DynamicSpritesHolder._Instance.GetInspectorCloseSprite();
                    image.type = Image.Type.Filled;
                    image.fillMethod = Image.FillMethod.Vertical;
                    image.fillOrigin = (int)Image.OriginHorizontal.Right;
                    image.fillAmount = 0f;

                    // Each loop lasts 5.5 s: a 1 s lead-in, two blinks each made of a 0.2 s fill,
                    // a 0.2 s hold and a 0.2 s unfill with a 0.3 s gap between them, then a 3 s
                    // pause.
                    Sequence insp = DOTween.Sequence()
                                       .AppendInterval(1f)
                                       .Append(image.DOFillAmount(1f, 0.2f))
                                       .AppendInterval(0.2f)
                                       .Append(image.DOFillAmount(0f, 0.2f))
                                       .AppendInterval(0.3f)
                                       .Append(image.DOFillAmount(1f, 0.2f))
                                       .AppendInterval(0.2f)
                                       .Append(image.DOFillAmount(0f, 0.2f))
                                       .AppendInterval(3f)
                                       .SetLoops(-1);
                    break;
            }
        }
    }
}
