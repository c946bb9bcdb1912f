/*
 * Defines a fixed catalog of screen and popup descriptors. Each is a ScreenItem whose _ScreenId is
 * a path string starting with "Screen/" or "Popup/". Other code passes these static instances to
 * ScreenHolder and compares their _ScreenId strings to tell screens apart, as GetSource and
 * Get2ndLabel do. Popup entries also set _IsPopup and _HideScreensUnder to true, while plain
 * screens leave both at their defaults. The static initializer creates the fields once, and every
 * caller shares them.
 */
using Assets.NordeDor.Unity.Framework.Screen;
using Assets.NordeDor.Unity.Framework.Screen.engine;

namespace Assets.NordeDor.Unity.Framework.Screen.engine
{
	/// <summary>
	/// Holds only static readonly fields, so the references cannot be reassigned, but every user
	/// shares the ScreenItem objects they point to.
	/// </summary>
	public static class ScreenIds
	{

		public static readonly ScreenItem MainMenuScreen = new ScreenItem
		{
			_ScreenId = "Screen/MainMenuScreen",
		};
		public static readonly ScreenItem CampaignScreen = new ScreenItem
		{
			_ScreenId = "Screen/CampaignScreen",
		};
		/// <summary>
		/// Comparisons go by the id text, not the field name, so this entry matches only the string
		/// "Screen/NewCampaingScreen" exactly as written.
		/// </summary>
		public static readonly ScreenItem NewCampaignScreen = new ScreenItem
		{
			_ScreenId = "Screen/NewCampaingScreen",
		};

		public static readonly ScreenItem SinglePlayerScreen = new ScreenItem
		{
			_ScreenId = "Screen/SinglePlayerScreen",
		};
		public static readonly ScreenItem CustomSinglePlayerScreen = new ScreenItem
		{
			_ScreenId = "Screen/CustomSinglePlayerScreen",
		};
		public static readonly ScreenItem CampaignGridScreen = new ScreenItem
		{
			_ScreenId = "Screen/CampaignGridScreen",
		};
		public static readonly ScreenItem CustomSingleplayerGridScreen = new ScreenItem
		{
			_ScreenId = "Screen/CustomSingleplayerGridScreen",
		};
		public static readonly ScreenItem MultiplayerScreen = new ScreenItem
		{
			_ScreenId = "Screen/MultiplayerScreen",
		};
		public static readonly ScreenItem PlayWithHumanScreen = new ScreenItem
		{
			_ScreenId = "Screen/PlayWithHumanScreen",
		};

		/// <summary>
		/// Shares the id "Screen/MultiplayerScreen" with MultiplayerScreen, so any comparison by
		/// _ScreenId treats the two entries as the same screen.
		/// </summary>
		public static readonly ScreenItem MainMultiplayerSreen = new ScreenItem
		{
			_ScreenId = "Screen/MultiplayerScreen",
		};
		public static readonly ScreenItem HumanGridScreen = new ScreenItem
		{
			_ScreenId = "Screen/HumanGridScreen",
		};
		public static readonly ScreenItem LeaderboardScreen = new ScreenItem
		{
			_ScreenId = "Screen/LeaderboardScreen",
		};

		public static readonly ScreenItem CustomMultiplayerScreen = new ScreenItem
		{
			_ScreenId = "Screen/CustomMultiplayerScreen"
		};


		public static readonly ScreenItem CustomMultiplayerGridScreen = new ScreenItem
		{
			_ScreenId = "Screen/CustomMultiplayerGridScreen",
		};

		public static readonly ScreenItem PlaySomeGamesScreen = new ScreenItem
		{
			_ScreenId = "Screen/PlaySomeGamesScreen",
		};

		public static readonly ScreenItem MultiplayerLobyScreen = new ScreenItem
		{
			_ScreenId = "Screen/MultiplayerLobyScreen"
		};
		public static readonly ScreenItem BluetoothMultiplayerGridScreen = new ScreenItem
		{
			_ScreenId = "Screen/BluetoothMultiplayerGridScreen"
		};
		public static readonly ScreenItem BluetoothMultiplayerLobyScreen = new ScreenItem
		{
			_ScreenId = "Screen/BluetoothMultiplayerLobyScreen"
		};

		public static readonly ScreenItem ShopScreen = new ScreenItem
		{
			_ScreenId = "Screen/ShopScreen"
		};

		public static readonly ScreenItem GridScreen = new ScreenItem
		{
			_ScreenId = "Screen/GridScreen"
		};
		public static readonly ScreenItem MultiplayerGridScreen = new ScreenItem
		{
			_ScreenId = "Screen/MultiplayerGridScreen",
		};
		public static readonly ScreenItem GridSelectionScreen = new ScreenItem
		{
			_ScreenId = "Screen/GridSelectionScreen"
		};
		public static readonly ScreenItem DifficultySelectionScreen = new ScreenItem
		{
			_ScreenId = "Screen/DifficultySelectionScreen"
		};
		/// <summary>
		/// Every popup entry from here down sets _IsPopup and _HideScreensUnder together.
		/// GameOverPopupBaseScreen.Init reads a source ScreenItem and a GameOverPopupParams from
		/// the arguments this popup is opened with.
		/// </summary>
		public static readonly ScreenItem GameOverPopup = new ScreenItem
		{
			_ScreenId = "Popup/GameOverPopup",
			_IsPopup = true,
			_HideScreensUnder = true
		};
		public static readonly ScreenItem UpdateVersionPopup = new ScreenItem
		{
			_ScreenId = "Popup/UpdateVersionPopup",
			_IsPopup = true,
			_HideScreensUnder = true
		};
		public static readonly ScreenItem CrossPromoGamePopup = new ScreenItem
		{
			_ScreenId = "Popup/CrossPromoGamePopup",
			_IsPopup = true,
			_HideScreensUnder = true
		};
		public static readonly ScreenItem VideoWatchedPopup = new ScreenItem
		{
			_ScreenId = "Popup/VideoWatchedPopup",
			_IsPopup = true,
			_HideScreensUnder = true
		};
		public static readonly ScreenItem WatchVideoPopup = new ScreenItem
		{
			_ScreenId = "Popup/WatchVideoPopup",
			_IsPopup = true,
			_HideScreensUnder = true
		};
		public static readonly ScreenItem RateUsPopUp = new ScreenItem
		{
			_ScreenId = "Popup/RateUsPopUp",
			_IsPopup = true,
			_HideScreensUnder = true
		};
		public static readonly ScreenItem TutorialPopup = new ScreenItem
		{
			_ScreenId = "Popup/TutorialPopup",
			_IsPopup = true,
			_HideScreensUnder = true
		};
		public static readonly ScreenItem ExitGamePopup = new ScreenItem
		{
			_ScreenId = "Popup/ExitGamePopup",
			_IsPopup = true,
			_HideScreensUnder = true
		};

		/// <summary>
		/// The id "Screen/MainScreen" does not follow the field name, so search by this string when
		/// tracing where the base screen is used.
		/// </summary>
		public static readonly ScreenItem BaseAppScreen = new ScreenItem
		{
			_ScreenId = "Screen/MainScreen",
		};


	}
}
