using System;
using System.IO;
using LANRAREL.Common;
using LANRAREL.IO;

namespace LANRAREL
{
    /// <summary>
    /// 协议基类：线上格式为 compact_uint32 类型 + Octets 数据
    /// </summary>
    public abstract class Protocol : Marshal, ICloneable
    {
        protected int m_type;
        protected int m_maxSize;

        public SyncInfo Syncinfo;

        public Protocol(int type, int maxSize, int priority)
        {
            m_type = type;
            m_maxSize = maxSize;
        }

        public int getProtocolType()
        {
            return m_type;
        }

        public int getMaxSize()
        {
            return m_maxSize;
        }

        public abstract object Clone();
        public abstract OctetsStream marshal(OctetsStream os);
        public abstract OctetsStream unmarshal(OctetsStream os);

        public OctetsStream encode()
        {
            OctetsStream data = new OctetsStream();
            marshal(data);
            return new OctetsStream().compact_uint32((uint)m_type).marshal(data);
        }

        /// <summary>the protocols this client knows by type; null for the others</summary>
        public static Protocol Create(int type)
        {
            switch (type)
            {
                case ProtocolDefault.PROTOCOL_TYPE: return new ProtocolDefault();
                case KeyExchange.PROTOCOL_TYPE: return new KeyExchange();
                case Response.PROTOCOL_TYPE: return new Response();
                case GameDataSend.PROTOCOL_TYPE: return new GameDataSend();
                case MarshalData.PROTOCOL_TYPE: return new MarshalData();
                case KeepAlive.PROTOCOL_TYPE: return new KeepAlive();
                case DirInfo.PROTOCOL_TYPE: return new DirInfo();
            }
            return null;
        }

        /// <summary>opens a session to manager.HostName:manager.Port</summary>
        public static Session Client(NetClient manager)
        {
            Session session = new Session(manager);
            session.Connect();
            return session;
        }
    }

    /// <summary>
    /// 游戏命令：放在 GameDataSend.data 中，ushort 类型 + BinaryWriter 写出的内容（小端）
    /// </summary>
    public abstract class Command
    {
        protected int m_type;

        public Command(int type)
        {
            m_type = type;
        }

        public abstract void marshal(BinaryWriter bw);

        public Octets encode()
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(ms);
            bw.Write((ushort)m_type);
            marshal(bw);
            bw.Flush();
            return new Octets(ms.GetBuffer(), 0, (int)ms.Length);
        }
    }
}
