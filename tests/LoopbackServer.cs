using System;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using LANRAREL;
using LANRAREL.Common;

// Loopback stand-in of the directory and game servers: a TCP listener on 127.0.0.1, port 0, speaking the client's
// framing (compact_uint32 type + Octets data). It greets each connection, records what it receives and answers KeepAlive.
public sealed class LoopbackServer : IDisposable
{
    readonly TcpListener m_listener = new TcpListener(IPAddress.Loopback, 0);
    readonly Protocol[] m_greeting;
    public readonly BlockingCollection<Tuple<int, OctetsStream>> Received = new BlockingCollection<Tuple<int, OctetsStream>>();

    public LoopbackServer(params Protocol[] greeting)
    {
        m_greeting = greeting;
        m_listener.Start();
        new Thread(Accept) { IsBackground = true }.Start();
    }

    public int Port { get { return ((IPEndPoint)m_listener.LocalEndpoint).Port; } }

    public Tuple<int, OctetsStream> Next()
    {
        Tuple<int, OctetsStream> r;
        if (!Received.TryTake(out r, 5000))
            throw new TimeoutException("nothing received");
        return r;
    }

    void Accept()
    {
        try
        {
            while (true)
            {
                Socket s = m_listener.AcceptSocket();
                new Thread(() => Serve(s)) { IsBackground = true }.Start();
            }
        }
        catch (SocketException) { }
        catch (ObjectDisposedException) { }
    }

    void Serve(Socket s)
    {
        OctetsStream ibuf = new OctetsStream();
        byte[] buf = new byte[4096];
        int n;
        try
        {
            foreach (Protocol p in m_greeting)
                Send(s, p);
            while ((n = s.Receive(buf)) > 0)
            {
                ibuf.push_bytes(buf, n);
                while (true)
                {
                    ibuf.begin();
                    try
                    {
                        int type = (int)ibuf.uncompact_uint32();
                        Received.Add(Tuple.Create(type, OctetsStream.wrap(ibuf.unmarshal_Octets())));
                        ibuf.commit();
                        if (type == KeepAlive.PROTOCOL_TYPE)
                            Send(s, new KeepAlive());
                    }
                    catch (MarshalException)
                    {
                        ibuf.rollback();
                        break;
                    }
                }
            }
        }
        catch (SocketException) { }
        s.Close();
    }

    // each frame goes out in two writes, so that the client has to wait for the rest of it
    static void Send(Socket s, Protocol p)
    {
        Octets o = p.encode();
        int half = o.size() / 2;
        s.Send(o.buffer(), 0, half, SocketFlags.None);
        Thread.Sleep(20);
        s.Send(o.buffer(), half, o.size() - half, SocketFlags.None);
    }

    public void Dispose()
    {
        m_listener.Stop();
    }
}
