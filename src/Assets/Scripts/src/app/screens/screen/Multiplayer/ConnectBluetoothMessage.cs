/*
 * Network message that announces a peer's username and icon index, plus a flag saying whether the
 * sender is the host.
 */
using UnityEngine.Networking;

namespace Assets.Scripts.src.app.screens.screen.Multiplayer
{
	public class ConnectBluetoothMessage : MessageBase
	{
		public const short MeassgeId = 1235;
		public bool _Conected;
		public int _Icon;
		public string _Username;
		public bool _Server;

		/// <summary>
		/// The write order here must match the read order in Deserialize exactly, since fields
		/// carry no tags.
		/// </summary>
		public override void Serialize (NetworkWriter writer)
		{
			writer.Write (_Conected);
			writer.WritePackedUInt32 ((uint)_Icon);
			writer.Write (_Username);
			writer.Write (_Server);
		}

		public override void Deserialize (NetworkReader reader)
		{
			_Conected = reader.ReadBoolean ();
			_Icon = (int)reader.ReadPackedUInt32 ();
			_Username = reader.ReadString ();
			_Server = reader.ReadBoolean ();
		}
	}
}
