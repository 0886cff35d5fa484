using System;

namespace LANRAREL.Common
{
    /// <summary>
    /// 可增长的字节缓冲
    /// </summary>
    public class Octets : ICloneable
    {
        protected byte[] m_buffer;
        protected int m_count;

        public Octets()
        {
            m_buffer = new byte[16];
        }

        public Octets(byte[] data)
            : this(data, 0, data.Length)
        {
        }

        public Octets(byte[] data, int pos, int size)
        {
            m_buffer = new byte[Math.Max(size, 16)];
            Buffer.BlockCopy(data, pos, m_buffer, 0, size);
            m_count = size;
        }

        public object Clone()
        {
            return new Octets(m_buffer, 0, m_count);
        }

        /// <summary>the buffer itself, its length may exceed size()</summary>
        public byte[] buffer()
        {
            return m_buffer;
        }

        public byte[] array()
        {
            return m_buffer;
        }

        public int size()
        {
            return m_count;
        }

        public byte[] getBytes()
        {
            byte[] r = new byte[m_count];
            Buffer.BlockCopy(m_buffer, 0, r, 0, m_count);
            return r;
        }

        protected void reserve(int size)
        {
            if (size > m_buffer.Length)
            {
                Array.Resize(ref m_buffer, Math.Max(size, m_buffer.Length * 2));
            }
        }
    }

    public class MarshalException : Exception
    {
        public MarshalException()
            : base("OctetsStream: not enough data")
        {
        }
    }

    /// <summary>
    /// 网络字节序（大端）读写，读位置 pos，begin/rollback/commit 用于不完整的数据
    /// </summary>
    public class OctetsStream : Octets
    {
        private int pos;
        private int tranpos;

        public OctetsStream()
        {
        }

        public OctetsStream(Octets o)
            : base(o.buffer(), 0, o.size())
        {
        }

        public static OctetsStream wrap(Octets o)
        {
            OctetsStream os = new OctetsStream();
            os.m_buffer = o.buffer();
            os.m_count = o.size();
            return os;
        }

        public void begin()
        {
            tranpos = pos;
        }

        public void rollback()
        {
            pos = tranpos;
        }

        /// <summary>drops what has been read</summary>
        public void commit()
        {
            Buffer.BlockCopy(m_buffer, pos, m_buffer, 0, m_count - pos);
            m_count -= pos;
            pos = tranpos = 0;
        }

        public OctetsStream push_bytes(byte[] data, int len)
        {
            reserve(m_count + len);
            Buffer.BlockCopy(data, 0, m_buffer, m_count, len);
            m_count += len;
            return this;
        }

        private OctetsStream put(ulong x, int n)
        {
            reserve(m_count + n);
            for (int i = n - 1; i >= 0; i--)
                m_buffer[m_count++] = (byte)(x >> (8 * i));
            return this;
        }

        private ulong get(int n)
        {
            if (n > m_count - pos)
                throw new MarshalException();
            ulong x = 0;
            for (int i = 0; i < n; i++)
                x = (x << 8) | m_buffer[pos++];
            return x;
        }

        public OctetsStream marshal_byte(byte x) { return put(x, 1); }
        public OctetsStream marshal_sbyte(sbyte x) { return put((byte)x, 1); }
        public OctetsStream marshal_boolean(bool x) { return put(x ? 1UL : 0UL, 1); }
        public OctetsStream marshal_short(short x) { return put((ushort)x, 2); }
        public OctetsStream marshal_ushort(ushort x) { return put(x, 2); }
        public OctetsStream marshal_int(int x) { return put((uint)x, 4); }
        public OctetsStream marshal_uint(uint x) { return put(x, 4); }
        public OctetsStream marshal_ulong(ulong x) { return put(x, 8); }
        public OctetsStream marshal_float(float x) { return put((uint)BitConverter.SingleToInt32Bits(x), 4); }
        public OctetsStream marshal_double(double x) { return put((ulong)BitConverter.DoubleToInt64Bits(x), 8); }

        public OctetsStream marshal_Octets(Octets o)
        {
            compact_uint32((uint)o.size());
            return push_bytes(o.buffer(), o.size());
        }

