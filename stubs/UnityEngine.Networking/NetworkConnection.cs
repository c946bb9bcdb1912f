// Stand-in for UNet's NetworkConnection, NetworkMessage, NetworkMessageDelegate and MsgType (UnityEngine.Networking).
// A connection is one end of an in-process link (see LocalTransport): Send serialises the message with its own
// Serialize into bytes (a ushort payload size, the short message type, the payload) and posts them to the other
// end, where the bytes are read back into a NetworkMessage and handed to the handler registered for that type.
using System;
using System.Collections.Generic;

namespace UnityEngine.Networking
{
    public delegate void NetworkMessageDelegate(NetworkMessage netMsg);

    public class MsgType
    {
        public const short InternalHighest = 31;
        public const short Connect = 32;
        public const short Disconnect = 33;
        public const short Ready = 35;
        public const short NotReady = 36;
    }

    public class NetworkMessage
    {
        public short msgType;
        public NetworkConnection conn;
        public NetworkReader reader;

        public TMsg ReadMessage<TMsg>() where TMsg : MessageBase, new()
        {
            var msg = new TMsg();
            msg.Deserialize(reader);
            return msg;
        }
    }

    public class NetworkConnection
    {
        public int hostId = -1;
        public int connectionId = -1;
        public bool isReady;
        public string address;
        public bool logNetworkMessages;

        // The other end of the link, the handlers of the side this end belongs to, and the peer (manager) whose
        // code runs when a message arrives here.
        internal NetworkConnection m_Peer;
        internal Dictionary<short, NetworkMessageDelegate> m_Handlers;
        internal NetworkManager m_Owner;
        // Which side owns this end: a client, or the server of a given generation (a restarted server is a new one).
        internal NetworkClient m_Client;
        internal int m_ServerGeneration = -1;
        internal bool m_Connected;
        internal bool m_Closed;
        internal bool m_DisconnectHandled;
        internal string m_Error;

        public bool isConnected { get { return m_Connected && !m_Closed; } }

        public virtual bool Send(short msgType, MessageBase msg)
        {
            if (msg == null) throw new NullReferenceException("NetworkConnection.Send: message is null");
            if (m_Closed || m_Peer == null)
            {
                Debug.LogError("NetworkConnection.Send: connection " + connectionId + " (host " + hostId + ") is not connected; message " + msgType + " dropped");
                return false;
            }
            var writer = new NetworkWriter();
            writer.StartMessage(msgType);
            msg.Serialize(writer);
            writer.FinishMessage();
            var bytes = writer.ToArray();
            if (logNetworkMessages)
            {
                Debug.Log("ConnectionSend con:" + connectionId + " bytes:" + BitConverter.ToString(bytes));
            }
            LocalTransport.Send(this, bytes);
            return true;
        }

        public void Disconnect()
        {
            address = "";
            isReady = false;
            LocalTransport.Close(this, true);
        }

        /// <summary>Runs the handler registered for the message's type on this end; false if there is none.</summary>
        internal bool InvokeHandler(NetworkMessage netMsg)
        {
            NetworkMessageDelegate handler;
            if (m_Handlers == null || !m_Handlers.TryGetValue(netMsg.msgType, out handler))
            {
                Debug.LogError("Unknown message ID " + netMsg.msgType + " connId:" + connectionId);
                return false;
            }
            handler(netMsg);
            return true;
        }

        public override string ToString()
        {
            return string.Format("hostId: {0} connectionId: {1} isReady: {2}", hostId, connectionId, isReady);
        }

        /// <summary>True while the side that owns this end is still running (its client or its server).</summary>
        internal bool OwnerAlive
        {
            get
            {
                if (m_Client != null) return !m_Client.m_Shutdown && m_Client.connection == this;
                return NetworkServer.active && NetworkServer.s_Generation == m_ServerGeneration;
            }
        }
    }
}
