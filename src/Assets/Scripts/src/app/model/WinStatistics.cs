/*
 * Serializable record of wins, best time and fewest turns for one board setup.
 */
using System;

namespace Assets.Scripts.src.app.model
{
	[Serializable]
	public class WinStatistics
	{
		public int _BoardDimension;
		public int _SymbolsToWin;
		public int _Wins;
		public TimeSpan _BestTime;
		public int _LowestTurnsToVictory;
	}
}
