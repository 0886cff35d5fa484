using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Downloader;

namespace PatcherSpace
{
    // The resource update. Its files are UTF-8 text:
    //   version.txt  "major.minor.revision"
    //   files.txt    a line a file: "<md5 hex> <size> <path>", the path relative and '/'-separated
    // The update server, <address>[/<project>] (importantlist is the backup address), holds version.txt (its newest
    // version, unless newVersionFromDirInfo names it) and, for each version, <version>/files.txt and <version>/<path>.
    // The resource folder (resourcePath, or previewPath when previewSwitch is on) holds the version.txt and files.txt
    // of what it has, and the files downloaded; the shipped base may hold <resBaseRelativePath>/files.txt in the
    // streaming assets. Files ending in packext are the expansion packs: startExpansionPackUpdate fetches them (from
    // packdownloadurl/<version>/ when that is set), startAutoUpdate the rest and then moves the folder to the version.
    public class Patcher
    {
        public enum ErrorCode
        {
            NoError,
            Cancel,
            Restart,
            NetworkError,
            IOError,
            Md5Mismatch,
            VersionError,
        }

        public enum UpdateStage
        {
            None,
            InitResource,
            CheckVersion,
            Update,
        }

        public struct VersionInfo
        {
            public readonly int major;
            public readonly int minor;
            public readonly int revision;

            public VersionInfo(int major, int minor, int revision)
            {
                this.major = major;
                this.minor = minor;
                this.revision = revision;
            }

            public static VersionInfo MakeInvalid()
            {
                return new VersionInfo(-1, -1, -1);
            }

            public bool IsValid
            {
                get { return major >= 0; }
            }

            // "major.minor.revision"; anything else is invalid
            public static VersionInfo FromString(string s)
            {
                string[] parts = (s ?? string.Empty).Trim().Split('.');
                int major, minor, revision;
                if (parts.Length == 3 && int.TryParse(parts[0], out major) && int.TryParse(parts[1], out minor) && int.TryParse(parts[2], out revision))
                {
                    return new VersionInfo(major, minor, revision);
                }
                return MakeInvalid();
            }

            public int CompareTo(VersionInfo other)
            {
                if (major != other.major)
                    return major.CompareTo(other.major);
                if (minor != other.minor)
                    return minor.CompareTo(other.minor);
                return revision.CompareTo(other.revision);
            }

            public override string ToString()
            {
                return IsValid ? string.Format("{0}.{1}.{2}", major, minor, revision) : string.Empty;
            }
        }

        public class PatcherConfig
        {
            public VersionInfo minimumVersion = VersionInfo.MakeInvalid();
            public string resourcePath;
            public string previewPath;
            public bool previewSwitch;
            public VersionInfo resBaseVersion;
            public bool resBaseCanDowngrade;
            public string resBasePath;
            public string cachePath;
            public string stringTableContent;
            public string packext;
            public string project;
            public string address;
            public string importantlist;
            public string packdownloadurl;
            public string newVersionFromDirInfo;
        }

        class Entry
        {
            public string md5;
            public long size;
        }

        static readonly Patcher s_instance = new Patcher();

        readonly object m_lock = new object();
        PatcherConfig m_config = new PatcherConfig();
        string m_resBaseRelativePath = string.Empty;
        StringTable m_stringTable = new StringTable();
        volatile bool m_busy;
        volatile ErrorCode m_errorCode = ErrorCode.NoError;
        volatile string m_errorText = string.Empty;
        volatile string m_statusText = string.Empty;
        volatile UpdateStage m_stage = UpdateStage.None;
        VersionInfo m_localVersion = VersionInfo.MakeInvalid();
        VersionInfo m_serverVersion = VersionInfo.MakeInvalid();
        string m_serverUrl;
        long m_totalSize;
        long m_doneSize;

        public static Patcher instance()
        {
            return s_instance;
        }

        public void setup(PatcherConfig config, string resBaseRelativePath)
        {
            m_config = config;
            m_resBaseRelativePath = resBaseRelativePath;
            m_stringTable = new StringTable();
            m_stringTable.LoadText((config.stringTableContent ?? string.Empty).TrimStart('\ufeff'));
            m_errorCode = ErrorCode.NoError;
            m_errorText = string.Empty;
            m_serverUrl = null;
        }

        public bool isBusy() { return m_busy; }
        public ErrorCode getErrorCode() { return m_errorCode; }
        public string getErrorText() { return m_errorText; }
        public string getStatusText() { return m_statusText; }
        public UpdateStage getUpdateStage() { return m_stage; }
        public VersionInfo getLocalVersion() { lock (m_lock) return m_localVersion; }
        public VersionInfo getServerVersion() { lock (m_lock) return m_serverVersion; }
        public long getUpdateTotalSize() { lock (m_lock) return m_totalSize; }

