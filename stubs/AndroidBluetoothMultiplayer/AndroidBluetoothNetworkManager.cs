// Stand-in for the Android Bluetooth Multiplayer plug-in's UNet manager (LostPolygon.AndroidBluetoothMultiplayer):
// a plain NetworkManager (no radio: StartHost/StartServer/StartClient meet the other peer through the UNet
// stand-in in this process) that knows which Bluetooth mode its peer is in, for
// AndroidBluetoothMultiplayer.GetCurrentMode.
using UnityEngine.Networking;

namespace LostPolygon.AndroidBluetoothMultiplayer
{
    public class AndroidBluetoothNetworkManager : NetworkManager
    {
        internal BluetoothMultiplayerMode CurrentMode
        {
            get
            {
                if (IsServerPeer) return BluetoothMultiplayerMode.Server;
                return client != null ? BluetoothMultiplayerMode.Client : BluetoothMultiplayerMode.None;
            }
        }
    }
}
