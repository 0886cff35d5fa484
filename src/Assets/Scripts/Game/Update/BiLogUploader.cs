using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

// The BI log: each event goes as one line "<time>|<game id>|<host>|<module>|<event id>|<param1>|<param2>", POSTed
// to the log URL (the backup URL when that fails) on a worker thread; nothing waits for it, nothing is sent
// without a URL.
public static class BiLogUploader
{
    static readonly HttpClient s_client = new HttpClient { Timeout = TimeSpan.FromSeconds(3) };
    static string s_url = string.Empty;
    static string s_urlBak = string.Empty;
    static string s_gameId = string.Empty;
    static string s_hostName = string.Empty;
    static string s_moduleName = string.Empty;

    public static void Init(string url, string urlBak, string gameId)
    {
        s_url = url ?? string.Empty;
        s_urlBak = urlBak ?? string.Empty;
        s_gameId = gameId;
    }

    public static void NotifyHostName(string hostName)
    {
        s_hostName = hostName;
    }

    public static void NotifyModuleName(string moduleName)
    {
        s_moduleName = moduleName;
    }

    public static void UploadLog(string eventId)
    {
        UploadLog(eventId, string.Empty, string.Empty);
    }

    public static void UploadLog(string eventId, string param1, string param2)
    {
        string line = string.Join("|", DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss"), s_gameId, s_hostName, s_moduleName, eventId, param1, param2);
        string url = s_url;
        string urlBak = s_urlBak;
        if (url.Length == 0 && urlBak.Length == 0)
        {
            return;
        }
        Task.Run(async delegate
        {
            foreach (string target in new string[] { url, urlBak })
            {
                if (target.Length == 0)
                {
                    continue;
                }
                try
                {
                    using (HttpResponseMessage response = await s_client.PostAsync(target, new StringContent(line, Encoding.UTF8)))
                    {
                        if (response.IsSuccessStatusCode)
                        {
                            return;
                        }
                    }
                }
                catch (HttpRequestException)
                {
                }
                catch (TaskCanceledException)
                {
                }
            }
        });
    }
}
