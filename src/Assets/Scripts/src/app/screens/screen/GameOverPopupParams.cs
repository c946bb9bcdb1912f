/*
 * Groups scores, level statistics, star count, a win-count vector, the game result and several
 * display flags into one object with no behaviour, so they travel together as a single argument.
 */
using UnityEngine;
using UnityEngine.UI;

using Assets.Scripts.src.app.model;
using Assets.Scripts.src.game;

namespace Assets.Scripts.src.app.screens.screen
{
	public class GameOverPopupParams
	{
		public int _Score;
		public int _ScoreWin;
		public LevelStatsVO _LevelStats;
		public bool _CanGoToNextLevel;
		public bool _NextLocked;
		public bool _CanShowRateUs;
		public bool _PlayerAdvanced;
		public bool _OwerideWin;
		public bool _UseWinGraphic;
		public Sprite _WinGraphic;
		public int _Stars;
		public Vector2 _GameWins;
		public GameResult _GameResult;
	}
}
