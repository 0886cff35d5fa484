using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;
using LANRAREL.Common;
using LANRAREL.IO;
using UnityEngine;

namespace LANRAREL
{
    /// <summary>
    /// 客户端连接管理：HostName/Port 指向服务器，会话事件和收到的协议由子类处理
    /// </summary>
    public abstract class NetClient
    {
        public string HostName;
        public int Port;
        protected Session session;

        protected internal abstract void OnAddSession(Session session);
        protected internal abstract void OnDelSession(Session session);
        protected internal abstract void OnAbortSession(Session session);
        public abstract string Identification();
        public abstract void OnRecvProtocol(Session session, Protocol protocol);

        protected internal virtual Protocol CreateProtocol(int type)
        {
            return Protocol.Create(type);
        }

        public void Close(Session session)
        {
            if (session != null && session.Close())
                OnDelSession(session);
        }
    }

    /// <summary>
    /// 一个 TCP 连接：发送协议，收到的数据由 PollIO 线程解码后交给 NetClient
    /// </summary>
    public class Session
    {
        private readonly NetClient m_manager;
        private readonly object m_lock = new object();
        private Socket m_socket;
        private OctetsStream m_ibuf = new OctetsStream();
        private OctetsStream m_obuf = new OctetsStream();
        private bool m_connected;
        private bool m_closed;

        public Session(NetClient manager)
        {
            m_manager = manager;
        }

        internal Socket Socket
        {
            get { return m_socket; }
        }

        internal void Connect()
        {
            m_socket = new Socket(SocketType.Stream, ProtocolType.Tcp);
            m_socket.NoDelay = true;
            m_socket.ConnectAsync(m_manager.HostName, m_manager.Port).ContinueWith(t => OnConnect(t.Exception));
        }

        private void OnConnect(Exception error)
        {
            lock (m_lock)
            {
                if (m_closed)
                    return;
                if (error != null)
                {
                    m_closed = true;
                    m_socket.Close();
                }
                else
                {
                    m_connected = true;
                    Flush();
                }
            }
            if (error != null)
            {
                Debug.LogWarning(m_manager.Identification() + ": connect to " + m_manager.HostName + ":" + m_manager.Port + " failed: " + error.GetBaseException().Message);
                m_manager.OnAbortSession(this);
                return;
            }
            PollIO.Register(this);
            m_manager.OnAddSession(this);
        }

        public void Send(Protocol protocol)
        {
            Octets data = protocol.encode();
            lock (m_lock)
            {
                if (m_closed)
                    return;
                m_obuf.push_bytes(data.buffer(), data.size());
                if (m_connected)
                    Flush();
            }
        }

        private void Flush()
        {
            try
            {
                m_socket.Send(m_obuf.buffer(), 0, m_obuf.size(), SocketFlags.None);
            }
            catch (SocketException e)
            {
                Debug.LogWarning(m_manager.Identification() + ": send failed: " + e.Message);
            }
            m_obuf = new OctetsStream();
        }

        /// <summary>true when this call closed it</summary>
        internal bool Close()
        {
            lock (m_lock)
            {
                if (m_closed)
                    return false;
                m_closed = true;
                m_connected = false;
            }
            PollIO.Unregister(this);
            m_socket.Close();
            return true;
        }

        /// <summary>called by PollIO when the socket is readable</summary>
        internal void OnReadable(byte[] buf)
        {
            int n = 0;
            try
            {
                n = m_socket.Receive(buf);
            }
            catch (Exception e)
            {
                if (!(e is SocketException || e is ObjectDisposedException))
                    throw;
            }
            if (n <= 0)
            {
                m_manager.Close(this);
                return;
            }
            m_ibuf.push_bytes(buf, n);
            Decode();
        }

        private void Decode()
        {
            while (true)
            {
                int type;
                Octets data;
                m_ibuf.begin();
                try
                {
                    type = (int)m_ibuf.uncompact_uint32();
                    data = m_ibuf.unmarshal_Octets();
                }
                catch (MarshalException)
                {
                    m_ibuf.rollback();
                    return;
                }
                m_ibuf.commit();

                Protocol p = m_manager.CreateProtocol(type);
                if (p == null)
                    continue;
                try
                {
                    if (data.size() > p.getMaxSize())
                        throw new MarshalException();
                    p.unmarshal(OctetsStream.wrap(data));
                }
                catch (MarshalException)
                {
                    Debug.LogWarning(m_manager.Identification() + ": bad protocol " + type + ", closing");
                    m_manager.Close(this);
                    return;
                }
                m_manager.OnRecvProtocol(this, p);
            }
        }
    }
}

namespace LANRAREL.IO
{
    /// <summary>
    /// 网络线程：等待各会话的数据并交给会话解码
    /// </summary>
    public static class PollIO
    {
        private static readonly List<Session> s_sessions = new List<Session>();
        private static Thread s_thread;

        public static void Init()
        {
            lock (s_sessions)
            {
                if (s_thread != null)
                    return;
                s_thread = new Thread(Run);
                s_thread.IsBackground = true;
                s_thread.Name = "PollIO";
                s_thread.Start();
            }
        }

        internal static void Register(Session session)
        {
            lock (s_sessions)
                s_sessions.Add(session);
        }

        internal static void Unregister(Session session)
        {
            lock (s_sessions)
                s_sessions.Remove(session);
        }

        private static void Run()
        {
            byte[] buf = new byte[65536];
            while (true)
            {
                Session[] sessions;
                lock (s_sessions)
                    sessions = s_sessions.ToArray();
                if (sessions.Length == 0)
                {
                    Thread.Sleep(10);
                    continue;
                }
                List<Socket> readable = new List<Socket>();
                foreach (Session s in sessions)
                    readable.Add(s.Socket);
                try
                {
                    Socket.Select(readable, null, null, 10000);
                }
                catch (Exception e)
                {
                    if (!(e is SocketException || e is ObjectDisposedException))
                        throw;
                    continue;
                }
                foreach (Session s in sessions)
                {
                    try
                    {
                        if (readable.Contains(s.Socket))
                            s.OnReadable(buf);
                    }
                    catch (Exception e)
                    {
                        Debug.LogError("PollIO: " + e);
                    }
                }
            }
        }
    }
}
