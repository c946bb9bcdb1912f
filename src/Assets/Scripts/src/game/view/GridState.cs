/*
 * Snapshot of a finished grid, saved when the grid is cleared and replayed on restart.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.src.game.view
{
	/// <summary>
	/// Grid state.
	/// </summary>
	public class GridState
	{
		/// <summary>
		/// The win line is redrawn only when this is positive.
		/// </summary>
		public int _Winner;
		public Vector3 _WinLineStart;
		public Vector3 _WinLineEnd;
		public List<TileState> _GridState;
	}
}
