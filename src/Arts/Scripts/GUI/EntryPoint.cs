/*
 * Boots the game and drives it each frame. Awake sets up logging and a fresh Lua state, resolves
 * the asset and Lua paths, then starts InitGameCoroutine. That coroutine plays two intro movies,
 * shows an update background, runs the update routine and then InitGame. InitGame preloads Lua,
 * passes configuration and filters to it, and calls StartGame. Once m_bInited is set, Update and
 * LateUpdate tick the C# timer lists, ECGame and the Lua TickGame/LateTickGame globals.
 * EntryPointParam reads paths from the singleton that Awake assigns.
 */
using UnityEngine;

using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

using LuaInterface;

using AssetUtility;
using PatcherSpace;

/// <summary>
/// Static forwarders to EntryPoint.Instance. Instance stays null until an EntryPoint runs Awake, so
/// reading either property earlier throws a NullReferenceException.
/// </summary>
public static class EntryPointParam
{
	public static string AssetsPath
	{
		get { return EntryPoint.Instance.AssetsPath; }
	}

	public static string BackupAssetsPath
	{
		get { return EntryPoint.Instance.BackupAssetsPath; }
	}
}

public class EntryPoint : MonoBehaviour
{
    /// <summary>
    /// SetupEntryPointConfig pushes these values to Lua as plain integers, so the numeric values
    /// are what Lua sees.
    /// </summary>
    public enum LuaCheckLevelEnum
    {
        None = 0,
        Limited = 1,
        Strict = 2,
    }

    // internal switch used in the development build
    [HideInInspector]
    public bool NoProgramUpdate = false;
    /// <summary>
    /// NoProgramUpdate, NoResourceUpdate, ForceEvaluation, ForceGuest, SepFile, CreateConsole and
    /// LuaCheckingLevel are all overwritten from EntryPointConfig by InitEntryPointConfigs during
    /// Awake, so serialized values for them are replaced before use.
    /// </summary>
    [HideInInspector]
    public bool NoResourceUpdate = false;
    /// <summary>
    /// UserName, Password, ServerIP and ServerPort are handed, in that order, to the Lua global
    /// SetUserName in InitGame.
    /// </summary>
    public string UserName = "";
    public string Password = "";
    public string ServerIP = "";
    public int ServerPort = 0;
    [HideInInspector]
    public bool SepFile = false;
    /// <summary>
    /// SetupPath replaces an empty value with Application.persistentDataPath and prefixes
    /// Application.dataPath plus "/" to a value starting with "./" or "../".
    /// </summary>
    public string AssetsPath = "";
    /// <summary>
    /// If empty, SetupPath sets this to AssetsPath. A relative value is appended to AssetsPath,
    /// e.g. "./lua" with AssetsPath "/data" becomes "/data/./lua". InitGame then copies it into
    /// LuaStatic.BaseDir.
    /// </summary>
    public string LuaPath = "";
    /// <summary>
    /// SetupPath always overwrites this with GetResBaseFullPath, so an inspector value has no
    /// effect.
    /// </summary>
    public string BackupAssetsPath = "";
    [HideInInspector]
    public bool ForceGuest = false;
    [HideInInspector]
    public bool ForceEvaluation = false;
    [HideInInspector]
    public LuaCheckLevelEnum LuaCheckingLevel = LuaCheckLevelEnum.Strict;
    public bool EnableQProfilerModule = true;
    public int ProfilerPort = 9066;
    public bool WriteLogFile = false;
    [HideInInspector]
    public ECLogLevel WriteLogLevel = ECLogLevel.Info;
    [HideInInspector]
    public bool CreateConsole = false;
    /// <summary>
    /// PlayFullScreenMovie sets IsPlayingMovie, OnApplicationPause sets PauseOnceAfterPlayMovie,
    /// and WaitPlayMoviePause clears both together once both are true.
    /// </summary>
    private static bool PauseOnceAfterPlayMovie = false;
    private static bool IsPlayingMovie = false;

    /// <summary>
    /// Written at the start of each initialized Update. LateUpdate reuses DeltaTime from the same
    /// frame.
    /// </summary>
    public static float CurTime;
    public static float DeltaTime;

    static EntryPoint m_instance;
    public static EntryPoint Instance
    {
        get { return m_instance; }
    }

    // controls the debug library
    public bool DebugFlag;
    /// <summary>
    /// ShowStatGUI draws this only when DebugFlag is also set and the string is not null.
    /// </summary>
    public static string DebugString;
    /// <summary>
    /// When non-empty, OnGUI draws this with its top-left corner at the screen centre.
    /// </summary>
    public string CustomString;

    /// <summary>
    /// Folder name used by GetResBaseFullPath when the OBB is not used.
    /// </summary>
    public static string GetResBaseRelativePath()
    {
        return "res_base";
    }

    private static string GetResBaseFullPath()
    {
        AndroidJavaClass cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject ao = cls.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject obbObject = ao.Get<AndroidJavaObject>("obbManager");
        bool enabled = obbObject.Call<bool>("isEnabled");
        bool available = obbObject.Call<bool>("isAvailable");

        if (enabled && available)
        {
           return "obb:/";
        }
        else
        {
            return "assets://" + GetResBaseRelativePath();
        }
    }

