// Stand-in for Unity's legacy networking class UnityEngine.Network (only isServer is read). It answers for the
// peer in scope (see NetworkManager.singleton): true while that peer's own server runs; with no manager at all,
// true while any server runs in this process.
using UnityEngine.Networking;

namespace UnityEngine
{
    public static class Network
    {
        public static bool isServer
        {
            get
            {
                var peer = NetworkManager.singleton;
                return peer != null ? peer.IsServerPeer : NetworkServer.active;
            }
        }
    }
}
