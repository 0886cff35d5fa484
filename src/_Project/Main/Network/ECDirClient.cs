/*
 * Fetches directory information from a server through one singleton client. RequestInfo or
 * ConnectTo records the host and port, marks a request as pending and opens a session. When a
 * DirInfo protocol arrives, OnRecvProtocol closes that session, stores the info and clears the
 * pending flag. Callers poll HasGotInfo, then read the server list, version and version list, each
 * held compressed in DirInfo and returned as a UTF-8 string. The two volatile fields are the state
 * shared between the receive path and these readers.
 */
namespace LANRAREL
{
    using LANRAREL.IO;
    using UnityEngine;

    public class CommandList
    {
        public static Command CreateS2CCommand(int type)
        {
            return null;
        }
    }

    class DirClient : NetClient
    {
        public DirClient()
        {
        }

        private static readonly DirClient instance = new DirClient();

        public static DirClient GetInstance()
        {
            return instance;
        }

        protected internal override void OnAddSession(Session session)
        {
            this.session = session;
        }

        protected internal override void OnDelSession(Session session)
        {
            this.session = null;
        }

        protected internal override void OnAbortSession(Session session)
        {
            this.session = null;
        }

        public override string Identification()
        {
            return "DirClient";
        }

        public Session GetSession()
        {
            return session;
        }

        public static Session ConnectTo(string hostname, int port)
        {
            GetInstance().HostName = hostname;
            GetInstance().Port = port;

            Debug.Log("Connenting to dir server: " + hostname + ": " + port);

            // Set before the session opens so that HasGotInfo reads false until a new DirInfo
            // arrives, even if info from an earlier request is still stored.
            GetInstance().m_requesting = true;
            return Protocol.Client(GetInstance());
        }

        public override void OnRecvProtocol(Session session, Protocol protocol)
        {
            if (protocol.getProtocolType() == DirInfo.PROTOCOL_TYPE)
            {
                DirInfo info = protocol as DirInfo;
                if (info != null)
                {
                    Close(session);
                    // The info is stored before the pending flag is cleared. Because both fields
                    // are volatile, a reader that sees the flag cleared also sees the new info.
                    m_dirInfo = info;
                    m_requesting = false;
                }
            }
        }

        public static Session RequestInfo(string host, int port)
        {
            PollIO.Init();
            return ConnectTo(host, port);
        }

        public static void AbortRequest(Session session)
        {
            GetInstance().Close(session);
        }

        /// <summary>
        /// AbortRequest leaves the pending flag set, so after an abort this stays false until a
        /// later request gets its reply.
        /// </summary>
        public bool HasGotInfo()
        {
            return (!m_requesting) && (m_dirInfo != null);
        }

        public DirInfo Info
        {
            get { return m_dirInfo; }
        }

        private static string SafeGetUtf8String(byte[] data)
        {
            if (data != null)
                return System.Text.Encoding.UTF8.GetString(data);
            else
                return null;
        }

        public string GetServerList()
        {
            // Reads the field once so that a reply arriving mid-call cannot swap the info between
            // the null check and its use. The two getters below do the same.
            DirInfo info = m_dirInfo;
            if (info != null)
            {
                return SafeGetUtf8String(ZlibWrapper.uncompress(info.serverList.array(), (int)info.serverListLength));
            }
            return null;
        }

        public string GetVersion()
        {
            DirInfo info = m_dirInfo;
            if (info != null)
            {
                return SafeGetUtf8String(ZlibWrapper.uncompress(info.version.array(), (int)(info.versionLength)));
            }
            return null;
        }

        public string GetVersionList()
        {
            DirInfo info = m_dirInfo;
            if (info != null)
            {
                return SafeGetUtf8String(ZlibWrapper.uncompress(info.versionList.array(), (int)(info.versionListLength)));
            }
            return null;
        }

        private volatile bool m_requesting = false;
        private volatile DirInfo m_dirInfo = null;
    }
}