    /// <summary>
    /// The normal list is ticked in Update and the late list in LateUpdate. Start registers both
    /// with this GameObject.
    /// </summary>
    ECTimerList m_TimerList = new ECTimerList();
    ECTimerList m_LateTimerList = new ECTimerList();

    public int GetGlobalTimerCount()
    {
        return m_TimerList.GetEnableCount();
    }

    public int GetGlobalLateTimerCount()
    {
        return m_LateTimerList.GetEnableCount();
    }

    /// <summary>
    /// Set only as the last step of InitGame, after StartGame. Until then Update, LateUpdate and
    /// the Lua pause callback skip game logic.
    /// </summary>
    private bool m_bInited = false;
    /// <summary>
    /// Private and static, and no code in this class clears it. After SetReleaseAllFlag, the next
    /// initialized Update tears everything down.
    /// </summary>
    private static bool m_bReleaseAllFlag = false;

    public static void SetReleaseAllFlag()
    {
        m_bReleaseAllFlag = true;
    }

    //lua profiler
    private bool mLuaProfiler = false;

    //stat fps
    private bool IsShowFPS = false;
    /// <summary>
    /// Zero is a sentinel meaning "start a new FPS measurement window on the next OnShowFPS".
    /// </summary>
    private float lastFPSTime = 0;
    private string curFPS = string.Empty;
    private int curFrameCount = 0;

    private bool IsShowStat = false;
    struct Stat_Info
    {
        public Rect rc;
        public string info;
    };
    private List<Stat_Info> m_StatInfoList = new List<Stat_Info>();
    private bool IsShowMemAlloc = false;

    GameObject m_gameUpdatebackgroundDialog = null;

    public void SetLuaProfilerState(bool start)
    {
        mLuaProfiler = start;
    }

    /// <summary>
    /// Enabling resets the sentinel, so every re-enable starts a fresh measurement window.
    /// </summary>
    public void ShowFPS(bool bShow)
    {
        if (bShow)
        {
            IsShowFPS = true;
            lastFPSTime = 0;
        }
        else
        {
            IsShowFPS = false;
        }
    }

    /// <summary>
    /// The first call after a reset only records Time.time and the frame count, and draws nothing.
    /// Later calls draw curFPS every time and recompute it once at least one second has passed. For
    /// example, 62 frames over 1.02 s gives 60.78, formatted as "60.78". It sets the shared skin's
    /// label font size to 50, which carries over to later labels that do not set their own.
    /// </summary>
    private void OnShowFPS()
    {
        if (lastFPSTime == 0)
        {
            lastFPSTime = Time.time;
            curFrameCount = Time.frameCount;
            curFPS = string.Empty;
        }
        else
        {
            float curTime = Time.time;
            if (curTime >= lastFPSTime + 1)
            {
                int framecount = Time.frameCount - curFrameCount;
                float time = curTime - lastFPSTime;
                curFPS = string.Format("{0:.00}", framecount / time);
                lastFPSTime = curTime;
                curFrameCount = Time.frameCount;
            }
            GUI.skin.label.fontSize = 50;
            GUI.contentColor = Color.white;
            GUI.Label(new Rect(480, 10, 150, 100), curFPS);
        }
    }

    public void ShowMemAlloc(bool bShow)
    {
        IsShowMemAlloc = bShow;
    }

    /// <summary>
    /// Both enabling and disabling discard all entries added so far.
    /// </summary>
    public void ShowStat(bool bShow)
    {
        IsShowStat = bShow;
        m_StatInfoList.Clear();
    }

    /// <summary>
    /// Entries are only appended, so adding the same rect and text twice draws it twice.
    /// </summary>
    public void AddStatInfo(Rect rc, string info)
    {
        Stat_Info si = new Stat_Info();
        si.rc = rc;
        si.info = info;
        m_StatInfoList.Add(si);
    }

    public void RemoveAllStatInfo()
    {
        m_StatInfoList.Clear();
    }

    /// <summary>
    /// Each entry is drawn with its own rect, using a fresh style at font size 40.
    /// </summary>
    private void OnShowStat()
    {
        GUIStyle style = new GUIStyle();
        style.fontSize = 40;
        for (int i = 0; i < m_StatInfoList.Count; i++)
        {
            EntryPoint.Stat_Info si = m_StatInfoList[i];
            GUI.Label(si.rc, m_StatInfoList[i].info, style);
        }
    }

    /// <summary>
    /// The returned id comes from whichever list bLateUpdate selects. cb and cbparam are passed
    /// through unchanged.
    /// </summary>
    public int AddTimer(float ttl, bool bOnce, int cb, int cbparam, bool bLateUpdate)
    {
        if (bLateUpdate)
        {
            return m_LateTimerList.AddTimer(ttl, bOnce, cb, cbparam);
        }
        else
        {
            return m_TimerList.AddTimer(ttl, bOnce, cb, cbparam);
        }
    }

