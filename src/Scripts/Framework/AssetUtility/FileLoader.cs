using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;

namespace AssetUtility
{
    // Reads a resource file by its path under the resource root: from the preview folder (resources of the coming
    // version fetched ahead) if it holds the file, else from the assets path (the updated resources), else from the
    // backup path res_base shipped with the program ("assets://" names the streaming assets). The file comes back
    // read whole into a memory stream, or null when no folder holds it. Asynchronous reads run in order on one loader
    // thread, which calls back on that thread.
    public static class FileLoader
    {
        const string AssetsScheme = "assets://";

        static readonly Queue<KeyValuePair<string, Action<Stream>>> s_requests = new Queue<KeyValuePair<string, Action<Stream>>>();
        static Thread s_thread;
        static ThreadPriority s_priority = ThreadPriority.Normal;
        static bool s_enableLog;
        static readonly StringBuilder s_log = new StringBuilder();

        static string FindFile(string path)
        {
            if (!string.IsNullOrEmpty(AFileWrapper.PreviewDir))
            {
                string preview = Path.Combine(AFileWrapper.PreviewDir, path);
                if (File.Exists(preview))
                    return preview;
            }
            string file = Path.Combine(EntryPointParam.AssetsPath, path);
            if (File.Exists(file))
                return file;
            string backup = EntryPointParam.BackupAssetsPath;
            if (string.IsNullOrEmpty(backup))
                return null;
            if (backup.StartsWith(AssetsScheme))
                file = StreamingAssetHelper.MakePath(Path.Combine(backup.Substring(AssetsScheme.Length), path));
            else
                file = Path.Combine(backup, path);
            return File.Exists(file) ? file : null;
        }

        static Stream Read(string path, string kind)
        {
            DateTime begin = DateTime.Now;
            string file = FindFile(path);
            Stream ret = file == null ? null : new MemoryStream(File.ReadAllBytes(file), false);
            if (s_enableLog)
            {
                lock (s_log)
                {
                    s_log.AppendFormat("{0}: {1} {2} @ {3} ms", kind, path, ret == null ? "missing" : ret.Length + " bytes",
                        (DateTime.Now - begin).TotalMilliseconds);
                    s_log.AppendLine();
                }
            }
            return ret;
        }

        public static Stream LoadFile(string path)
        {
            return Read(path, "LoadFile");
        }

        public static void AsyncLoadFile(string path, Action<Stream> onLoad)
        {
            lock (s_requests)
            {
                s_requests.Enqueue(new KeyValuePair<string, Action<Stream>>(path, onLoad));
                if (s_thread == null)
                {
                    s_thread = new Thread(LoaderThread);
                    s_thread.Name = "FileLoader";
                    s_thread.IsBackground = true;
                    s_thread.Priority = s_priority;
                    s_thread.Start();
                }
                Monitor.Pulse(s_requests);
            }
        }

        static void LoaderThread()
        {
            while (true)
            {
                KeyValuePair<string, Action<Stream>> request;
                lock (s_requests)
                {
                    while (s_requests.Count == 0)
                        Monitor.Wait(s_requests);
                    request = s_requests.Dequeue();
                }
                Stream stream = null;
                try
                {
                    stream = Read(request.Key, "AsyncLoadFile");
                }
                catch (Exception e)
                {
                    UnityEngine.Debug.LogWarning("AsyncLoadFile failed: " + request.Key + ": " + e.Message);
                }
                try
                {
                    request.Value(stream);
                }
                catch (Exception e)
                {
                    UnityEngine.Debug.LogException(e);
                }
            }
        }

        public static void SetThreadPriority(ThreadPriority priority)
        {
            lock (s_requests)
            {
                s_priority = priority;
                if (s_thread != null)
                    s_thread.Priority = priority;
            }
        }

        public static void EnableLog(bool enable)
        {
            lock (s_log)
            {
                if (enable && !s_enableLog)
                    s_log.Length = 0;
                s_enableLog = enable;
            }
        }

        public static string GetLog()
        {
            lock (s_log)
                return s_log.ToString();
        }
    }
}