        public double getTotalProgress()
        {
            lock (m_lock)
            {
                if (m_totalSize > 0)
                    return (double)m_doneSize / m_totalSize;
                return m_busy ? 0.0 : 1.0;
            }
        }

        public void startInitResource(Action<Exception> onException)
        {
            Start(UpdateStage.InitResource, InitResource, onException);
        }

        public void startExpansionPackUpdate(Action<Exception> onException)
        {
            Start(UpdateStage.CheckVersion, delegate { Update(true); }, onException);
        }

        public void startAutoUpdate(Action<Exception> onException)
        {
            Start(UpdateStage.CheckVersion, delegate { Update(false); }, onException);
        }

        void Start(UpdateStage stage, Action work, Action<Exception> onException)
        {
            m_busy = true;
            m_errorCode = ErrorCode.NoError;
            m_errorText = string.Empty;
            m_stage = stage;
            lock (m_lock)
            {
                m_totalSize = 0;
                m_doneSize = 0;
            }
            Task.Run(delegate
            {
                try
                {
                    work();
                }
                catch (Exception e)
                {
                    bool network = e is HttpRequestException || e is TaskCanceledException;
                    Fail(network ? ErrorCode.NetworkError : e is FormatException ? ErrorCode.VersionError : ErrorCode.IOError, e.Message);
                    if (onException != null)
                        onException(e);
                }
                finally
                {
                    m_busy = false;
                }
            });
        }

        void Fail(ErrorCode code, string text)
        {
            m_errorText = text;
            m_errorCode = code;
            m_statusText = m_stringTable["update failed"];
        }

        string ResourceDir
        {
            get { return m_config.previewSwitch && !string.IsNullOrEmpty(m_config.previewPath) ? m_config.previewPath : m_config.resourcePath; }
        }

        // a base shipped newer than what the folder has (or a folder without a version) puts its files back in place
        void InitResource()
        {
            m_statusText = m_stringTable["initializing resource"];
            string dir = ResourceDir;
            VersionInfo local = ReadVersion(dir);
            if (!local.IsValid || local.CompareTo(m_config.resBaseVersion) < 0)
            {
                foreach (string path in ReadList(dir).Keys)
                {
                    File.Delete(Path.Combine(dir, path));
                }
                Directory.CreateDirectory(dir);
                string baseList = StreamingAssetHelper.ReadFileText(Path.Combine(m_resBaseRelativePath, "files.txt"));
                File.WriteAllText(Path.Combine(dir, "files.txt"), baseList ?? string.Empty);
                File.WriteAllText(Path.Combine(dir, "version.txt"), m_config.resBaseVersion.ToString());
                local = m_config.resBaseVersion;
            }
            lock (m_lock)
                m_localVersion = local;
            m_statusText = string.Empty;
        }

        void Update(bool packs)
        {
            m_statusText = m_stringTable["checking for update"];
            string dir = ResourceDir;
            VersionInfo local = ReadVersion(dir);
            lock (m_lock)
                m_localVersion = local;
            if (string.IsNullOrEmpty(m_config.address))
            {
                m_statusText = string.Empty;
                return;
            }

            VersionInfo server = ServerVersion();
            lock (m_lock)
                m_serverVersion = server;
            int cmp = server.CompareTo(local);
            if (cmp != 0 && (cmp > 0 || m_config.resBaseCanDowngrade))
            {
                string versionUrl = m_serverUrl + "/" + server + "/";
                Dictionary<string, Entry> serverList = ParseList(Encoding.UTF8.GetString(DownloadTask.Fetch(Utility.AddRandomParamToUrl(versionUrl + "files.txt"))));
                Dictionary<string, Entry> localList = ReadList(dir);
                string fileUrl = packs && !string.IsNullOrEmpty(m_config.packdownloadurl) ? m_config.packdownloadurl.TrimEnd('/') + "/" + server + "/" : versionUrl;
                if (!Download(serverList, localList, packs, fileUrl, dir))
                    return;
                if (packs)
                    return;
                foreach (string path in localList.Keys)
                {
                    if (!serverList.ContainsKey(path))
                        File.Delete(Path.Combine(dir, path));
                }
                WriteList(dir, serverList);
                File.WriteAllText(Path.Combine(dir, "version.txt"), server.ToString());
                local = server;
                lock (m_lock)
                    m_localVersion = local;
            }
            if (!packs && m_config.minimumVersion.IsValid && local.CompareTo(m_config.minimumVersion) < 0)
            {
                Fail(ErrorCode.VersionError, string.Format("resource version {0} is lower than {1}", local, m_config.minimumVersion));
                return;
            }
            m_statusText = m_stringTable["update finished"];
        }

