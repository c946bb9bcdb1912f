// Stand-in for UNet's NetworkManager (UnityEngine.Networking): starts and stops a server, a client or a host
// (server plus local client) and turns their events into the virtual callbacks that games override, with UNet's
// order (StartHost: OnStartHost, OnStartServer, OnStartClient; StopHost: OnStopHost, then server, then client) and
// base behaviours (OnClientConnect makes the client ready, OnServerReady marks it ready on the server,
// OnClientDisconnect stops the client). Several managers may run in one process, each a separate peer (device):
// while one runs a callback or a message handler, `singleton` answers that manager; otherwise the first one awoken.
// A manager that is destroyed stops its server and client without callbacks (its peers are told).
using System;

namespace UnityEngine.Networking
{
    public class NetworkManager : MonoBehaviour
    {
        public string networkAddress = "localhost";
        public int networkPort = 7777;
        public bool isNetworkActive;
        public NetworkClient client;

        private static NetworkManager s_Singleton;
        private static NetworkManager s_Current;

        public static NetworkManager singleton
        {
            get { return s_Current != null ? s_Current : s_Singleton; }
        }

        /// <summary>True while this manager's server is the one running.</summary>
        internal bool IsServerPeer
        {
            get { return NetworkServer.active && NetworkServer.s_Owner == this; }
        }

        /// <summary>Runs code as the given peer: singleton (and what reads it) answers that peer meanwhile.</summary>
        internal static void RunAs(NetworkManager peer, Action action)
        {
            var previous = s_Current;
            s_Current = peer;
            try
            {
                action();
            }
            finally
            {
                s_Current = previous;
            }
        }

        private static T RunAs<T>(NetworkManager peer, Func<T> function)
        {
            var result = default(T);
            RunAs(peer, () => { result = function(); });
            return result;
        }

        private void Awake()
        {
            if (s_Singleton == null) s_Singleton = this;
        }

        private void OnDestroy()
        {
            if (IsServerPeer) NetworkServer.Shutdown();
            if (client != null)
            {
                client.Shutdown();
                client = null;
            }
            isNetworkActive = false;
            if ((object)s_Singleton == this) s_Singleton = null;
        }

        public bool StartServer()
        {
            return RunAs(this, () =>
            {
                if (!NetworkServer.Listen(networkPort))
                {
                    Debug.LogError("StartServer listen failed.");
                    return false;
                }
                NetworkServer.s_Owner = this;
                NetworkServer.RegisterHandler(MsgType.Connect, OnServerConnectInternal);
                NetworkServer.RegisterHandler(MsgType.Disconnect, OnServerDisconnectInternal);
                NetworkServer.RegisterHandler(MsgType.Ready, OnServerReadyMessageInternal);
                isNetworkActive = true;
                OnStartServer();
                return true;
            });
        }

        public NetworkClient StartClient()
        {
            return RunAs(this, () =>
            {
                isNetworkActive = true;
                client = new NetworkClient { m_Owner = this };
                RegisterClientMessages(client);
                client.Connect(networkAddress, networkPort);
                OnStartClient(client);
                return client;
            });
        }

        public virtual NetworkClient StartHost()
        {
            return RunAs(this, () =>
            {
                OnStartHost();
                if (!StartServer()) return null;
                client = new NetworkClient { m_Owner = this };
                RegisterClientMessages(client);
                client.ConnectLocalServer();
                OnStartClient(client);
                return client;
            });
        }

        public void StopHost()
        {
            RunAs(this, () =>
            {
                OnStopHost();
                StopServer();
                StopClient();
            });
        }

        public void StopServer()
        {
            if (!IsServerPeer) return;
            RunAs(this, () =>
            {
                OnStopServer();
                NetworkServer.Shutdown();
                isNetworkActive = false;
            });
        }

        public void StopClient()
        {
            RunAs(this, () =>
            {
                OnStopClient();
                if (client != null)
                {
                    client.Disconnect();
                    client.Shutdown();
                    client = null;
                }
                isNetworkActive = false;
            });
        }

        private void RegisterClientMessages(NetworkClient target)
        {
            target.m_Handlers[MsgType.Connect] = OnClientConnectInternal;
            target.m_Handlers[MsgType.Disconnect] = OnClientDisconnectInternal;
            target.m_Handlers[MsgType.NotReady] = OnClientNotReadyMessageInternal;
        }

        private void OnServerConnectInternal(NetworkMessage netMsg) { OnServerConnect(netMsg.conn); }
        private void OnServerDisconnectInternal(NetworkMessage netMsg) { OnServerDisconnect(netMsg.conn); }
        private void OnServerReadyMessageInternal(NetworkMessage netMsg) { OnServerReady(netMsg.conn); }
        private void OnClientConnectInternal(NetworkMessage netMsg) { OnClientConnect(netMsg.conn); }
        private void OnClientDisconnectInternal(NetworkMessage netMsg) { OnClientDisconnect(netMsg.conn); }

        private void OnClientNotReadyMessageInternal(NetworkMessage netMsg)
        {
            netMsg.conn.isReady = false;
            OnClientNotReady(netMsg.conn);
        }

        // ----- server callbacks -----

        public virtual void OnServerConnect(NetworkConnection conn)
        {
        }

        /// <summary>UNet destroys the connection's player objects here; this stand-in spawns none.</summary>
        public virtual void OnServerDisconnect(NetworkConnection conn)
        {
        }

        public virtual void OnServerReady(NetworkConnection conn)
        {
            NetworkServer.SetClientReady(conn);
        }

        // ----- client callbacks -----

        /// <summary>Makes the client ready: marks its connection and tells the server.</summary>
        public virtual void OnClientConnect(NetworkConnection conn)
        {
            if (conn.isReady) return;
            conn.isReady = true;
            conn.Send(MsgType.Ready, new EmptyMessage());
        }

        public virtual void OnClientDisconnect(NetworkConnection conn)
        {
            StopClient();
            if (conn.m_Error != null) Debug.LogError("ClientDisconnected due to error: " + conn.m_Error);
        }

        public virtual void OnClientNotReady(NetworkConnection conn)
        {
        }

        // ----- start / stop hooks -----

        public virtual void OnStartHost()
        {
        }

        public virtual void OnStartServer()
        {
        }

        public virtual void OnStartClient(NetworkClient client)
        {
        }

        public virtual void OnStopHost()
        {
        }

        public virtual void OnStopServer()
        {
        }

        public virtual void OnStopClient()
        {
        }
    }
}
