/*
 * Shows the outcome of a finished game by setting the result text, star sprite, glow colour and
 * stage counter for the given result. It then pops the panel in with a scale tween and plays the
 * matching sound once the pop settles. Hide reverses the pop, but only after a show sequence has
 * completed, which the shared m_visible flag tracks.
 */
using Assets.Scripts.src.game;
using Assets.NordeDor.Unity.Framework;
using Assets.NordeDor.Unity.Framework.MonoBehaviours;

using DG.Tweening;


using I2.Loc;

using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.src.app.screens.screen.Grid
{
	public class GameResultPanel : MonoBehaviour
	{
		public Text _GameResultText;
		public Image _ResultStar;
		public Image _ResultGlow;
		public Image _Background;
		public Text _StagesLeftLabel;
		/// <summary>
		/// Indexed 0 for a loss and 1 for a win; a draw hides the star instead.
		/// </summary>
		public Sprite[] _EndGameStarsSprites;
		/// <summary>
		/// Index 0 is used for a draw, 1 for a loss and 2 for a win.
		/// </summary>
		public Color[] _EndGlowColor;
		/// <summary>
		/// Indexed by the integer value of the GameResult, so this array's order must match that
		/// enum's order.
		/// </summary>
		public SoundEffect[] _SoundEffects;

		private bool m_visible;

		public void ShowResult (GameResult result, int stagesLeft = 0)
		{
			switch (result)
			{
			case GameResult.Draw:
				_StagesLeftLabel.gameObject.Deactivate ();
				_Background.transform.localPosition = new Vector3 (0, 30, 0);
				_GameResultText.text = ScriptLocalization.GameResult.DRAW;
				_ResultStar.gameObject.Deactivate ();
				_ResultGlow.color = _EndGlowColor [0];
				break;
			case GameResult.Lose:
				_StagesLeftLabel.gameObject.Deactivate ();
				_Background.transform.localPosition = new Vector3 (0, 30, 0);
				_GameResultText.text = ScriptLocalization.GameResult.LOSE;
				_ResultStar.gameObject.Activate ();
				_ResultStar.sprite = _EndGameStarsSprites [0];
				_ResultGlow.color = _EndGlowColor [1];
				break;
			case GameResult.Win:
				_StagesLeftLabel.gameObject.Activate ();
				_StagesLeftLabel.text = stagesLeft + " " + ScriptLocalization.Get ("stages left");
				_Background.transform.localPosition = new Vector3 (0, 15, 0);
				_GameResultText.text = ScriptLocalization.Get ("KEEP IT UP");
				_ResultStar.gameObject.Activate ();
				_ResultStar.sprite = _EndGameStarsSprites [1];
				_ResultGlow.color = _EndGlowColor [2];
				break;
			default:
				// Any other result only resets the background position, leaving label, text and
				// star as a previous call set them.
				_Background.transform.localPosition = new Vector3 (0, 30, 0);
				break;

			}

			// Scales to 1.1 over 0.5s, then back to 1 over 0.1s; only after both steps is the
			// panel marked visible and the sound played.
			DOTween.Sequence ().Append (transform.DOScale (new Vector3 (1.1f, 1.1f), 0.5f)).Append (transform.DOScale (new Vector3 (1f, 1f), 0.1f)).AppendCallback (delegate {
				m_visible = true;

				_SoundEffects [(int)result].Play ();

			}).Play ();
		}

		public void Hide ()
		{
			if (m_visible)
			{
				DOTween.Sequence ().Append (transform.DOScale (new Vector3 (1.1f, 1.1f), 0.1f)).Append (transform.DOScale (new Vector3 (0f, 0f), 0.5f)).Play ();
				m_visible = false;
			}
		}
	}
}