    /// <summary>
    /// The id does not record which list issued it, so the call goes to both lists. ResetTimer does
    /// the same.
    /// </summary>
    public void RemoveTimer(int id)
    {
        m_TimerList.RemoveTimer(id);
        m_LateTimerList.RemoveTimer(id);
    }

    public void ResetTimer(int id)
    {
        m_TimerList.ResetTimer(id);
        m_LateTimerList.ResetTimer(id);
    }

    /// <summary>
    /// Runs as an iterator nested inside InitGameCoroutine, and each "yield return null" waits one
    /// frame. Every failure path after ECGame.Init ends with yield break, which leaves m_bInited
    /// false, so per-frame ticking never starts. An ECGame.Init failure quits the application
    /// instead.
    /// </summary>
    IEnumerable InitGame()
    {
        ResourceLoader.CreateImmediateThreshold = 102400;

        Debug.Log("After Update: " + Time.realtimeSinceStartup);

        // entry
        UIEvaluation.EvaluationMode = IsEvaluation();

        BiLogUploader.UploadLog("20240");
        if (!ECGame.Instance.Init())
        {
            Debug.LogError("Failed to initialize game");
            ExitGame();
            yield break;
        }
        yield return null;
        BiLogUploader.UploadLog("20241");

        // ECGame.Instance is read here, after its Init succeeded, so the grass handlers are bound
        // to the initialized instance.
        UICamera.onNotifyHandler += GUIMsgHandler.OnNotify;
        InteractiveGrass.RegisterInGrassManager += ECGame.Instance.AddInteractiveGrass;
        InteractiveGrass.UnregisterInGrassManager += ECGame.Instance.RemoveInteractiveGrass;

        ECChatEntry.Init();
        ShakeDetector.Init();
        LuaStatic.BaseDir = LuaPath;

        ResourceManager.AsyncLoadResourceAndCleanUp("Arts/Res/Prefab/Panel_Login.prefab.u3dext", false, false, (UnityEngine.Object asset) =>
        {
        });

        // A failed Preload ends initialization without any log from this method.
        if (!wLua.L.Preload())
        {
            yield break;
        }
        yield return null;
        BiLogUploader.UploadLog("20242");

        // Runs before the preload script is required, so package.loaded.EntryPointConfig already
        // exists when Lua code requires it.
        SetupEntryPointConfig();

        GameLuaInterface.Register(wLua.L.L);
        LuaChatItemUtility.Register(wLua.L.L);
        LuaGVoice.Register(wLua.L.L);
        LuaXGPush.Register(wLua.L.L);
        GUIScrollList.Register(wLua.L.L);

        // The value returned by require lands at index top+1. The loop pushes a copy of it on each
        // pass, so the same value is called again on later frames.
        int top = LuaDLL.lua_gettop(wLua.L.L);
        if (LuaDLL.luaL_dostring(wLua.L.L, "return require [[preload]]") != 0)
        {
            LuaDLL.lua_error(wLua.L.L);
            yield break;
        }

        while (true)
        {
            //执行preload中coroutine的start函数
            LuaDLL.lua_pushvalue(wLua.L.L, top + 1);
            if (!wLua.L.PCall(0, 1))
            {
                Debug.LogError(LuaDLL.lua_tostring(wLua.L.L, -1));
                yield break;
            }
            // A false result means preload is not finished, so the loop waits a frame and calls
            // again. A true result ends the loop.
            bool ret = LuaDLL.lua_toboolean(wLua.L.L, -1);
            LuaDLL.lua_pop(wLua.L.L, 1);
            if(ret)
            {
                break;
            }
            else
            {
                yield return null;
            }
        }
        // Restores the stack to its height before the require, which drops the preload result.
        LuaDLL.lua_settop(wLua.L.L, top);
        yield return null;
        BiLogUploader.UploadLog("20243");

        Debug.Log("After preload: " + Time.realtimeSinceStartup);

        // entry
        LuaDLL.lua_getglobal(wLua.L.L, "SetUserName");
        // Four arguments follow the global function, matching Call(4).
        LuaDLL.lua_pushstring(wLua.L.L, UserName);
        LuaDLL.lua_pushstring(wLua.L.L, Password);
        LuaDLL.lua_pushstring(wLua.L.L, ServerIP);
        LuaDLL.lua_pushinteger(wLua.L.L, ServerPort);
        wLua.L.Call(4);

        LuaDLL.lua_getglobal(wLua.L.L, "SetCreateConsole");
        LuaDLL.lua_pushboolean(wLua.L.L, CreateConsole);
        wLua.L.Call(1);

        // Expects a Lua array of integers. Each integer is stored as both key and value, so {3, 7}
        // gives [3]=3 and [7]=7, and a duplicate just rewrites its entry. If the call fails, the
        // error value is popped and initialization stops.
        LuaDLL.lua_getglobal(wLua.L.L, "GetGameDataSendFilter");
        if (!wLua.L.PCall(0, 1))
        {
            LuaDLL.lua_pop(wLua.L.L, 1);
            yield break;
        }

        int len = LuaDLL.lua_objlen(wLua.L.L, -1);
        for (int i = 1; i <= len; i++)
        {
            LuaDLL.lua_rawgeti(wLua.L.L, -1, i);
            int id = LuaDLL.lua_tointeger(wLua.L.L, -1);
            ECGameSession.GameDataSendFilterList[id] = id;
            LuaDLL.lua_pop(wLua.L.L, 1);
        }

        // Pops the filter table itself, after each element was pushed and popped inside the loop.
        LuaDLL.lua_pop(wLua.L.L, 1);



        // Same pattern as the filter list, except each array element is a resource path registered
        // with ResourceManager.
        LuaDLL.lua_getglobal(wLua.L.L, "GetDontReleaseResPath");
        if (!wLua.L.PCall(0, 1))
        {
            LuaDLL.lua_pop(wLua.L.L, 1);
            yield break;
        }

        len = LuaDLL.lua_objlen(wLua.L.L, -1);
        for (int i = 1; i <= len; i++)
        {
            LuaDLL.lua_rawgeti(wLua.L.L, -1, i);
            string path = LuaDLL.lua_tostring(wLua.L.L, -1);
            ResourceManager.AddDonotReleaseOrResolveDepResPath(path);
            LuaDLL.lua_pop(wLua.L.L, 1);
        }
        LuaDLL.lua_pop(wLua.L.L, 1);
        yield return null;

        // Lua StartGame runs before m_bInited is set, so TickGame is first called in a later
        // Update.
        LuaDLL.lua_getglobal(wLua.L.L, "StartGame");
        wLua.L.Call(0);
        m_bInited = true;

        MemInfoCheckHelper.CheckMemInfo("initGameCoroutine");
        BiLogUploader.UploadLog("20244");
    }

