/*
 * Gives scripts typed, read-only access to translated texts: every property passes a fixed term
 * key to Get, which forwards to LocalizationManager.GetTermTranslation. Each read looks the text
 * up again in whatever language is current at that moment, so a value kept in a variable does not
 * follow a later language change. Keys without a category sit directly on the class, while
 * categories such as "Butons/" or "Notifications/" get a nested static class whose properties
 * prepend the category and a slash. A property name is its key with each space turned into an
 * underscore, and because the key is a plain string, a stale key only shows up at run time.
 */
using System;

namespace I2.Loc
{
	// ScriptLocalization is intented to hide LocalizationManager.GetTermTranslation
	// Then if you don't localize from a script, you can avoid having to use I2.Loc
	// If you localize strings in different ways, then your scripts will need to handle all the possible cases
	public static class ScriptLocalization
	{
		/// <summary>
		/// The one-argument form decides the right-to-left fix from
		/// LocalizationManager.IsRight2Left, so the fix follows the current language; every
		/// property below goes through this overload.
		/// </summary>
		public static string Get( string Term ) { return LocalizationManager.GetTermTranslation(Term, LocalizationManager.IsRight2Left);}
		/// <summary>
		/// Lets the caller force the RTL fix on or off regardless of the current language, leaving
		/// line length and number handling to GetTermTranslation's own defaults.
		/// </summary>
		public static string Get( string Term, bool FixForRTL ) { return LocalizationManager.GetTermTranslation(Term, FixForRTL);}
		/// <summary>
		/// Adds a maximum line length for the RTL fix, handed through unchanged.
		/// </summary>
		public static string Get( string Term, bool FixForRTL, int maxLineLengthForRTL ) { return LocalizationManager.GetTermTranslation(Term, FixForRTL, maxLineLengthForRTL);}
		/// <summary>
		/// The full form; ignoreNumbers is handed through as given, whereas LocalizedString passes
		/// the negation of its mRTL_ConvertNumbers flag here.
		/// </summary>
		public static string Get( string Term, bool FixForRTL, int maxLineLengthForRTL, bool ignoreNumbers ) { return LocalizationManager.GetTermTranslation(Term, FixForRTL, maxLineLengthForRTL, ignoreNumbers);}


		/// <summary>
		/// A key with no category is just the text; here the underscore in the name stands for the
		/// space in "Achievement Unlocked".
		/// </summary>
		public static string Achievement_Unlocked
		{
            get{ return Get ("Achievement Unlocked");}
		}

		public static string Achievements
		{
            get{ return Get ("Achievements");}
		}

		/// <summary>
		/// "Are you sure" and the two longer phrases below are separate keys, each translated on
		/// its own rather than built from the shorter one.
		/// </summary>
		public static string Are_you_sure
		{
            get{ return Get ("Are you sure");}
		}

		public static string Are_you_sure_to_leave
		{
            get{ return Get ("Are you sure to leave");}
		}

		public static string Are_you_sure_you_want_to_leave_the_Game
		{
            get{ return Get ("Are you sure you want to leave the Game");}
		}

		public static string Back_To_Menu
		{
            get{ return Get ("Back To Menu");}
		}

		public static string Best_Time
		{
            get{ return Get ("Best Time");}
		}

		public static string Black_Out_Boost
		{
            get{ return Get ("Black Out Boost");}
		}

		/// <summary>
		/// The boost name, its condition and its tooltip are three separate keys sharing a prefix;
		/// nothing links them at lookup time.
		/// </summary>
		public static string Black_Out_Boost_Condition
		{
            get{ return Get ("Black Out Boost Condition");}
		}

		public static string Black_Out_Boost_Tooltip
		{
            get{ return Get ("Black Out Boost Tooltip");}
		}

		/// <summary>
		/// Bluetooth Game, Bluetooth Multiplayer and the Butons/BLUETOOTH key further down are
		/// three separate lookups.
		/// </summary>
		public static string Bluetooth_Game
		{
            get{ return Get ("Bluetooth Game");}
		}

		public static string Bluetooth_Multiplayer
		{
            get{ return Get ("Bluetooth Multiplayer");}
		}

