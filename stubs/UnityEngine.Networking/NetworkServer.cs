// Stand-in for UNet's NetworkServer (UnityEngine.Networking): the one server of this process. Listen opens it,
// each client that connects gets a connection in `connections` at its connectionId (slot 0 is the host's local
// client, null when there is none, as in UNet), handlers registered here receive what the clients send, and
// Shutdown closes every connection (the clients are told) and forgets the handlers.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace UnityEngine.Networking
{
    public static class NetworkServer
    {
        private static readonly List<NetworkConnection> s_Connections = new List<NetworkConnection>();
        private static readonly ReadOnlyCollection<NetworkConnection> s_ReadOnly = new ReadOnlyCollection<NetworkConnection>(s_Connections);
        private static readonly Dictionary<short, NetworkMessageDelegate> s_Handlers = new Dictionary<short, NetworkMessageDelegate>();
        private static bool s_Active;
        private static int s_HostId = -1;

        // Bumped on each Listen/Shutdown so that packets for an earlier server are lost.
        internal static int s_Generation;
        // The manager whose code handles this server's messages (null when Listen was called directly).
        internal static NetworkManager s_Owner;
        internal static int s_Port;

        public static bool active { get { return s_Active; } }
        public static ReadOnlyCollection<NetworkConnection> connections { get { return s_ReadOnly; } }

        public static bool Listen(int serverPort)
        {
            if (s_Active)
            {
                Debug.LogError("NetworkServer.Listen: a server is already listening in this process on port " + s_Port);
                return false;
            }
            s_Active = true;
            s_Port = serverPort;
            s_HostId = LocalTransport.AddHost();
            s_Generation++;
            s_Connections.Clear();
            return true;
        }

        public static void RegisterHandler(short msgType, NetworkMessageDelegate handler)
        {
            s_Handlers[msgType] = handler;
        }

        public static void SetClientReady(NetworkConnection conn)
        {
            conn.isReady = true;
        }

        /// <summary>Marks a client not ready and tells it (its manager's OnClientNotReady runs).</summary>
        public static void SetClientNotReady(NetworkConnection conn)
        {
            if (!conn.isReady) return;
            conn.isReady = false;
            conn.Send(MsgType.NotReady, new EmptyMessage());
        }

        /// <summary>Stops the server: every connection is closed (the clients get a disconnect), handlers forgotten.</summary>
        public static void Shutdown()
        {
            if (!s_Active) return;
            foreach (var conn in s_Connections.ToArray())
            {
                if (conn != null) LocalTransport.Close(conn, false);
            }
            s_Connections.Clear();
            s_Handlers.Clear();
            s_Active = false;
            s_Owner = null;
            s_Generation++;
            LocalTransport.RemoveHost(s_HostId);
            s_HostId = -1;
        }

        /// <summary>Drops the server and every packet in flight at once (nobody is told).</summary>
        public static void Reset()
        {
            foreach (var conn in s_Connections.ToArray())
            {
                if (conn == null) continue;
                conn.m_Closed = true;
                if (conn.m_Peer != null) conn.m_Peer.m_Closed = true;
            }
            Shutdown();
            LocalTransport.Clear();
        }

        /// <summary>Accepts a client end: makes the server's end, puts it at its slot and links the two.</summary>
        internal static NetworkConnection Accept(NetworkConnection clientEnd, bool local)
        {
            var id = local ? 0 : 1;
            if (!local)
            {
                while (id < s_Connections.Count && s_Connections[id] != null) id++;
            }
            var conn = new NetworkConnection
            {
                connectionId = id,
                hostId = local ? -1 : s_HostId,
                address = local ? "localClient" : "localhost",
                m_Handlers = s_Handlers,
                m_Owner = s_Owner,
                m_ServerGeneration = s_Generation
            };
            while (s_Connections.Count <= id) s_Connections.Add(null);
            s_Connections[id] = conn;
            LocalTransport.Link(conn, clientEnd);
            return conn;
        }

        internal static void RemoveConnection(NetworkConnection conn)
        {
            var id = conn.connectionId;
            if (id >= 0 && id < s_Connections.Count && s_Connections[id] == conn) s_Connections[id] = null;
        }
    }
}