    /// <summary>
    /// The field is nulled after destroying, so later calls do nothing.
    /// </summary>
    public void DestroyGameUpdateBackgroundDialog()
    {
        if (m_gameUpdatebackgroundDialog != null)
        {
            GameObject.Destroy(m_gameUpdatebackgroundDialog);
            m_gameUpdatebackgroundDialog = null;
        }
    }

    /// <summary>
    /// WaitForSeconds uses scaled time. If this GameObject is destroyed or deactivated first, the
    /// coroutine stops and the action never runs.
    /// </summary>
    IEnumerator DelayCall(float waitTime, System.Action action)
    {
        yield return new WaitForSeconds(waitTime);
        action();
    }

    /// <summary>
    /// Releases the sleep-timeout controller added in InitGameCoroutine 30 seconds after the update
    /// routine ends.
    /// </summary>
    void DelayRemoveSleepTimeoutController(float waitTime, int updateSleepId)
    {
        StartCoroutine(DelayCall(30, () =>
        {
            SleepTimeoutManager.Instance.removeController(updateSleepId);
        }));
    }

    /// <summary>
    /// Handheld.PlayFullScreenMovie resolves the path inside StreamingAssets. IsPlayingMovie is set
    /// before the call, so it remains true even when starting the movie fails.
    /// </summary>
    bool PlayFullScreenMovie(string path, FullScreenMovieControlMode controlMode = FullScreenMovieControlMode.Hidden, FullScreenMovieScalingMode scalingMode = FullScreenMovieScalingMode.AspectFit)
    {
        Debug.Log(string.Format("PlayFullScreenMovie {0}", path));
        Color bkColor = new Color(0, 0, 0, 1);
        IsPlayingMovie = true;
        if (!Handheld.PlayFullScreenMovie(path, bkColor, controlMode, scalingMode))
        {
            Debug.LogError(string.Format("PlayFullScreenMovie {0} failed", path));
            return false;
        }

        return true;
    }

    /// <summary>
    /// For waitFrame 0 to 19, returns true only when a movie is marked playing and a pause was
    /// seen, and clears both flags in that case. From waitFrame 20 it returns true, so each
    /// caller's loop yields at most 20 end-of-frame waits.
    /// </summary>
    bool WaitPlayMoviePause(int waitFrame)
    {
        if (waitFrame < 20)
        {
            bool ret = IsPlayingMovie && PauseOnceAfterPlayMovie;
            if (ret)
            {
                IsPlayingMovie = false;
                PauseOnceAfterPlayMovie = false;
            }
            return ret;
        }
        else
        {
            return true;    // wait too long, just leave it go
        }
    }

    IEnumerable InitGameCoroutine()
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();

        PlayFullScreenMovie("title.mp4");
        // Keeps yielding end-of-frame until WaitPlayMoviePause reports the pause or the frame
        // limit is reached.
        for (int waitFrame = 0; !WaitPlayMoviePause(waitFrame); ++waitFrame)
        {
            yield return new WaitForEndOfFrame();
        }

        BiLogUploader.UploadLog("20220");
        yield return new WaitForEndOfFrame();
        // CancelOnInput lets a user input skip this second movie.
        PlayFullScreenMovie("piantou.mp4", FullScreenMovieControlMode.CancelOnInput);
        for (int waitFrame = 0; !WaitPlayMoviePause(waitFrame); ++waitFrame)
        {
            yield return new WaitForEndOfFrame();
        }