		public static string Board_Statistics
		{
            get{ return Get ("Board Statistics");}
		}

		/// <summary>
		/// Bronze, Silver, Gold, Platinum, Diamond and Wood are each a plain key; this class holds
		/// no ordering between them.
		/// </summary>
		public static string Bronze
		{
            get{ return Get ("Bronze");}
		}

		public static string Buy_More_Boosts
		{
            get{ return Get ("Buy More Boosts");}
		}

		public static string Buy_Unlimited_Undo
		{
            get{ return Get ("Buy Unlimited Undo");}
		}

		public static string Casiopeia
		{
            get{ return Get ("Casiopeia");}
		}

		public static string Chose_Game
		{
            get{ return Get ("Chose Game");}
		}

		public static string Click_to_Remove_all_Ads
		{
            get{ return Get ("Click to Remove all Ads");}
		}

		/// <summary>
		/// Keys with no spaces, like this one, give a property name identical to the key.
		/// </summary>
		public static string ClientConnected
		{
            get{ return Get ("ClientConnected");}
		}

		public static string Computer
		{
            get{ return Get ("Computer");}
		}

		public static string Computer_Difficulty
		{
            get{ return Get ("Computer Difficulty");}
		}

		public static string Congratulation
		{
            get{ return Get ("Congratulation");}
		}

		/// <summary>
		/// The property name stops short of its key: the lookup uses the full text ending in
		/// "ulimited undo", so match on the key string, not the name, when checking the language
		/// source.
		/// </summary>
		public static string Congratulations_you_unlocked_7_minutes_of_ulimited
		{
            get{ return Get ("Congratulations you unlocked 7 minutes of ulimited undo");}
		}

		public static string Connect_3_symbols
		{
            get{ return Get ("Connect 3 symbols");}
		}

		public static string Connect_To_Bluetooth_Game
		{
            get{ return Get ("Connect To Bluetooth Game");}
		}

		public static string Create
		{
            get{ return Get ("Create");}
		}

		public static string Create_Bluetooth_Server
		{
            get{ return Get ("Create Bluetooth Server");}
		}

		public static string Create_Game
		{
            get{ return Get ("Create Game");}
		}

		/// <summary>
		/// Creating game differs from Create Game in case and wording, so it is a key of its own.
		/// </summary>
		public static string Creating_game
		{
            get{ return Get ("Creating game");}
		}

		public static string Custom
		{
            get{ return Get ("Custom");}
		}

		public static string Custom_Level
		{
            get{ return Get ("Custom Level");}
		}

		public static string Custom_Multiplayer
		{
            get{ return Get ("Custom Multiplayer");}
		}

		/// <summary>
		/// Lowercase keys such as this one are different strings from any capitalised form.
		/// </summary>
		public static string demoted
		{
            get{ return Get ("demoted");}
		}

		public static string Diamond
		{
            get{ return Get ("Diamond");}
		}

		/// <summary>
		/// This key already contains underscores, so its property name equals the key; the name
		/// alone does not show whether a key had spaces or underscores.
		/// </summary>
		public static string direction_tutorial_description
		{
            get{ return Get ("direction_tutorial_description");}
		}

		public static string Disconecting_due_to_inactivity
		{
            get{ return Get ("Disconecting due to inactivity");}
		}

		public static string Disconecting_in
		{
            get{ return Get ("Disconecting in");}
		}

		public static string Disconnect
		{
            get{ return Get ("Disconnect");}
		}

		public static string Disconnected
		{
            get{ return Get ("Disconnected");}
		}

		public static string Disconnected_trying_to_reconnect
		{
            get{ return Get ("Disconnected trying to reconnect");}
		}

		public static string DJB_Chalk_It_Up
		{
            get{ return Get ("DJB Chalk It Up");}
		}

		public static string Draw_or_Wins
		{
            get{ return Get ("Draw or Wins");}
		}

		/// <summary>
		/// easy and Easy differ only in case; C# names are case-sensitive, so both properties
		/// exist, each passing its own key.
		/// </summary>
		public static string easy
		{
            get{ return Get ("easy");}
		}