        VersionInfo ServerVersion()
        {
            VersionInfo fromDir = VersionInfo.FromString(m_config.newVersionFromDirInfo);
            Exception error = null;
            foreach (string address in new string[] { m_config.address, m_config.importantlist })
            {
                if (string.IsNullOrEmpty(address))
                    continue;
                string url = address.TrimEnd('/') + (string.IsNullOrEmpty(m_config.project) ? string.Empty : "/" + m_config.project);
                try
                {
                    VersionInfo version = fromDir.IsValid ? fromDir : VersionInfo.FromString(Encoding.UTF8.GetString(DownloadTask.Fetch(Utility.AddRandomParamToUrl(url + "/version.txt"))));
                    if (!version.IsValid)
                        throw new FormatException("bad version.txt at " + url);
                    m_serverUrl = url;
                    return version;
                }
                catch (HttpRequestException e)
                {
                    error = e;
                }
                catch (TaskCanceledException e)
                {
                    error = e;
                }
            }
            throw error;
        }

        // the files of the stage whose md5 differs from the folder's, into the cache, checked, then into the folder
        bool Download(Dictionary<string, Entry> serverList, Dictionary<string, Entry> localList, bool packs, string url, string dir)
        {
            List<string> changed = new List<string>();
            long total = 0;
            foreach (KeyValuePair<string, Entry> kv in serverList)
            {
                Entry old;
                bool isPack = !string.IsNullOrEmpty(m_config.packext) && kv.Key.EndsWith(m_config.packext, StringComparison.OrdinalIgnoreCase);
                if (isPack == packs && !(localList.TryGetValue(kv.Key, out old) && string.Equals(old.md5, kv.Value.md5, StringComparison.OrdinalIgnoreCase)))
                {
                    changed.Add(kv.Key);
                    total += kv.Value.size;
                }
            }
            lock (m_lock)
                m_totalSize = total;
            m_stage = UpdateStage.Update;
            m_statusText = m_stringTable["downloading"];

            long done = 0;
            foreach (string path in changed)
            {
                long before = done;
                DownloadTaskErrorCode code = DownloadTask.Download(url + path, Path.Combine(m_config.cachePath, path), serverList[path].md5,
                    delegate(object sender, DownloadEventArgs e)
                    {
                        lock (m_lock)
                            m_doneSize = before + e.receivedSize;
                    });
                if (code != DownloadTaskErrorCode.Success)
                {
                    Fail(code == DownloadTaskErrorCode.NetworkError ? ErrorCode.NetworkError : code == DownloadTaskErrorCode.Md5Dismatch ? ErrorCode.Md5Mismatch : ErrorCode.IOError,
                        string.Format("{0}: {1}", code, path));
                    return false;
                }
                done += serverList[path].size;
            }
            foreach (string path in changed)
            {
                string target = Path.Combine(dir, path);
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Move(Path.Combine(m_config.cachePath, path), target, true);
                localList[path] = serverList[path];
            }
            WriteList(dir, localList);
            lock (m_lock)
                m_doneSize = total;
            return true;
        }

        static VersionInfo ReadVersion(string dir)
        {
            string file = Path.Combine(dir, "version.txt");
            return File.Exists(file) ? VersionInfo.FromString(File.ReadAllText(file)) : VersionInfo.MakeInvalid();
        }

        static Dictionary<string, Entry> ReadList(string dir)
        {
            string file = Path.Combine(dir, "files.txt");
            return ParseList(File.Exists(file) ? File.ReadAllText(file) : null);
        }

        static Dictionary<string, Entry> ParseList(string text)
        {
            Dictionary<string, Entry> list = new Dictionary<string, Entry>();
            foreach (string line in (text ?? string.Empty).Split('\n'))
            {
                string[] parts = line.Trim().Split(new char[] { ' ' }, 3);
                if (parts.Length == 3)
                    list[parts[2]] = new Entry { md5 = parts[0], size = Convert.ToInt64(parts[1]) };
            }
            return list;
        }

        static void WriteList(string dir, Dictionary<string, Entry> list)
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, Entry> kv in list)
                sb.Append(kv.Value.md5).Append(' ').Append(kv.Value.size).Append(' ').Append(kv.Key).Append('\n');
            File.WriteAllText(Path.Combine(dir, "files.txt"), sb.ToString());
        }
    }
}