        BiLogUploader.UploadLog("20221");
        // show gameupdate dialog
        ModifyResolution();


        yield return new WaitForEndOfFrame();
        // The background is parented under the UI root and kept in m_gameUpdatebackgroundDialog so
        // DestroyGameUpdateBackgroundDialog can remove it later. Its InitTip child is hidden
        // during the update and shown again afterwards.
        GameObject background = Resources.Load("ui/prefab/panel_updatebackground") as GameObject;
        m_gameUpdatebackgroundDialog = NGUITools.AddChild(GUIRoot.GetUIRootObj(), background);
        GameObject InitTip = ECUnityHelper.FindChild(m_gameUpdatebackgroundDialog, "InitTip");
        if (InitTip != null)
        {
            InitTip.SetActive(false);
        }

        // The controller id is kept so DelayRemoveSleepTimeoutController can release it after the
        // update.
        int updateSleepId = SleepTimeoutManager.Instance.addController();
        SleepTimeoutManager.Instance.setController(updateSleepId, 20000, -1);
        yield return null;
        // Every reachability state other than carrier data, including no network at all, is
        // reported as "wifi".
        string networkType = Application.internetReachability != NetworkReachability.ReachableViaCarrierDataNetwork ? "wifi" : "cellular";

        BiLogUploader.UploadLog("20230", networkType, string.Empty);
        // do game update thingy
        foreach (object o in GameUpdateManager.Instance.UpdateRoutine())
        {
            // Each object from the update routine is passed straight to Unity, so the coroutine
            // waits exactly as that routine requests.
            yield return o;
        }

        if (InitTip != null)
        {
            InitTip.SetActive(true);
        }
        yield return null;
        yield return null;

