/*
 * Shows a player icon that can be chosen from a dropdown, whose options are the first N sprites
 * from DynamicSpritesHolder, with N being the unlocked count in the saved game state. On enable it
 * syncs image, selection and dropdown to the saved icon. On Start it shows either the dropdown or
 * a fixed image, depending on _Selectable. RandomIcon and SetIconOverride set an icon for this
 * instance only and clear m_playerIcon. SelectIcon instead writes the choice to the game state and
 * saves it.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.NordeDor.Unity.Framework.MonoBehaviours;
using System.Linq;
using Assets.Scripts.src.app.model;
using Assets.NordeDor.Unity.Framework;

namespace Assets.Scripts.src.app.screens.screen.Multiplayer
{
	public class PlayerIconScript : MonoBehaviour
	{
		public Image _PlayerIcon;
		public Dropdown _PlayerIconDropdown;
		public int _IconSelected;
		public bool _Selectable;

		/// <summary>
		/// True while this instance mirrors the saved icon; once cleared, Start and OnEnable no
		/// longer overwrite the directly assigned icon.
		/// </summary>
		private bool m_playerIcon = true;

		private void Awake()
		{
			// Take stops at the array's end if the unlocked count exceeds the number of icons.
			_PlayerIconDropdown.AddOptions(DynamicSpritesHolder._Instance._PlayerIcons.Take(GameModel.Instance._GameState._PlayerIconsUnlocked).ToList());
		}

		private void Start ()
		{
			if (!m_playerIcon)
			{
				return;
			}

			if (_Selectable)
			{
				_PlayerIconDropdown.gameObject.Activate();
				_PlayerIcon.gameObject.Deactivate();

			}
			else
			{
				_PlayerIconDropdown.gameObject.Deactivate();
			
				_PlayerIcon.sprite = DynamicSpritesHolder._Instance.GetPlayerIcon (GameModel.Instance._GameState._PlayerIcon);
				_PlayerIcon.gameObject.Activate();
			}
		}

		private void OnEnable()
		{
			if (m_playerIcon)
			{
				_PlayerIcon.sprite = DynamicSpritesHolder._Instance.GetPlayerIcon (GameModel.Instance._GameState._PlayerIcon);
				_IconSelected = GameModel.Instance._GameState._PlayerIcon;
			
				_PlayerIconDropdown.value = GameModel.Instance._GameState._PlayerIcon;
				_PlayerIconDropdown.RefreshShownValue();
			}
		}

		public void RandomIcon ()
		{
			// The integer Random.Range excludes its upper bound, so any index from 0 to Length-1
			// can be picked, unlocked or not.
			_IconSelected = Random.Range (0, DynamicSpritesHolder._Instance._PlayerIcons.Length);
			_PlayerIcon.sprite = DynamicSpritesHolder._Instance.GetPlayerIcon (_IconSelected);
			m_playerIcon = false;
		}

		public void TriggerSelection ()
		{
			_PlayerIcon.gameObject.Deactivate();
			_PlayerIconDropdown.value = _IconSelected;
			_PlayerIconDropdown.gameObject.Activate();
			_PlayerIconDropdown.Show ();

			MainContext.Instance.GoogleAnalyticsV4.LogEvent ("Player Screen", "Select Icon", string.Empty, 0);
		}

		public void RefreshIcons()
		{
			_PlayerIconDropdown.ClearOptions ();
			_PlayerIconDropdown.AddOptions(DynamicSpritesHolder._Instance._PlayerIcons.Take(GameModel.Instance._GameState._PlayerIconsUnlocked).ToList());
		}

		public void SetIconOverride (int iconIndex)
		{
			_PlayerIcon.sprite = DynamicSpritesHolder._Instance.GetPlayerIcon (iconIndex);
			_IconSelected = iconIndex;
			m_playerIcon = false;
		}

		public void SelectIcon (int index)
		{
			_PlayerIcon.sprite = DynamicSpritesHolder._Instance.GetPlayerIcon (index);
			_IconSelected = index;
			// Saved immediately, so this becomes the icon that OnEnable restores in every
			// mirroring instance.
			GameModel.Instance._GameState._PlayerIcon = index;
			GameModel.Instance.Save ();

			MainContext.Instance.GoogleAnalyticsV4.LogEvent ("Player Screen", "Icon Selected", index.ToString (), 0);
		}
	}
}