		public static string Easy
		{
            get{ return Get ("Easy");}
		}

		public static string Edit
		{
            get{ return Get ("Edit");}
		}

		/// <summary>
		/// The getter returns only the stored sentence; nothing here appends a number or name to
		/// it.
		/// </summary>
		public static string Enter_to_league_you_must_first_play
		{
            get{ return Get ("Enter to league you must first play");}
		}

		public static string Exit
		{
            get{ return Get ("Exit");}
		}

		public static string Exit_Game
		{
            get{ return Get ("Exit Game");}
		}

		public static string Free_Update
		{
            get{ return Get ("Free Update");}
		}

		public static string Game_Over
		{
            get{ return Get ("Game Over");}
		}

		public static string Games_in_a_row
		{
            get{ return Get ("Games in a row");}
		}

		public static string Get_your_reward
		{
            get{ return Get ("Get your reward");}
		}

		public static string Give_Us_5_Stars
		{
            get{ return Get ("Give Us 5 Stars");}
		}

		public static string Go_Back
		{
            get{ return Get ("Go Back");}
		}

		public static string Gold
		{
            get{ return Get ("Gold");}
		}

		/// <summary>
		/// The difficulty words come as lowercase and capitalised pairs, plus harder and hardest;
		/// pick the property whose key matches the wanted form.
		/// </summary>
		public static string hard
		{
            get{ return Get ("hard");}
		}

		public static string Hard
		{
            get{ return Get ("Hard");}
		}

		public static string harder
		{
            get{ return Get ("harder");}
		}

		public static string hardest
		{
            get{ return Get ("hardest");}
		}

		public static string Having_Fun
		{
            get{ return Get ("Having Fun");}
		}

		public static string Insert
		{
            get{ return Get ("Insert");}
		}

		public static string Inspector_Boost
		{
            get{ return Get ("Inspector Boost");}
		}

		public static string Inspector_Boost_Tooltip
		{
            get{ return Get ("Inspector Boost Tooltip");}
		}

		public static string KEEP_IT_UP
		{
            get{ return Get ("KEEP IT UP");}
		}

		public static string Language
		{
            get{ return Get ("Language");}
		}

		public static string Later
		{
            get{ return Get ("Later");}
		}

		public static string Leaderboard
		{
            get{ return Get ("Leaderboard");}
		}

		public static string Leaderboard_nickname
		{
            get{ return Get ("Leaderboard nickname");}
		}

		public static string Leaderboard_Score
		{
            get{ return Get ("Leaderboard Score");}
		}

		/// <summary>
		/// League, League round ended and the league notifications further down each hit their own
		/// key; no text is shared.
		/// </summary>
		public static string League
		{
            get{ return Get ("League");}
		}

		public static string League_round_ended
		{
            get{ return Get ("League round ended");}
		}

		public static string Lines
		{
            get{ return Get ("Lines");}
		}

		public static string Loading
		{
            get{ return Get ("Loading");}
		}

		public static string Locked
		{
            get{ return Get ("Locked");}
		}

		/// <summary>
		/// Every space maps to one underscore, so the double space in "Map Dimension  Grid" becomes
		/// the double underscore in the name.
		/// </summary>
		public static string Map_Dimension__Grid
		{
            get{ return Get ("Map Dimension  Grid");}
		}

		public static string medium
		{
            get{ return Get ("medium");}
		}

		public static string Medium
		{
            get{ return Get ("Medium");}
		}

		public static string Mission
		{
            get{ return Get ("Mission");}
		}

		public static string More_comming_soon
		{
            get{ return Get ("More comming soon");}
		}

		public static string Moves
		{
            get{ return Get ("Moves");}
		}

		public static string Moves_To_Win
		{
            get{ return Get ("Moves To Win");}
		}

		public static string Multiplayer_Games
		{
            get{ return Get ("Multiplayer Games");}
		}

		public static string Multiplayer_Loby
		{
            get{ return Get ("Multiplayer Loby");}
		}

		public static string Music
		{
            get{ return Get ("Music");}
		}

