// Stand-in for UNet's message serialisation (UnityEngine.Networking): MessageBase, NetworkWriter and NetworkReader
// over a byte buffer. Values are little-endian; a string is a ushort byte count and its UTF-8 bytes (null is sent
// as ""); a packed uint uses UNet's scheme (1 byte up to 240, then 2, 3, 4 or 5 bytes after a marker byte).
// Reading past the end throws, as UNet does.
using System;
using System.Text;

namespace UnityEngine.Networking
{
    public abstract class MessageBase
    {
        public virtual void Deserialize(NetworkReader reader)
        {
        }

        public virtual void Serialize(NetworkWriter writer)
        {
        }
    }

    /// <summary>A message with no content (UNet sends Ready and NotReady as these).</summary>
    public class EmptyMessage : MessageBase
    {
    }

    public class NetworkWriter
    {
        private const int k_MaxStringLength = 32 * 1024;
        private static readonly UTF8Encoding s_Encoding = new UTF8Encoding(false, true);

        private byte[] m_Buffer = new byte[64];
        private int m_Position;

        public byte[] ToArray()
        {
            var result = new byte[m_Position];
            Array.Copy(m_Buffer, result, m_Position);
            return result;
        }

        public void Write(bool value) { WriteByte(value ? (byte)1 : (byte)0); }

        public void Write(byte value) { WriteByte(value); }

        public void Write(short value) { Write((ushort)value); }

        public void Write(ushort value)
        {
            WriteByte((byte)(value & 0xFF));
            WriteByte((byte)((value >> 8) & 0xFF));
        }

        public void Write(int value) { Write((uint)value); }

        public void Write(uint value)
        {
            WriteByte((byte)(value & 0xFF));
            WriteByte((byte)((value >> 8) & 0xFF));
            WriteByte((byte)((value >> 16) & 0xFF));
            WriteByte((byte)((value >> 24) & 0xFF));
        }

        public void Write(string value)
        {
            if (value == null)
            {
                Write((ushort)0);
                return;
            }
            var bytes = s_Encoding.GetBytes(value);
            if (bytes.Length >= k_MaxStringLength)
            {
                throw new IndexOutOfRangeException("Serialize(string) too long: " + bytes.Length);
            }
            Write((ushort)bytes.Length);
            foreach (var b in bytes) WriteByte(b);
        }

        public void WritePackedUInt32(uint value)
        {
            if (value <= 240)
            {
                WriteByte((byte)value);
            }
            else if (value <= 2287)
            {
                WriteByte((byte)((value - 240) / 256 + 241));
                WriteByte((byte)((value - 240) % 256));
            }
            else if (value <= 67823)
            {
                WriteByte(249);
                WriteByte((byte)((value - 2288) / 256));
                WriteByte((byte)((value - 2288) % 256));
            }
            else if (value <= 16777215)
            {
                WriteByte(250);
                WriteByte((byte)(value & 0xFF));
                WriteByte((byte)((value >> 8) & 0xFF));
                WriteByte((byte)((value >> 16) & 0xFF));
            }
            else
            {
                WriteByte(251);
                Write(value);
            }
        }

        /// <summary>Opens a message: room for the payload size, then the message type.</summary>
        internal void StartMessage(short msgType)
        {
            m_Position = 0;
            Write((ushort)0);
            Write(msgType);
        }

        /// <summary>Closes a message: writes the payload size into the first two bytes.</summary>
        internal void FinishMessage()
        {
            var size = m_Position - 4;
            m_Buffer[0] = (byte)(size & 0xFF);
            m_Buffer[1] = (byte)((size >> 8) & 0xFF);
        }

        private void WriteByte(byte value)
        {
            if (m_Position == m_Buffer.Length) Array.Resize(ref m_Buffer, m_Buffer.Length * 2);
            m_Buffer[m_Position++] = value;
        }
    }

    public class NetworkReader
    {
        private static readonly UTF8Encoding s_Encoding = new UTF8Encoding(false, true);

        private readonly byte[] m_Buffer;
        private readonly int m_End;
        private int m_Position;

        public NetworkReader()
            : this(new byte[0])
        {
        }

        public NetworkReader(byte[] buffer)
        {
            m_Buffer = buffer;
            m_End = buffer.Length;
        }

        public uint Position { get { return (uint)m_Position; } }

        public bool ReadBoolean() { return ReadByte() != 0; }

        public byte ReadByte()
        {
            if (m_Position >= m_End)
            {
                throw new IndexOutOfRangeException("NetworkReader:ReadByte out of range:" + ToString());
            }
            return m_Buffer[m_Position++];
        }

        public short ReadInt16() { return (short)ReadUInt16(); }

        public ushort ReadUInt16()
        {
            uint value = ReadByte();
            value |= (uint)ReadByte() << 8;
            return (ushort)value;
        }

        public int ReadInt32() { return (int)ReadUInt32(); }

        public uint ReadUInt32()
        {
            uint value = ReadByte();
            value |= (uint)ReadByte() << 8;
            value |= (uint)ReadByte() << 16;
            value |= (uint)ReadByte() << 24;
            return value;
        }

        public string ReadString()
        {
            var count = ReadUInt16();
            if (count == 0) return "";
            // Only the end of the buffer is checked here, so a length of 32768 or more that fits
            // is read. UNet's reader also throws on string lengths from its 32K limit up.
            if (m_Position + count > m_End)
            {
                throw new IndexOutOfRangeException("ReadString out of range: " + count + " bytes at " + ToString());
            }
            var value = s_Encoding.GetString(m_Buffer, m_Position, count);
            m_Position += count;
            return value;
        }

        public uint ReadPackedUInt32()
        {
            uint a0 = ReadByte();
            if (a0 < 241) return a0;
            uint a1 = ReadByte();
            if (a0 < 249) return 240 + 256 * (a0 - 241) + a1;
            uint a2 = ReadByte();
            if (a0 == 249) return 2288 + 256 * a1 + a2;
            uint a3 = ReadByte();
            if (a0 == 250) return a1 + (a2 << 8) + (a3 << 16);
            uint a4 = ReadByte();
            if (a0 == 251) return a1 + (a2 << 8) + (a3 << 16) + (a4 << 24);
            throw new IndexOutOfRangeException("ReadPackedUInt32() failure: " + a0);
        }

        public override string ToString()
        {
            return "NetReader: sz:" + m_End + " pos:" + m_Position;
        }
    }
}
