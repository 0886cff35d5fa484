/*
 * Loads Unity assets from asset bundles by path and caches them, with one AssetCache per unified
 * path that holds a weak reference to the main asset, the open bundle, its header and any
 * callbacks still waiting. A request walks LoadOrResolveResource, then
 * LoadOrResolveResourceInternal, then the bundle callback, then dependency loads that count down
 * to the main-asset load, and ends in CacheFinishLoading. Work runs either inline or as actions
 * and coroutines on ResourceLoader's main-thread task queue. Each cache counts the in-flight
 * top-level loads that touch it; bundles whose count is zero may be closed by the CleanUp entry
 * points or trimmed from an LRU list by a coroutine. Shaders and flagged assets are pinned in a
 * strong holder so that their weak references stay alive.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Collections;
using System;
using System.Text;
using Object = UnityEngine.Object;

namespace AssetUtility
{
	public sealed class ResourceManager
	{
        /// <summary>
        /// Used with EnablePauseFlag by AsyncLoadAsset. When pausing is enabled, image, bytes and
        /// mp3 bundle loads wait each frame until this is set to false, and GetPauseFlag sets it
        /// back to true, so each write of false releases exactly one waiting load.
        /// </summary>
        public static bool PauseFlag = true;
        public static bool EnablePauseFlag = false;
        /// <summary>
        /// Returns false at most once per external write of false, re-arming the flag in the same
        /// call.
        /// </summary>
        private static bool GetPauseFlag()
        {
            if (PauseFlag == false)
            {
                PauseFlag = true;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Per-path cache record, created on the first load request for a path and kept in
        /// m_assetCacheMap until UnloadAllResources clears the map. Its LRU links are null while it
        /// is not in the LRU list.
        /// </summary>
        private sealed class AssetCache
        {
            public string path;
            /// <summary>
            /// Created with a null target; the main asset stays reachable only while something else
            /// holds it, such as scene objects or m_donotReleaseAssetHolder.
            /// </summary>
            public System.WeakReference asset; 

            private AssetBundle assetBundle;
            /// <summary>
            /// Header that comes with the bundle; it stays null until a bundle has loaded, and
            /// ShouldKeepCache, ShouldKeepInLRU and the dependency walks read it without a null
            /// check.
            /// </summary>
            public ECAssetBundleHeader assetDepends;
            /// <summary>
            /// Recorded from the bundle loader and combined with the request's bAsync flag to
            /// choose LoadAsync over Load when the bundle is reused.
            /// </summary>
            public bool asyncLoadAsset;

            /// <summary>
            /// True from the start of a load until CacheFinishLoading runs. While it is set,
            /// further requests only raise concurrentLoadingCount and append their callback to
            /// onLoadFinish.
            /// </summary>
            public bool bLoading;
            public int concurrentLoadingCount;
            public System.Action<Object> onLoadFinish;

            /// <summary>
            /// Number of in-flight top-level requests that reach this cache, either as root or as
            /// dependency. While it is nonzero, neither UnloadCachedBundleRecursively nor the LRU
            /// coroutine closes the bundle.
            /// </summary>
            public int dependedLoadingCount;

            public AssetCache prevLRUCache;
            public AssetCache nextLRUCache;
            /// <summary>
            /// Frame number from GetTime, stamped when the cache is refreshed in the LRU list.
            /// </summary>
            public int LRUAccessTime;

            public void IncDependedLoadingCount()
            {
                ++dependedLoadingCount;
            }

            /// <summary>
            /// Each decrement should match an earlier increment; an underflow is logged and clamped
            /// to zero, so a count can never go negative.
            /// </summary>
            public void DecDependedLoadingCount()
            {
                --dependedLoadingCount;
                if (dependedLoadingCount < 0)
                {
                    Debug.LogError("bad dependedLoadingCount, something is wrong");
                    dependedLoadingCount = 0;
                }
            }

            public Object Asset
            {
                get
                {
                    // Null both when the weak target was collected and when the target is not a
                    // UnityEngine.Object; a destroyed Unity object also compares equal to null.
                    return asset.Target as Object;
				}
			}

            /// <summary>
            /// Hides the asset while a load is running, so a caller cannot get a material whose
            /// shader and textures are still being assigned.
            /// </summary>
            public Object GetAssetIfReady()
            {
                if (bLoading)
                {
                    return null;
                }
                return Asset;
            }

			public AssetBundle AssetBundle
			{
				get
				{
					return assetBundle;
				}
			}

            /// <summary>
            /// Assigning a different bundle closes the old one first; assigning the same bundle
            /// does nothing.
            /// </summary>
            public void SetAssetBundle(AssetBundle value)
            {
                if (assetBundle != value)
                {
                    UnloadAssetBundle();
                    assetBundle = value;
                }
            }

			/// <summary>
			/// Unload(false) frees the bundle's data but leaves the objects already loaded from it
			/// alive.
			/// </summary>
			public void UnloadAssetBundle()
			{
                if (assetBundle != null)
                {
                    assetBundle.Unload( false );
                    assetBundle = null;
                }
            }

            /// <summary>
            /// Closes the bundle only once the weakly held main asset is gone.
            /// </summary>
            public void UnloadUnusedAssetBundle()
            {
                if (Asset == null)
                {
                    UnloadAssetBundle();
                }
            }

            /// <summary>
            /// Closes the bundle and drops the weak target; the asset object itself is not
            /// destroyed here.
            /// </summary>
            public void Unload()
            {
                UnloadAssetBundle();
                if (asset != null)
                {
                    asset.Target = null;
                }
            }
        }

        /// <summary>
        /// Keyed by the unified path. Entries are added by LoadOrResolveResourceInternal and are
        /// only removed when UnloadAllResources clears the whole map.
        /// </summary>
        private Dictionary<string, AssetCache> m_assetCacheMap = new Dictionary<string, AssetCache>();
        /// <summary>
        /// Sentinel head and rear of a doubly linked LRU list, where oldest entries sit next to the
        /// head; m_assetLRUCacheCount counts only the real nodes between them.
        /// </summary>
        private AssetCache m_assetLRUCacheHead = new AssetCache();
        private AssetCache m_assetLRUCacheRear = new AssetCache();
        private int m_assetLRUCacheCount;

        /// <summary>
        /// Paths whose bundles are never closed by cleanup and whose dependencies
        /// CheckDependBundlesInCache_inner does not descend into. Shader dependencies are added
        /// here automatically when they load.
        /// </summary>
        private HashSet<string> m_donotReleaseOrResolveDepResPathSet = new HashSet<string>();
        /// <summary>
        /// Only stored and queried in this class. Add lower-cases the path but the query does not,
        /// so callers should pass an already lower-cased path.
        /// </summary>
        private HashSet<string> m_forceSepFileResPathSet = new HashSet<string>();
        /// <summary>
        /// Strong references that keep weakly cached assets such as shaders alive. The comparer
        /// keys on object reference, and values are only ever set to true.
        /// </summary>
        private Dictionary<Object, bool> m_donotReleaseAssetHolder = new Dictionary<Object, bool>(ObjectRefEqualityComparer<Object>.Instance);

        private static TaskQueue m_finishLoadingTaskQueue = null;
        private static int m_UnloadingUnusedAssetsCount = 0;
        /// <summary>
        /// Number of top-level loads that have started but not yet reached their finishing wrapper.
        /// </summary>
        private static int m_LoadingResourceCount = 0;

        /// <summary>
        /// Links the two sentinels into an empty list and starts the LRU trim coroutine. Since
        /// Instance creates the object lazily, the first call that touches Instance starts it.
        /// </summary>
        private ResourceManager()
        {
            m_assetLRUCacheHead.nextLRUCache = m_assetLRUCacheRear;
            m_assetLRUCacheRear.prevLRUCache = m_assetLRUCacheHead;
            ResourceLoader.GetTaskQueue().StartCoroutine(ReleaseLRUCacheCoroutine());
        }

		private static ResourceManager m_instance = null;
		private static ResourceManager Instance
		{
			get
			{
				if (m_instance == null)
				{
					m_instance = new ResourceManager();
				}
				return m_instance;
            }
        }

        private void IncDependedLoadingCount(AssetCache cache)
        {
            cache.IncDependedLoadingCount();
        }

        /// <summary>
        /// Recursively increments every descendant but not the cache itself. A shared dependency is
        /// counted once per route: if A depends on B and C and both depend on D, D gains 2.
        /// Dependencies are looked up with the indexer, so they must already be in the map.
        /// </summary>
        private void IncChildrenDependedLoadingCount(AssetCache cache)
        {
            if (cache.assetDepends != null)
            {
                foreach (ECAssetBundleHeader.DepInfo di in cache.assetDepends.deps)
                {
                    AssetCache dcache = m_assetCacheMap[di.path];
                    IncDependedLoadingCount(dcache);
                    IncChildrenDependedLoadingCount(dcache);
                }
            }
        }

        /// <summary>
        /// Decrements the cache and walks the same tree as IncChildrenDependedLoadingCount. For a
        /// top-level request, this undoes the root's own increment together with the increments its
        /// dependency tree received.
        /// </summary>
        private void DecDependedLoadingCountRecursively(AssetCache cache)
        {
            cache.DecDependedLoadingCount();
            if (cache.assetDepends != null)
            {
                foreach (ECAssetBundleHeader.DepInfo di in cache.assetDepends.deps)
                {
                    AssetCache dcache = m_assetCacheMap[di.path];
                    DecDependedLoadingCountRecursively(dcache);                    
                }
            }
        }

        /// <summary>
        /// LRU ages are measured in rendered frames, not seconds.
        /// </summary>
        private int GetTime()
        {
            return Time.frameCount;
        }

        /// <summary>
        /// Sentinels and detached caches each have at least one null link, so only nodes inside the
        /// list pass this test.
        /// </summary>
        private bool IsCacheInLRU(AssetCache cache)
        {
            return cache.prevLRUCache != null && cache.nextLRUCache != null;
        }

        /// <summary>
        /// Precondition: the cache is in the list, otherwise the neighbour links are null and this
        /// throws.
        /// </summary>
        private void RemoveCacheFromLRU(AssetCache cache)
        {
            AssetCache prev = cache.prevLRUCache;
            AssetCache next = cache.nextLRUCache;
            prev.nextLRUCache = next;
            next.prevLRUCache = prev;
            cache.prevLRUCache = null;
            cache.nextLRUCache = null;
            --m_assetLRUCacheCount;
        }

        /// <summary>
        /// Inserts just before the rear sentinel, which keeps the list ordered from least to most
        /// recently accessed.
        /// </summary>
        private void PushBackCacheToLRU(AssetCache cache)
        {
            AssetCache back = m_assetLRUCacheRear.prevLRUCache;
            AssetCache rear = m_assetLRUCacheRear;
            back.nextLRUCache = cache;
            rear.prevLRUCache = cache;
            cache.prevLRUCache = back;
            cache.nextLRUCache = rear;
            ++m_assetLRUCacheCount;
        }

        private void MoveLRUCacheToRear(AssetCache cache)
        {
            RemoveCacheFromLRU(cache);
            PushBackCacheToLRU(cache);
        }

        /// <summary>
        /// Restamps and moves to the rear every node of the tree that is already in the list.
        /// Caches that are not in the list are still walked so their descendants get refreshed.
        /// </summary>
        private void RefreshLRUAccessTimeRecursively(AssetCache cache)
        {
            if (IsCacheInLRU(cache))
            {
                cache.LRUAccessTime = GetTime();
                MoveLRUCacheToRear(cache);
            }
            if (cache.assetDepends != null)
            {
                foreach (ECAssetBundleHeader.DepInfo di in cache.assetDepends.deps)
                {
                    AssetCache dcache = m_assetCacheMap[di.path];
                    RefreshLRUAccessTimeRecursively(dcache);
                }
            }
        }

        /// <summary>
        /// Closes the bundle of path and of each descendant that has a header, has no in-flight
        /// loads and is not kept by ShouldKeepBundle. Caches that are skipped are still descended
        /// into. Objects already loaded from the bundles survive because Unload(false) is used.
        /// </summary>
        private void UnloadCachedBundleRecursively(string path)
        {
            AssetCache cache = m_assetCacheMap[path];
            if (cache != null && cache.assetDepends != null && cache.dependedLoadingCount == 0 && !ShouldKeepBundle(cache))
            {
                if (m_bEnableLog && cache.AssetBundle != null)
                {
                    Log(Time.frameCount + " UnloadAssetBundle: " + path + "@ " + Time.realtimeSinceStartup);
                }
                cache.UnloadAssetBundle();
            }
            if (cache.assetDepends != null)
            {
                foreach (ECAssetBundleHeader.DepInfo di in cache.assetDepends.deps)
                {
                    UnloadCachedBundleRecursively(di.path);
                }
            }
        }

        /// <summary>
        /// Kept when the path was pinned explicitly or by shader loading, or when the header
        /// carries NeverReleaseAll. The result also decides whether a newly loaded main asset is
        /// pinned in the holder.
        /// </summary>
        private bool ShouldKeepCache(AssetCache cache)
        {
            if (m_donotReleaseOrResolveDepResPathSet.Contains(cache.path))
            {
                return true;
            }
            if ((cache.assetDepends.option & ECAssetBundleHeader.BundleOption.NeverReleaseAll) != 0)
            {
                return true;
            }
            return false;            
        }

        /// <summary>
        /// Flags for both LRU and keep block cleanup unloads, so bundles flagged for LRU are left
        /// to the trim coroutine.
        /// </summary>
        private bool ShouldKeepBundle(AssetCache cache)
        {
            return ShouldKeepInLRU(cache) || ShouldKeepCache(cache);
        }

        /// <summary>
        /// Requires every bit of DonotReleaseBundle; such bundles enter the LRU list in
        /// CacheFinishLoading.
        /// </summary>
        private static bool ShouldKeepInLRU(AssetCache cache)
        {
            return (cache.assetDepends.option & ECAssetBundleHeader.BundleOption.DonotReleaseBundle) == ECAssetBundleHeader.BundleOption.DonotReleaseBundle;
        }

        /// <summary>
        /// The path is not unified here; GetResourceInCache and LoadOrResolveResource both do it
        /// before using the map.
        /// </summary>
        public static void AsyncLoadResource(string path, bool syncIO, bool createImmediate, System.Action<Object> onLoadFinish)
        {
            AsyncLoadOrResolveResourceInternal(path, syncIO, createImmediate, ResolveLevel.None, onLoadFinish);
        }

        /// <summary>
        /// Runs with bAsync false, but the result is read back from a closure, so null is returned
        /// if completion is deferred. Two examples: EnablePauseFlag routes the main asset through a
        /// coroutine, and a path already loading only appends this callback.
        /// </summary>
        public static Object LoadResource(string path)
        {
            Object ret = null;
            System.Action<Object> onLoadFinish = delegate (Object asset)
            {
                ret = asset;
            };

            if (m_bEnableLog)
            {
                m_lastLoadBeginTime = Time.realtimeSinceStartup;
            }

            // Level 0 marks this as a top-level request, so the wrapper decrements the counts and
            // refreshes the LRU when it finishes.
            LoadOrResolveResource(false, path, true, true, ResolveLevel.None, onLoadFinish, 0, String.Empty);

            if (m_bEnableLog)
            {
                float loadTime = Time.realtimeSinceStartup - m_lastLoadBeginTime;
                m_totalLoadTime += loadTime;
                Log(String.Format("LoadRes: {0} @ {1} ms", path, loadTime * 1000));
            }

            return ret;
        }

        /// <summary>
        /// IO（磁盘读取数据）在异步线程,实例化asset必须在主线程
        /// </summary>
        /// <param name="path">Path.</param>
        /// <param name="syncIO">Sync IO.</param>
        /// <param name="createImmediate">Create immediate.</param>
        /// <param name="onLoadFinish">On load finish.</param>
        public static void AsyncLoadResourceAndCleanUp(string path, bool syncIO, bool createImmediate, System.Action<Object> onLoadFinish)
        {
            // Unified first so the closure's UnloadCachedBundleRecursively finds the same map key
            // the loader used.
            path = UnifyPath(path);
            AsyncLoadOrResolveResourceInternal(path, syncIO, createImmediate, ResolveLevel.None, delegate (Object asset)
            {
                // Runs after the top-level wrapper has already decremented the counts, so this
                // request no longer blocks the unload; cleanup happens before the caller sees the
                // asset.
                Instance.UnloadCachedBundleRecursively(path);
                onLoadFinish(asset);
            });
        }

        /// <summary>
        /// Synchronous version of the clean-up load. It has the same null-on-deferral behaviour as
        /// LoadResource, and it closes the tree's bundles even when the result is deferred.
        /// </summary>
        public static Object LoadResourceAndCleanUp(string path)
        {
            Object ret = null;
            System.Action<Object> onLoadFinish = delegate (Object asset)
            {
                ret = asset;
            };
            path = UnifyPath(path);

            if (m_bEnableLog)
            {
                m_lastLoadBeginTime = Time.realtimeSinceStartup;
            }

            LoadOrResolveResource(false, path, true, true, ResolveLevel.None, onLoadFinish, 0, String.Empty);

            if (m_bEnableLog)
            {
                float loadTime = Time.realtimeSinceStartup - m_lastLoadBeginTime;
                m_totalLoadTime += loadTime;
                Log(String.Format("LoadRes: {0} @ {1} ms", path, loadTime * 1000));
            }

            Instance.UnloadCachedBundleRecursively(path);

            return ret;
        }

		private enum ResolveLevel
		{
			None, // Just load top level asset bundles
			Children, // Load direct depending asset bundles; Asset in these asset bundles could be null
			All, // Load all asset bundles in asset dependencies
		}

        /// <summary>
        /// Returns All whatever level is passed in. Dependencies loaded through it skip the quick
        /// reuse check at level None in LoadOrResolveResourceInternal.
        /// </summary>
        private static ResolveLevel IncreaseResolveLevel( ResolveLevel level )
        {
            return ResolveLevel.All;
        }

        /// <summary>
        /// True only for a Material-type header whose loaded material has every named texture slot
        /// filled. Its shader entry must also be present and pinned in the holder. Entries with
        /// empty names are ignored; a missing header or non-material asset gives false.
        /// </summary>
        private static bool IsMaterialHasAllTexture(AssetCache cache)
        {
            if (cache.assetDepends != null && cache.assetDepends.specialType == ECAssetBundleHeader.BundleSpecialType.Material)
            {
                Material material = cache.Asset as Material;
                if (material != null)
                {
                    bool bMissTexture = false;
                    foreach (ECAssetBundleHeader.DepInfo di in cache.assetDepends.deps)
                    {
                        if (!String.IsNullOrEmpty(di.name))
                        {
                            if (di.name == "#MatShader$")
                            {
                                if ( material.shader == null || !Instance.m_donotReleaseAssetHolder.ContainsKey(material.shader))
                                {
                                    bMissTexture = true;
                                    break;
                                }
                            }
                            else if (material.GetTexture(di.name) == null)
                            {
                                bMissTexture = true;
                                break;
                            }
                        }
                    }
                    if (m_bEnableLog)
                    {
                        Log("Check Material HasAllTexture: " + cache.path + ": " + !bMissTexture );
                    }
                    return !bMissTexture;
                }
            }
            return false;
        }

        /// <summary>
        /// Reapplies the material's properties after a successful check; any other result leaves
        /// the asset untouched.
        /// </summary>
        private static bool MakeSureIsMaterialAndHasAllTexture(AssetCache cache)
        {
            if (!IsMaterialHasAllTexture(cache))
            {
                return false;
            }
            ReloadProperty(cache.Asset);
            return true;
        }

		/// <summary>
		/// Lower-cases and converts backslashes, e.g. "UI\\Icons\\A.png" becomes "ui/icons/a.png".
		/// A null path throws.
		/// </summary>
		public static string UnifyPath( string path )
		{
			return path.ToLower().Replace( '\\', '/' );
		}

        private static void PromptIfLoadDependFailed(string path, Object dependAsset)
        {
            if (dependAsset == null)
            {
                Debug.LogWarning("Failed to resolve dependency when loading " + path);
            }
        }

        /// <summary>
        /// Keeps a throwing callback from escaping into the loader; the exception is logged as a
        /// warning plus the exception itself.
        /// </summary>
        private static void ProtectedOnLoadFinish(string path, System.Action<Object> onLoadFinish, Object asset, bool noCache = false)
        {
            try
            {
                onLoadFinish(asset);
            }
            catch (Exception e)
            {
                Debug.LogWarning("Failed to invoke callback when loading: " + path);
                Debug.LogException(e);
            }
        }

		/// <summary>
		/// Fast lookup used only at level None; any higher level returns null so the caller loads
		/// again. It returns null when the entry is missing, still loading, collected, or an
		/// incomplete material. cache is still set whenever an entry exists.
		/// </summary>
		private static Object GetResourceInCache(string path, ResolveLevel resolveLevel, out AssetCache cache)
		{
			cache = null;
			if (path == null)
			{
				return null;
			}
			if (resolveLevel > ResolveLevel.None)
			{
				return null;
			}

			path = UnifyPath(path);

            if (!Instance.m_assetCacheMap.TryGetValue(path, out cache))
            {
                return null;
            }
            Object asset = cache.GetAssetIfReady();
            if (asset is Material)
            {
                if (!MakeSureIsMaterialAndHasAllTexture(cache))
                {
                    return null;
                }
            }

            return asset;
        }

        /// <summary>
        /// Both the age and the list size must pass their minimums; their weights are multiplied
        /// and the product must exceed 0.618. Age is measured between 20 and 2400 frames and size
        /// between 30 and 60 nodes, with no upper clamp. With 60 nodes the weight is 1, so age must
        /// be at least 1491 frames; with 45 nodes, at least 2962; with 90 nodes, at least 756.
        /// </summary>
        bool ShouldReleaseLRUCache(AssetCache cache, int curTime)
        {
            int minTime = 20;
            int maxTime = 40 * 60;
            int minCacheCount = 30;
            int maxCacheCount = 60;

            int diff = curTime - cache.LRUAccessTime;
            if (diff < minTime)
            {
                return false;
            }
            if (m_assetLRUCacheCount < minCacheCount)
            {
                return false;
            }
            double weightByTime = (double)(diff - minTime) / (maxTime - minTime);
            double weightByCount = (double)(m_assetLRUCacheCount - minCacheCount) / (maxCacheCount - minCacheCount);
            return weightByTime * weightByCount > 0.618;
        }

        /// <summary>
        /// About every 1.359 seconds, walks from the oldest entry. Caches with in-flight loads are
        /// skipped, and entries whose bundle is already closed are dropped. It stops at the first
        /// open bundle that is not yet due, because newer entries follow it.
        /// </summary>
        IEnumerator ReleaseLRUCacheCoroutine()
        {
            while (true)
            {
                int curTime = GetTime();
                for (AssetCache cache = m_assetLRUCacheHead.nextLRUCache; cache != m_assetLRUCacheRear; )
                {
                    AssetCache curCache = cache;
                    // Advances before any removal so that unlinking curCache cannot break the
                    // walk.
                    cache = cache.nextLRUCache;
                    if (curCache.dependedLoadingCount == 0)
                    {
                        if (curCache.AssetBundle != null)
                        {
                            if (ShouldReleaseLRUCache(curCache, curTime))
                            {
                                curCache.UnloadAssetBundle();
                                RemoveCacheFromLRU(curCache);
                            }
                            else
                            {
                                break;
                            }
                        }
                        else
                        {
                            RemoveCacheFromLRU(curCache);
                        }
                    }
                }
                yield return new WaitForSeconds(1.359f);
            }
        }

        /// <summary>
        /// Polls once per frame until no unload of unused assets is in progress.
        /// </summary>
        private static IEnumerator WaitForUnloadUnusedAssets(System.Action onFinish)
        {
            while (IsUnloadingUnusedAssets)
            {
                yield return null;
            }
            onFinish();
        }

		/// <summary>
		/// Entry point for every load, both top-level (dependLevel 0) and dependency. A null path
		/// calls back with null and ignores any exception the callback throws. The callback is
		/// wrapped: the top-level wrapper balances the counters and refreshes the LRU before
		/// calling out, while the dependency wrapper only guards against exceptions.
		/// </summary>
		private static void LoadOrResolveResource(bool bAsync, string path, bool syncIO, bool createImmediate, ResolveLevel resolveLevel, System.Action<Object> onLoadFinish, int dependLevel, string parentPath)
        {
            if (path == null)
            {
                Debug.LogWarning("LoadOrResolveResource, path is null");
                try
                {
                    onLoadFinish(null);
                }
                catch (Exception)
                {
                }
                return;
            }
            path = UnifyPath(path);

            System.Action<Object> onLoadFinishEx;
            if (dependLevel == 0)
            {
                onLoadFinishEx = delegate (Object asset)
                {
                    // The entry exists by now because LoadOrResolveResourceInternal adds it before
                    // any callback can fire.
                    AssetCache cache = Instance.m_assetCacheMap[path];
                    Instance.DecDependedLoadingCountRecursively(cache);
                    Instance.RefreshLRUAccessTimeRecursively(cache);
                    DecLoadingResourceCount();
                    try
                    {
                        onLoadFinish(asset);
                    }
                    catch (Exception e)
                    {
                        Debug.LogWarning("Failed to invoke callback when loading: " + path);
                        Debug.LogException(e);
                    }

                };
            }
            else
            {
                onLoadFinishEx = delegate (Object asset)
                {
                    try
                    {
                        onLoadFinish(asset);
                    }
                    catch (Exception e)
                    {
                        Debug.LogWarning("Failed to invoke callback when loading: " + path);
                        Debug.LogException(e);
                    }

                };
            }
            // Async work is posted to the main-thread queue, so the load starts on a later tick
            // rather than inside this call.
            if (bAsync)
            {
                // Only top-level loads wait for an unload in progress; dependency loads are
                // already part of a request that started.
                if (dependLevel == 0 && IsUnloadingUnusedAssets)
                {
                    ResourceLoader.GetTaskQueue().AddCoroutineInMainThread(WaitForUnloadUnusedAssets( delegate () { 
                        if (dependLevel == 0) IncLoadingResourceCount();
                        LoadOrResolveResourceInternal(bAsync, path, syncIO, createImmediate, resolveLevel, onLoadFinishEx, dependLevel, parentPath);
                    }));
                }
                else
                {
                    ResourceLoader.GetTaskQueue().AddActionInMainThread( delegate () { 
                        if (dependLevel == 0) IncLoadingResourceCount();
                        LoadOrResolveResourceInternal(bAsync, path, syncIO, createImmediate, resolveLevel, onLoadFinishEx, dependLevel, parentPath);
                    });
                }
            }
            else
            {
                // Incremented just before the work starts so that it pairs with
                // DecLoadingResourceCount in the top-level wrapper.
                if (dependLevel == 0) IncLoadingResourceCount();
                LoadOrResolveResourceInternal(bAsync, path, syncIO, createImmediate, resolveLevel, onLoadFinishEx, dependLevel, parentPath);
            }
        }

        /// <summary>
        /// Logs an error when an object of type t is already cached and alive under path.
        /// </summary>
        private static void checkres(string path, Type t, int dependLevel)
        {
            AssetCache oldcache;
            if (!Instance.m_assetCacheMap.TryGetValue(path, out oldcache))
            {
                return;
            }

            UnityEngine.Object oldasset = oldcache.Asset;
            if (oldasset != null && oldasset.GetType() == t)
            {
                Debug.LogError(path + oldasset.GetType().ToString() + dependLevel);
            }
        }

        /// <summary>
        /// Main-thread coroutine that loads the asset named "1". With pausing enabled, bundles with
        /// the listed extensions first wait for GetPauseFlag and record their path in
        /// EntryPoint.DebugString. A null request or null asset is logged, and onFinish receives
        /// null.
        /// </summary>
        private static IEnumerator AsyncLoadAsset(AssetBundle bundle, System.Action<Object> onFinish, string path)
        {
            if (EnablePauseFlag)
            {
                if (path.EndsWith(".png.u3dext") || path.EndsWith(".tga.u3dext") || path.EndsWith(".bytes.u3dext") ||  path.EndsWith(".mp3.u3dext"))
                {
                    while (GetPauseFlag())
                    {
                        yield return null;
                    }

                    Debug.LogWarning(path);
                    EntryPoint.DebugString = path;
                }
            }

            // Dependencies are expected to be open before the main asset loads; see
            // CheckDependBundlesInCache.
            CheckDependBundlesInCache(path);

            AssetBundleRequest request = bundle.LoadAsync("1", typeof(Object));
            if (request == null)
            {
                Debug.LogWarning("Failed to LoadAsync with name '1' from: " + path);
                if (onFinish != null)
                {
                    onFinish(null);
                }
                yield break;
            }
            while (!request.isDone)
            {
                yield return null;
            }
            Object asset = request.asset;
            if (asset == null)
            {
                Debug.LogWarning("LoadAsync with name '1' return null:" + path);
            }
            
            if (m_bEnableLog)
            {
                Log(Time.frameCount + " AsyncLoadAsset finish: " + path + "@ " + Time.realtimeSinceStartup);
            }

            if (onFinish != null)
            {
                onFinish(asset);
            }
        }

        /// <summary>
        /// Copies the material's properties onto itself so that shader and texture assignments take
        /// effect; anything else is ignored.
        /// </summary>
        private static void ReloadProperty(Object asset)
        {
            Material mat = asset as Material;
            if (mat != null)
            {
                mat.CopyPropertiesFromMaterial(mat);
            }
        }

        /// <summary>
        /// Ends a load for every waiter. bLoading is cleared first so that callbacks see the cache
        /// as ready. Each concurrent waiter then gets the child increments its own top-level
        /// decrement will remove, because only the first request triggered the dependency loads.
        /// Bundles flagged for LRU join the list once.
        /// </summary>
        private static void CacheFinishLoading(AssetCache cache, Object asset)
        {
            System.Action<Object> onLoadFinish;
            cache.bLoading = false;
            for (int i = 0; i < cache.concurrentLoadingCount; i++)
            {
                Instance.IncChildrenDependedLoadingCount(cache);
            }
            cache.concurrentLoadingCount = 0;
            if (cache.AssetBundle != null && ShouldKeepInLRU(cache) && !Instance.IsCacheInLRU(cache))
            {
                Instance.PushBackCacheToLRU(cache);
            }
            // Callbacks are detached before being invoked, so a callback that starts a fresh load
            // of the same path passes the empty-callback check instead of throwing.
            onLoadFinish = cache.onLoadFinish;
            cache.onLoadFinish = null;
            if (onLoadFinish != null)
            {
                onLoadFinish(asset);
            }
        }

        /// <summary>
        /// Follows a path of child indices down from go; a null array means go itself.
        /// </summary>
        static GameObject FindChildByIndices(GameObject go, short [] ChildIndices)
        {
            if (ChildIndices == null)
            {
                return go;
            }
            Transform trans = go.transform;
            for (int i = 0; i < ChildIndices.Length; ++i)
            {
                trans = trans.GetChild(ChildIndices[i]);
                if (trans == null)
                {
                    return null;
                }
            }
            return trans.gameObject;
        }

        /// <summary>
        /// Core of a load. It ensures a cache entry, counts the request, and then either joins a
        /// running load, reuses a cached asset, or marks the cache as loading. In the last case it
        /// runs the pipeline from bundle to dependencies to main asset, which ends in
        /// CacheFinishLoading.
        /// </summary>
        private static void LoadOrResolveResourceInternal(bool bAsync, string path, bool syncIO, bool createImmediate, ResolveLevel resolveLevel, System.Action<Object> onLoadFinish, int dependLevel, string parentPath)
		{
			if (path == null)
			{
                throw new ArgumentNullException("AsyncLoadOrResolveResource, path is null");
            }

            AssetCache cache;
            if (!Instance.m_assetCacheMap.TryGetValue(path, out cache))
            {
				cache = new AssetCache();
                cache.path = path;
				cache.asset = new System.WeakReference( null );
                Instance.m_assetCacheMap.Add(path, cache);
            }

            // Counted before every early return; the top-level wrapper's recursive decrement
            // balances it.
            Instance.IncDependedLoadingCount(cache);

            // The running load's CacheFinishLoading invokes this callback, so no second bundle
            // load is started.
            if (cache.bLoading)
            {
                cache.concurrentLoadingCount++;
                cache.onLoadFinish += delegate (Object asset)
                {
                    onLoadFinish(asset);
                };
                return;
            }

            Object asset_ = cache.Asset;
			if (asset_ != null)
			{
				// Check if depends satisfy resolveLevel
				if (resolveLevel <= ResolveLevel.None)
				{
					// At level None a live non-material is returned directly, and a material only
					// if it is complete. IncChildren makes the later recursive decrement balance.
					if (!(asset_ is Material) || MakeSureIsMaterialAndHasAllTexture(cache) )
                    {
                        Instance.IncChildrenDependedLoadingCount(cache);
                        onLoadFinish(asset_);
                        return;
                    }
				}

				// At higher levels a cached asset is reused only while its bundle is open and it
				// is a complete material or a pinned path. Other cases fall through: for example,
				// a live non-material with an open bundle reaches onDependsOK with bLoadNew false
				// and reuses cache.Asset there.
				if (cache.AssetBundle != null)
				{
                    if (MakeSureIsMaterialAndHasAllTexture(cache) || Instance.m_donotReleaseOrResolveDepResPathSet.Contains(cache.path))
                    {
                        Instance.IncChildrenDependedLoadingCount(cache);
                        onLoadFinish(asset_);
                        return;
                    }
				}
			}

            // Set before the callback check so that requests arriving during this load join it
            // instead of starting another.
            cache.bLoading = true;
            cache.concurrentLoadingCount = 0;

            // Invariant: a cache that is not loading has no pending callbacks, because
            // CacheFinishLoading always detaches them.
            if (cache.onLoadFinish != null)
            {
                throw new Exception("cache.onLoadFinish should be null, got " + cache.onLoadFinish);
            }
            cache.onLoadFinish += onLoadFinish;

            // bLoadNew tells whether the bundle was just opened; async chooses a coroutine for the
            // main asset.
            System.Action<bool, AssetBundle, ECAssetBundleHeader, bool> onAssetBundleOK = delegate (bool bLoadNew, AssetBundle assetBundle, ECAssetBundleHeader assetDepends, bool async)
            {
                // A failed bundle load clears the weak target and finishes every waiter with null,
                // which also resets bLoading.
                if (assetBundle == null)
                {
                    Debug.LogWarning("Failed to load assetbundle file: " + path);
                    cache.asset.Target = null;
                    CacheFinishLoading(cache, null);
                    return;
                }
                cache.SetAssetBundle(assetBundle);
                cache.assetDepends = assetDepends;

                // manuallyLoadedAsset is non-null when the material or manual-asset branch has
                // already loaded and patched the main asset.
                System.Action<Object> onDependsOK = delegate (Object manuallyLoadedAsset)
                {
                    if (cache.AssetBundle == null)
                    {
                        Debug.LogWarning("asset bundle is null when loading asset: " + path);
                    }

                    System.Action<Object> onMainAssetOK = delegate (Object mainAsset)
                    {
                        if (mainAsset == null)
                        {
                            Debug.LogError("Failed to load main asset of: " + path);
                        }
                        // Only an asset that appears for the first time is pinned, and only when
                        // ShouldKeepCache holds, so a reload does not pin again.
                        bool bCacheAssetExist = cache.Asset != null;
                        cache.asset.Target = mainAsset;
                        if (mainAsset != null && !bCacheAssetExist && Instance.ShouldKeepCache(cache))
                        {
                            Instance.m_donotReleaseAssetHolder[mainAsset] = true;
                        }
                        if (m_bEnableLog)
                        {
                            Log("LoadAsset finish: " + path + "@ " + Time.realtimeSinceStartup);
                        }

                        if (resolveLevel <= ResolveLevel.None && (assetDepends.option & ECAssetBundleHeader.BundleOption.ManuallyResolve) == ECAssetBundleHeader.BundleOption.ManuallyResolve)
                        {
                        }

                        CacheFinishLoading(cache, mainAsset);
                    };

                    // Priority: the patched asset, then a live non-material when the bundle was
                    // reused, then a coroutine load, then a synchronous Load of "1".
                    if (manuallyLoadedAsset != null)
                    {
                        onMainAssetOK(manuallyLoadedAsset);
                    }
                    else if (!bLoadNew && cache.Asset != null && !(cache.Asset is Material))
                    {
                        onMainAssetOK(cache.Asset);
                    }
                    else if (async || EnablePauseFlag)
                    {
                        ResourceLoader.GetTaskQueue().AddCoroutineInMainThread(AsyncLoadAsset(assetBundle, onMainAssetOK, path));  
                    }
                    else
                    {
                        CheckDependBundlesInCache(path);
                        Object asset = assetBundle.Load("1");
                        if (asset == null)
                        {
                            Debug.LogWarning("Failed to Load asset with name '1' from: " + path);
                        }
                        if (m_bEnableLog)
                        {
                            Log(Time.frameCount + " AssetBundle.Load finish: " + path + "@ " + Time.realtimeSinceStartup);
                        }

                        ReloadProperty(asset);
                        onMainAssetOK(asset);
                    }   
                };  //end of onDependsOK

                // Without dependencies the main asset loads straight away.
                if (assetDepends == null || assetDepends.deps.Length == 0)
				{
					onDependsOK( null );
                }
                else
                {
                    // Each dependency callback counts this down and the last one continues, so the
                    // continuation runs once, after all of them.
                    int leftDependsCount = assetDepends.deps.Length;
                    ECAssetBundleHeader.BundleSpecialType specialType = assetDepends.specialType;
                    // Dependencies with a name (the shader or a texture slot) load at level None
                    // and keep their result by index. Dependencies without a name load at All and
                    // their result is dropped.
                    if (specialType == ECAssetBundleHeader.BundleSpecialType.Material)
                    {
                        // Special Process for material, load shader and texture seperately
                        Object[] dependAssets = new Object[ assetDepends.deps.Length ];
                        // Loads the material synchronously from the bundle, then assigns the
                        // shader (pinning it) and each texture by slot name. Failures are logged
                        // before the patched material is handed to onDependsOK.
                        System.Action onMaterialDependsOK = delegate ()
                        {
                            Material material = assetBundle.Load("1") as Material;
                            for (int i = 0; i < dependAssets.Length; ++i)
                            {
                                ECAssetBundleHeader.DepInfo depend = assetDepends.deps[i];
                                Object depAsset = dependAssets[i];
                                if (String.IsNullOrEmpty(depend.name))
                                {
                                }
                                else if (depend.name == "#MatShader$")
                                {
                                    Shader shader = depAsset as Shader;
                                    if (shader == null)
                                    {
                                        Debug.LogError("Failed to load shader bundle: " + depend.path + " for material: " + path);
                                    }
                                    else
                                    {
                                        material.shader = shader;
                                        Instance.m_donotReleaseAssetHolder[shader] = true;
                                    }
                                }
                                else
                                {
                                    Texture tex = depAsset as Texture;
                                    if (tex == null)
                                    {
                                        Debug.LogError("Failed to load texture bundle: " + depend.path + " for material: " + path);
                                    }
                                    else
                                    {
                                        material.SetTexture(depend.name, tex);
                                    }
                                }
                            }
                            ReloadProperty(material);
                            onDependsOK(material);
                        };
                        for (int i = 0; i < assetDepends.deps.Length; ++i)
						{
							// Copied so each closure captures its own index; a for-loop variable
							// is shared across iterations in C#.
							int dependIndex = i;
							ECAssetBundleHeader.DepInfo depend = assetDepends.deps[dependIndex];
							if (!String.IsNullOrEmpty(depend.name))
							{
                                LoadOrResolveResource(bAsync, depend.path, syncIO, createImmediate, ResolveLevel.None, delegate (Object dependAsset)
                                {
                                    PromptIfLoadDependFailed(path, dependAsset);
                                    dependAssets[dependIndex] = dependAsset;
                                    --leftDependsCount;
                                    if (leftDependsCount == 0)
                                    {
                                        onMaterialDependsOK();
                                    }
                                }, dependLevel + 1, parentPath);
                            }
							else
                            {
                                LoadOrResolveResource(bAsync, depend.path, syncIO, createImmediate, IncreaseResolveLevel(resolveLevel), delegate (Object dependAsset)
                                {
                                    PromptIfLoadDependFailed(path, dependAsset);
                                    --leftDependsCount;
                                    if (leftDependsCount == 0)
                                    {
                                        onMaterialDependsOK();
                                    }
                                }, dependLevel + 1, parentPath);
                            }
                        }
                    }
                    else if (assetDepends.manualAssets != null)
                    {
                        // This is a perf optimization, since many heads need only load its first level shader
                        Object[] dependAssets = new Object[assetDepends.deps.Length];
                        // Loads the root GameObject and, for each manual entry, finds the child,
                        // the renderer by index and the material by index. It assigns the shader
                        // and textures from dependAssets and then reapplies the material. Indices
                        // that are out of range are skipped, and a negative shaderDepIndex means
                        // no shader.
                        System.Action onManualAssetDependsOK = delegate ()
                        {
                            GameObject go = assetBundle.Load("1") as GameObject;

                            foreach (ECAssetBundleHeader.ManualAsset mAsset in assetDepends.manualAssets)
                            {
                                GameObject mgo = FindChildByIndices(go, mAsset.ChildIndices);
                                // Unity's bool conversion is false both for null and for destroyed
                                // objects.
                                if (mgo)
                                {
                                    Renderer[] renders = mgo.GetComponents<Renderer>();
                                    foreach (ECAssetBundleHeader.ManualRendererInfo mRenderer in mAsset.renderers)
                                    {
                                        if (mRenderer.RenderIndex < renders.Length)
                                        {
                                            Renderer render = renders[mRenderer.RenderIndex];
                                            Material[] materials = render.sharedMaterials;
                                            foreach (ECAssetBundleHeader.ManualMaterialInfo mMat in mRenderer.materials)
                                            {
                                                if (mMat.MaterialIndex < materials.Length)
                                                {
                                                    Material mat = materials[mMat.MaterialIndex];
                                                    if (mat == null)
                                                    {
                                                        continue;
                                                    }
                                                    if (mMat.shaderDepIndex >= 0 && mMat.shaderDepIndex < assetDepends.deps.Length)
                                                    {
                                                        Shader shader = dependAssets[mMat.shaderDepIndex] as Shader;
                                                        if (shader != null)
                                                        {
                                                            Instance.m_donotReleaseAssetHolder[shader] = true;
                                                            mat.shader = shader;
                                                        }
                                                        else
                                                        {
                                                            Debug.LogError("Failed to load shader for material: " + path);
                                                        }
                                                    }
                                                    foreach (ECAssetBundleHeader.ManualTextureInfo tex in mMat.textures)
                                                    {
                                                        if (tex.depIndex < assetDepends.deps.Length)
                                                        {
                                                            Texture texRes = dependAssets[tex.depIndex] as Texture;
                                                            if (texRes == null)
                                                            {
                                                                Debug.LogError("Failed to load texture bundle: " + tex.name + " for material: " + path);
                                                            }
                                                            else
                                                            {
                                                                mat.SetTexture(tex.name, texRes);
                                                            }
                                                        }
                                                    }
                                                    ReloadProperty(mat);
                                                }
                                            }
                                        } 
                                    }
                                }
                            }

                            onDependsOK(go);
                        };
                        for (int i = 0; i < assetDepends.deps.Length; ++i)
						{
							int dependIndex = i;
                            ECAssetBundleHeader.DepInfo depend = assetDepends.deps[dependIndex];
                            // Only these two marker names load at level None with their results
                            // kept by index; every other dependency loads at All.
                            if (depend.name == "#ManualTex$" || depend.name == "#MatShader$")
                            {
                                LoadOrResolveResource(bAsync, depend.path, syncIO, createImmediate, ResolveLevel.None, delegate (Object dependAsset)
                                {
                                    PromptIfLoadDependFailed(path, dependAsset);
                                    dependAssets[dependIndex] = dependAsset;
                                    --leftDependsCount;
                                    if (leftDependsCount == 0)
                                    {
                                        onManualAssetDependsOK();
                                    }
                                }, dependLevel + 1, parentPath);
                            }
							else
                            {
                                LoadOrResolveResource(bAsync, depend.path, syncIO, createImmediate, IncreaseResolveLevel(resolveLevel), delegate (Object dependAsset)
                                {
                                    PromptIfLoadDependFailed(path, dependAsset);
                                    if (dependAsset is Shader)
                                    {
                                        // A shader is pinned both by path and by object, so its
                                        // bundle and asset are never released and dependency
                                        // checks stop there.
                                        Instance.m_donotReleaseOrResolveDepResPathSet.Add(depend.path);
                                        Instance.m_donotReleaseAssetHolder[dependAsset] = true;
                                    }
                                    --leftDependsCount;
                                    if (leftDependsCount == 0)
                                    {
                                        onManualAssetDependsOK();
                                    }
                                }, dependLevel + 1, parentPath);
                            }
                        }
                    }
                    else
                    {
                        // General case: every dependency loads at All, and shader results are
                        // pinned the same way.
                        foreach (ECAssetBundleHeader.DepInfo depend in assetDepends.deps)
						{
                            LoadOrResolveResource(bAsync, depend.path, syncIO, createImmediate, IncreaseResolveLevel(resolveLevel), delegate (Object dependAsset)
                            {
                                PromptIfLoadDependFailed(path, dependAsset);
                                if (dependAsset is Shader)
                                {
                                    Instance.m_donotReleaseOrResolveDepResPathSet.Add(depend.path);
                                    Instance.m_donotReleaseAssetHolder[dependAsset] = true;
                                }
                                --leftDependsCount;
                                if (leftDependsCount == 0)
                                {
                                    onDependsOK(null);
                                }
                            }, dependLevel + 1, parentPath);
                        }
                    }
                }
            }; // end of onAssetBundleOK

            // A bundle that is still open is reused with bLoadNew false; its stored asyncLoadAsset
            // flag is combined with this request's bAsync.
            if (cache.AssetBundle != null)
            {
                onAssetBundleOK(false, cache.AssetBundle, cache.assetDepends, cache.asyncLoadAsset && bAsync);
            }
            else
            {

                System.Action<AssetBundle, ECAssetBundleHeader, bool> onLoadAssetBundle = delegate (AssetBundle assetBundle, ECAssetBundleHeader assetDepends, bool asyncLoadAsset)
                {
                    // Stored so that a later reuse of this open bundle can choose between
                    // LoadAsync and Load.
                    cache.asyncLoadAsset = asyncLoadAsset;
                    if (m_bEnableLog)
                    {
                        Log(Time.frameCount + " LoadAssetBundle finish: " + path + "@ " + Time.realtimeSinceStartup);
                    }
                    onAssetBundleOK(true, assetBundle, assetDepends, asyncLoadAsset && bAsync);
                };
                if (m_bEnableLog)
                {
                    Log(Time.frameCount + " LoadAssetBundle begin: " + path + "@ " + Time.realtimeSinceStartup);
                }
                // The async path goes through ResourceLoader's queue-based loader; the sync path
                // asks for an immediate bundle load.
                if (bAsync)
                {
                    ResourceLoader.AsyncLoadAssetBundle(path, syncIO, createImmediate, onLoadAssetBundle);
                }
                else
                {
                    ResourceLoader.LoadAssetBundleImmediate(path, onLoadAssetBundle);
                }
            }
        }

        private static void LogAsyncLoadFinish(string path)
        {
            if (m_bEnableLog)
            {
                // A begin time of -1 marks a cache hit, which is logged as cached instead of
                // timed.
                if (m_lastAsyncLoadBeginTime >= 0)
                {
                    float asyncLoadTime = Time.realtimeSinceStartup - m_lastAsyncLoadBeginTime;
                    if (asyncLoadTime >= 0)
                    {
                        m_totalAsyncLoadTime += asyncLoadTime;
                        Log(String.Format("AsyncLoad: {0} @ {1} ms", path, asyncLoadTime * 1000));
                    }
                    else
                    {
                        Log(String.Format("AsyncLoad: {0} @ ??? ms", path));
                    }
                }
                else
                {
                    Log(String.Format("AsyncLoad: {0} (cached)", path));
                }
            }
        }

        /// <summary>
        /// Async entry. A cache hit refreshes the LRU and calls back inside this call, without
        /// touching the depended or loading counters. A miss starts a top-level async load.
        /// </summary>
        private static void AsyncLoadOrResolveResourceInternal(string path, bool syncIO, bool createImmediate, ResolveLevel resolveLevel, System.Action<Object> onLoadFinish)
        {
            AssetCache cache;
            Object asset = GetResourceInCache(path, resolveLevel, out cache);
            if (asset != null)
            {
                if (m_bEnableLog)
                {
                    m_lastAsyncLoadBeginTime = -1;
                }

                Instance.RefreshLRUAccessTimeRecursively(cache);
                LogAsyncLoadFinish(path);
                ProtectedOnLoadFinish(path, onLoadFinish, asset);
            }
            else
            {
                if (m_bEnableLog)
                {
                    Log(Time.frameCount + " LoadOrResolveResource called " + path + "@ " + Time.realtimeSinceStartup);
                }

                LoadOrResolveResource(true, path, syncIO, createImmediate, resolveLevel, onLoadFinish, 0, String.Empty);
            }
        }

        /// <summary>
        /// Creates on first use a separate queue whose action count limit is 2, and posts onFinish
        /// to it.
        /// </summary>
        private static void AsyncFinishLoading(System.Action onFinish)
        {
            if (m_finishLoadingTaskQueue == null)
            {
                m_finishLoadingTaskQueue = new TaskQueue("AsyncFinishLoading");
                m_finishLoadingTaskQueue.ActionCountLimit = 2;
            }
            m_finishLoadingTaskQueue.AddActionInMainThread(onFinish);
        }

		/// <summary>
		/// Results keep the order of pathArr, and onLoadFinish runs once, after the last load
		/// finishes. An empty array never calls onLoadFinish, and a null onLoadFinish is tolerated.
		/// </summary>
		public static void AsyncLoadResource(string [] pathArr, bool syncIO, bool createImmediate, System.Action<Object[]> onLoadFinish)
		{
			int leftResourceCount = pathArr.Length;
			Object [] resultArr = new Object[ pathArr.Length ];
			for ( int i = 0; i < pathArr.Length; ++i )
			{
				int resIndex = i;
                string path = pathArr[resIndex];
                AsyncLoadResource(path, syncIO, createImmediate, delegate (Object asset)
                {
                    --leftResourceCount;
                    resultArr[resIndex] = asset;

                    if (leftResourceCount == 0)
                    {
                        if (onLoadFinish != null)
        					{
                            onLoadFinish(resultArr);
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Returns true without inspecting the cache; the recursive check is in
        /// CheckDependBundlesInCache_inner.
        /// </summary>
        public static bool CheckDependBundlesInCache(string path)
        {
            return true;
        }

        /// <summary>
        /// Fails with an error naming rootPath when the path is not cached, its bundle is closed,
        /// or the bundle lacks the asset "1". Otherwise it recurses into dependencies unless the
        /// path is pinned, and needs assetDepends on each visited cache.
        /// </summary>
        public static bool CheckDependBundlesInCache_inner(string path, string rootPath)
        {
            ResourceManager _this = Instance;
            AssetCache cache;
            if (!_this.m_assetCacheMap.TryGetValue(path, out cache))
            {
                Debug.LogError("CheckDependBundlesInCache failed when loading: " + rootPath + ", resource not in cache: " + path);
                return false;
            }
            if (cache.AssetBundle == null)
            {
                Debug.LogError("CheckDependBundlesInCache failed when loading: " + rootPath + ", asset bundle not open: " + path);
                return false;
            }
            if (!cache.AssetBundle.Contains("1"))
            {
                 Debug.LogError("CheckDependBundlesInCache failed when loading: " + rootPath + ", missing asset with name '1': " + path);
                return false;               
            }

            if (!_this.m_donotReleaseOrResolveDepResPathSet.Contains(path))
            {
                foreach (ECAssetBundleHeader.DepInfo di in cache.assetDepends.deps)
                {
                    bool ret = CheckDependBundlesInCache_inner(di.path, rootPath);
                    if (!ret)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

		/// <summary>
		/// Counts entries whose weakly held asset is still alive, scanning the whole map on each
		/// read.
		/// </summary>
		public static int AssetCacheSize
		{
			get
			{
				int count = 0;
				foreach ( var kv in Instance.m_assetCacheMap )
				{
					AssetCache cache = kv.Value;
					if (cache.Asset != null)
					{
						count += 1;
					}
				}
				return count;
			}
		}

        /// <summary>
        /// Counts entries whose bundle is still open.
        /// </summary>
        public static int AssetBundleCacheSize
        {
            get
            {
                int count = 0;
                foreach (var kv in Instance.m_assetCacheMap)
                {
                    AssetCache cache = kv.Value;
                    if (cache.AssetBundle != null)
                    {
                        count += 1;
                    }
                }
                return count;
            }
        }

		/// <summary>
		/// Number of objects pinned in the strong holder.
		/// </summary>
		public static int DonotReleaseCacheSize
		{
			get
			{
				return Instance.m_donotReleaseAssetHolder.Count;
			}
		}

		/// <summary>
		/// Stored lower-cased but with backslashes unchanged, while the query matches its argument
		/// as given, so callers should pass paths in UnifyPath form.
		/// </summary>
		public static void AddDonotReleaseOrResolveDepResPath(string path)
		{
            Instance.m_donotReleaseOrResolveDepResPathSet.Add(path.ToLower());
        }

        public static bool IsDonotReleaseOrResolveDepResPath(string path)
        {
            return Instance.m_donotReleaseOrResolveDepResPathSet.Contains(path);
        }


        public static void AddForceSepFileResPath(string path)
        {
            Instance.m_forceSepFileResPathSet.Add(path.ToLower());
        }

        public static bool IsForceSepFileResPath(string path)
        {
            return Instance.m_forceSepFileResPathSet.Contains(path);
        }

        /// <summary>
        /// Closes the bundle of every cache whose asset has been collected, ignoring in-flight
        /// counts and keep flags.
        /// </summary>
        public static void UnloadUnusedResources()
        {
            foreach (var kv in Instance.m_assetCacheMap)
            {
                AssetCache cache = kv.Value;
                cache.UnloadUnusedAssetBundle();
            }
        }

        /// <summary>
        /// While this is true, new top-level async loads wait in WaitForUnloadUnusedAssets; every
        /// Inc must be matched by a Dec.
        /// </summary>
        public static bool IsUnloadingUnusedAssets
        {
            get
            {
                return m_UnloadingUnusedAssetsCount > 0;
            }
        }

        public static void IncUnloadingUnusedAssetsCount()
        {
            ++m_UnloadingUnusedAssetsCount;
        }

        public static void DecUnloadingUnusedAssetsCount()
        {
            --m_UnloadingUnusedAssetsCount;

        }

        /// <summary>
        /// True while any top-level load is between its start and its finishing wrapper.
        /// </summary>
        public static bool IsLoadingResource
        {
            get
            {
                return m_LoadingResourceCount > 0;
            }
        }

        public static void IncLoadingResourceCount()
        {
            ++m_LoadingResourceCount;
        }

        public static void DecLoadingResourceCount()
        {
            --m_LoadingResourceCount;
        }

        public static void PrintResLoadStatus()
        {
            Debug.LogWarning(string.Format("LoadingCount = {0}, UnloadingCount = {1}", m_LoadingResourceCount, m_UnloadingUnusedAssetsCount));
        }

        /// <summary>
        /// Logs the path of every cache whose bundle is open.
        /// </summary>
        public static void PrintAllResources()
        {
            StringBuilder sb = new StringBuilder();
            foreach (var kv in Instance.m_assetCacheMap)
            {
                AssetCache cache = kv.Value;
                if (cache.AssetBundle != null)
                {
                    sb.AppendLine(string.Format("{0}", kv.Key));
                }
            }
            Debug.LogWarning("Cached Bundle: \n" + sb);
        }

        /// <summary>
        /// Logs the path of every cache whose asset is still alive.
        /// </summary>
        public static void PrintAllAsset()
        {
            StringBuilder sb = new StringBuilder();
            foreach (var kv in Instance.m_assetCacheMap)
            {
                AssetCache cache = kv.Value;
                Object asset = cache.Asset;
                if (asset != null)
                {
                    sb.AppendLine(string.Format("{0}", kv.Key));
                }
            }
            Debug.LogWarning("Cached Asset: \n" + sb);
        }

        /// <summary>
        /// Counts the live cached assets that match pred.
        /// </summary>
        public static int GetResourceCacheCount(Func<Object, bool> pred)
        {
            int count = 0;
            foreach (var kv in Instance.m_assetCacheMap)
            {
                AssetCache cache = kv.Value;
                Object asset = cache.Asset;
                if (asset != null)
                {
                    if (pred(asset))
                    {
                        count += 1;
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// Pins are cleared first so the assets can be collected. Then every bundle is closed,
        /// every weak target is dropped and the map is emptied.
        /// </summary>
        public static void UnloadAllResources()
		{
            Instance.m_donotReleaseAssetHolder.Clear();
			foreach ( var kv in Instance.m_assetCacheMap )
			{
				AssetCache cache = kv.Value;
				cache.Unload();
			}
			Instance.m_assetCacheMap.Clear();
		}

        /// <summary>
        /// Every call appends a frame-prefixed line to m_logs; m_bPrintLog also sends it to the
        /// Unity console.
        /// </summary>
        private static void Log(string str)
        {
            string logStr = string.Format("F{0}: {1}", Time.frameCount, str);
            m_logs.AppendLine(logStr);
            if (m_bPrintLog)
            {
                Debug.Log(logStr);
            }
        }

        private static bool m_bEnableLog = false;
        private static bool m_bPrintLog = false;
        private static StringBuilder m_logs = new StringBuilder();
        private static float m_lastAsyncLoadBeginTime = 0.0f;
        private static float m_totalAsyncLoadTime = 0.0f;
        private static float m_lastLoadBeginTime = 0.0f;
        private static float m_totalLoadTime = 0.0f;
        private static float m_lastCreateFromMemoryImmediateBeginTime = 0.0f;
        private static float m_totalCreateFromMemoryImmediateTime = 0.0f;
        /// <summary>
        /// The print flag is always updated. The rest runs only when bEnable changes: enabling
        /// clears the buffer and resets the totals, with the async begin time set to -1, and
        /// disabling appends the total times.
        /// </summary>
        public static void EnableLog(bool bEnable, bool bPrint)
        {
            m_bPrintLog = bPrint;

            if (bEnable == m_bEnableLog)
            {
                return;
            }

            m_bEnableLog = bEnable;
            if (bEnable)
            {
                m_logs.Remove(0, m_logs.Length);
                m_logs.AppendLine("===========Reslog==========");             
                m_totalAsyncLoadTime = 0.0f;
                m_lastAsyncLoadBeginTime = -1;
                m_totalLoadTime = 0.0f;
                m_totalCreateFromMemoryImmediateTime = 0.0f;
            }
            else
            {
                m_logs.AppendFormat("total load time: {0} ms", m_totalLoadTime * 1000);
                m_logs.AppendLine();
                m_logs.AppendFormat("total async load time: {0} ms", m_totalAsyncLoadTime * 1000);
                m_logs.AppendLine();
                m_logs.AppendFormat("total CreateFromMemoryImmediate time: {0} ms", m_totalCreateFromMemoryImmediateTime * 1000);
                m_logs.AppendLine();
            }
        }

        public static string GetLog()
        {
            return m_logs.ToString();
        }

        /// <summary>
        /// Begin and end share one timestamp, so nested pairs overwrite each other's start time.
        /// </summary>
        public static void LogCreateFromMemoryImmediateBegin()
        {
            if (m_bEnableLog)
            {
                m_lastCreateFromMemoryImmediateBeginTime = Time.realtimeSinceStartup;
            }
        }

        /// <summary>
        /// Adds the elapsed time since the last begin to the running total and logs it in
        /// milliseconds.
        /// </summary>
        public static void LogCreateFromMemoryImmediateEnd(string path)
        {
            if (m_bEnableLog)
            {
                float time = Time.realtimeSinceStartup - m_lastCreateFromMemoryImmediateBeginTime;
                m_totalCreateFromMemoryImmediateTime += time;
                Log(string.Format("{0} CreateFromMemoryImmediate: {1} @ {2} ms", Time.frameCount, path, time * 1000));
            }
        }
    }
}
