/*
 * Shows a win count, either as a bare number or as wins/needed when a target is given. It can also
 * animate a "+ 1" or "- previous" delta label that rises or sinks while the count text updates.
 */
using DG.Tweening;

using I2.Loc;

using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.src.app.screens.screen.Grid
{
	public class WinScorePanelScript : MonoBehaviour
	{
		public Text _WinsScore;
		public Text _WinsNeededLabel;
		public Text _WinsScoreAdditionLabel;

		public void ProcessScore (int wins, int winsNeeded = 0)
		{
			SetScore (wins, winsNeeded);

			_WinsNeededLabel.text = winsNeeded == 0 ? ScriptLocalization.Get ("wins") : ScriptLocalization.Get ("Wins needed");
		}

		private void SetScore (int wins, int winsNeeded)
		{
			// A winsNeeded of 0 means there is no target, so 2 wins shows "2", and 2 wins with 5
			// needed shows "2/5".
			_WinsScore.text = winsNeeded == 0 ? wins.ToString () : string.Format ("{0}/{1}", wins, winsNeeded);
		}

		public void AnimateScore (bool win, int wins, int winsNeeded = 0, int previousWinsCount = 0)
		{
			// A loss with no previous wins has nothing to subtract, so the score is written
			// directly with no animation.
			if (!win && previousWinsCount == 0)
			{
				SetScore (wins, winsNeeded);
				return;
			}


			_WinsScoreAdditionLabel.text = win ? "+ 1" : "- " + previousWinsCount;

			var sequence = DOTween.Sequence ();
			// The label moves 35 units over 1s while fading in over 0.3s. When the fade-in ends,
			// the score text updates and the label fades out over 0.7s. The final zero-duration
			// move undoes the 35-unit offset, so the next call starts from the same spot.
			sequence.Append (
				_WinsScoreAdditionLabel.transform.DOBlendableLocalMoveBy (new Vector3 (0, win ? 35 : -35, 0), 1)
			)
				.Join (
				_WinsScoreAdditionLabel.DOFade (1f, 0.3f).OnComplete (
					() => 
					{
						SetScore (wins, winsNeeded);
						_WinsScoreAdditionLabel.DOFade (0f, 0.7f);
					}))
				.Append (
				_WinsScoreAdditionLabel.transform.DOBlendableLocalMoveBy (new Vector3 (0, win ? -35 : 35, 0), 0))
				.Play ();

			_WinsNeededLabel.text = winsNeeded == 0 ? ScriptLocalization.Get ("wins") : ScriptLocalization.Get ("Wins needed");
		}
	}
}
