/*
 * Pools effect objects per prefab name so that repeated effects reuse loaded assets and scene
 * objects. FxCacheMan.RequestFx limits how many FxOne objects are live, evicting by priority. It
 * then finds or creates one FxCache per name, which loads the prefab asynchronously, and hands out
 * a pooled FxOne bound to that cache through Touch. Play and stop events from the FxOne reach the
 * FxCache, which parents a reused or newly instantiated prefab copy under it and defers plays made
 * while loading; end events return the FxOne to FxCacheMan's unused pool. FxCacheMan.Update
 * periodically destroys idle caches and trims that pool.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//缓存的资源，用于加速fx的播放
public class FxCache : MonoBehaviour {
    /// <summary>
    /// Stays -1 when the prefab has no FxDuration; FxOnes whose own mDuration is negative take this
    /// value.
    /// </summary>
    public float mDuration = -1.0f;   //fx文件的duration
    public string m_name = null;  //prefab的名字
    bool m_loading = true;     //资源是否正在加载
    /// <summary>
    /// Raised by each successful Touch and lowered in OnFxLifeEndHandler; FxCacheMan.Update only
    /// frees a cache when this is zero.
    /// </summary>
    public int m_usedCount = 0;        //当前被一共被申请的特效数量
    /// <summary>
    /// Set when a bound FxOne ends; an unused cache is destroyed once 10 seconds have passed since
    /// this time.
    /// </summary>
    [NonSerialized]
    public float lastReleaseTime;
    GameObject m_asset = null;    //资源	

    /// <summary>
    /// Filled by OnPlay while m_loading is true; the load callback either plays or stops each entry
    /// and then clears the list.
    /// </summary>
    List<FxOne> m_deferGetFx = new List<FxOne>(); //在加载prefab的时候需要播放的fx

    bool m_destroy = false;      //是否destroy

    /// <summary>
    /// Called before FxCacheMan destroys this cache; the flag makes a load that finishes later stop
    /// its deferred fxs instead of playing them.
    /// </summary>
    public void SetDestroy() {
        List<FxOne> list = new List<FxOne>();
        // Loops over a copy so removals from m_deferGetFx during Stop cannot break the
        // enumeration.
        list.AddRange(m_deferGetFx);
        foreach (FxOne fx in list) {
            fx.Stop();
        }
        m_deferGetFx.Clear();
        m_destroy = true;
    }

    Transform mTrans;
    void Awake() {
        mTrans = transform;
    }

    void OnDestroy() {
        m_destroy = true;
    }

    //加载资源
    public void InitWithPrefab(string name) {
        m_name = name;

        // Runs when the load finishes; m_loading is cleared first, so any OnPlay from here on
        // instantiates instead of deferring.
        AssetUtility.ResourceManager.AsyncLoadResourceAndCleanUp(name, false, false, delegate (UnityEngine.Object asset) {

            //这个时候加载完毕
            m_asset = asset as GameObject;
            m_loading = false;

            List<FxOne> list = new List<FxOne>();
            list.AddRange(m_deferGetFx);

            // Covers a failed load or a cache destroyed during the load; with m_asset null, later
            // Touch calls also return false.
            if (asset == null || m_destroy) {
                foreach (FxOne fx in list) {
                    fx.Stop();
                }

                m_deferGetFx.Clear();
                return;
            }

            FxDuration scriptDur = m_asset.GetComponent<FxDuration>();
            if (scriptDur != null) {
                mDuration = scriptDur.duration;
            }

            // Fxs stopped while waiting were already removed by OnStop, so only entries still in
            // the list are handled here.
            foreach (FxOne fx in list) {
                if (fx.IsPlaying()) {
                    float dur = fx.mDuration < 0
                        ? mDuration
                        : fx.mDuration;
                    // A negative duration means the fx runs until stopped. Example: started at 3.0
                    // with dur 2.0: a load finishing at 4.5 plays it with a 0.5 s timer, one
                    // finishing at 5.5 stops it.
                    if (dur < 0 || fx.GetStartTime() + dur > Time.time) {
                        fx.PlayDo();

                        //如果隐藏
                        if (fx.mFx != null && FxCacheMan.Instance.RenderHide)
                            LuaInterface.LuaStatic.RenderHide(fx.mFx, true);
                        //设置timer
                        if (dur > 0) {
                            // The timer gets only the remaining time, not the full duration,
                            // because the fx is late by the load time.
                            float left = fx.GetStartTime() + dur - Time.time;
                            fx.SetInvoke(left);
                        }
                    } else {
                        fx.Stop();
                    }
                }
                else {
                    fx.Stop();
                }
            }
            m_deferGetFx.Clear();
        });
    }

    /// <summary>
    /// Installed by Touch; undoes the binding and releases the FxOne to FxCacheMan, pooling it
    /// unless isDestroy says it is being destroyed.
    /// </summary>
    void OnFxLifeEndHandler(FxOne fxone, bool isDestroy) {
        m_usedCount--;
        fxone.SetEndHandler(null);
        fxone.SetPlayOrStopHandler(null);

        lastReleaseTime = Time.time;

        m_deferGetFx.Remove(fxone);
        if (!isDestroy) {
            FxCacheMan.Instance.GiveBack(fxone);
        } else {
            FxCacheMan.Instance.RemoveFx(fxone);
        }
    }

    /// <summary>
    /// Binds a FxOne to this cache; it returns false only after a finished load that yielded no
    /// GameObject, and a false result leaves no handlers set.
    /// </summary>
    public bool Touch(FxOne fxone) {
        fxone.mName = m_name;
        fxone.SetEndHandler(null);
        fxone.SetPlayOrStopHandler(null);

        //如果加载过程中失败，丢弃fxone
        if (!m_loading && m_asset == null) {
            return false;
        }
        m_usedCount++;
        fxone.SetEndHandler(OnFxLifeEndHandler);
        fxone.SetPlayOrStopHandler(FxEventHandler);

        return true;
    }

    void FxEventHandler(FxOne fxone, FXEVENT_ENUM fxevent) {
        if (fxevent == FXEVENT_ENUM.PLAY) {
            OnPlay(fxone);
        }
        else if (fxevent == FXEVENT_ENUM.STOP) {
            OnStop(fxone);
        }
    }

    /// <summary>
    /// While loading, the play is only recorded; otherwise the first pooled child is reused before
    /// a new copy of the prefab is made.
    /// </summary>
    void OnPlay(FxOne fxone) {
        if (m_loading) {
            m_deferGetFx.Add(fxone);
        }
        else {
            GameObject fx = null;
            if (mTrans.childCount > 0) {
                fx = mTrans.GetChild(0).gameObject;
                fx.SetActive(true);
            }
            else {
                fx = GameObject.Instantiate(m_asset) as GameObject;
            }
            // Local transform is reset so the effect sits exactly at the FxOne's position,
            // rotation and scale.
            fx.transform.parent = fxone.transform;

            fx.transform.localPosition = Vector3.zero;
            fx.transform.localRotation = Quaternion.identity;
            fx.transform.localScale = Vector3.one;
            fxone.mFx = fx;

            // The prefab's own layer is kept so OnStop can restore it before the object is pooled
            // again.
            fxone.mOldLayer = fx.gameObject.layer;
            if (fxone.gameObject.layer != 0) {
                LuaInterface.LuaStatic.SetLayer(fx, fxone.gameObject.layer, true);
            }

            if (FxCacheMan.Instance.RenderHide)
                LuaInterface.LuaStatic.RenderHide(fx, true);

            // Only fills in the duration when the FxOne did not set one, so a per-request duration
            // wins.
            if (fxone.mDuration < 0) {
                fxone.mDuration = this.mDuration;
                fxone.SetInvoke(mDuration);
            }
        }
    }

    /// <summary>
    /// A stop during loading just drops the deferred play; afterwards the effect object goes back
    /// under this cache, inactive, ready for the next OnPlay.
    /// </summary>
    void OnStop(FxOne fxone) {
        if (m_loading) {
            m_deferGetFx.Remove(fxone);
        }
        else {
            if (fxone.mFx != null) {
                if (fxone.gameObject.layer != 0) {
                    LuaInterface.LuaStatic.SetLayer(fxone.mFx, fxone.mOldLayer, true);
                }
                fxone.mFx.transform.parent = mTrans;
                fxone.mFx.SetActive(false);
                fxone.mFx = null;
            }
        }
    }
}


/// <summary>
/// Singleton owning every FxCache (under "assets") and every FxOne, live ones directly under it and
/// pooled ones under "unused FxOne".
/// </summary>
public class FxCacheMan : MonoBehaviour {

    //所有的buff prefab
    Dictionary<string, FxCache> m_fxCaches = new Dictionary<string, FxCache>();

    //尚未回收的fxone
    List<FxOne> m_fxs = new List<FxOne>();

    //fxone的缓存
    Transform m_unusedFxOne;

    //fxone assets的缓存
    Transform m_fxAssets;

    /// <summary>
    /// Values of zero or below are ignored, keeping the last valid limit.
    /// </summary>
    public int maxFxCount {
        get { 
            return m_maxFxones; 
        }
        set { 
            if (value > 0)
                m_maxFxones = value; 
        }
    }

    public int maxUnusedFxCount {
        get { 
            return m_maxUnusedFxs; 
        }
        set { 
            if (value > 0)
                m_maxUnusedFxs = value; 
        }
    }

    int m_maxFxones = 20;
    int m_maxUnusedFxs = 20;

    static FxCacheMan s_instance = null;
    /// <summary>
    /// Finds an existing instance in the scene, or creates one on a new GameObject.
    /// </summary>
    public static FxCacheMan Instance {
        get {
            if (s_instance == null) {
                s_instance = GameObject.FindObjectOfType(typeof(FxCacheMan)) as FxCacheMan;
                if (s_instance == null) {

                    s_instance = new GameObject("FxCacheMan").AddComponent<FxCacheMan>();
                }
            }
            return s_instance;
        }
    }

    bool mRenderHide = false;
    public bool RenderHide {
        get {
            return mRenderHide;
        }
        set {
            mRenderHide = value;
        }
    }

    static int m_lodLevel = 10;
    static int mHighLodLevel = 10;
    static int mMidLodLevel = 5;
    public static int lodLevel {
        get {
            return m_lodLevel;
        }
        // Maps the level to LodIndex with the default thresholds 10 and 5: 12 gives 1, 7 gives 0,
        // 3 gives -1. Negative values are ignored.
        set {
            if (value >= 0) {

                m_lodLevel = value;
                if (m_lodLevel >= mHighLodLevel) {
                    mCurLodIndex = 1;
                }
                else if (m_lodLevel >= mMidLodLevel) {
                    mCurLodIndex = 0;
                }
                else {
                    mCurLodIndex = -1;
                }
            }
        }
    }

    /// <summary>
    /// Changing a threshold does not recompute LodIndex; that happens only when lodLevel is set
    /// again.
    /// </summary>
    public static int HighLodLevel
    {
        get { return mHighLodLevel; }
        set { mHighLodLevel = value; }
    }

    public static int MidLodLevel
    {
        get { return mMidLodLevel; }
        set { mMidLodLevel = value; }
    }

    
    /// <summary>
    /// Rows are indexed by LodIndex 0 or 1, and columns by a cost level from 0 to 2.
    /// </summary>
    private static int[,] mMaxLodCostLevelCount = new int[,]{{5,3,1},{5,3,1}};      //在不同的lod水平下特效所允许的最大值
    private static int[,] mCurLodCostLevelCount = new int[2,3];      //当前在两种lod水平的级别下播放的特效数量
    private static int mCurLodIndex = 1;        //当前lod的档次 {-1, 0, 1}
    public static int LodIndex
    {
        get { return mCurLodIndex; }
    }

    public static int GetMaxLodCostLevelCount(int lodIndex, int costIndex)
    {
        return mMaxLodCostLevelCount[lodIndex, costIndex];
    }
    public static void SetMaxLodCostLevelCount(int lodIndex, int costIndex, int count)
    {
        mMaxLodCostLevelCount[lodIndex, costIndex] = count;
    }

    public static int GetCurLodCostLevelCount(int lodIndex, int costIndex)
    {
        return mCurLodCostLevelCount[lodIndex, costIndex];
    }
    public static void SetCurLodCostLevelCount(int lodIndex, int costIndex, int count)
    {
        mCurLodCostLevelCount[lodIndex, costIndex] = count;
    }

    // Use this for initialization
    void Awake() {
        GameObject obj = new GameObject("unused FxOne");
        m_unusedFxOne = obj.transform;
        m_unusedFxOne.parent = this.transform;

        obj = new GameObject("assets");
        m_fxAssets = obj.transform;
        m_fxAssets.parent = this.transform;
    }

    void Start() {
    }

    // Update is called once per frame
    void Update() {
        // Cleanup runs once every 60 frames.
        if (0 == (Time.frameCount % 60)) {
            //检查每个缓存是否是过期，把过期的删除
            for (int i = 0; i < m_fxAssets.childCount; ++i) {
                Transform child = m_fxAssets.GetChild(i);
                FxCache cache = child.GetComponent<FxCache>();
                if (cache.m_usedCount == 0 && (Time.time - cache.lastReleaseTime) >= 10) {
                    m_fxCaches.Remove(cache.gameObject.name);
                    cache.SetDestroy();
                    GameObject.Destroy(cache.gameObject);
                    break;
                }
            }

            // Only pooled FxOnes beyond m_maxUnusedFxs are destroyed, taking them from the front
            // of the child list.
            int fxUnuseCount = m_unusedFxOne.childCount - m_maxUnusedFxs;
            if (fxUnuseCount > 0) {
                GameObject[] objs = new GameObject[fxUnuseCount];
                for (int i = 0; i < fxUnuseCount; ++i) {
                    objs[i] = m_unusedFxOne.GetChild(i).gameObject;
                }
                for (int i = 0; i < objs.Length; ++i) {
                    GameObject.Destroy(objs[i]);
                }
            }
        }
    }

    //请求一个fx，当fx播放完毕之后，自动缓存
    public FxOne RequestFx(string name, int priority) {

        // Eviction is considered only when tracked fxs exceed the limit, and then only non-Stable
        // ones count.
        if (m_fxs.Count > m_maxFxones) {
            int maxPriority = -1; //最低的priority
            int count = 0;
            for (int i = 0; i < m_fxs.Count; ++i) {
                FxOne fx = m_fxs[i];
                if (fx.Stable) {
                    continue;
                }
                // A larger number means a lower priority, so this finds the least important
                // non-Stable fx.
                if (fx.priority > maxPriority) {
                    maxPriority = fx.priority;
                }
                count++;
            }
            if (count > m_maxFxones) {
                //如果优先级比fx池中的fx低，则不播放
                if (priority >= maxPriority) {
                    return null;
                }

                for (int j = 0; j < m_fxs.Count; ++j) {
                    FxOne fx = m_fxs[j];
                    // A destroyed entry is dropped instead, and nothing else is evicted on this
                    // call.
                    if (fx == null) {
                        m_fxs.Remove(fx);
                        break;
                    }

                    if (fx.Stable) {
                        continue;
                    }

                    if (fx.priority >= priority) {
                        m_fxs.Remove(fx);
                        if (fx != null) {
                            fx.Stop();
                        }
                        break;
                    }
                }
            }
        }

        FxCache cache = null;
        // The first request for a name creates its cache and starts the load; later requests reuse
        // it.
        if (!m_fxCaches.TryGetValue(name, out cache)) {
            cache = new GameObject(name).AddComponent<FxCache>();
            cache.transform.parent = m_fxAssets;
            m_fxCaches[name] = cache;
            cache.transform.position = Vector3.zero;
            cache.transform.localScale = Vector3.one;
            cache.transform.rotation = Quaternion.identity;
            cache.InitWithPrefab(name);
            // The cache object is made inactive after setup, so pooled effect objects parented
            // under it stay hidden.
            cache.gameObject.SetActive(false);
        }


        FxOne fxone = GetFxOneFromCache();
        fxone.priority = priority;
        // A cache whose load failed rejects the FxOne, which goes straight back to the pool.
        if (!cache.Touch(fxone)) {
            GiveBack(fxone);
            return null;
        }

        return fxone;
    }

    /// <summary>
    /// Reuses the first pooled FxOne or creates one, resets its layer, transform and name, and
    /// tracks it in m_fxs.
    /// </summary>
    FxOne GetFxOneFromCache() {
        FxOne fxone = null;

        if (m_unusedFxOne.childCount > 0) {
            Transform go = m_unusedFxOne.GetChild(0);
            fxone = go.GetComponent<FxOne>();
            go.parent = this.transform;
        }
        else {
            GameObject obj = new GameObject("fx");
            obj.transform.parent = this.transform;
            fxone = obj.gameObject.AddComponent<FxOne>();
        }

        fxone.gameObject.layer = 0;
        fxone.transform.position = Vector3.zero;
        fxone.transform.localScale = Vector3.one;
        fxone.transform.rotation = Quaternion.identity;
        fxone.gameObject.name = "fx";
        m_fxs.Add(fxone);
        return fxone;
    }

    /// <summary>
    /// Removes the FxOne from m_fxs at once so the limit check in RequestFx no longer counts it,
    /// then parks it inactive in the unused pool.
    /// </summary>
    public void GiveBack(FxOne fxone) {
        //if we has destroy fx because of some case(e.g. lag) , remove from fx list immediately , don't wait destroy call back (it is late by one or more frames).
        RemoveFx(fxone);

        fxone.gameObject.name = "fx_del";
        fxone.transform.parent = m_unusedFxOne;
        fxone.gameObject.SetActive(false);
    }

    /// <summary>
    /// Stops tracking the FxOne without pooling it; used when it is being destroyed.
    /// </summary>
    public void RemoveFx(FxOne fxone) {
        m_fxs.Remove(fxone);
    }
}
