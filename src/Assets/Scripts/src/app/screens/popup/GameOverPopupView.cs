/*
 * Concrete game-over popup. After the base Init stores its parameters, it shows the winning
 * graphic, sets the result text and winner label, and records a win in the saved game state.
 */
using Assets.Scripts.src.app.model;
using Assets.Scripts.src.app.screens.popup;
using Assets.Scripts.src.game;
using Assets.NordeDor.Unity.Framework;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Assets.NordeDor.Unity.Framework.Screen.engine.Base;
using DG.Tweening;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.src.app.screens.popup
{
	public class GameOverPopupView : GameOverPopupBaseScreen
	{
		public Text _VictoryLabel;
		public GameObject _WinnerLabel;
		public Image _WinnerImage;

		public override void Init(params object[] initParams)
		{
			base.Init(initParams);

			if (this.m_parameters._WinGraphic != null)
			{
				this._WinnerImage.sprite = this.m_parameters._WinGraphic;
				this._WinnerImage.DOFade(1, 0.8f);
			}
			else
			{
				// A zero duration hides the image immediately.
				this._WinnerImage.DOFade(0, 0);
			}

			// Win shows VICTORY, Draw shows DRAW, MP shows the localized "Game Over", and any
			// other result shows LOSE.
			this._VictoryLabel.text = this.m_parameters._GameResult == GameResult.Win ? ScriptLocalization.GameResult.VICTORY : this.m_parameters._GameResult == GameResult.Draw ? ScriptLocalization.GameResult.DRAW : this.m_parameters._GameResult == GameResult.MP ? ScriptLocalization.Get("Game Over") : ScriptLocalization.GameResult.LOSE;

			// A win turns off the tutorial and onboarding flags and saves them.
			if (this.m_parameters._GameResult == GameResult.Win)
			{
				GameModel.Instance._GameState._TriggerTutarialPopup = false;
				GameModel.Instance._GameState._OnBoarding= false;
				GameModel.Instance.Save();
			}

			if (this.m_parameters._GameResult == GameResult.Draw)
			{
				this._WinnerLabel.Deactivate();
			}
			else
			{
				this._WinnerLabel.Activate();
			}
		}

		public void RestartClick()
		{
			// Closes the popup before dispatching, so the play-again listeners run after it has
			// closed.
			ScreenHolder.Instance.CloseLastPopup();
			this.SIGNAL_PLAY_AGAIN.Dispatch();
		}
	}
}
