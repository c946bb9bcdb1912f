/*
 * One row in a list of opponents. On Start it shows the board size and the symbols-to-win row from
 * its BoardMetadata. It exposes the opponent's name and icon index, and forwards play-button
 * clicks to a caller-supplied action.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.src.game;
using UnityEngine.Events;
using Assets.Scripts.src.app.ui;

namespace Assets.Scripts.src.app.screens.screen.Multiplayer
{
	public class OponentRowScript : MonoBehaviour
	{
		public Text _OponentName;
		public Text _BoardText;
		public GameObject _Rank;
		public Text _RankText;
		public Button _PlayButton;

		public PlayerIconScript _PlayerIcon;

		public BoardMetadata _BoardData;
		public SymbolsToWinPanelScript _SymbolsToWin;

		private void Start ()
		{
			// Both placeholders read argument 0, so an X dimension of 3 prints "3x3".
			_BoardText.text = string.Format ("{0}x{0}", _BoardData._DimensionX,  _BoardData._SymbolsToWin);

			_SymbolsToWin.SetSymbolsToWin (_BoardData._SymbolsToWin, Tile.TYPE_CIRCLE, new Vector2 (32f, 32f));
		}

		public void AddListener (UnityAction playAction)
		{
			_PlayButton.onClick.AddListener (playAction);
		}

		public string GetUsername ()
		{
			return _OponentName.text;
		}

		public int GetIcon ()
		{
			return _PlayerIcon._IconSelected;
		}
	}
}
