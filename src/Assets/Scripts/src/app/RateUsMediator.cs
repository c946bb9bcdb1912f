/*
 * Limits when the rate-us dialog may appear, using a play-time countdown, per-session counters and
 * lifetime counters saved in GameModel. Update lowers the countdown by unscaled time. A dismissal
 * restarts it at five minutes, and TryShowRateDialog shows the popup only when CanRateUse allows
 * it.
 */
using Assets.Scripts.src.app.model;
using Assets.NordeDor.Unity.Framework;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using UnityEngine;

namespace Assets.Scripts.src.app
{
    public class RateUsMediator : MonoBehaviour
    {
        public static RateUsMediator Instance;

        private int m_CurrentSessionShowCount;

        private bool m_SessionRated;

        private float m_RrateSessionTime = 120; //tvare sa ze bol uz v hre 2 minuty

        private void Awake()
        {
            // The last Awake sets the static Instance. The countdown is set to 150 seconds here,
            // which overrides the field's initial 120.
            Instance = this;
            m_RrateSessionTime = 150;
        }

        public void RateClicked()
        {
            m_SessionRated = true;
            GameModel.Instance._GameState.RateUsDialogRated++;
            GameModel.Instance.Save();
        }

        public void LaterClicked()
        {
            NeverClicked();
        }

        /// <summary>
        /// Each dismissal adds to both the session and lifetime show counts and restarts the wait
        /// at 300 seconds.
        /// </summary>
        public void NeverClicked()
        {
            m_CurrentSessionShowCount++;
            m_RrateSessionTime = 5*60;
            GameModel.Instance._GameState.RateUsDialogShowCount++;
            GameModel.Instance.Save();
        }

        public bool CanRateUse()
        {
            // For example, after two dismissals in one session, or ten over all sessions, or two
            // rate clicks overall, the dialog stops appearing even after the countdown ends.
            if (
                m_RrateSessionTime <= 0 && 
                !m_SessionRated && 
                GameModel.Instance._GameState.RateUsDialogRated < 2 && 
                GameModel.Instance._GameState.RateUsDialogShowCount < 10 && 
                m_CurrentSessionShowCount < 2)
            {
                return true;
            }

            return false;
        }

        public bool TryShowRateDialog()
        {
            if (CanRateUse())
            {
                Log.Debug("Show rate us");
                ScreenHolder.Instance.ShowScreen(ScreenIds.RateUsPopUp);
                return true;
            }

            return false;
        }

        private void Update()
        {
            if (m_RrateSessionTime > 0)
            {
                // Unscaled time keeps the countdown moving when Time.timeScale is changed, such as
                // when paused.
                m_RrateSessionTime -= Time.unscaledDeltaTime;
            }
        }
    }
}
