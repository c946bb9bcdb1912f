using Assets.Scripts.src.game.ai;
using Assets.NordeDor.Unity.Framework.GameModels;
using UnityEngine;

namespace Assets.Scripts.src.game.def
{
	/// <summary>
	/// Level definition Value Object
	/// </summary>
	[System.Serializable]
	public class LevelDefVO : LevelDefBase
	{
		/// <summary>
		/// Board dimension, first X and Second Y
		/// </summary>
		public Vector2 _BoardDimension { get; set; }

		/// <summary>
		/// Difficulty of the game
		/// </summary>
		public Difficulty _Difficulty { get; set; }

		/// <summary>
		/// How many points player need to win
		/// </summary>
		public int _WinsRequired { get; set; }

		/// <summary>
		/// Does games count for win and not for full round set?
		/// </summary>
		public bool _DrawWinGame { get; set; }

		/// <summary>
		/// How many symbols in a row is mean win
		/// </summary>
		public int _SymbolsToWin { get; set; }

		/// <summary>
		/// Chance that the human player starts
		/// </summary>
		public float _ChanceToHumanStart { get; set; }

		/// <summary>
		/// Do the play change the design turn by turn or one turn only after win?
		/// </summary>
		public bool _RotateChange { get; set; }

		/// <summary>
		/// Level Caption
		/// </summary>
		public string _Caption { get; set; }
	};
}
