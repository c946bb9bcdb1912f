// Stand-in for UNet's transport layer (NetworkTransport): all peers live in this process, so a "socket" is a pair of
// linked NetworkConnection ends and the wire is one FIFO queue of packets (connect, data bytes, disconnect). The
// queue is pumped once a frame from EngineLoop.FrameSystems: the packets queued before the frame are delivered, the
// ones sent while delivering wait for the next frame (one hop a frame, like a real network). A packet for an end
// that is closed, or whose client or server has shut down, is lost. Each delivery runs as the receiving peer
// (NetworkManager.singleton answers that peer's manager) and an exception in a handler is logged, as Unity does.
using System.Collections.Generic;

namespace UnityEngine.Networking
{
    internal static class LocalTransport
    {
        private enum Kind { Connect, Data, Disconnect }

        private struct Packet
        {
            public NetworkConnection Target;
            public Kind Kind;
            public byte[] Bytes;
            public string Error;
        }

        private static readonly List<Packet> s_Queue = new List<Packet>();
        private static readonly HashSet<int> s_Hosts = new HashSet<int>();
        private static bool s_Hooked;

        /// <summary>Opens a transport host (a listening server or a client socket) and returns its id.</summary>
        internal static int AddHost()
        {
            var id = 0;
            while (s_Hosts.Contains(id)) id++;
            s_Hosts.Add(id);
            return id;
        }

        internal static void RemoveHost(int hostId)
        {
            s_Hosts.Remove(hostId);
        }

        /// <summary>Links two ends and queues their connect events (the server's first).</summary>
        internal static void Link(NetworkConnection serverEnd, NetworkConnection clientEnd)
        {
            serverEnd.m_Peer = clientEnd;
            clientEnd.m_Peer = serverEnd;
            Post(serverEnd, Kind.Connect, null, null);
            Post(clientEnd, Kind.Connect, null, null);
        }

        /// <summary>A connection attempt that reached no server: the client end gets a disconnect with an error.</summary>
        internal static void Refuse(NetworkConnection clientEnd, string error)
        {
            Post(clientEnd, Kind.Disconnect, null, error);
        }

        internal static void Send(NetworkConnection from, byte[] bytes)
        {
            if (from.m_Peer != null) Post(from.m_Peer, Kind.Data, bytes, null);
        }

        /// <summary>Closes one end: the other end is told; the end itself hears of it too when notifySelf (an
        /// explicit NetworkConnection.Disconnect), not when its owner is shutting down.</summary>
        internal static void Close(NetworkConnection end, bool notifySelf)
        {
            if (end.m_Closed) return;
            end.m_Closed = true;
            end.isReady = false;
            if (end.m_Client == null) NetworkServer.RemoveConnection(end);
            var peer = end.m_Peer;
            if (peer != null && !peer.m_Closed) Post(peer, Kind.Disconnect, null, null);
            if (notifySelf) Post(end, Kind.Disconnect, null, null);
        }

        /// <summary>Forgets every packet in flight (NetworkServer.Reset).</summary>
        internal static void Clear()
        {
            s_Queue.Clear();
        }

        private static void Post(NetworkConnection target, Kind kind, byte[] bytes, string error)
        {
            if (!s_Hooked)
            {
                s_Hooked = true;
                EngineLoop.FrameSystems += Pump;
            }
            s_Queue.Add(new Packet { Target = target, Kind = kind, Bytes = bytes, Error = error });
        }

        private static void Pump()
        {
            if (s_Queue.Count == 0) return;
            var batch = s_Queue.ToArray();
            s_Queue.Clear();
            foreach (var packet in batch)
            {
                Deliver(packet);
            }
        }

        private static void Deliver(Packet packet)
        {
            var conn = packet.Target;
            if (!conn.OwnerAlive) return;
            switch (packet.Kind)
            {
                case Kind.Connect:
                    if (conn.m_Closed) return;
                    conn.m_Connected = true;
                    Dispatch(conn, MsgType.Connect, new byte[0]);
                    break;
                case Kind.Data:
                    if (conn.m_Closed) return;
                    var reader = new NetworkReader(packet.Bytes);
                    while (reader.Position < packet.Bytes.Length)
                    {
                        var size = reader.ReadUInt16();
                        var msgType = reader.ReadInt16();
                        var payload = new byte[size];
                        for (var i = 0; i < size; i++) payload[i] = reader.ReadByte();
                        if (conn.logNetworkMessages)
                        {
                            Debug.Log("ConnectionRecv con:" + conn.connectionId + " msgType:" + msgType + " content:" + System.BitConverter.ToString(payload));
                        }
                        Dispatch(conn, msgType, payload);
                        if (conn.m_Closed) break;
                    }
                    break;
                case Kind.Disconnect:
                    if (conn.m_DisconnectHandled) return;
                    conn.m_DisconnectHandled = true;
                    conn.m_Closed = true;
                    conn.m_Connected = false;
                    conn.isReady = false;
                    conn.m_Error = packet.Error;
                    if (conn.m_Client == null) NetworkServer.RemoveConnection(conn);
                    Dispatch(conn, MsgType.Disconnect, new byte[0]);
                    break;
            }
        }

        private static void Dispatch(NetworkConnection conn, short msgType, byte[] payload)
        {
            // Connect and disconnect are only reported to a side that asked for them.
            var system = msgType == MsgType.Connect || msgType == MsgType.Disconnect;
            if (system && (conn.m_Handlers == null || !conn.m_Handlers.ContainsKey(msgType))) return;
            var msg = new NetworkMessage
            {
                msgType = msgType,
                conn = conn,
                reader = new NetworkReader(payload)
            };
            NetworkManager.RunAs(conn.m_Owner, () => EngineLoop.Invoke(() => conn.InvokeHandler(msg)));
        }
    }
}
