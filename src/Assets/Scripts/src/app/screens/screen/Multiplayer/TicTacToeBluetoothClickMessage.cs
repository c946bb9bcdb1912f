/*
 * Network message carrying one board click: X, Y and symbol type, each written as a packed
 * unsigned integer and read back in the same order.
 */
using UnityEngine.Networking;

namespace Assets.Scripts.src.app.screens.screen.Multiplayer
{
	public class TicTacToeBluetoothClickMessage : MessageBase
	{
		public const short MeassgeId = 1236;
		public int _X;
		public int _Y;
		public int _Type;

		public override void Serialize (NetworkWriter writer)
		{
			// Casting to uint and back to int in unchecked code lets negative values round-trip
			// unchanged.
			writer.WritePackedUInt32 ((uint)_X);
			writer.WritePackedUInt32 ((uint)_Y);
			writer.WritePackedUInt32 ((uint)_Type);
		}

		public override void Deserialize (NetworkReader reader)
		{
			_X = (int)reader.ReadPackedUInt32 ();
			_Y = (int)reader.ReadPackedUInt32 ();
			_Type = (int)reader.ReadPackedUInt32 ();
		}
	}
}
