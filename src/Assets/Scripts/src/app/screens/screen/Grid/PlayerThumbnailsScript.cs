/*
 * Fills in the name label and icon for the player and the opponent. Each side takes either an
 * explicit sprite or a play-symbol index that is resolved through DynamicSpritesHolder.
 */
using Assets.NordeDor.Unity.Framework.MonoBehaviours;

using UnityEngine;
using UnityEngine.UI;

using Assets.Scripts.src.game;

namespace Assets.Scripts.src.app.screens.screen.Grid
{
	public class PlayerThumbnailsScript : MonoBehaviour
	{
		public Image _PlayerIcon;
		public Image _OponentIcon;

		public Text _PlayerUsername;
		public Text _OponentUsername;

		public void SetPlayer (string username, Sprite icon = null)
		{
			_PlayerUsername.text = username;
			// With no sprite given, the player falls back to the circle symbol, while the opponent
			// setter falls back to the cross.
			_PlayerIcon.sprite = icon ?? DynamicSpritesHolder._Instance.GetPlaySymbol (Tile.TYPE_CIRCLE);
		}

		public void SetPlayer (string username, int payerSymbol)
		{
			_PlayerUsername.text = username;
			// The symbol index is passed straight to the sprite holder without range checks.
			_PlayerIcon.sprite = DynamicSpritesHolder._Instance.GetPlaySymbol (payerSymbol);
		}

		public void SetOponent (string username, Sprite icon = null)
		{
			_OponentUsername.text = username;
			_OponentIcon.sprite = icon ?? DynamicSpritesHolder._Instance.GetPlaySymbol (Tile.TYPE_CROSS);
		}

		public void SetOponent (string username, int payerSymbol)
		{
			_OponentUsername.text = username;
			_OponentIcon.sprite = DynamicSpritesHolder._Instance.GetPlaySymbol (payerSymbol);
		}
		
	}
}
