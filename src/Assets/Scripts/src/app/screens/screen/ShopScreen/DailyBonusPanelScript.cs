/*
 * Runs the daily bonus pick-a-box panel. Init runs on enable and decides whether the bonus is on
 * offer. If a daily bonus timer exists, that timer decides. If not, the bonus is offered only when
 * every boost type is unlocked. Init also resets the consecutive-days streak after a missed day.
 * Pressing the trigger starts a coroutine that reveals each box's reward in turn, shuffles the
 * boxes and then allows one pick. BonusSelected animates the chosen reward, restarts the timer,
 * credits the boost, dispatches BOOST_ADD_SIGNAL and saves. Update keeps the countdown text and
 * fill image in step with the timer.
 */
using System;
using System.Collections;
using System.Linq;
using Assets.Main.src.app.utils.timeManager;
using Assets.Scripts.src.app.model;
using Assets.Scripts.src.app.ui.Boosts;
using Assets.Scripts.src.game.def;
using Assets.NordeDor.Unity.Framework;
using Assets.NordeDor.Unity.Framework.MonoBehaviours;
using Assets.NordeDor.Unity.Framework.UI;
using DG.Tweening;
using I2.Loc;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.src.app.screens.screen.ShopScreen
{
    public class DailyBonusPanelScript : MonoBehaviour
    {
        /// <summary>
        /// Dispatched with the reward panel's transform, the boost type and the amount when a
        /// picked reward is credited.
        /// </summary>
        public Signal<Transform, BoostType, int> BOOST_ADD_SIGNAL = new Signal<Transform, BoostType, int>();

        public ShuffleItemScript[] _BonusItems;
        public BoostBonus[] _DailyRewards;

        public ShufflePanel _ShufflePanel;

        public GameObject _LockedDailyBonus;

        public Button _TriggerDailyBonusButton;

        public Text _DailyBonusTimer;

        public Image _DailyBonusProgressImmage;

        public bool _Active;
        public bool _BonusAvaliable;
        /// <summary>
        /// Gates BonusSelected; it is true only from the end of the shuffle until the first pick.
        /// The public _BonusAvaliable is the separate state that Init sets.
        /// </summary>
        private bool m_bonusAvaliable;
        /// <summary>
        /// Length of each leg of a peek. The coroutine waits three times this between boxes, which
        /// is 1.5s at the default value.
        /// </summary>
        private float m_peekAnimationTime = 0.5f;

        public void TrigerDailyBonus()
        {
            MainContext.Instance.GoogleAnalyticsV4.LogEvent("99_DailyBonus", "Daily Bonus Shuffle Click", string.Empty, 0L);
            // Hiding the trigger keeps a second press from starting another coroutine.
            _TriggerDailyBonusButton.gameObject.Deactivate();

            StartCoroutine(DailyBonusCourutine());
        }

        public IEnumerator DailyBonusCourutine()
        {
            m_bonusAvaliable = false;
            yield return new WaitForSeconds(m_peekAnimationTime);
            for (var i = 0; i < _BonusItems.Length; i++)
            {
                // _DailyRewards is read with the same index as _BonusItems, so it needs at least
                // as many entries.
                _BonusItems[i].SetBonus(_DailyRewards[i]);
                _BonusItems[i].Peek(m_peekAnimationTime);
                // A Peek call raises the box, holds it and lowers it, each leg taking
                // m_peekAnimationTime. Waiting three times that lets each peek finish before the
                // next box starts.
                yield return new WaitForSeconds(m_peekAnimationTime * 3);
            }

            _ShufflePanel.Shuffle(
                () =>
                    {
                        // Picks become possible only in the shuffle's completion callback, never
                        // during the reveal or the shuffle itself.
                        m_bonusAvaliable = true;
                        _BonusItems.ToList().ForEach(x => x.SetFlicker(true));
                    });
        }

        public void BonusSelected(ShuffleItemScript item)
        {
            if (!m_bonusAvaliable)
            {
                return;
            }

            // The flag is cleared before anything else, so further clicks during the long reward
            // animation return early.
            m_bonusAvaliable = false;
            item.Show();
            GameModel.Instance._GameState._DailyBonusState._ConsecutiveDaysPicked++;
            // The pickup time is stored in UTC, and Init compares it by calendar date to keep or
            // reset the streak.
            GameModel.Instance._GameState._DailyBonusState._LastPickup = DateTime.UtcNow;
            MainContext.Instance.GoogleAnalyticsV4.LogEvent("99_DailyBonus", "Daily Bonus Pickup Click", item._Reward._BonusType.ToString(), 0L);

            var position = item._RewardPanel.transform.localPosition;
            var scale = item._RewardPanel.transform.localScale;

            // Over 2s the reward panel moves to y = -150 and x = 0 and grows threefold. Particles
            // and the credit follow, then a 2s hold. After that the panel's position and scale are
            // restored and the panel locks.
            DOTween.Sequence()
                .Append(item._RewardPanel.transform.DOLocalMoveY(-150, 2))
                .Join(item._RewardPanel.transform.DOMoveX(0, 2))
                .Join(item._RewardPanel.transform.DOScale(new Vector3(3f, 3f, 3f), 2))
                .AppendCallback(
                    () =>
                        {
                            var ps = EffectLayer.Instance.StarsParticleEffect();
                            ps.GetComponent<Renderer>().sortingOrder = 25;
                            ps.transform.position = item._RewardImage.transform.position;
                            ps.transform.localScale = new Vector3(2.4f, 2.4f, 2.4f);
                            ps.Emit(35);
                            // Restarting the timer here is what makes Init lock the panel until
                            // the timer expires.
                            TimeManager.Instance.CreateTimer(GameConstants.DAILY_BONUS_TIMER_KEY, GameConstants.DAILY_BONUS_TIMER_VALUE);
                            BOOST_ADD_SIGNAL.Dispatch(item._RewardPanel.transform, item._Reward._BonusType, item._Reward._Value);
                            // The boost count in the game state grows by the reward value and is
                            // saved in the same callback that dispatches the signal.
                            GameModel.Instance._GameState._TicTacToeGameState._Boosts[item._Reward._BonusType] += item._Reward._Value;
                            GameModel.Instance.Save();
                        })
                .AppendInterval(2)
                .AppendCallback(
                () =>
                    {
                        // The position and scale captured before the sequence are put back so the
                        // box can be reused.
                        item._RewardPanel.transform.localPosition = position;
                        item._RewardPanel.transform.localScale = scale;
                        item.Refresh();
                    })
                .AppendCallback(
                () =>
                    {
                        _LockedDailyBonus.gameObject.Activate();

                        _BonusItems.ToList().ForEach(x => x.SetFlicker(false));
                        _BonusAvaliable = false;
                    })
                .Play();
        }

        private void Update()
        {
            TimerInfoVO timer = null;

            timer = TimeManager.Instance.GetTimerInfo(GameConstants.DAILY_BONUS_TIMER_KEY);

            if (timer != null)
            {
                _DailyBonusTimer.text = DateTimeHelper.FormatTimeIntervalCountDown(timer._ExpirateDateTime);
                // The fill is the value GetTimerInfoExpireteTime returns for this timer, divided
                // by the full DAILY_BONUS_TIMER_VALUE.
                _DailyBonusProgressImmage.fillAmount = (float)TimeManager.GetTimerInfoExpireteTime(timer)/GameConstants.DAILY_BONUS_TIMER_VALUE;
            }
        }

        private void OnEnable()
        {
            Init();
        }

        public void Init()
        {
            _Active = true;
            // Whole calendar days in UTC between today and the last pickup. A pickup yesterday
            // gives 1 and keeps the streak. A pickup on day 10 checked on day 12 gives 2 and
            // resets it.
            var dayDiff = (DateTime.UtcNow.Date - GameModel.Instance._GameState._DailyBonusState._LastPickup.Date).Days;
            if (dayDiff > 1)
            {
                GameModel.Instance._GameState._DailyBonusState._ConsecutiveDaysPicked = 0;
                GameModel.Instance.Save();
            }

            // Once a timer exists, its expiry alone decides whether the trigger or the locked view
            // is shown.
            var timer = TimeManager.Instance.GetTimerInfo(GameConstants.DAILY_BONUS_TIMER_KEY);
            if (timer != null)
            {
                if (timer._IsExpired)
                {
                    _LockedDailyBonus.gameObject.Deactivate();
                    _TriggerDailyBonusButton.gameObject.Activate();
                    _BonusAvaliable = true;
                }
                else
                {
                    _LockedDailyBonus.gameObject.Activate();
                    _TriggerDailyBonusButton.gameObject.Deactivate();
                    _DailyBonusTimer.text = DateTimeHelper.FormatTimeIntervalCountDown(timer._ExpirateDateTime);
                    _BonusAvaliable = false;
                }
            }
            else
            {
                // With no timer yet, the bonus is offered only when the number of unlocked boost
                // types equals the number of boosts in the settings. Otherwise the timer text is
                // replaced by a localized unlock hint.
                if (GameModel.Instance._GameState._TicTacToeGameState._BoostTypesUnlocked.Count == GameSettings._TicTacToeBoosts.Length)
                {
                    _LockedDailyBonus.gameObject.Deactivate();
                    _TriggerDailyBonusButton.gameObject.Activate();
                    _BonusAvaliable = true;
                }
                else
                {
                    _BonusAvaliable = false;
                    _LockedDailyBonus.gameObject.Activate();
                    _TriggerDailyBonusButton.gameObject.Deactivate();
                    _DailyBonusTimer.text = ScriptLocalization.Get("PleasePlayToUnlockBoosts");
                }
            }
        }

        public void OnDisable()
        {
            _Active = false;
            // Stopping coroutines cancels a reveal that is part way through. Each box is then
            // reset and given its reward again, so the panel starts clean on the next enable.
            StopAllCoroutines();

            for (var i = 0; i < _BonusItems.Length; i++)
            {
                _BonusItems[i].SetBonus(_DailyRewards[i]);

            }
        }
    }
}