        public OctetsStream marshal(Octets o) { return marshal_Octets(o); }
        public OctetsStream marshal(sbyte x) { return marshal_sbyte(x); }
        public OctetsStream marshal(int x) { return marshal_int(x); }
        public OctetsStream marshal(uint x) { return marshal_uint(x); }

        public byte unmarshal_byte() { return (byte)get(1); }
        public sbyte unmarshal_sbyte() { return (sbyte)get(1); }
        public bool unmarshal_boolean() { return get(1) != 0; }
        public short unmarshal_short() { return (short)get(2); }
        public ushort unmarshal_ushort() { return (ushort)get(2); }
        public int unmarshal_int() { return (int)get(4); }
        public uint unmarshal_uint() { return (uint)get(4); }
        public ulong unmarshal_ulong() { return get(8); }
        public float unmarshal_float() { return BitConverter.Int32BitsToSingle((int)get(4)); }
        public double unmarshal_double() { return BitConverter.Int64BitsToDouble((long)get(8)); }

        public Octets unmarshal_Octets()
        {
            uint len = uncompact_uint32();
            if (len > m_count - pos)
                throw new MarshalException();
            Octets o = new Octets(m_buffer, pos, (int)len);
            pos += (int)len;
            return o;
        }

        // <0x80: 1 byte; <0x4000: 2 bytes | 0x8000; <0x20000000: 4 bytes | 0xC0000000; else 0xE0 + 4 bytes
        public OctetsStream compact_uint32(uint x)
        {
            if (x < 0x80)
                return put(x, 1);
            if (x < 0x4000)
                return put(x | 0x8000, 2);
            if (x < 0x20000000)
                return put(x | 0xC0000000, 4);
            put(0xE0, 1);
            return put(x, 4);
        }

        // sign in the bit after the length flags: 0x40 / 0xA000 / 0xD0000000 / 0xF0 mark a negative value
        public OctetsStream compact_sint32(int x)
        {
            if (x >= 0)
            {
                if (x < 0x40)
                    return put((uint)x, 1);
                if (x < 0x2000)
                    return put((uint)x | 0x8000, 2);
                if (x < 0x10000000)
                    return put((uint)x | 0xC0000000, 4);
                put(0xE0, 1);
                return put((uint)x, 4);
            }
            if (x == int.MinValue)
            {
                put(0xF0, 1);
                return put((uint)x, 4);
            }
            x = -x;
            if (x < 0x40)
                return put((uint)x | 0x40, 1);
            if (x < 0x2000)
                return put((uint)x | 0xA000, 2);
            if (x < 0x10000000)
                return put((uint)x | 0xD0000000, 4);
            put(0xF0, 1);
            return put((uint)x, 4);
        }

        private int peek()
        {
            if (pos >= m_count)
                throw new MarshalException();
            return m_buffer[pos];
        }

        public uint uncompact_uint32()
        {
            switch (peek() & 0xE0)
            {
                case 0xE0:
                    get(1);
                    return (uint)get(4);
                case 0xC0:
                    return (uint)get(4) & 0x1FFFFFFF;
                case 0xA0:
                case 0x80:
                    return (uint)get(2) & 0x3FFF;
            }
            return (uint)get(1);
        }

        public int uncompact_sint32()
        {
            switch (peek() & 0xF0)
            {
                case 0xF0:
                    get(1);
                    return -(int)get(4);
                case 0xE0:
                    get(1);
                    return (int)get(4);
                case 0xD0:
                    return -(int)(get(4) & 0x0FFFFFFF);
                case 0xC0:
                    return (int)(get(4) & 0x0FFFFFFF);
                case 0xB0:
                case 0xA0:
                    return -(int)(get(2) & 0x1FFF);
                case 0x90:
                case 0x80:
                    return (int)(get(2) & 0x1FFF);
                case 0x70:
                case 0x60:
                case 0x50:
                case 0x40:
                    return -(int)(get(1) & 0x3F);
            }
            return (int)get(1);
        }
    }
}