		/// <summary>
		/// This property is only the key "Name" and has nothing to do with any object's name.
		/// </summary>
		public static string Name
		{
            get{ return Get ("Name");}
		}

		public static string need
		{
            get{ return Get ("need");}
		}

		public static string New_Version_Available
		{
            get{ return Get ("New Version Available");}
		}

		/// <summary>
		/// Two spaces before "in", hence two underscores.
		/// </summary>
		public static string Next_bonus__in
		{
            get{ return Get ("Next bonus  in");}
		}

		public static string Next_Game
		{
            get{ return Get ("Next Game");}
		}

		public static string Next_Stage
		{
            get{ return Get ("Next Stage");}
		}

		public static string nightmare
		{
            get{ return Get ("nightmare");}
		}

		public static string Nightmare
		{
            get{ return Get ("Nightmare");}
		}

		public static string No_Ads
		{
            get{ return Get ("No Ads");}
		}

		/// <summary>
		/// Again two spaces, between "None" and "Draw", hence two underscores.
		/// </summary>
		public static string None__Draw
		{
            get{ return Get ("None  Draw");}
		}

		public static string Number_of_symbols_to_align
		{
            get{ return Get ("Number of symbols to align");}
		}

		/// <summary>
		/// Five spaces between "Off" and "On" give five underscores; dropping one would point at a
		/// different key.
		/// </summary>
		public static string Off_____On
		{
            get{ return Get ("Off     On");}
		}

		public static string offline
		{
            get{ return Get ("offline");}
		}

		public static string One_Player
		{
            get{ return Get ("One Player");}
		}

		/// <summary>
		/// online, Online, ONLINE MATCHES and Butons/ONLINE are four separate keys, each with its
		/// own translation.
		/// </summary>
		public static string online
		{
            get{ return Get ("online");}
		}

		public static string Online
		{
            get{ return Get ("Online");}
		}

		public static string ONLINE_MATCHES
		{
            get{ return Get ("ONLINE MATCHES");}
		}

		public static string Oponent_disconected
		{
            get{ return Get ("Oponent disconected");}
		}

		public static string Opponent
		{
            get{ return Get ("Opponent");}
		}

		public static string Option
		{
            get{ return Get ("Option");}
		}

		/// <summary>
		/// A short fragment key; the getter returns it alone, with no number attached.
		/// </summary>
		public static string per_win
		{
            get{ return Get ("per win");}
		}

		public static string Platinum
		{
            get{ return Get ("Platinum");}
		}

		/// <summary>
		/// Play, Butons/PLAY, Play Now and Play Again are distinct keys, so changing one
		/// translation leaves the others as they are.
		/// </summary>
		public static string Play
		{
            get{ return Get ("Play");}
		}

		public static string Play_Again
		{
            get{ return Get ("Play Again");}
		}

		public static string Play_Now
		{
            get{ return Get ("Play Now");}
		}

		public static string Play_Quick_Match
		{
            get{ return Get ("Play Quick Match");}
		}

		public static string Play_With_Human
		{
            get{ return Get ("Play With Human");}
		}

		/// <summary>
		/// PLAYER in capitals is its own key, apart from Player 1 and Player 2.
		/// </summary>
		public static string PLAYER
		{
            get{ return Get ("PLAYER");}
		}

		public static string Player_1
		{
            get{ return Get ("Player 1");}
		}

		public static string Player_2
		{
            get{ return Get ("Player 2");}
		}

		/// <summary>
		/// These three phrases are fixed texts; the getter returns the stored text only, and
		/// nothing here appends a league name or number.
		/// </summary>
		public static string Players_Move_Down_to
		{
            get{ return Get ("Players Move Down to");}
		}

		public static string Players_Move_Up_to
		{
            get{ return Get ("Players Move Up to");}
		}

		public static string Players_Stay_in
		{
            get{ return Get ("Players Stay in");}
		}

		public static string Please_Connect_to_Internet
		{
            get{ return Get ("Please Connect to Internet");}
		}

		public static string Please_enter_your_name
		{
            get{ return Get ("Please enter your name");}
		}

