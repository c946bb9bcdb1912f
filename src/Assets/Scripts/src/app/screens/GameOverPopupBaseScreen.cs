/*
 * Base game-over popup that exposes signals for play again, next stage, back and rematch, and
 * remembers which screen opened it. Init must run first, because it stores the source screen and
 * the GameOverPopupParams that Back and the analytics labels read. Back closes the popup, notifies
 * back listeners, may show an interstitial ad, logs an event and fades back to the source screen.
 */
using Assets.Main.src.app.components;
using Assets.Scripts.src.app.model;
using Assets.Scripts.src.app.screens.screen;
using Assets.Scripts.src.game;
using Assets.NordeDor.Unity.Framework;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Assets.NordeDor.Unity.Framework.Screen.engine.Base;
using DG.Tweening;
using I2.Loc;
using strange.extensions.signal.impl;
using System;
using UnityEngine;
using UnityEngine.UI;
namespace Assets.Scripts.src.app.screens
{
	public class GameOverPopupBaseScreen : BasePopupScreen
	{
		public Signal SIGNAL_PLAY_AGAIN = new Signal();

		public Signal SIGNAL_NEXT_STAGE = new Signal();

		public Signal BACK_CALLBACK = new Signal();

		public Signal REMATCH_CALLBACK = new Signal();
		private ScreenItem m_sourcePage;

		protected GameOverPopupParams m_parameters;

		/// <summary>
		/// Order matters here. The popup is closed and the listeners run before the ad attempt and
		/// the fade back to the stored source screen, which is opened with no init parameters.
		/// </summary>
		public override void Back()
		{

			ScreenHolder.Instance.CloseLastPopup();
			this.BACK_CALLBACK.Dispatch();
			AdsHelper.Instance.TryToShowAdMobInterest(30f, true, "POSITION_INTERESTIAL_BASIC", true);
			MainContext.Instance.GoogleAnalyticsV4.LogEvent("99_GameOverBack", GameOverPopupBaseScreen.GetSource(m_sourcePage), Get2ndLabel(m_sourcePage), 0L);
			ScreenHolder.Instance.FadeScreen(m_sourcePage, new object[0]);

		}

		/// <summary>
		/// Maps the source screen id to an analytics category. Any unmatched id, including
		/// "Screen/MultiplayerScreen", falls back to "GameOverHuman".
		/// </summary>
		private static string GetSource(ScreenItem screen)
		{
			if (screen._ScreenId == ScreenIds.NewCampaignScreen._ScreenId) return "GameOverCampaingSingleplayer";
			if (screen._ScreenId == ScreenIds.CustomSinglePlayerScreen._ScreenId) return "GameOverCustomSingleplayer";
			if (screen._ScreenId == ScreenIds.PlayWithHumanScreen._ScreenId) return "GameOverHumanMultiplayer";
			if (screen._ScreenId == ScreenIds.MultiplayerLobyScreen._ScreenId) return "GameOverAiMultiplayer";
			return "GameOverHuman";
		}

		private string Get2ndLabel(ScreenItem screen)
		{
			if (screen._ScreenId == ScreenIds.NewCampaignScreen._ScreenId)
			{
				// For campaign games the label comes from the current level in GameModel, not from
				// m_parameters, so level 7 gives "Level_0007".
				int levelNumber = GameModel.Instance._GameState._TicTacToeGameState._PlayLevel.GetLevelNumber();
				return string.Format("Level_{0:D4}", levelNumber);
			}
			if (screen._ScreenId == ScreenIds.CustomSinglePlayerScreen._ScreenId) return this.m_parameters._GameResult.ToString();
			if (screen._ScreenId == ScreenIds.PlayWithHumanScreen._ScreenId) return this.m_parameters._GameResult.ToString();
			if (screen._ScreenId == ScreenIds.MultiplayerLobyScreen._ScreenId) return this.m_parameters._GameResult.ToString();
			return string.Empty;

		}



		/// <summary>
		/// Leaves the REMATCH_CALLBACK listeners in place.
		/// </summary>
		protected virtual void ClearListeners()
		{
			this.SIGNAL_PLAY_AGAIN.RemoveListenerAll();
			this.SIGNAL_NEXT_STAGE.RemoveListenerAll();
			this.BACK_CALLBACK.RemoveListenerAll();
		}

		public virtual void Setlisteners(Action playAgainButton, Action nextStageButton, Action backAction)
		{
			ClearListeners();
			if (playAgainButton != null) this.SIGNAL_PLAY_AGAIN.AddListener(playAgainButton);
			if (nextStageButton != null) this.SIGNAL_NEXT_STAGE.AddListener(nextStageButton);
			if (backAction != null) this.BACK_CALLBACK.AddListener(backAction);
		}

		/// <summary>
		/// Adds without clearing, so repeated calls stack listeners until the next Setlisteners
		/// call.
		/// </summary>
		public void AddBackToMenuCallback(Action backAction)
		{
			this.BACK_CALLBACK.AddListener(backAction);
		}

		/// <summary>
		/// initParams[0] must be a ScreenItem and initParams[1] a GameOverPopupParams; a shorter
		/// array or other types throws.
		/// </summary>
		public override void Init(params object[] initParams)
		{
			base.Init(initParams);
			this.m_sourcePage = (ScreenItem)initParams[0];
			this.m_parameters = (GameOverPopupParams)initParams[1];
		}
	}
}
