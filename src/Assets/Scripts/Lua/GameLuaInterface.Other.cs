/*
 * Exposes engine, diagnostic and utility operations to Lua as static callbacks. Each callback
 * reads its arguments from the Lua stack by position, acts on Unity objects or on static managers,
 * pushes any results and returns how many it pushed. An object argument arrives as a userdata
 * pointer and is resolved through LuaStatic.GetObj; if that lookup fails, the callback prints a
 * traceback and raises a Lua error. Two paths run outside the call itself: CheckSkillGfx starts a
 * coroutine on EntryPoint that spans many frames, and SetUICameraMultiTouchMode hooks camera zoom
 * events so they call a global Lua function later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using LuaInterface;
using Mono.Xml;
using UnityEngine;

public partial class GameLuaInterface
{
    /// <summary>
    /// Groups the entries of objtracemap by their value, sorts the groups by size and overwrites
    /// objtracecount.txt with the report. For example, values "A", "B", "A" give "objcount: 3",
    /// then A with Count: 2, then B with Count: 1. Nothing is pushed back to Lua.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    public static int PrintObjTraceInfo(IntPtr L)
    {
        Dictionary<string, int> namecountmap = new Dictionary<string, int>();

        // The values, not the keys, are the grouping names, so the per-name counts always add up
        // to objtracemap.Count.
        var objtracemap = LuaInterface.LuaStatic.objtracemap;
        foreach (var kv in objtracemap)
        {
            var name = kv.Value;
            int cur;
            if (namecountmap.TryGetValue(name, out cur))
            {
                namecountmap[name] = cur + 1;
            }
            else
            {
                namecountmap[name] = 1;
            }
        }

        List<TypeNameCount> typelist = new List<TypeNameCount>();
        foreach (var kv in namecountmap)
        {
            TypeNameCount tytmp;
            tytmp.name = kv.Key;
            tytmp.count = kv.Value;
            typelist.Add(tytmp);
        }

        // Negating CompareTo sorts in descending order. List.Sort is not stable, so names with
        // equal counts may come out in any order.
        typelist.Sort((TypeNameCount left, TypeNameCount right) =>
        {
            return -left.count.CompareTo(right.count);
        });

        StringBuilder sb = new StringBuilder();
        sb.AppendLine("objcount: " + objtracemap.Count);
        foreach(var typeTmp in typelist)
        {
            sb.AppendLine(typeTmp.name);
            sb.AppendLine("Count: " + typeTmp.count);
            sb.AppendLine();
        }
        // WriteAllText replaces the file, so only the most recent dump is kept.
        System.IO.File.WriteAllText(EntryPoint.Instance.AssetsPath + "/objtracecount.txt", sb.ToString());
        Debug.LogWarning("save to objtracecount.txt");
        return 0;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    public static int GetObjMapCount(IntPtr L)
    {
        // The one integer returned is the size of LuaStatic.objs, which is a different collection
        // from the objtracemap used above.
        LuaInterface.LuaDLL.lua_pushinteger(L, LuaInterface.LuaStatic.objs.Count);
        return 1;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    public static int UIReleaseInactive(IntPtr L)
    {
        // Argument 1 is read as an integer and passed directly to UIDrawCall.ReleaseInactive.
        UIDrawCall.ReleaseInactive(LuaInterface.LuaDLL.lua_tointeger(L, 1));
        return 0;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    public static int UnbindUserData(IntPtr L)
    {
        LuaInterface.LuaStatic.removeGameObjectFrameCache(L);
        return 0;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    public static int GetUsedHeap(IntPtr L)
    {
        // Profiler.usedHeapSize is pushed as a Lua number, not an integer.
        LuaInterface.LuaDLL.lua_pushnumber(L, Profiler.usedHeapSize);
        return 1;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    public static int FontRequestCharactersInTexture(IntPtr L)
    {
        // Arguments are the font userdata, the string of characters, the size and the style as an
        // integer.
        IntPtr p = LuaInterface.LuaDLL.lua_touserdata(L, 1);
        Font f = null;
        object fObj = null;
        if (LuaInterface.LuaStatic.GetObj(p, out fObj))
        {
            f = (Font)fObj;
        }
        else
        {
            // Every function here that takes an object argument uses this same resolve-or-raise
            // step, so Lua code that passes a stale or foreign handle gets an error instead of a
            // silent nil.
            LuaInterface.LuaStatic.traceback(L, "Lua traceback:");
            LuaInterface.LuaDLL.lua_error(L);
            return 1;
        }
        string characters = LuaInterface.LuaDLL.lua_tostring(L, 2);
        int size = LuaInterface.LuaDLL.lua_tointeger(L, 3);
        int style = LuaInterface.LuaDLL.lua_tointeger(L, 4);

        // The integer style is cast directly to FontStyle, so it follows that enum's numbering (0
        // Normal, 1 Bold, 2 Italic, 3 BoldAndItalic).
        f.RequestCharactersInTexture(characters, size, (FontStyle)style);
        return 0;
    }

    /// <summary>
    /// Loads every effect path listed in SkillGfxData.xml, one after another, and logs each path to
    /// checkskillgfx.txt. The log ends with a summary line giving the count.
    /// </summary>
    static System.Collections.IEnumerator CheckSkillGfxCoroutine()
    {
        string logPath = EntryPoint.Instance.AssetsPath + "/checkskillgfx.txt";
        // Truncating the log at the start means each run records only its own paths.
        System.IO.File.WriteAllText(logPath, string.Empty);

        SecurityParser doc = new SecurityParser();
        string gfxpath = "Configs/SkillGfxData.xml";
        doc.LoadXml(AFileWrapper.af_ReadAllText(gfxpath));
        int count = 0;
        var root = doc.ToXml();
        foreach (var child in root.Children)
        {
            var se = child as System.Security.SecurityElement;
            if (se.Tag == "SkillGfx")
            {
                var v = (se.Attributes as Hashtable)["FilePath"];
                var path = v.ToString();
                // Empty FilePath values are skipped and are not counted.
                if (path != string.Empty)
                {
                    ++count;
                    Debug.LogWarning("gfx load: " + path);
                    System.IO.File.AppendAllText(logPath, path + "\n");
                    // The callback captures isDone and sets it on success and on failure alike.
                    // The loop below checks it once per frame, so only one load is in flight at a
                    // time and a failed load does not stall the walk.
                    bool isDone = false;
                    AssetUtility.ResourceManager.AsyncLoadResourceAndCleanUp(path, false, false, delegate(UnityEngine.Object asset)
                    {
                        isDone = true;
                        if (asset == null)
                        {
                            Debug.LogWarning("load failed");
                        }
                    });
                    while (!isDone)
                    {
                        yield return null;
                    }
                }
            }
        }

        // count is the number of loads attempted, failures included; failures show up only as
        // "load failed" warnings.
        Debug.LogWarning("Check skill gfx finished, count = " + count);
        System.IO.File.AppendAllText(logPath, "Check skill gfx finished, count = " + count);
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    public static int CheckSkillGfx(IntPtr L)
    {
        // Returns to Lua at once; the log fills over the frames that follow.
        EntryPoint.Instance.StartCoroutine(CheckSkillGfxCoroutine());
        return 0;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    public static int Base64Encode(IntPtr L)
    {
        string text = LuaInterface.LuaDLL.lua_tostring(L, 1);
        // Lua text is encoded as UTF-8 before conversion; "hi" becomes bytes 0x68 0x69 and then
        // "aGk=".
        byte[] bytes = System.Text.Encoding.GetEncoding("utf-8").GetBytes(text);
        LuaInterface.LuaDLL.lua_pushstring(L, Convert.ToBase64String(bytes));
        return 1;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    public static int Base64Decode(IntPtr L)
    {
        string text = LuaInterface.LuaDLL.lua_tostring(L, 1);
        // Input that is not valid Base64 makes Convert.FromBase64String throw FormatException, and
        // the bytes are then decoded as UTF-8.
        var bytes = Convert.FromBase64String(text);
        LuaInterface.LuaDLL.lua_pushstring(L, System.Text.Encoding.GetEncoding("utf-8").GetString(bytes));
        return 1;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    public static int AddSelfDeactive(IntPtr L)
    {
        IntPtr p = LuaInterface.LuaDLL.lua_touserdata(L, 1);
        GameObject go = null;
        object goObj = null;
        if (LuaInterface.LuaStatic.GetObj(p, out goObj))
        {
            go = (GameObject)goObj;
        }
        else
        {
            LuaInterface.LuaStatic.traceback(L, "Lua traceback:");
            LuaInterface.LuaDLL.lua_error(L);
            return 1;
        }

        // The number is read as a double and narrowed to float. A new UISelfDeactive is added on
        // every call, so calling twice leaves two components on the object.
        float secs = (float)LuaInterface.LuaDLL.lua_tonumber(L, 2);
        UISelfDeactive sd = go.AddComponent<UISelfDeactive>();
        sd._LifeTime = secs;

        return 0;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    public static int AddSelfDestroy(IntPtr L)
    {
        IntPtr p = LuaInterface.LuaDLL.lua_touserdata(L, 1);
        GameObject go = null;
        object goObj = null;
        if (LuaInterface.LuaStatic.GetObj(p, out goObj))
        {
            go = (GameObject)goObj;
        }
        else
        {
            LuaInterface.LuaStatic.traceback(L, "Lua traceback:");
            LuaInterface.LuaDLL.lua_error(L);
            return 1;
        }

        // Follows the same steps as AddSelfDeactive, but adds a UISelfDestroy component with the
        // lifetime in seconds.
        float secs = (float)LuaInterface.LuaDLL.lua_tonumber(L, 2);
        UISelfDestroy sd = go.AddComponent<UISelfDestroy>();
        sd._LifeTime = secs;

        return 0;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    public static int AddAssetCache(IntPtr L)
    {
        // Argument 1 is the cache key path and argument 2 is the object userdata to store under
        // it.
        string cachePath = LuaInterface.LuaDLL.lua_tostring(L, 1);
        IntPtr p = LuaInterface.LuaDLL.lua_touserdata(L, 2);
        UnityEngine.Object o = null;
        object oObj = null;
        if (LuaInterface.LuaStatic.GetObj(p, out oObj))
        {
            o = (UnityEngine.Object)oObj;
        }
        else
        {
            LuaInterface.LuaStatic.traceback(L, "Lua traceback:");
            LuaInterface.LuaDLL.lua_error(L);
            return 1;
        }

        AssetCacheMan.Instance.AddAssetCache(cachePath, o);
        return 0;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    public static int RemoveAssetCache(IntPtr L)
    {
        string cachePath = LuaInterface.LuaDLL.lua_tostring(L, 1);
        // Pushes the boolean that AssetCacheMan.RemoveAssetCache returns.
        LuaInterface.LuaDLL.lua_pushboolean(L, AssetCacheMan.Instance.RemoveAssetCache(cachePath));
        return 1;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    public static int UpdateAssetCache(IntPtr L)
    {
        AssetCacheMan.Instance.UpdateAssetCache();
        return 0;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    public static int RemoveAllAssetCache(IntPtr L)
    {
        AssetCacheMan.Instance.RemoveAll();
        return 0;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    public static int GetAssetCacheCount(IntPtr L)
    {
        LuaInterface.LuaDLL.lua_pushinteger(L, AssetCacheMan.Instance.CacheCount);
        return 1;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    public static int SetMaxAssetCacheCount(IntPtr L)
    {
        // The count limit is written as an integer and the time limit as a float; neither value is
        // checked for range here.
        AssetCacheMan.Instance.max_asset_count = LuaInterface.LuaDLL.lua_tointeger(L, 1);
        return 0;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    public static int SetMaxAssetCacheTime(IntPtr L)
    {
        AssetCacheMan.Instance.max_asset_time = LuaInterface.LuaDLL.lua_tofloat(L, 1);
        return 0;
    }

    /// <summary>
    /// Configures the InteractiveWithGrass component, reusing one that is already on the object and
    /// adding one only when none is found. Argument 5 is optional: a call with (go, 0.5, 1, 3) sets
    /// influencedSize to 1.0.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    public static int AddInteractiveWithGrassComponent(IntPtr L)
    {
        IntPtr p = LuaInterface.LuaDLL.lua_touserdata(L, 1);
        GameObject o = null;
        object oObj = null;
        if (LuaInterface.LuaStatic.GetObj(p, out oObj))
        {
            o = (GameObject)oObj;
        }
        else
        {
            LuaInterface.LuaStatic.traceback(L, "Lua traceback:");
            LuaInterface.LuaDLL.lua_error(L);
            return 1;
        }

        float stepThreshold = LuaInterface.LuaDLL.lua_tofloat(L, 2);
        float range_min = LuaInterface.LuaDLL.lua_tofloat(L, 3);
        float range_max = LuaInterface.LuaDLL.lua_tofloat(L, 4);
        float influencedSize = 1.0f;
        // In the Lua API, lua_isnumber also accepts strings that convert to numbers, so "2" counts
        // as an explicit size.
        if (LuaInterface.LuaDLL.lua_isnumber(L, 5))
        {
            influencedSize = LuaInterface.LuaDLL.lua_tofloat(L, 5);
        }

        InteractiveWithGrass iwg = o.GetComponent<InteractiveWithGrass>();
        if (iwg == null)
        {
            iwg = o.AddComponent<InteractiveWithGrass>();
        }
        iwg.stepThreshold = stepThreshold;
        iwg.range_min = range_min;
        iwg.range_max = range_max;
        iwg.influencedSize = influencedSize;

        return 0;
    }

    /// <summary>
    /// Takes the same arguments as AddInteractiveWithGrassComponent but never adds the component.
    /// If it is missing, the call logs an error and returns with no results instead of raising a
    /// Lua error.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    public static int SetInteractiveWithGrassParam(IntPtr L)
    {
        IntPtr p = LuaInterface.LuaDLL.lua_touserdata(L, 1);
        GameObject go = null;
        object goObj = null;
        if (LuaInterface.LuaStatic.GetObj(p, out goObj))
        {
            go = (GameObject)goObj;
        }
        else
        {
            LuaInterface.LuaStatic.traceback(L, "Lua traceback:");
            LuaInterface.LuaDLL.lua_error(L);
            return 1;
        }

        float stepThreshold = LuaInterface.LuaDLL.lua_tofloat(L, 2);
        float range_min = LuaInterface.LuaDLL.lua_tofloat(L, 3);
        float range_max = LuaInterface.LuaDLL.lua_tofloat(L, 4);
        float influencedSize = 1.0f;
        if (LuaInterface.LuaDLL.lua_isnumber(L, 5))
        {
            influencedSize = LuaInterface.LuaDLL.lua_tofloat(L, 5);
        }

        InteractiveWithGrass iwg = go.GetComponent<InteractiveWithGrass>();
        if (iwg == null)
        {
            Debug.LogError(string.Format("InteractiveWithGrass not found."));
            return 0;
        }

        iwg.stepThreshold = stepThreshold;
        iwg.range_min = range_min;
        iwg.range_max = range_max;
        iwg.influencedSize = influencedSize;

        return 0;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    public static int GetInteractiveWithGrassParam(IntPtr L)
    {
        IntPtr p = LuaInterface.LuaDLL.lua_touserdata(L, 1);
        GameObject go = null;
        object goObj = null;
        if (LuaInterface.LuaStatic.GetObj(p, out goObj))
        {
            go = (GameObject)goObj;
        }
        else
        {
            LuaInterface.LuaStatic.traceback(L, "Lua traceback:");
            LuaInterface.LuaDLL.lua_error(L);
            return 1;
        }

        // When the component is missing, zero values are returned, so every result variable on the
        // Lua side receives nil.
        InteractiveWithGrass iwg = go.GetComponent<InteractiveWithGrass>();
        if (iwg == null)
        {
            Debug.LogError(string.Format("InteractiveWithGrass not found."));
            return 0;
        }

        // The four results come in a fixed order: stepThreshold, range_min, range_max,
        // influencedSize.
        LuaInterface.LuaDLL.lua_pushnumber(L, iwg.stepThreshold);
        LuaInterface.LuaDLL.lua_pushnumber(L, iwg.range_min);
        LuaInterface.LuaDLL.lua_pushnumber(L, iwg.range_max);
        LuaInterface.LuaDLL.lua_pushnumber(L, iwg.influencedSize);
        return 4;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int Kill(IntPtr L)
    {
        // Killing the current process ends it at once, so the return statement after it is never
        // reached.
        System.Diagnostics.Process.GetCurrentProcess().Kill();
        return 0;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int Exit(IntPtr L)
    {
        // The exit code defaults to 0 and takes the value of argument 1 only when that argument is
        // numeric.
        int exitcode = 0;
        if (LuaDLL.lua_isnumber(L, 1))
        {
            exitcode = LuaDLL.lua_tointeger(L, 1);
        }
        System.Environment.Exit(exitcode);
        return 0;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int GetEntryPointConfig(IntPtr L)
    {
        LuaDLL.lua_pushstring(L, EntryPointConfig.getConfigText());
        return 1;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int SetCustomDebugString(IntPtr L)
    {
        string s = LuaDLL.lua_tostring(L, 1);
        // A missing argument 2 reads as false, so the default is to replace CustomString instead
        // of appending to it.
        bool append = LuaDLL.lua_toboolean(L, 2);
        if(append)
        {
            EntryPoint.Instance.CustomString += s;
        }
        else
        {
            EntryPoint.Instance.CustomString = s;
        }
        return 0;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int TryDO(IntPtr L)
    {
        try
        {
            // The argument is copied, stored in the registry by luaL_ref (which pops the copy) and
            // read back by rawgeti. The check below rejects only nil; other non-function values
            // pass it. The fetched copy stays on top of the stack for wLua.L.Call(0).
            LuaDLL.lua_pushvalue(L, 1);
            int reference = LuaDLL.luaL_ref(L, LuaIndexes.LUA_REGISTRYINDEX);

            LuaDLL.lua_rawgeti(L, LuaIndexes.LUA_REGISTRYINDEX, reference);
            if (LuaDLL.lua_isnil(L, -1))
            {
                LuaDLL.lua_pop(L, 1);
                Debug.LogError(string.Format("TryDO param1 must be a function"));
                // On this path no values are returned, unlike the two-value result on the other
                // paths.
                return 0;
            }
            LuaDLL.luaL_unref(L, LuaIndexes.LUA_REGISTRYINDEX, reference);

            wLua.L.Call(0);

            LuaDLL.lua_pushboolean(L, true);
            LuaDLL.lua_pushstring(L, "success");
        }
        catch(Exception ex)
        {
            LuaDLL.lua_pushboolean(L, false);
            LuaDLL.lua_pushstring(L, ex.Message);
        }
        
        return 2;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int Bytes2Base64Str(IntPtr L)
    {
        byte[] bytes = null;
        ByteArray bytearray = null;

        // Only a userdata argument is converted, and it is cast to ByteArray. For any other
        // argument the function returns no results.
        if (LuaDLL.lua_isuserdata(L, 1))
        {
            bytearray = (ByteArray)LuaInterface.Funcs.GetObj(L, 1);
            bytes = bytearray.bytes;
            LuaDLL.lua_pushstring(L, Convert.ToBase64String(bytes));
            return 1;
        }
        return 0;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int SaveProfilerToFile(IntPtr L)
    {
        string fname = LuaDLL.lua_tostring(L, 1);
        // The file name and the threshold go unchanged to QProfilerUtil.profiler_savefile.
        double threshold = LuaDLL.lua_tonumber(L, 2);

        QProfilerUtil.profiler_savefile(fname, threshold);

        return 0;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int GetIpAddress(IntPtr L)
    {
        LuaDLL.lua_pushstring(L, ECGameUtility.GetIpAddress());
        return 1;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int GetJoystickValue(IntPtr L)
    {
        if (joystick == null)
        {
            return 0;
        }

        Vector3 joystickValue = joystick.JoyStickValue;
        // Forward and right are flattened to y = 0 before normalizing, so the result always has y
        // = 0. For example, a camera tilted down with forward (0,-0.5,0.87) gives (0,0,1); with
        // right (1,0,0) and stick (0.5,1,0) the result is (0.5,0,1).
        Vector3 forward = ECGame.Instance.MainCamera.CurCam.transform.forward;
        forward.y = 0;
        // If the camera looks straight down, the flattened forward vector has zero length and
        // Normalize returns zero, so only the stick's x component moves the direction.
        forward = Vector3.Normalize(forward);

        Vector3 right = ECGame.Instance.MainCamera.CurCam.transform.right;
        right.y = 0;
        right = Vector3.Normalize(right);

        Vector3 direction = forward * joystickValue.y + right * joystickValue.x;
        LuaDLL.lua_pushnumber(L, direction.x);
        LuaDLL.lua_pushnumber(L, direction.y);
        LuaDLL.lua_pushnumber(L, direction.z);
        return 3;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int SetJoystickValue(IntPtr L)
    {
        if (joystick == null)
        {
            return 0;
        }

        // The vector read from stack index 1 is stored as is, with no camera transform applied.
        joystick.JoyStickValue = LuaStatic.ReadVector3FromLua(L, 1);
        return 0;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int isAssetsFileExist(IntPtr L)
    {
        string relateFilePath = LuaDLL.lua_tostring(L, 1);
        LuaDLL.lua_pushboolean(L, EntryPoint.isAssetsFileExist(relateFilePath));
        return 1;
    }

    /// <summary>
    /// Forwards a zoom delta to the global Lua function OnZoomChange as (ds &gt; 0, ds); for
    /// example, ds = -0.2 passes false and -0.2, and ds = 0 also passes false.
    /// </summary>
    static void OnZoomCallback(float ds)
    {
        // Zoom events can arrive before the Lua state exists or after it is gone, so they are
        // ignored until wLua.L is set.
        if (wLua.L == null)
        {
            return;
        }
        LuaInterface.LuaDLL.lua_getglobal(wLua.L.L, "OnZoomChange");
        if (LuaInterface.LuaDLL.lua_isnil(wLua.L.L, -1))
        {
            // Popping the nil keeps the stack balanced when the global is not defined.
            LuaInterface.LuaDLL.lua_pop(wLua.L.L, 1);
        }
        else
        {
            LuaInterface.LuaDLL.lua_pushboolean(wLua.L.L, (ds > 0) ? true : false);
            LuaInterface.LuaDLL.lua_pushnumber(wLua.L.L, ds);
            wLua.L.Call(2);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    public static int SetUICameraMultiTouchMode(IntPtr L)
    {
        IntPtr p = LuaInterface.LuaDLL.lua_touserdata(L, 1);
        UICamera uicam = null;
        object goObj = null;
        if (LuaInterface.LuaStatic.GetObj(p, out goObj))
        {
            uicam = (UICamera)goObj;
        }
        else
        {
            LuaInterface.LuaStatic.traceback(L, "Lua traceback:");
            LuaInterface.LuaDLL.lua_error(L);
            return 1;
        }

        bool multiMode = LuaInterface.LuaDLL.lua_toboolean(L, 2);
        // The mode flag is set on each call, but each true adds one more handler. Enabling twice
        // makes each zoom call OnZoomChange twice, and each false removes only one handler.
        uicam.multiTouchMode = multiMode;

        if(multiMode)
        {
            uicam.onZoom += OnZoomCallback;
        }
        else
        {
            uicam.onZoom -= OnZoomCallback;
        }
        return 0;
    }
}
