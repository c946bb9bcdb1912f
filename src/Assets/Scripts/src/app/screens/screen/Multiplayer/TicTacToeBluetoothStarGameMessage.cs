/*
 * Network message that sets up a game on the other device: board width and height, symbols needed
 * to win, the player's symbol, who moves first and whether the opponent started it. The integers
 * are packed unsigned values, followed by the two flags as booleans, and they are read back in the
 * same order.
 */
using UnityEngine.Networking;

namespace Assets.Scripts.src.app.screens.screen.Multiplayer
{
	public class TicTacToeBluetoothStarGameMessage : MessageBase
	{
		public const short MeassgeId = 1237;
		public int _BoardDimensionX;
		public int _BoardDimensionY;
		public int _SymbolsToWin;
		public int _PlayerSymbol;

		public bool _PlayerStart;
		public bool _OponentInitiated;

		public override void Serialize (NetworkWriter writer)
		{
			writer.WritePackedUInt32 ((uint)_BoardDimensionX);
			writer.WritePackedUInt32 ((uint)_BoardDimensionY);
			writer.WritePackedUInt32 ((uint)_SymbolsToWin);
			writer.WritePackedUInt32 ((uint)_PlayerSymbol);

			writer.Write (_PlayerStart);
			writer.Write (_OponentInitiated);
		}

		public override void Deserialize (NetworkReader reader)
		{
			_BoardDimensionX = (int)reader.ReadPackedUInt32 ();
			_BoardDimensionY = (int)reader.ReadPackedUInt32 ();
			_SymbolsToWin = (int)reader.ReadPackedUInt32 ();
			_PlayerSymbol = (int)reader.ReadPackedUInt32 ();

			_PlayerStart = reader.ReadBoolean ();
			_OponentInitiated = reader.ReadBoolean ();
		}
	}
}
