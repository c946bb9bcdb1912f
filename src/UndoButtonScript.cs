/*
 * Undo button that runs on a 420-second timer once it is first used. While the timer is running,
 * undo is free and a countdown shows. After it expires, the button locks and a rewarded video must
 * be watched to restart the timer.
 */
using Assets.Main.src.app.components;
using Assets.Main.src.app.utils.timeManager;
using Assets.Scripts;
using Assets.Scripts.src.app.model;
using Assets.Scripts.src.app.ui;
using Assets.Scripts.src.game;
using Assets.Scripts.src.game.def;
using strange.extensions.signal.impl;
using System;
using UnityEngine;
using UnityEngine.UI;

public class UndoButtonScript : ButtonScript
{
	public Text _TimerText;

	public GameObject _LockedBackground;

	/// <summary>
	/// Recomputed only in Update while the timer exists, and set to true by a first Click.
	/// </summary>
	private bool m_unlocked;

	private void Update()
	{
		if(TimeManager.Instance.IsExist(GameConstants.UNDO_BUTTON_TIMER_KEY))
		{
			TimerInfoVO timerInfo = TimeManager.Instance.GetTimerInfo(GameConstants.UNDO_BUTTON_TIMER_KEY);
			if(timerInfo._IsExpired && GameModel.Instance._GameState._IsUndoActive)
			{
				this._TimerText.gameObject.SetActive(false);
				this._LockedBackground.gameObject.SetActive(true);
				m_unlocked = false;
			}
			else
			{
				this._TimerText.gameObject.SetActive(true);
				this._LockedBackground.gameObject.SetActive(false);
				m_unlocked = true;
				this._TimerText.text = DateTimeHelper.FormatTimeIntervalDigital((float)(timerInfo._ExpirateDateTime - System.DateTime.UtcNow).TotalSeconds);
			}
		}
	}

	public void Click(Action undoMethod)
	{
		if(!GameModel.Instance._GameState._IsUndoActive)
		{
			GameModel.Instance._GameState._IsUndoActive = true;
			GameModel.Instance.Save();
			m_unlocked = true;
			// 420 seconds gives a seven-minute countdown, shown through FormatTimeIntervalDigital
			// from the seconds left.
			TimeManager.Instance.CreateTimer(GameConstants.UNDO_BUTTON_TIMER_KEY, 420f);
		}
		if(m_unlocked)
		{
			undoMethod();
		}
		else
		{
			// A locked click only shows the video. The undo itself needs another click after the
			// reward restarts the timer.
			Signal signal = new Signal();
			signal.AddListener(() =>
			{
				MainContext.Instance.GoogleAnalyticsV4.LogEvent("VideoAdd", "VideoViewed", string.Empty, 0L);
				TimeManager.Instance.CreateTimer(GameConstants.UNDO_BUTTON_TIMER_KEY, 420f);
			});
			AdsHelper.Instance.ShowRewardedVideo(signal);
		}
		
	}
}
