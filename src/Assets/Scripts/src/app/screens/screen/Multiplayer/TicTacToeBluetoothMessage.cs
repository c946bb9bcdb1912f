/*
 * Network message carrying a single BluetoothMessageType value, sent as a full 32-bit int and cast
 * back to the enum on read.
 */
using UnityEngine.Networking;

namespace Assets.Scripts.src.app.screens.screen.Multiplayer
{
	
	public class TicTacToeBluetoothMessage : MessageBase
	{
		public const short MeassgeId = 1234;
		public BluetoothMessageType _Message;

		public override void Serialize (NetworkWriter writer)
		{
			writer.Write ((int)_Message);
		}

		public override void Deserialize (NetworkReader reader)
		{
			_Message = (BluetoothMessageType)reader.ReadInt32 ();
		}
	}
}
