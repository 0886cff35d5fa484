// The update server is not rebuilt: the player serves a folder over HTTP on loopback, at the address the shipped
// Resources/PlatformConfig.xml names.
using System;
using System.IO;
using System.Net;
using System.Threading;

sealed class UpdateServer
{
    readonly HttpListener m_listener = new HttpListener();
    readonly string m_folder;

    public UpdateServer(string folder, string prefix)
    {
        m_folder = folder;
        m_listener.Prefixes.Add(prefix);
        m_listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    void Serve()
    {
        while (m_listener.IsListening)
        {
            HttpListenerContext ctx = m_listener.GetContext();
            string file = Path.Combine(m_folder, Uri.UnescapeDataString(ctx.Request.Url.AbsolutePath).TrimStart('/'));
            if (File.Exists(file))
                ctx.Response.OutputStream.Write(File.ReadAllBytes(file));
            else
                ctx.Response.StatusCode = 404;
            ctx.Response.Close();
        }
    }
}
