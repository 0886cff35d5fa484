using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

// Loopback stand-in of the update and BI-log servers: serves the files of a folder over HTTP on 127.0.0.1 and keeps
// the paths asked for and the bodies POSTed.
public sealed class HttpFolderServer : IDisposable
{
    readonly HttpListener m_listener = new HttpListener();
    readonly string m_folder;
    public readonly ConcurrentQueue<string> Requested = new ConcurrentQueue<string>();
    public readonly BlockingCollection<string> Posted = new BlockingCollection<string>();
    public readonly string Url;

    public HttpFolderServer(string folder) : this(folder, 0)
    {
    }

    // port 0: a free one
    public HttpFolderServer(string folder, int port)
    {
        m_folder = folder;
        if (port == 0)
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
        }
        Url = "http://127.0.0.1:" + port + "/";
        m_listener.Prefixes.Add(Url);
        m_listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    void Serve()
    {
        try
        {
            while (true)
            {
                HttpListenerContext ctx = m_listener.GetContext();
                string path = Uri.UnescapeDataString(ctx.Request.Url.AbsolutePath).TrimStart('/');
                Requested.Enqueue(path);
                string file = Path.Combine(m_folder, path);
                if (ctx.Request.HttpMethod == "POST")
                    Posted.Add(new StreamReader(ctx.Request.InputStream).ReadToEnd());
                else if (File.Exists(file))
                    ctx.Response.OutputStream.Write(File.ReadAllBytes(file));
                else
                    ctx.Response.StatusCode = 404;
                ctx.Response.Close();
            }
        }
        catch (HttpListenerException)
        {
        }
        catch (ObjectDisposedException)
        {
        }
    }

    public void Dispose()
    {
        m_listener.Close();
    }
}