        DelayRemoveSleepTimeoutController(30, updateSleepId);
        // start game logic
        foreach (object o in InitGame())
        {
            // Yields from InitGame are forwarded the same way. A yield break inside InitGame
            // quietly ends this whole coroutine.
            yield return o;
        }
    }

    /// <summary>
    /// Application.Quit is ignored in the Unity editor.
    /// </summary>
    public static void ExitGame()
    {
        Application.Quit();
    }
    #region launch parameter
    void ParseCommandLine()
    {

    }
    #endregion
    #region init

    /// <summary>
    /// Called from Awake after ECDebug.init, once paths and configs are set.
    /// </summary>
    void InitUtilities()
    {
        ANativeRuntime.Init();
        MainThreadTask.Init();
    }

    // save some configs into an LUA table, in order to read them in entry.lua
    void SetupEntryPointConfig()
    {
        // Builds a new table on the stack above package and package.loaded. Each setfield with
        // index -2 writes into that table. The final setfield stores it as
        // package.loaded["EntryPointConfig"], so Lua's require returns it without searching for a
        // file.
        LuaDLL.lua_getglobal(wLua.L.L, "package"); // package
        LuaDLL.lua_getfield(wLua.L.L, -1, "loaded");
        LuaDLL.lua_newtable(wLua.L.L); // package loaded tbl
        LuaDLL.lua_pushinteger(wLua.L.L, (int)LuaCheckingLevel);
        LuaDLL.lua_setfield(wLua.L.L, -2, "LuaCheckingLevel");

        LuaDLL.lua_pushboolean(wLua.L.L, SepFile);
        LuaDLL.lua_setfield(wLua.L.L, -2, "SepFile");

        LuaDLL.lua_pushstring(wLua.L.L, AssetsPath);
        LuaDLL.lua_setfield(wLua.L.L, -2, "AssetsPath");

        LuaDLL.lua_pushstring(wLua.L.L, BackupAssetsPath);
        LuaDLL.lua_setfield(wLua.L.L, -2, "BackupAssetsPath");

        LuaDLL.lua_pushstring(wLua.L.L, LuaPath);
        LuaDLL.lua_setfield(wLua.L.L, -2, "LuaPath");

        LuaDLL.lua_pushboolean(wLua.L.L, EnableQProfilerModule);
        LuaDLL.lua_setfield(wLua.L.L, -2, "EnableQProfilerModule");

        // Pushed as a constant false, so SetLuaProfilerState does not affect this value.
        LuaDLL.lua_pushboolean(wLua.L.L, false);
        LuaDLL.lua_setfield(wLua.L.L, -2, "EnableLuaProf");

        LuaDLL.lua_setfield(wLua.L.L, -2, "EntryPointConfig"); // package loaded
        LuaDLL.lua_pop(wLua.L.L, 1);
    }

    /// <summary>
    /// AssetsPath must be resolved first, because the debug directories and LuaPath are derived
    /// from it. For example, "../Data" becomes Application.dataPath + "/../Data".
    /// </summary>
    void SetupPath()
    {
        if (string.IsNullOrEmpty(AssetsPath))
        {
            AssetsPath = Application.persistentDataPath;
        }
        else if (AssetsPath.StartsWith("./") || AssetsPath.StartsWith("../"))
        {
            AssetsPath = Application.dataPath + "/" + AssetsPath;
        }

        // Runs only if persistentDataPath was also empty. It then asks the Android activity for
        // the path.
        if (string.IsNullOrEmpty(AssetsPath))
        {
            AndroidJavaClass cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject ao = cls.GetStatic<AndroidJavaObject>("currentActivity");
            AssetsPath = ao.Call<string>("getPersistentDataPath");
            Debug.Log(string.Format("2 AssetsPath: {0}", AssetsPath));
        }

        AndroidJavaClass k = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject ao1 = k.GetStatic<AndroidJavaObject>("currentActivity");
        // An inaccessible path only logs and shows an alert, and setup continues with that path.
        if (!ao1.Call<bool>("DirectoryAccessable", AssetsPath))
        {
            Debug.Log(string.Format("3 AssetsPath cannt write: {0}", AssetsPath));
            ao1.Call("ShowAndroidAlertDialog", "Fatal error", "Assets path is invalid");
        }
        Debug.Log(string.Format("AssetsPath: {0}", AssetsPath));

        StreamingAssetHelper.SetDebugBaseDir(AssetsPath);
        AFileWrapper.PckDebugDir = Path.Combine(AssetsPath, "pck");
        AFileWrapper.PreviewDir = Path.Combine(AssetsPath, "preview");

        BackupAssetsPath = GetResBaseFullPath();
        Debug.Log(string.Format("BackupAssetsPath: {0}", BackupAssetsPath));

        if (LuaPath == null || LuaPath.Length == 0)
        {
            LuaPath = AssetsPath;
        }
        else if (LuaPath.StartsWith("./") || LuaPath.StartsWith("../"))
        {
            LuaPath = AssetsPath + "/" + LuaPath;
        }
    }

    /// <summary>
    /// Called from every Update, including before initialization. A gap above 4 between calls
    /// counts as a resume. For example, LastUpdateTime 100.0 and now 107.5 give dt 7.5, which logs
    /// "resumed after 7 s" and sets LastResumeTime to 107.5. IsWirelessNetwork is true exactly when
    /// reachability is via carrier data.
    /// </summary>
    void UpdateEntryPointCache()
    {
        double curTime = ECUtility.GetTime();
        double dt = curTime - EntryPointCache.LastUpdateTime;
        bool isResumed = dt > 4;
        if (isResumed)
        {
            Debug.Log("EntryPoint just resumed after " + (int)dt + " s");
            EntryPointCache.LastResumeTime = curTime;
        }
        EntryPointCache.LastUpdateTime = curTime;
        EntryPointCache.IsWirelessNetwork = (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork);
    }

    /// <summary>
    /// Any exception from the JNI calls, such as no Android activity, makes this return false.
    /// </summary>
    public static bool isAssetsFileExist(string filename)
    {
        try
        {
            AndroidJavaClass cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject ao = cls.GetStatic<AndroidJavaObject>("currentActivity");
            return ao.Call<bool>("isAssetsFileExist", filename);
        }
        catch (Exception)
        {
            return false;
        }
    }
    #endregion
    /// <summary>
    /// The order matters. Logging and the memory checker start first. The Lua state is created
    /// before anything uses wLua.L. SetupPath runs before InitEntryPointConfigs, and the init
    /// coroutine starts last.
    /// </summary>
    void Awake()
    {
        UnityDebugHelper.DebugBuildFlag = Debug.isDebugBuild;
        {
            BiLogUploader.Init(RegionRelatedConfig.GetConfigStringValue("BiLogUrl"), RegionRelatedConfig.GetConfigStringValue("BiLogUrlBak"), "209");
            Debug.LogWarning("BiLogUrl:" + RegionRelatedConfig.GetConfigStringValue("BiLogUrl"));
            Debug.LogWarning("BiLogBak:" + RegionRelatedConfig.GetConfigStringValue("BiLogUrlBak"));
            BiLogUploader.NotifyHostName(SystemInfo.operatingSystem);
            BiLogUploader.NotifyModuleName("ys_project_bilog");
            BiLogUploader.UploadLog("20210");
        }

        MemInfoCheckHelper.InitChecker();

        MemInfoCheckHelper.CheckMemInfo("start");

        m_instance = this;
        if (DebugFlag)
        {
            // With DebugFlag set, resource loading can be paused. OnDebugTouch clears
            // ResourceManager.PauseFlag when a touch is released.
            ResourceManager.EnablePauseFlag = true;
        }

        // The native side clears its Lua state before the new LuaState is created and handed to
        // exp_setup_luastate.
        ANativeRuntime.exp_clear_luastate();

        wLua.L = new LuaState();
        ANativeRuntime.exp_setup_luastate(wLua.L.L);
        wLua.L.RegisterCSFuncs();
        MemInfoCheckHelper.CheckMemInfo("lua_func");

        BuglyInit.Init();

        AndroidJavaClass cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject ao = cls.GetStatic<AndroidJavaObject>("currentActivity");
        ao.Call("InitFinish");

        GameObject.DontDestroyOnLoad(gameObject);

        SetupPath();
        BiLogUploader.UploadLog("20211");
        InitEntryPointConfigs();

        ECLogFile.Touch();

        ECDebug.init();
        InitUtilities();


        // Seeding LastUpdateTime with the current time keeps the first Update from being reported
        // as a resume.
        double curTime = ECUtility.GetTime();
        EntryPointCache.LastUpdateTime = curTime;
        EntryPointCache.LastResumeTime = curTime - 10;
        BiLogUploader.UploadLog("20212");

        StartCoroutine(InitGameCoroutine().GetEnumerator());
    }

    /// <summary>
    /// Reads "width height [fullscreen [state]]" separated by spaces. It first rewrites the file
    /// with state 1, applies the resolution only when the old state was 0 or 2, and writes state 2
    /// after 3 seconds. For "1280 720 1", state is 0, the file becomes "1280 720 1 1", the
    /// resolution is set, and later the file becomes "1280 720 1 2". A launch that finds state 1
    /// skips SetResolution. State is parsed only when there are exactly four values. Missing or
    /// unparsable values end in the catch, which logs a warning.
    /// </summary>
    void ModifyResolution()
    {
        try
        {
            string filePath = AssetsPath + "/screen-resolution.txt";
            if (!File.Exists(filePath))
            {
                Debug.LogWarning("File.ReadAllText failed to read file with path: " + filePath);
                return;
            }
            string content = File.ReadAllText(filePath);
            if (string.IsNullOrEmpty(content))
                return;

            Debug.Log("content:" + content);
            string[] values = content.Split(' ');
            int width = int.Parse(values[0]);
            int height = int.Parse(values[1]);
            bool fullScreen = true;
            if (values.Length >= 3)
            {
                fullScreen = values[2] == "1" || values[2] == "true";
            }

            {
                int state = 0;
                if (values.Length == 4)
                {
                    state = int.Parse(values[3]);
                }

                string fullScreenText = values.Length >= 3 ? values[2] : "1";
                string sout = string.Format("{0} {1} {2} {3}", width, height, fullScreenText, 1);
                File.WriteAllText(filePath, sout);

                if (state == 2 || state == 0)
                {
                    Screen.SetResolution(width, height, fullScreen);
                }
                StartCoroutine(DelayCall(3, () =>
                {
                    sout = string.Format("{0} {1} {2} {3}", width, height, fullScreenText, 2);
                    File.WriteAllText(filePath, sout);
                    Debug.Log("Modify Resolution Success.");
                }));
            }
        }
        catch (Exception e)
        {
            Debug.LogWarning(e.Message);
        }
    }

    /// <summary>
    /// Copies the static EntryPointConfig values over the instance fields, replacing any serialized
    /// values.
    /// </summary>
    void InitEntryPointConfigs()
    {
        NoProgramUpdate = EntryPointConfig.NoProgramUpdate;
        NoResourceUpdate = EntryPointConfig.NoResourceUpdate;
        ForceEvaluation = EntryPointConfig.ForceEvaluation;
        ForceGuest = EntryPointConfig.ForceGuest;
        SepFile = EntryPointConfig.SepFile;
        CreateConsole = EntryPointConfig.CreateConsole;
        LuaCheckingLevel = EntryPointConfig.LuaCheckingLevel;
    }

    /// <summary>
    /// Start runs after Awake, so the timer lists are registered only after initialization has
    /// begun.
    /// </summary>
    void Start()
    {
        ECTimerList.RegisterTimerList(m_TimerList, gameObject);
        ECTimerList.RegisterTimerList(m_LateTimerList, gameObject);
    }

    /// <summary>
    /// Only acts on Android, forwarding the Escape and Home key presses to their handlers.
    /// </summary>
    void updateBtnCallBack()
    {
        if ((Application.platform == RuntimePlatform.Android) && Input2.GetKeyDown(KeyCode.Escape))
        {
            OnReturnBtnDown();
        }

        if ((Application.platform == RuntimePlatform.Android) && Input2.GetKeyDown(KeyCode.Home))
        {
            OnHomeBtnDown();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Profiler updates and UpdateEntryPointCache run every frame, even before initialization.
        // Game ticking waits for m_bInited.
        if (mLuaProfiler)
        {
            QProfilerUtil.exp_lua_profiler_update(Time.frameCount);
        }
        QProfilerUtil.Instance().UpdateQProfiler();

        UpdateEntryPointCache();

        if (!m_bInited)
            return;

        // Release path: it calls OnApplicationQuit directly for its log upload, destroys this
        // object, unloads resources, and runs GC both before and after UnloadUnusedAssets. The
        // Update then returns without ticking.
        if (m_bReleaseAllFlag)
        {
            OnApplicationQuit();
            GameObject.Destroy(gameObject);
            ResourceManager.UnloadAllResources();
            System.GC.Collect();
            Resources.UnloadUnusedAssets();
            System.GC.Collect();
            return;
        }

        // The order is timers, then ECGame, then Lua TickGame. An exception anywhere skips the
        // remaining steps for this frame only, and logs the C# exception plus a Lua traceback.
        try
        {
            CurTime = Time.time;
            DeltaTime = Time.deltaTime;

            m_TimerList.Tick();

            ECGame.Instance.Tick(DeltaTime);
            LuaDLL.lua_getglobal(wLua.L.L, "TickGame");
            LuaDLL.lua_pushnumber(wLua.L.L, DeltaTime);
            wLua.L.Call(1);
        }
        catch (Exception e)
        {
            // log exception and continue
            Debug.LogException(e);
            Debug.LogError(LuaStatic.GetTraceBack(wLua.L.L, "Lua traceback:"));
        }
    }

    /// <summary>
    /// The late order is the reverse of Update: ECGame and Lua LateTickGame run before the late
    /// timers. LateUpdateQProfiler is reached only after initialization, whereas UpdateQProfiler
    /// runs every frame.
    /// </summary>
    void LateUpdate()
    {
        if (!m_bInited)
            return;

        try
        {
            ECGame.Instance.LateTick(DeltaTime);
            LuaDLL.lua_getglobal(wLua.L.L, "LateTickGame");
            LuaDLL.lua_pushnumber(wLua.L.L, DeltaTime);
            wLua.L.Call(1);

            m_LateTimerList.Tick();
        }
        catch (Exception e)
        {
            // log exception and continue
            Debug.LogException(e);
        }

        QProfilerUtil.Instance().LateUpdateQProfiler();
    }

    /// <summary>
    /// Each overlay is drawn independently according to its own flag. Unity may call OnGUI, and so
    /// this method, several times per frame.
    /// </summary>
    public void ShowStatGUI()
    {
        if (IsShowFPS)
        {
            OnShowFPS();
        }

        if (IsShowStat)
        {
            OnShowStat();
        }

        if (IsShowMemAlloc)
        {
            MemInfoCheckHelper.OutputMemInfo();
        }

        if (DebugFlag && DebugString != null)
        {
            GUI.skin.label.fontSize = 100;
            GUI.contentColor = Color.white;
            GUI.Label(new Rect(100, 200, 1080, 600), DebugString);
        }
    }

    void OnGUI()
    {
        ShowStatGUI();

        if (!string.IsNullOrEmpty(CustomString))
        {
            int nScreenW = Screen.width;
            int nScreenH = Screen.height;
            GUI.skin.label.fontSize = 40;
            GUI.contentColor = Color.white;
            GUI.Label(new Rect(nScreenW / 2, nScreenH / 2, 1080, 100), CustomString);
        }
    }

    /// <summary>
    /// The pause or resume log is uploaded in every case. The movie pause flag and the Lua
    /// OnApplicationPause callback apply only once m_bInited is true.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        BiLogUploader.UploadLog("20500", !pauseStatus ? "resume" : "pause", string.Empty);
        try
        {
            if (m_bInited)
            {
                if (IsPlayingMovie)
                {
                    if (pauseStatus)
                        PauseOnceAfterPlayMovie = true;
                }

                LuaDLL.lua_getglobal(wLua.L.L, "OnApplicationPause");
                LuaDLL.lua_pushboolean(wLua.L.L, pauseStatus);
                wLua.L.Call(1);
            }
        }
        catch (System.Exception e)
        {
            Debug.LogException(e);
        }
    }

    /// <summary>
    /// Also called directly from Update's release path, not only by Unity on quit.
    /// </summary>
    void OnApplicationQuit()
    {
        BiLogUploader.UploadLog("20501");
    }

    public void OnReturnBtnDown()
    {

    }

    public void OnHomeBtnDown()
    {
    }

    bool lastDebugTouch = false;
    /// <summary>
    /// Compares the current press state with the previous call's. On the first call with no touch
    /// after a touch, it clears ResourceManager.PauseFlag.
    /// </summary>
    public void OnDebugTouch()
    {
        bool curDebugTouch = Input2.GetMouseButton(0) || Input2.touchCount > 0;
        if (curDebugTouch)
        {
            lastDebugTouch = true;
        }
        else
        {
            if (lastDebugTouch)
            {
                ResourceManager.PauseFlag = (false);
            }
            lastDebugTouch = false;
        }
    }

    /// <summary>
    /// For example, with ForceEvaluation true and IsEvaluationUpdate false, this returns true even
    /// if NoResourceUpdate and SepFile are both false.
    /// </summary>
    public bool IsNoResourceUpdate()
    {
        return NoResourceUpdate || SepFile || (IsEvaluation() && !IsEvaluationUpdate());
    }

    /// <summary>
    /// ForceEvaluation comes from EntryPointConfig through InitEntryPointConfigs, and it overrides
    /// whatever ProgramUpdate reports.
    /// </summary>
    public bool IsEvaluation()
    {
        return ForceEvaluation || ProgramUpdate.IsEvaluation();
    }

    public bool IsForceGuest()
    {
        return ForceGuest;
    }

    public bool IsEvaluationUpdate()
    {
        return ProgramUpdate.IsEvaluationUpdate();
    }
}
