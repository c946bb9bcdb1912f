// Stand-in for UNet's NetworkClient (UnityEngine.Networking): a client of the server running in this process.
// Connect reaches the server listening on that port (the address is not used: every peer is in this process);
// with none, the client gets a disconnect with the error Timeout, as UNet reports a failed connect. Handlers
// registered here receive what the server sends; Send works once the connect event has been delivered.
using System.Collections.Generic;

namespace UnityEngine.Networking
{
    public class NetworkClient
    {
        internal readonly Dictionary<short, NetworkMessageDelegate> m_Handlers = new Dictionary<short, NetworkMessageDelegate>();
        internal NetworkManager m_Owner;
        internal bool m_Shutdown;
        private NetworkConnection m_Connection;
        private int m_HostId = -1;

        public NetworkConnection connection { get { return m_Connection; } }
        public bool isConnected { get { return m_Connection != null && m_Connection.isConnected; } }

        public void RegisterHandler(short msgType, NetworkMessageDelegate handler)
        {
            m_Handlers[msgType] = handler;
        }

        public void Connect(string serverIp, int serverPort)
        {
            if (m_Connection != null) Disconnect();
            m_Shutdown = false;
            m_HostId = LocalTransport.AddHost();
            m_Connection = new NetworkConnection
            {
                connectionId = 1,
                hostId = m_HostId,
                address = serverIp,
                m_Handlers = m_Handlers,
                m_Owner = m_Owner,
                m_Client = this
            };
            if (NetworkServer.active && NetworkServer.s_Port == serverPort)
            {
                NetworkServer.Accept(m_Connection, false);
            }
            else
            {
                LocalTransport.Refuse(m_Connection, "Timeout");
            }
        }

        /// <summary>The host's own client: a link to the server in slot 0 (UNet's local client).</summary>
        internal void ConnectLocalServer()
        {
            m_Shutdown = false;
            m_Connection = new NetworkConnection
            {
                connectionId = 0,
                hostId = -1,
                address = "localServer",
                m_Handlers = m_Handlers,
                m_Owner = m_Owner,
                m_Client = this
            };
            NetworkServer.Accept(m_Connection, true);
        }

        public bool Send(short msgType, MessageBase msg)
        {
            if (!isConnected)
            {
                Debug.LogError("NetworkClient Send when not connected to a server");
                return false;
            }
            return m_Connection.Send(msgType, msg);
        }

        /// <summary>Closes the link; the server is told, this client is not (its connection is gone).</summary>
        public void Disconnect()
        {
            if (m_Connection == null) return;
            var conn = m_Connection;
            m_Connection = null;
            LocalTransport.Close(conn, false);
            if (m_HostId >= 0) LocalTransport.RemoveHost(m_HostId);
            m_HostId = -1;
        }

        public void Shutdown()
        {
            Disconnect();
            m_Shutdown = true;
        }
    }
}
