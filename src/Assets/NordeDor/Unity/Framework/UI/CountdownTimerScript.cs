/*
 * Counts down to a UTC finish time and writes the remaining time to a label each frame. When the
 * time passes, it calls one callback. The duration is built with AddMinutes and AddSeconds before
 * TimerStart.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.NordeDor.Unity.Framework.UI
{
    public class CountdownTimerScript : MonoBehaviour
    {
        public Text _Label;


        private DateTime m_finishDateTime;
        private Action m_finishedCallaback;
        private bool m_running;
        private bool m_Paused;
        /// <summary>
        /// Holds the duration, or the time left after Pause. TimerStart does not clear it; only
        /// TimerStop resets it to zero.
        /// </summary>
        private TimeSpan m_time = new TimeSpan(0);

        public void TimerStart()
        {
            // Uses wall-clock UTC, so neither Time.timeScale nor the frame rate affects the
            // countdown.
            m_finishDateTime = DateTime.UtcNow.Add(m_time);
            m_running = true;
        }

        public void TimerStop()
        {
            m_running = false;
            m_Paused = false;
            m_time = new TimeSpan(0);
        }

        public void Pause()
        {
            if (m_running)
            {
                m_running = false;
                m_Paused = true;
                m_time = m_finishDateTime - DateTime.UtcNow;
            }
        }
        public void Resume()
        {
            if (m_Paused)
            {
                m_finishDateTime = DateTime.UtcNow.Add(m_time);
                m_running = true;
                m_Paused = false;
            }
        }

        public CountdownTimerScript AddCallback(Action method)
        {
            // Replaces any earlier callback, so only one is kept.
            m_finishedCallaback = method;
            return this;
        }

        public CountdownTimerScript AddSeconds(int seconds)
        {
            // Adds to the duration: AddMinutes(1).AddSeconds(30) gives 90 s.
            m_time = m_time.Add(new TimeSpan(0, 0, seconds));
            return this;
        }

        public CountdownTimerScript AddMinutes(int minutes)
        {
            m_time = m_time.Add(new TimeSpan(0, minutes, 0));
            return this;
        }

        private void Update()
        {
            if (m_running)
            {
                if (m_finishDateTime < DateTime.UtcNow)
                {
                    // On the frame the finish time passes, the timer stops and the label keeps the
                    // last value written.
                    m_running = false;

                    if (m_finishedCallaback != null)
                    {
                        m_finishedCallaback();
                    }
                }
                else
                {
                    _Label.text = DateTimeHelper.FormatTimeIntervalCountdown((float) (((m_finishDateTime) - DateTime.UtcNow)).TotalSeconds);
                }
            }
        }
    }
}
