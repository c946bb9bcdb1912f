/*
 * Fills in names and icons for both players and moves a highlight onto whichever player's icon has
 * the turn.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.src.app.screens.screen.Multiplayer
{
	public class PlayersInfoScript : MonoBehaviour
	{
		public RectTransform _Light;
		public Text _PlayerName;
		public Text _OponentName;
		public PlayerIconScript _PlayerIcon;
		public PlayerIconScript _OponentIcon;

		
		public void SetPlayerInfo (string name, int icon)
		{
			_PlayerName.text = name;
			// SetIconOverride stops the icon script from reverting to the saved player icon when
			// it is enabled.
			_PlayerIcon.SetIconOverride (icon);
		}

		public void SetOponentInfo (string name, int icon)
		{
			_OponentName.text = name;
			_OponentIcon.SetIconOverride (icon);
		}

		public void SelectPlayerTurn (bool player)
		{
			// Copies the world position, so the highlight jumps straight to the chosen icon with
			// no animation.
			_Light.position = player ? _PlayerIcon.transform.position : _OponentIcon.transform.position;
		}
	}
}