		/// <summary>
		/// A camel-case key with no spaces, so the property name matches it exactly.
		/// </summary>
		public static string PleasePlayToUnlockBoosts
		{
            get{ return Get ("PleasePlayToUnlockBoosts");}
		}

		public static string Promo_Code
		{
            get{ return Get ("Promo Code");}
		}

		public static string promoted
		{
            get{ return Get ("promoted");}
		}

		public static string Purchased
		{
            get{ return Get ("Purchased");}
		}

		public static string Push_Notifications
		{
            get{ return Get ("Push Notifications");}
		}

		public static string Quick_Play
		{
            get{ return Get ("Quick Play");}
		}

		public static string Rate_Us
		{
            get{ return Get ("Rate Us");}
		}

		public static string Refresh
		{
            get{ return Get ("Refresh");}
		}

		public static string Rematch
		{
            get{ return Get ("Rematch");}
		}

		public static string Restart
		{
            get{ return Get ("Restart");}
		}

		/// <summary>
		/// RESTART IN and Restart are separate keys differing in case and wording.
		/// </summary>
		public static string RESTART_IN
		{
            get{ return Get ("RESTART IN");}
		}

		public static string Rewind_Boost
		{
            get{ return Get ("Rewind Boost");}
		}

		public static string Rewind_Boost_Condition
		{
            get{ return Get ("Rewind Boost Condition");}
		}

		public static string Rewind_Boost_Tooltip
		{
            get{ return Get ("Rewind Boost Tooltip");}
		}

		public static string Score
		{
            get{ return Get ("Score");}
		}

		public static string Searching_for_players
		{
            get{ return Get ("Searching for players");}
		}

		public static string Select_difficulty
		{
            get{ return Get ("Select difficulty");}
		}

		public static string Select_size
		{
            get{ return Get ("Select size");}
		}

		public static string Selected
		{
            get{ return Get ("Selected");}
		}

		/// <summary>
		/// ServerConnected, ServerCreated, ClientConnected and WaitingForConnect are keys without
		/// spaces, so each property name is its key unchanged.
		/// </summary>
		public static string ServerConnected
		{
            get{ return Get ("ServerConnected");}
		}

		public static string ServerCreated
		{
            get{ return Get ("ServerCreated");}
		}

		public static string Setting_up_lobby
		{
            get{ return Get ("Setting up lobby");}
		}

		/// <summary>
		/// Shop and SHOP are two keys that differ only in case, besides Tic Tac Toe Shop.
		/// </summary>
		public static string Shop
		{
            get{ return Get ("Shop");}
		}

		public static string SHOP
		{
            get{ return Get ("SHOP");}
		}

		public static string Silver
		{
            get{ return Get ("Silver");}
		}

		public static string Singleplayer
		{
            get{ return Get ("Singleplayer");}
		}

		public static string Singleplayer_Games
		{
            get{ return Get ("Singleplayer Games");}
		}

		public static string size
		{
            get{ return Get ("size");}
		}

		public static string Sorry_no_videos_avaliable_now
		{
            get{ return Get ("Sorry no videos avaliable now");}
		}

		public static string Sound_Effect
		{
            get{ return Get ("Sound Effect");}
		}

		public static string Spin_for_Daily_Bonus
		{
            get{ return Get ("Spin for Daily Bonus");}
		}

		public static string stages_left
		{
            get{ return Get ("stages left");}
		}

		public static string Start_Game
		{
            get{ return Get ("Start Game");}
		}

		public static string Start_in_the_Middle
		{
            get{ return Get ("Start in the Middle");}
		}

		public static string Status
		{
            get{ return Get ("Status");}
		}

		public static string stay
		{
            get{ return Get ("stay");}
		}

		public static string symbols_to_win
		{
            get{ return Get ("symbols to win");}
		}

		/// <summary>
		/// Another key written with underscores; the string must match the language source exactly,
		/// since the property name is simply copied from it.
		/// </summary>
		public static string symbols_turoial_description
		{
            get{ return Get ("symbols_turoial_description");}
		}

		public static string Thank_You
		{
            get{ return Get ("Thank You");}
		}

