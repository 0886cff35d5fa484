/*
 * Turns packed resource files into Unity AssetBundles and reports each result through a callback
 * that receives the bundle, its parsed ECAssetBundleHeader and a flag forwarded as
 * bAsyncLoadAsset. A file is read synchronously through LoadFile or asynchronously through
 * FileLoader. Its header is parsed off the front, and the remaining bytes become a bundle by
 * immediate creation or by a polled request. When the header option asks for a separate file, or
 * ResourceManager forces it for the path, the header and body are written under CachePath as a
 * .dep and a body file. Later loads of that path then open the body with
 * AssetBundle.CreateFromFile. Deferred work goes onto one shared TaskQueue, on either its
 * main-thread or sub-thread side.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;

namespace AssetUtility
{
    public static class ResourceLoader
    {

        #region cache path
        private static string m_CachePath = null;
        public static string CachePath
        {
            get
            {
                // Built on first read from EntryPoint.Instance.AssetsPath and then reused. The
                // trailing slash lets GetCacheFileAbsPath append a relative path directly, so
                // ui/a.u3d maps to AssetsPath + /cache/ui/a.u3d.
                if (m_CachePath == null) m_CachePath = EntryPoint.Instance.AssetsPath + "/cache/";
                return m_CachePath;
            }
        }
        #endregion

        #region task queue
        static TaskQueue m_taskQueue;

        static int m_LoadTimeLimit = 0;
        /// <summary>
        /// Reads and writes the shared queue's ActionTimeLimit directly rather than a field of this
        /// class.
        /// </summary>
        public static float LoadTimeLimit
        {
            set
            {
                m_taskQueue.ActionTimeLimit = value;
            }
            get { return m_taskQueue.ActionTimeLimit; }
        }

        static int m_CreateImmediateThreshold = 0;

        public static int CreateImmediateThreshold
        {
            get { return m_CreateImmediateThreshold; }
            set { m_CreateImmediateThreshold = value; }
        }

        static ResourceLoader()
        {
            // Created once in the static constructor, so every loader method shares the one queue
            // named ResourceLoader.
            m_taskQueue = new TaskQueue("ResourceLoader");
        }

        public static TaskQueue GetTaskQueue()
        {
            // CheckInit runs on each call before the queue is handed out, and every loader below
            // obtains the queue through here.
            m_taskQueue.CheckInit();

            return m_taskQueue;
        }
        #endregion

        /// <summary>
        /// Creates a bundle from bytes without blocking by polling the request once per frame until
        /// isDone. onFinish gets null if the request could not be made or produced no bundle.
        /// </summary>
        static IEnumerator LoadMainAssetCoroutine(byte[] fileData, Action<AssetBundle> onFinish)
        {
            AssetBundleCreateRequest request = AssetBundle.CreateFromMemory(fileData);
            // The coroutine no longer keeps the byte array alive while it waits for the request.
            fileData = null;
            if (request == null)
            {
                if (onFinish != null)
                    onFinish(null);

                yield break;
            }
            while (!request.isDone)
            {
                yield return null;
            }

            if (request.assetBundle == null)
            {
                if (onFinish != null)
                    onFinish(null);

                yield break;
            }

            if (onFinish != null)
            {
                onFinish(request.assetBundle);
            }
        }

        /// <summary>
        /// Copies exactly length bytes from the stream's current position into a new or truncated
        /// file in 1024-byte chunks. For example, a length of 2500 is written as 1024, 1024 and 452
        /// bytes. A read that returns fewer bytes than requested throws, which aborts the copy.
        /// </summary>
        static void WriteStreamToFile(string filePath, Stream stream, int length)
        {
            using (FileStream fs = File.Open(filePath, FileMode.Create, FileAccess.Write))
            {
                byte[] buf = new byte[1024];
                int leftLength = length;
                while (leftLength > 0)
                {
                    int readLength = Math.Min(leftLength, buf.Length);
                    int actualReadLength = stream.Read(buf, 0, readLength);
                    if (readLength != actualReadLength)
                        throw new Exception("some thing is wrong");

                    leftLength -= readLength;
                    fs.Write(buf, 0, readLength);
                }
            }
        }


        /// <summary>
        /// Expects the stream to be positioned past the header that bh was parsed from, so only the
        /// remaining bytes go to CreateFromMemory. The stream is disposed here. Every failure
        /// reports (null, null, false), and success passes bh through with false as the flag.
        /// </summary>
        static IEnumerator AsyncLoadAssetBundleCoroutine(
            Stream stream, ECAssetBundleHeader bh,
            Action<AssetBundle, ECAssetBundleHeader, bool> onFinish, string path)
        {
            if (stream == null)
            {
                if (onFinish != null)
                {
                    onFinish(null, null, false);
                }

                yield break;
            }

            byte[] fileData;
            using (stream)
            {
                fileData = new byte[stream.Length - stream.Position];
                stream.Read(fileData, 0, fileData.Length);
                stream.Dispose();
            }

            AssetBundleCreateRequest request = AssetBundle.CreateFromMemory(fileData);
            fileData = null;
            if (request == null)
            {
                if (onFinish != null)
                    onFinish(null, null, false);
                yield break;
            }

            while (!request.isDone)
            {
                yield return null;
            }

            if (request.assetBundle == null)
            {
                if (onFinish != null)
                    onFinish(null, null, false);
                yield break;
            }

            if (onFinish != null)
                onFinish(request.assetBundle, bh, false);
        }

        static IEnumerator LoadAssetBundleCoroutine(
            Stream stream,
            Action<AssetBundle, ECAssetBundleHeader, bool> onFinish, string path)
        {
            // Parses the header itself and then creates the bundle synchronously, so the whole job
            // finishes within the coroutine's first step.
            ECAssetBundleHeader bh = new ECAssetBundleHeader();
            bh.Load(stream);
            CreateBundleImmediate(stream, bh, onFinish, path);
            yield break;
        }

        /// <summary>
        /// Blocking counterpart of the coroutine above: it reads the bytes after the header,
        /// disposes the stream and creates the bundle at once, between the ResourceManager begin
        /// and end log calls. A null bundle is only logged, and onFinish still receives it together
        /// with bh.
        /// </summary>
        static void CreateBundleImmediate(
            Stream stream, ECAssetBundleHeader bh,
            Action<AssetBundle, ECAssetBundleHeader, bool> onFinish, string path)
        {
            if (stream == null)
            {
                if (onFinish != null)
                {
                    onFinish(null, null, false);
                }

                return;
            }

            byte[] fileData;
            using (stream)
            {
                fileData = new byte[stream.Length - stream.Position];
                stream.Read(fileData, 0, fileData.Length);
                stream.Dispose();
            }

            ResourceManager.LogCreateFromMemoryImmediateBegin();
            AssetBundle bundle = AssetBundle.CreateFromMemoryImmediate(fileData);
            if (bundle == null)
            {
                Debug.LogWarning("AssetBundle.CreateFromMemoryImmediate return null: " + path);
            }
            ResourceManager.LogCreateFromMemoryImmediateEnd(path);

            fileData = null;
            if (onFinish != null)
            {
                onFinish(bundle, bh, false);
            }
        }

        /// <summary>
        /// Parses the header for any non-null stream and returns it through bh, even when the
        /// result is false. True means the header bytes went to depFilePath and the rest to
        /// sepFilePath; the stream is then at its end and the caller disposes it. False leaves the
        /// stream just past the header, ready for in-memory creation.
        /// </summary>
        static bool SaveSepFileToCache(
            string path,
            Stream stream,
            string sepFilePath,
            string depFilePath,
            out ECAssetBundleHeader bh)
        {
            if (stream == null)
            {
                bh = null;
                return false;
            }

            bh = new ECAssetBundleHeader();
            bh.Load(stream);

            long initialPos = stream.Position;
            if ((bh.option & ECAssetBundleHeader.BundleOption.SepFile) != 0 || ResourceManager.IsForceSepFileResPath(path))
            {
                try
                {
                    // The header's end position counts the bytes from the stream's start, so
                    // seeking back by it returns to the beginning and the .dep file receives
                    // exactly those header bytes.
                    int depFileLen = (int)stream.Position;
                    string dir = Path.GetDirectoryName(sepFilePath);
                    Directory.CreateDirectory(dir);

                    // Existing files are deleted first because File.Move throws when the
                    // destination already exists.
                    File.Delete(sepFilePath);
                    File.Delete(depFilePath);

                    stream.Seek(-depFileLen, SeekOrigin.Current);

                    // Each file is written under a randomly suffixed name and moved to its final
                    // name only when complete. The body is moved last, so the pair that the
                    // loaders check for exists only after both writes have finished.
                    string postfix = new System.Random().Next().ToString();

                    string tmpDepPath = depFilePath + postfix;
                    WriteStreamToFile(tmpDepPath, stream, depFileLen);
                    File.Move(tmpDepPath, depFilePath);

                    tmpDepPath = sepFilePath + postfix;
                    WriteStreamToFile(tmpDepPath, stream, (int)(stream.Length - stream.Position));
                    File.Move(tmpDepPath, sepFilePath);

                    return true;
                }
                catch (Exception e)
                {
                    // Rewinding to just after the header lets the caller fall back to creating the
                    // bundle from memory with bh already parsed.
                    stream.Seek(initialPos, SeekOrigin.Begin);
                    Debug.LogWarning("SaveSepFileToCache failed: " + path + ": " + e);
                    return false;
                }
            }

            return false;
        }

        /// <summary>
        /// Picks one of three routes. An existing cached pair is opened on the main thread. With
        /// syncIO the file is read now on the calling thread and the remaining work is queued on
        /// the main thread. Otherwise FileLoader reads the file and the follow-up work is queued on
        /// the sub-thread side. A failed read still calls onFinish with nulls through a queued
        /// action. Loads from the cached pair pass true as the flag, and in-memory loads pass
        /// false.
        /// </summary>
        public static void AsyncLoadAssetBundle(
            string path, bool syncIO,
            bool createImmediate,
            Action<AssetBundle, ECAssetBundleHeader, bool> onFinish)
        {
            TaskQueue t = GetTaskQueue();

            string sepFilePath = GetCacheFileAbsPath(path);
            string depFilePath = sepFilePath + ".dep";
            if (File.Exists(sepFilePath) && File.Exists(depFilePath))
            {
                t.AddActionInMainThread(delegate()
                {
                    LoadAssetBundleFromSepFile(sepFilePath, depFilePath, onFinish, true);
                });
            }
            else if (syncIO)
            {
                Stream stream = LoadFile(path);

                if (stream == null)
                {
                    Debug.LogWarning("Failed to AsyncLoadFile: " + path);
                    t.AddActionInSubThread(delegate ()
                    {
                        if (onFinish != null)
                            onFinish(null, null, false);
                    });
                }
                else
                {

                    ECAssetBundleHeader bh;
                    if (SaveSepFileToCache(path, stream, sepFilePath, depFilePath, out bh))
                    {
                        // The cache files now hold the data, so the stream is closed and the
                        // bundle is opened from the body file instead.
                        stream.Dispose();
                        t.AddActionInMainThread(delegate()
                        {
                            LoadAssetBundleFromSepFile(sepFilePath, depFilePath, onFinish, true);
                        });

                        return;
                    }

                    bool bCreateBundleImmediate = false;
                    // createImmediate selects blocking creation, and otherwise the polling
                    // coroutine is used. Either way the stream passes to that code, which disposes
                    // it.
                    if (createImmediate || (bCreateBundleImmediate && !path.EndsWith(".bytes.u3dext")))
                    {
                        t.AddActionInMainThread(
                            delegate()
                            {
                                CreateBundleImmediate(stream, bh, onFinish, path);
                            }
                        );
                    }
                    else
                    {
                        t.AddCoroutineInMainThread(AsyncLoadAssetBundleCoroutine(stream, bh, onFinish, path));
                    }
                }
            }
            else
            {
                // This delegate runs whenever FileLoader finishes, and it captures path, onFinish,
                // both cache paths and the queue.
                FileLoader.AsyncLoadFile(path, delegate(Stream stream)
                {
                    if (stream == null)
                    {
                        Debug.LogWarning("Failed to AsyncLoadFile: " + path);
                        t.AddActionInSubThread(delegate ()
                        {
                            if (onFinish != null)
                                onFinish(null, null, false);
                        });
                    }
                    else
                    {
                        ECAssetBundleHeader bh;
                        if (SaveSepFileToCache(path, stream, sepFilePath, depFilePath, out bh))
                        {
                            stream.Dispose();
                            t.AddActionInSubThread(delegate (){
                                LoadAssetBundleFromSepFile(sepFilePath, depFilePath, onFinish, true);
                            });

                            return;
                        }


                        bool bCreateBundleImmediate = false;
                        if (createImmediate || (bCreateBundleImmediate && !path.EndsWith(".bytes.u3dext")))
                        {
                            t.AddActionInSubThread(
                                delegate()
                                {
                                    CreateBundleImmediate(stream, bh, onFinish, path);
                                }
                            );
                        }
                        else
                        {
                            t.AddCoroutineInSubThread(AsyncLoadAssetBundleCoroutine(stream, bh, onFinish, path));
                        }

                    }

                });
            }
        }

        /// <summary>
        /// Maps a source path into the cache directory by plain concatenation with no separator
        /// handling, so a leading slash in srcpath yields a double slash.
        /// </summary>
        public static string GetCacheFileAbsPath(string srcpath)
        {
            return CachePath + srcpath;
        }

        /// <summary>
        /// Reads the header from the .dep file and opens the body with AssetBundle.CreateFromFile.
        /// If the header cannot be read, the callback gets (null, null, false) and the body is
        /// never opened. A null bundle from CreateFromFile is still passed on with the header.
        /// bAsyncLoadAsset is forwarded unchanged as the callback's flag.
        /// </summary>
        public static void LoadAssetBundleFromSepFile(string path, string depFilePath, Action<AssetBundle, ECAssetBundleHeader, bool> onFinish, bool bAsyncLoadAsset)
        {
            ECAssetBundleHeader bh;
            try
            {
                using (FileStream fs = File.OpenRead(depFilePath))
                {
                    bh = new ECAssetBundleHeader();
                    bh.Load(fs);
                }
            }
            catch (Exception e)
            {
                Debug.LogWarning("LoadAssetBundleFromSepFile failed to read header from " + depFilePath + ": " + e);
                if (onFinish != null)
                {
                    onFinish(null, null, false);
                }
                return;
            }

            AssetBundle bundle = AssetBundle.CreateFromFile(path);
            
            if (onFinish != null)
            {
                onFinish(bundle, bh, bAsyncLoadAsset);
            }
        }

        /// <summary>
        /// Synchronous form of AsyncLoadAssetBundle that tries the cached pair, then a fresh split
        /// into the cache, then in-memory creation. Everything runs on the calling thread with
        /// false as the flag, so a non-null onFinish has already run when this returns.
        /// </summary>
        public static void LoadAssetBundleImmediate(
            string path,
            Action<AssetBundle, ECAssetBundleHeader, bool> onFinish)
        {
            string sepFilePath = GetCacheFileAbsPath(path);
            string depFilePath = sepFilePath + ".dep";
            if (File.Exists(sepFilePath) && File.Exists(depFilePath))
            {
                LoadAssetBundleFromSepFile(sepFilePath, depFilePath, onFinish, false);

                return;
            }

            Stream stream = LoadFile(path);

            if (stream == null)
            {
                if (onFinish != null)
                {
                    onFinish(null, null, false);
                }

                return;
            }

            ECAssetBundleHeader bh;
            if (SaveSepFileToCache(path, stream, sepFilePath, depFilePath, out bh))
            {
                stream.Dispose();
                LoadAssetBundleFromSepFile(sepFilePath, depFilePath, onFinish, false);

                return;
            }

            CreateBundleImmediate(stream, bh, onFinish, path);
        }

        //加载AssetBundle，返回的文件流自动关闭
        static IEnumerator LoadUnityAssetBundleCoroutine(Stream stream, Action<AssetBundle> onFinish, string path)
        {
            // Unlike the header-based loaders, no header is parsed here. The array is sized to the
            // full stream.Length, so the stream is expected to hold a plain bundle from its start.
            if (stream == null)
            {
                if (onFinish != null)
                    onFinish(null);

                yield break;
            }

            byte[] fileData;
            using (stream)
            {
                fileData = new byte[stream.Length];
                stream.Read(fileData, 0, fileData.Length);
                stream.Dispose();
            }

            AssetBundleCreateRequest request = AssetBundle.CreateFromMemory(fileData);
            fileData = null;
            if (request == null)
            {
                Debug.LogWarning("Failed to call AssetBundle.CreateFromMemory: " + path);
                if (onFinish != null)
                    onFinish(null);
                yield break;
            }

            while (!request.isDone)
            {
                yield return null;
            }

            if (request.assetBundle == null)
            {
                Debug.LogWarning("AssetBundle.CreateFromMemory return null: " + path);
                if (onFinish != null)
                    onFinish(null);
                yield break;
            }

            if (onFinish != null)
                onFinish(request.assetBundle);
        }


        /// <summary>
        /// A null stream is only logged and still goes to the coroutine, which then reports null to
        /// onFinish. Creation always runs on the sub-thread side of the queue.
        /// </summary>
        public static void AsyncLoadUnityAssetBundle(string path, Action<AssetBundle> onFinish)
        {
            TaskQueue t = GetTaskQueue();

            FileLoader.AsyncLoadFile(path, delegate(Stream stream)
            {
                if (stream == null)
                {
                    Debug.LogWarning("Failed to AsyncLoadFile: " + path);
                }

                t.AddCoroutineInSubThread(LoadUnityAssetBundleCoroutine(stream, onFinish, path));
            });
        }

        /// <summary>
        /// Wraps FileLoader.LoadFile with a warning on failure; callers still receive the null and
        /// must handle it.
        /// </summary>
        static Stream LoadFile(string path)
        {
            Stream ret = FileLoader.LoadFile(path);

            if (ret == null)
            {
                Debug.LogWarning("Failed to LoadFile: " + path);
            }

            return ret;
        }

    }
}
