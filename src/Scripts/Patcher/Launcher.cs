using System;
using System.IO;
using System.Threading.Tasks;
using Downloader;
using UnityEngine;

namespace PatcherSpace
{
    // The program update: the new program's package (packAddress) is downloaded into tempDir/<targetVersion>/,
    // checked against packMd5 and handed to the system to install.
    public class Launcher
    {
        public enum ErrorCode
        {
            OK,
            Fail,
            NoSpace,
        }

        static readonly Launcher s_instance = new Launcher();

        readonly object m_lock = new object();
        LauncherConfig m_config;
        volatile bool m_busy;
        volatile ErrorCode m_errorCode = ErrorCode.OK;
        volatile string m_statusText = string.Empty;
        long m_totalSize;
        long m_doneSize;

        public static Launcher instance()
        {
            return s_instance;
        }

        public void init(LauncherConfig config)
        {
            m_config = config;
            m_errorCode = ErrorCode.OK;
        }

        public bool isBusy() { return m_busy; }
        public ErrorCode getErrorCode() { return m_errorCode; }
        public string getStatusText() { return m_statusText; }
        public long getUpdateTotalSize() { lock (m_lock) return m_totalSize; }

        public double getTotalProgress()
        {
            lock (m_lock)
                return m_totalSize > 0 ? (double)m_doneSize / m_totalSize : 0.0;
        }

        public void startInstall(Action<Exception> onException)
        {
            m_busy = true;
            m_errorCode = ErrorCode.OK;
            m_statusText = m_config.stringTable["downloading installer"];
            Task.Run(delegate
            {
                try
                {
                    string dir = Path.Combine(m_config.tempDir, m_config.targetVersion.ToString());
                    string file = Path.Combine(dir, Path.GetFileName(new Uri(m_config.packAddress).LocalPath));
                    DownloadTaskErrorCode code = DownloadTask.Download(m_config.packAddress, file, m_config.packMd5,
                        delegate(object sender, DownloadEventArgs e)
                        {
                            lock (m_lock)
                            {
                                m_totalSize = e.totalSize;
                                m_doneSize = e.receivedSize;
                            }
                        });
                    if (code == DownloadTaskErrorCode.Success)
                    {
                        m_statusText = m_config.stringTable["waiting for finish install"];
                        Application.OpenURL("file://" + Path.GetFullPath(file));
                    }
                    else
                    {
                        bool full = code == DownloadTaskErrorCode.IOError && new DriveInfo(Path.GetFullPath(dir)).AvailableFreeSpace < getUpdateTotalSize();
                        m_errorCode = full ? ErrorCode.NoSpace : ErrorCode.Fail;
                        m_statusText = m_config.stringTable[full ? "no disk space" : "update failed"];
                    }
                }
                catch (Exception e)
                {
                    m_errorCode = ErrorCode.Fail;
                    m_statusText = m_config.stringTable["update failed"];
                    if (onException != null)
                        onException(e);
                }
                finally
                {
                    m_busy = false;
                }
            });
        }

        // the packages of other versions than the one being installed
        public void ClearTempDir(int version, string tempDir)
        {
            if (!Directory.Exists(tempDir))
                return;
            foreach (string dir in Directory.GetDirectories(tempDir))
            {
                if (Path.GetFileName(dir) != version.ToString())
                    Directory.Delete(dir, true);
            }
        }

        public void ClearTempDir(string tempDir)
        {
            if (Directory.Exists(tempDir))
                Directory.Delete(tempDir, true);
        }
    }
}
