/*
 * Defines the serializable TicTacToe part of the game state and the win records behind
 * singleplayer difficulty adjustment. WinRecordCollection derives totals, a player score and a
 * random difficulty shift from its WinRecord entries each time they are read, and StatisticsHelper
 * uses them.
 */
using System.Collections.Generic;

using Assets.Scripts.src.app.screens.screen;
using Assets.Scripts.src.app.ui.Boosts;
using UnityEngine;
using Assets.External_Assets.Utils.components;
using Assets.Scripts.src.game.ai;
using Assets.Scripts.src.game.def;
using System.Linq;
using Assets.NordeDor.Unity.Framework.GameModels;

namespace Assets.Scripts.src.app.model
{
	[System.Serializable]
	public class TicTacToeGameStateVO
	{
		public TicTacToeGameLevelSetup _PlayLevel;

        public CampaignType _CampaingType;
        public bool _TriggerOnBoardingTutorial = true;
        public HashSet<BoostType> _BoostTypesUnlocked = new HashSet<BoostType>();
        /// <summary>
        /// Init overwrites this with 3 on every load.
        /// </summary>
        public int _BoostVideosRemaining = 3;
        public Dictionary<BoostType, int> _Boosts = new Dictionary<BoostType, int>();

        public TicTacToeGameStateVO() { }

		public List<Mission> _MissionStats = new List<Mission>();
	}

	public class WinRecordCollection : List<WinRecord> {
		public int _Wins { get { return this.Sum (x => x._Win); }}
		public int _Loses { get { return this.Sum (x => x._Lose); } }
		public int _Draws { get { return this.Sum (x => x._Draw); } }
		/// <summary>
		/// Score is 2 per win, minus 2 per loss, minus 1 per draw; e.g. 10 wins, 3 losses and 4
		/// draws give 20 - 6 - 4 = 10.
		/// </summary>
		public int _PlayerScore { get { return (_Wins * 2) - (_Loses * 2) - _Draws; } }
		/// <summary>
		/// The score bands do not overlap: [-10, 10) gives 0, [-30, -10] gives 0 or -1, below -30
		/// gives 0, -1 or -2, [10, 80] gives 0 or +1, above 80 gives 0, +1 or +2, each drawn with
		/// the listed weights on every read; e.g. a score of 10 yields +1 with weight 0.75.
		/// </summary>
		public int _DifficultyShift 
		{
			get 
			{
				int diff = 0;

				if (_PlayerScore >= -10 && _PlayerScore < 10) {
					diff = 0;
				}

				if (_PlayerScore >= -30 && _PlayerScore <= -10) {
					diff = ProbabilityItemSelector.Select (
						new ProbabilityItem<int> () {Value = 0, Probability = 0.25f},
						new ProbabilityItem<int> () {Value = -1, Probability = 0.75f}).Value;
				}

				if (_PlayerScore < -30) {
				diff = ProbabilityItemSelector.Select (
						new ProbabilityItem<int> () {Value = 0, Probability = 0.2f},
						new ProbabilityItem<int> () {Value = -1, Probability = 0.30f},
						new ProbabilityItem<int> () {Value = -2, Probability = 0.50f}).Value;
				}

				if (_PlayerScore >= 10 && _PlayerScore <= 80) {
				diff = ProbabilityItemSelector.Select (
						new ProbabilityItem<int> () {Value = 0, Probability = 0.25f},
						new ProbabilityItem<int> () {Value = 1, Probability = 0.75f}).Value;
				}

				if (_PlayerScore > 80) {
				diff = ProbabilityItemSelector.Select (
						new ProbabilityItem<int> () {Value = 0, Probability = 0.1f},
						new ProbabilityItem<int> () {Value = 1, Probability = 0.30f},
						new ProbabilityItem<int> () {Value = 2, Probability = 0.60f}).Value;
				}

				return diff;
			}
		}
	}

	public class WinRecord {
		public Vector2 _Board;
		public int _SymblsToWin;
		public int _Win;
		public int _Lose;
		public int _Draw;
	}

    public class TicTacToeGameLevelSetup : GameLevelSetup<LevelDefVO> {
        /// <summary>
        /// Null by default.
        /// </summary>
        public Vector3? _Position = null;
    }
}