		public static string Tic_Tac_Toe_Shop
		{
            get{ return Get ("Tic Tac Toe Shop");}
		}

		public static string Time
		{
            get{ return Get ("Time");}
		}

		public static string Top
		{
            get{ return Get ("Top");}
		}

		public static string tournament_ends_in
		{
            get{ return Get ("tournament ends in");}
		}

		public static string TriggerNotification
		{
            get{ return Get ("TriggerNotification");}
		}

		public static string Try_Again
		{
            get{ return Get ("Try Again");}
		}

		public static string tutorial
		{
            get{ return Get ("tutorial");}
		}

		public static string Two_Players
		{
            get{ return Get ("Two Players");}
		}

		/// <summary>
		/// Undo, Unlock Undo and Buy Unlimited Undo are independent keys despite the shared word.
		/// </summary>
		public static string Undo
		{
            get{ return Get ("Undo");}
		}

		public static string Unfortunatelly
		{
            get{ return Get ("Unfortunatelly");}
		}

		public static string Unlock
		{
            get{ return Get ("Unlock");}
		}

		public static string Unlock_Undo
		{
            get{ return Get ("Unlock Undo");}
		}

		public static string Unlocked
		{
            get{ return Get ("Unlocked");}
		}

		public static string Update
		{
            get{ return Get ("Update");}
		}

		public static string Waiting_for_player
		{
            get{ return Get ("Waiting for player");}
		}

		public static string WaitingForConnect
		{
            get{ return Get ("WaitingForConnect");}
		}

		public static string Watch
		{
            get{ return Get ("Watch");}
		}

		public static string Watch_short_clip_to_get_your_reward
		{
            get{ return Get ("Watch short clip to get your reward");}
		}

		public static string Win
		{
            get{ return Get ("Win");}
		}

		public static string Win_Moves
		{
            get{ return Get ("Win Moves");}
		}

		public static string Win_Needed
		{
            get{ return Get ("Win Needed");}
		}

		public static string Win_Streak
		{
            get{ return Get ("Win Streak");}
		}

		public static string Winner
		{
            get{ return Get ("Winner");}
		}

		public static string Winner_is
		{
            get{ return Get ("Winner is");}
		}

		/// <summary>
		/// wins and Wins, like the difficulty words, are separate keys differing only in case.
		/// </summary>
		public static string wins
		{
            get{ return Get ("wins");}
		}

		public static string Wins
		{
            get{ return Get ("Wins");}
		}

		public static string Wood
		{
            get{ return Get ("Wood");}
		}

		public static string You_are_in
		{
            get{ return Get ("You are in");}
		}

		public static string You_won
		{
            get{ return Get ("You won");}
		}
		/// <summary>
		/// Keys in the Butons category: each getter prefixes "Butons/", so HOST_MATCH reads
		/// "Butons/HOST MATCH", with the same space-to-underscore mapping as the outer class.
		/// </summary>
		public static class Butons
		{
			public static string BLUETOOTH
			{
				// The call is qualified with ScriptLocalization, reaching the outer one-argument
				// overload and so the same RTL handling.
				get{ return ScriptLocalization.Get ("Butons/BLUETOOTH");}
			}

			public static string Cancel
			{
				get{ return ScriptLocalization.Get ("Butons/Cancel");}
			}

			public static string Done
			{
				get{ return ScriptLocalization.Get ("Butons/Done");}
			}

			public static string HOST_MATCH
			{
				get{ return ScriptLocalization.Get ("Butons/HOST MATCH");}
			}

			public static string How_to
			{
				get{ return ScriptLocalization.Get ("Butons/How to");}
			}

			public static string LEADERBOARD
			{
				get{ return ScriptLocalization.Get ("Butons/LEADERBOARD");}
			}

			public static string Leave
			{
				get{ return ScriptLocalization.Get ("Butons/Leave");}
			}

			public static string LOCAL
			{
				get{ return ScriptLocalization.Get ("Butons/LOCAL");}
			}

			public static string MULTIPLAYER
			{
				get{ return ScriptLocalization.Get ("Butons/MULTIPLAYER");}
			}

