/*
 * Stopwatch that, while running, recomputes elapsed UTC time every frame and shows it as digital
 * text. StopTimer freezes the last computed value, which TimeElapsed keeps returning. RestartTimer
 * moves the start point without changing the running state.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.src.app.screens.screen.Multiplayer
{
	public class TimerScript : MonoBehaviour
	{
		public Text _TimerText;

		private DateTime m_startTime;
		private TimeSpan m_currentTime;
		private bool m_timerRunnig;

		public void StartTimer ()
		{
			m_startTime = DateTime.UtcNow;
			m_timerRunnig = true;
		}

		public void StopTimer ()
		{
			m_timerRunnig = false;
		}

		public void RestartTimer ()
		{
			m_startTime = DateTime.UtcNow;
		}

		public TimeSpan TimeElapsed ()
		{
			return m_currentTime;
		}

		private void Update ()
		{
			if (m_timerRunnig)
			{
				// Computed only here, so TimeElapsed can lag real time by up to one frame.
				m_currentTime = DateTime.UtcNow - m_startTime;
				_TimerText.text = DateTimeHelper.FormatTimeIntervalDigital((float)m_currentTime.TotalSeconds);
			}
			
		}
	}
}
