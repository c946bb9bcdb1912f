// Stand-in for LostPolygon's Android Bluetooth Multiplayer plug-in (LostPolygon.AndroidBluetoothMultiplayer). There
// is no radio: the peers meet through the UNet stand-in in this process. AndroidBluetoothNetworkManager is a plain
// NetworkManager, and GetCurrentMode reports how the peer in scope (NetworkManager.singleton: the manager running
// the current callback, else the first one) was started: Server for a server or host, Client for a client, None
// when stopped or when that manager is not a Bluetooth one.
using UnityEngine.Networking;

namespace LostPolygon.AndroidBluetoothMultiplayer
{
    public enum BluetoothMultiplayerMode
    {
        None,
        Server,
        Client
    }

    public static class AndroidBluetoothMultiplayer
    {
        public static BluetoothMultiplayerMode GetCurrentMode()
        {
            var manager = NetworkManager.singleton as AndroidBluetoothNetworkManager;
            return manager == null ? BluetoothMultiplayerMode.None : manager.CurrentMode;
        }
    }
}