			/// <summary>
			/// Butons/No and Butons/Yes carry their category prefix, so they are different keys
			/// from any uncategorised No or Yes.
			/// </summary>
			public static string No
			{
				get{ return ScriptLocalization.Get ("Butons/No");}
			}

			public static string ONLINE
			{
				get{ return ScriptLocalization.Get ("Butons/ONLINE");}
			}

			public static string PLAY
			{
				get{ return ScriptLocalization.Get ("Butons/PLAY");}
			}

			/// <summary>
			/// Butons/REFRESH is distinct from the outer Refresh key, since both the category
			/// prefix and the case differ.
			/// </summary>
			public static string REFRESH
			{
				get{ return ScriptLocalization.Get ("Butons/REFRESH");}
			}

			public static string Yes
			{
				get{ return ScriptLocalization.Get ("Butons/Yes");}
			}
		}
		/// <summary>
		/// A single-key category whose key repeats the category name, so the full key is
		/// "Captions/Captions_AreYouSure".
		/// </summary>
		public static class Captions
		{
			public static string Captions_AreYouSure
			{
				get{ return ScriptLocalization.Get ("Captions/Captions_AreYouSure");}
			}
		}
		/// <summary>
		/// Outcome texts under "GameResult/"; the five keys are independent, so DEFEAT and LOSE, or
		/// VICTORY and SUCCESS, can carry different translations.
		/// </summary>
		public static class GameResult
		{
			public static string DEFEAT
			{
				get{ return ScriptLocalization.Get ("GameResult/DEFEAT");}
			}

			public static string DRAW
			{
				get{ return ScriptLocalization.Get ("GameResult/DRAW");}
			}

			public static string LOSE
			{
				get{ return ScriptLocalization.Get ("GameResult/LOSE");}
			}

			public static string SUCCESS
			{
				get{ return ScriptLocalization.Get ("GameResult/SUCCESS");}
			}

			public static string VICTORY
			{
				get{ return ScriptLocalization.Get ("GameResult/VICTORY");}
			}
		}
		/// <summary>
		/// Notification keys mix the prefixes "Notification_" and "Notifications_"; each property
		/// copies its key name exactly, so the two must be matched character for character.
		/// </summary>
		public static class Notifications
		{
			public static string Notification_League_Caption_Ending
			{
				get{ return ScriptLocalization.Get ("Notifications/Notification_League_Caption_Ending");}
			}

			public static string Notification_League_Desc_Ended
			{
				get{ return ScriptLocalization.Get ("Notifications/Notification_League_Desc_Ended");}
			}

			/// <summary>
			/// The daily-bonus caption and description are two keys, each read on its own.
			/// </summary>
			public static string Notifications_DailyBonus_Caption
			{
				get{ return ScriptLocalization.Get ("Notifications/Notifications_DailyBonus_Caption");}
			}

			public static string Notifications_DailyBonus_Desc
			{
				get{ return ScriptLocalization.Get ("Notifications/Notifications_DailyBonus_Desc");}
			}

			public static string Notifications_League_Caption_Ended
			{
				get{ return ScriptLocalization.Get ("Notifications/Notifications_League_Caption_Ended");}
			}

			public static string Notifications_League_Desc_Ending
			{
				get{ return ScriptLocalization.Get ("Notifications/Notifications_League_Desc_Ending");}
			}
		}
		/// <summary>
		/// Keys under "Parametrised/"; unlike LocalizedString.ToString, these getters make no
		/// ApplyLocalizationParams call of their own.
		/// </summary>
		public static class Parametrised
		{
			public static string Parametrised_BestScore
			{
				get{ return ScriptLocalization.Get ("Parametrised/Parametrised_BestScore");}
			}

			/// <summary>
			/// Level, Score and BestScore are three keys; each getter passes only its key to Get.
			/// </summary>
			public static string Parametrised_Level
			{
				get{ return ScriptLocalization.Get ("Parametrised/Parametrised_Level");}
			}

			public static string Parametrised_Score
			{
				get{ return ScriptLocalization.Get ("Parametrised/Parametrised_Score");}
			}
		}

	}
}
