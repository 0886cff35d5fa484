/*
 * Bridges Lua scripts to C# resource loading and to movement behaviors on game objects. Each
 * handler is a static callback that Lua calls with its state pointer. It reads arguments by stack
 * index and returns the count of values it pushes. Loader settings set from Lua (default sync IO,
 * immediate creation, an artificial result delay) live in static fields; the defaults are read
 * when a load is requested and the delay when it finishes. Lua functions passed in as callbacks
 * are pinned in the Lua registry with luaL_ref, so they outlive the call that received them, and
 * are released when the C# side invokes or clears them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using UnityEngine;
using LuaInterface;
using ThreadPriority = System.Threading.ThreadPriority;

public partial class GameLuaInterface
{
    /// <summary>
    /// Pairs each script-visible name with its handler. The string, not the C# method name, is what
    /// Lua code uses: PrintResCache runs PrintResourceCache, and __eq is a metamethod name rather
    /// than a plain function.
    /// </summary>
    internal static LuaInterface.LuaL_Reg[] Lua_funcs =
    {
        new LuaInterface.LuaL_Reg( "__eq",                Equals                ),
        new LuaInterface.LuaL_Reg( "PauseTrigger",        PauseTrigger           ),
        new LuaInterface.LuaL_Reg( "SetDefaultSyncIO",    SetDefaultSyncIO       ),
        new LuaInterface.LuaL_Reg( "SetDefaultCreateImmidiate",    SetDefaultCreateImmidiate       ),
        new LuaInterface.LuaL_Reg( "SetLoadTimeLimit",    SetLoadTimeLimit       ),
        new LuaInterface.LuaL_Reg( "SetCreateImmidiateThreshold",    SetCreateImmidiateThreshold       ),
        new LuaInterface.LuaL_Reg( "SetResDelay",         SetResDelay            ),
        new LuaInterface.LuaL_Reg( "GetResDelay",         GetResDelay            ),
        new LuaInterface.LuaL_Reg( "AsyncLoadResource",   LuaAsyncLoadResource   ),
        new LuaInterface.LuaL_Reg( "SyncLoadResource",    LuaSyncLoadResource    ),
        new LuaInterface.LuaL_Reg( "PrintResCache",       PrintResourceCache     ),
        new LuaInterface.LuaL_Reg( "ClearResCache",       ClearResourceCache     ),
        new LuaInterface.LuaL_Reg( "SetFileLoaderLow",    SetFileLoaderLowPriority ),
        new LuaInterface.LuaL_Reg( "AddMoveBehavior",     AddMoveBehavior ),
        new LuaInterface.LuaL_Reg( "AddHPMoveBehavior",   AddHPMoveBehavior ),
        new LuaInterface.LuaL_Reg( "AddHPJoystickMoveBehavior",   AddHPJoystickMoveBehavior ),
        new LuaInterface.LuaL_Reg( "AddHPArcMoveBehavior",AddHPArcMoveBehavior ),
        new LuaInterface.LuaL_Reg( "ChangeHPArcMoveSpeed",ChangeHPArcMoveSpeed ),
        new LuaInterface.LuaL_Reg( "ChangeChargeTargetPos",ChangeChargeTargetPos ),
        new LuaInterface.LuaL_Reg( "AddHPAutoMoveBehavior", AddHPAutoMoveBehavior ),
    };

    /// <summary>
    /// Same dictionary instance as LuaStatic.objs, so entries added or removed through either name
    /// are seen through both.
    /// </summary>
    public static readonly Dictionary<long, object> objs = LuaStatic.objs;

    /// <summary>
    /// Default for the sync IO flag of LuaAsyncLoadResource when its fourth argument is not a
    /// boolean; set by SetDefaultSyncIO.
    /// </summary>
    private static bool m_bDefaultSyncIO = false;
    /// <summary>
    /// Default for the create-immediate flag of LuaAsyncLoadResource when its fifth argument is not
    /// a boolean; set by SetDefaultCreateImmidiate.
    /// </summary>
    private static bool m_bDefaultCreateImmediate = false;
    /// <summary>
    /// Seconds of artificial delay before async load results reach Lua; 0 turns the delay path off
    /// entirely. It is read when a load finishes, not when it is requested.
    /// </summary>
    private static float m_resDelay = 0;
    /// <summary>
    /// When true, results that the loader hands back during the request call itself are delayed
    /// too; otherwise only results arriving later are delayed.
    /// </summary>
    private static bool m_resDelayOnCache = false;
    private static FlowGroup.Crypto.MD5 m_md5 = null;
    private static bool m_bProtoStatisticEnable = false;
    private static Dictionary<int, int> protocols = new Dictionary<int,int>();
    private static Dictionary<int, double> proto_times = new Dictionary<int,double>();
    private static GameObject goPanelJoystick = null;
    private static FileStream proto_fs = null;
    private static BinaryWriter proto_bw = null;
    private static BinaryReader proto_br = null;
    /// <summary>
    /// Looks up the object named panel_joystick and caches it. While it isn't found, each read
    /// searches again and yields null. A destroyed cached object compares equal to null in Unity,
    /// so it also triggers a new search. Once cached, each read still calls GetComponent, which
    /// yields null if the object has no UIJoystick.
    /// </summary>
    private static UIJoystick joystick
    {
        get
        {
            if (goPanelJoystick == null)
            {
                goPanelJoystick = GameObject.Find("panel_joystick");
                return goPanelJoystick ? goPanelJoystick.GetComponent<UIJoystick>() : null;
            }
            return goPanelJoystick.GetComponent<UIJoystick>();
        }
    }

    /// <summary>
    /// Handler for the __eq metamethod: compares the two topmost stack values after converting them
    /// with Funcs.GetObj. The operands are typed object, so C# uses reference equality: two
    /// wrappers of one instance are equal, while separately boxed equal values are not.
    /// MonoPInvokeCallback marks the static method so native Lua can call it on ahead-of-time
    /// compiled platforms.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int Equals(IntPtr L)
    {
        object obj1 = Funcs.GetObj(L, -1);
        object obj2 = Funcs.GetObj(L, -2);
        LuaDLL.lua_pushboolean(L, obj1 == obj2);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int PauseTrigger(IntPtr L)
    {
        int nCmd = 0;
        if( LuaDLL.lua_isnumber( L, 1 ) )
        {
            nCmd = LuaDLL.lua_tointeger( L, 1 );
        }

        string szParam = String.Empty;
        if( LuaDLL.lua_isstring( L, 2 ) )
        {
            szParam = LuaDLL.lua_tostring( L, 2 );
        }
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int SetDefaultSyncIO(IntPtr L)
    {
        // lua_toboolean treats nil and false as false and anything else as true, so calling with
        // no argument resets the default to false.
        m_bDefaultSyncIO = LuaDLL.lua_toboolean( L, 1 );
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int SetDefaultCreateImmidiate(IntPtr L)
    {
        // Same truthiness rule: an omitted argument sets the default to false.
        m_bDefaultCreateImmediate = LuaDLL.lua_toboolean( L, 1 );
        return 0;
    }

    /// <summary>
    /// Writes straight into the loader's static setting; lua_tonumber gives 0 when the argument is
    /// not a number.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int SetLoadTimeLimit(IntPtr L)
    {
        (AssetUtility.ResourceLoader.LoadTimeLimit) = (float)LuaDLL.lua_tonumber( L, 1 );
        return 0;
    }

    /// <summary>
    /// Writes straight into the loader's static setting; lua_tointeger gives 0 when the argument is
    /// not a number.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int SetCreateImmidiateThreshold(IntPtr L)
    {
        (AssetUtility.ResourceLoader.CreateImmediateThreshold) = LuaDLL.lua_tointeger( L, 1 );
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int SetResDelay(IntPtr L)
    {
        // Argument 1 is the delay in seconds (0 disables it) and argument 2 is the on-cache flag;
        // a missing second argument turns the flag off.
        double delay = LuaDLL.lua_tonumber(L, 1);
        bool onCacheDelay = LuaDLL.lua_toboolean(L, 2);

        m_resDelay = (float)delay;
        m_resDelayOnCache = onCacheDelay;

        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int GetResDelay(IntPtr L)
    {
        // Returns two values to Lua, in the same order SetResDelay takes them.
        LuaDLL.lua_pushnumber(L, m_resDelay);
        LuaDLL.lua_pushboolean(L, m_resDelayOnCache);
        return 2;
    }

    /// <summary>
    /// Coroutine used by the delayed path of LuaAsyncLoadResource. It waits in scaled game time,
    /// since WaitForSeconds follows Time.timeScale, and then hands the asset to the real callback.
    /// </summary>
    private static IEnumerator DelayCallOnLoadFinish(float delay, Action<UnityEngine.Object> callback, UnityEngine.Object asset)
    {
        yield return new UnityEngine.WaitForSeconds(delay);
        callback(asset);
    }

    /// <summary>
    /// Lua signature is (name, callback[, parallel[, sync_io[, create_immediate]]]); it returns
    /// nothing, and the callback later receives the asset or nil. Each optional flag overrides its
    /// default only if the argument is really a boolean, so nil or a number keeps the default. A
    /// true parallel flag selects AsyncLoadResourceAndCleanUp over AsyncLoadResource.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int LuaAsyncLoadResource(IntPtr L)
    {
        if( LuaDLL.lua_isstring(L, 1) == false )
        {
            LuaDLL.lua_pushstring( L, "LuaAsyncLoadResource: first param must be string" );
            LuaDLL.lua_error(L);
            return 1;
        }

        if( LuaDLL.lua_isfunction(L, 2) == false )
        {
            LuaDLL.lua_pushstring( L, "LuaAsyncLoadResource: second param must be function" );
            LuaDLL.lua_error(L);
            return 1;
        }

        string resname = LuaDLL.lua_tostring(L, 1);

        bool parallel = true;
        if( LuaDLL.lua_isboolean(L, 3) )
        {
            parallel = LuaDLL.lua_toboolean(L, 3);
        }

        bool sync_io = m_bDefaultSyncIO;
        if (LuaDLL.lua_isboolean(L, 4))
        {
            sync_io = LuaDLL.lua_toboolean(L, 4);
        }

        bool create_immediate = m_bDefaultCreateImmediate;
        if (LuaDLL.lua_isboolean(L, 5))
        {
            create_immediate = LuaDLL.lua_toboolean(L, 5);
        }

        // Copies the function to the top because luaL_ref pops the value it stores. The registry
        // reference keeps the function alive after this call returns, until the callback releases
        // it.
        LuaDLL.lua_pushvalue( L, 2 );
        int callbackRef = LuaDLL.luaL_ref( L, LuaIndexes.LUA_REGISTRYINDEX );

        string szAssetType = String.Empty;
        // Runs when the loader delivers the result, using the state pointer L captured from this
        // call. If wLua.L is gone, it returns without touching the registry. Otherwise it fetches
        // the function and releases its reference before calling it, so the reference is dropped
        // whatever the call does.
        Action<UnityEngine.Object> callback =
        ( asset ) =>
        {
            if(wLua.L == null)
                return;
            LuaDLL.lua_rawgeti(L, LuaIndexes.LUA_REGISTRYINDEX, callbackRef);
            LuaDLL.luaL_unref(L, LuaIndexes.LUA_REGISTRYINDEX, callbackRef);

            // A nil slot means there is nothing to call; the fetched nil is popped so the stack is
            // left as it was.
            if((LuaDLL.lua_isnil(L, -1)))
            {
                LuaDLL.lua_pop( L, 1 );
                return;
            }

            // Keeps one copy of the function below the call. Trace with an asset: [f] becomes [f,
            // f, asset], and the call consumes the top f and the asset. On success that leaves
            // [f], which the single pop removes; on failure it leaves [f, err], which the two-slot
            // pop removes.
            LuaDLL.lua_pushvalue(L, -1);
            if (asset != null)
            {
                szAssetType = asset.GetType().Name;

                LuaStatic.addGameObject2Lua( L, asset, szAssetType );  // 将asset入栈
            }
            else
            {
                // When loading fails, a further copy of the function is pushed for
                // GetFunctionInfo, whose text goes into the warning. Nil is then passed to the
                // script so it can tell the load failed.
                LuaDLL.lua_pushvalue(L, -1);
                string cb_info = wLua.L.GetFunctionInfo();
                Debug.LogWarning("LuaAsyncLoadResource failed to load: " + resname + ", cb: " + cb_info);
                LuaDLL.lua_pushnil(L);
            }

            if (wLua.L.PCallWithFunctionInfo(1, 0))
            {
                LuaDLL.lua_pop(L, 1);
            }
            else
            {
                // The error message is read before the pop that removes it together with the kept
                // function copy.
                string str = LuaDLL.lua_tostring(L, -1);
                LuaDLL.lua_pop(L, 2);

                Debug.LogError( str );
            }
        };

        // With no configured delay, the callback goes straight to the loader.
        if (m_resDelay == 0)
        {
            if( parallel == true )
            {
                AssetUtility.ResourceManager.AsyncLoadResourceAndCleanUp(resname, sync_io, create_immediate, callback);
            }
            else
            {
                AssetUtility.ResourceManager.AsyncLoadResource(resname, sync_io, create_immediate, callback);
            }
        }
        else
        {
            // True only while the loader call below is running. The lambda captures the variable
            // itself, so setting it false afterwards is seen by callbacks that arrive later. A
            // callback that fires during the call, with the flag still true, is the case
            // m_resDelayOnCache governs.
            bool bSyncReturnFlag = true;

            Action<UnityEngine.Object> callback2 = (asset) =>
            {
                // The delay applies to every later result, and to results delivered during the
                // call only when m_resDelayOnCache is set. The wait is m_resDelay scaled by 0.5
                // plus half a random number in [0, 1); with m_resDelay = 2, it falls between 1 and
                // just under 2 seconds. Both settings are read when the result arrives, so a
                // change made meanwhile takes effect.
                if (m_resDelayOnCache || !bSyncReturnFlag)
                {
                    // 加上一个随机值
                    EntryPoint.Instance.StartCoroutine(
                        DelayCallOnLoadFinish(m_resDelay * (float)(0.5 + new System.Random().NextDouble() / 2.0), callback, asset));
                }
                else
                {
                    callback(asset);
                }
            };

            if( parallel == true )
            {
                AssetUtility.ResourceManager.AsyncLoadResourceAndCleanUp(resname, sync_io, create_immediate, callback2);
            }
            else
            {
                AssetUtility.ResourceManager.AsyncLoadResource(resname, sync_io, create_immediate, callback2);
            }

            // Must come after the loader call. Clearing it earlier would treat results delivered
            // during the call as late ones and delay them regardless of m_resDelayOnCache.
            bSyncReturnFlag = false;
        }

        // Results reach Lua only through the callback, so nothing is returned here.
        return 0;
    }

    /// <summary>
    /// Lua signature is (name[, parallel]). It always returns one value: the loaded asset wrapped
    /// for Lua, or nil with a warning on failure. As in the async version, parallel stays true
    /// unless argument 2 is a boolean, and true selects LoadResourceAndCleanUp.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int LuaSyncLoadResource(IntPtr L)
    {
        if( LuaDLL.lua_isstring(L, 1) == false )
        {
            LuaDLL.lua_pushstring( L, "LuaSyncLoadResource: first param must be string" );
            LuaDLL.lua_error(L);
            return 1;
        }

        string resname = LuaDLL.lua_tostring(L, 1);

        bool parallel = true;
        if( LuaDLL.lua_isboolean(L, 2) )
        {
            parallel = LuaDLL.lua_toboolean(L, 2);
        }

        UnityEngine.Object asset = null;

        if( parallel == true )
        {
            asset = AssetUtility.ResourceManager.LoadResourceAndCleanUp(resname);
        }
        else
        {
            asset = AssetUtility.ResourceManager.LoadResource(resname);
        }

        if (asset != null)
        {
            string szAssetType = asset.GetType().Name;

            LuaStatic.addGameObject2Lua( L, asset, szAssetType );  // 将asset入栈
        }
        else
        {
            Debug.LogWarning("LuaSyncLoadResource failed to load: " + resname);
            LuaDLL.lua_pushnil(L);
        }
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int PrintResourceCache(IntPtr L)
    {
        AssetUtility.ResourceManager.PrintAllResources();
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int ClearResourceCache(IntPtr L)
    {
        AssetUtility.ResourceManager.UnloadAllResources();
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int SetFileLoaderLowPriority(IntPtr L)
    {
        // Any truthy argument lowers the file loader thread to BelowNormal; nil, false or no
        // argument restores Normal.
        AssetUtility.FileLoader.SetThreadPriority(LuaDLL.lua_toboolean(L, 1) ? System.Threading.ThreadPriority.BelowNormal : System.Threading.ThreadPriority.Normal);
        return 0;
        
    }

    #region ECObjectComponent
    /// <summary>
    /// Turns the Lua function at nCallBackIndex into an OnBehaviorFinish delegate by pinning it in
    /// the registry. The delegate releases the reference on its first invocation. A Clear state
    /// releases it without calling Lua; any other state calls the function with the state as an
    /// integer. Callers invoke this only after all argument checks, so a rejected call never leaves
    /// a registry reference behind.
    /// </summary>
    private static OnBehaviorFinish SetBehaviorOnFinishCallback(IntPtr L, int nCallBackIndex)
    {
        LuaDLL.lua_pushvalue(L, nCallBackIndex);
        int callbackRef = LuaDLL.luaL_ref(L, LuaIndexes.LUA_REGISTRYINDEX);

        return (BehaviorFinishState FinishState ) =>
        {
            if (wLua.L == null)
                return;
            if (FinishState == BehaviorFinishState.Clear)
            {
                LuaDLL.luaL_unref(L, LuaIndexes.LUA_REGISTRYINDEX, callbackRef);
            }
            else
            {
                LuaDLL.lua_rawgeti(L, LuaIndexes.LUA_REGISTRYINDEX, callbackRef);
                LuaDLL.luaL_unref(L, LuaIndexes.LUA_REGISTRYINDEX, callbackRef);

                LuaDLL.lua_pushinteger(L, (int)FinishState);
                wLua.L.Call(1);
            }
        };
    }

    /// <summary>
    /// Turns the Lua function into a per-tick delegate whose reference is kept across ticks. Each
    /// normal tick calls the function with no arguments, returns the truthiness of the value left
    /// on top, then pops it. A tick with bEnd true only releases the reference and returns false,
    /// without calling Lua.
    /// </summary>
    private static OnBehaviorTick SetBehaviorOnTickCallback(IntPtr L, int nCallBackIndex)
    {
        LuaDLL.lua_pushvalue(L, nCallBackIndex);
        int callbackRef = LuaDLL.luaL_ref(L, LuaIndexes.LUA_REGISTRYINDEX);

        return (bool bEnd) =>
        {
            if (wLua.L == null)
                return false;

            if (bEnd)
            {
                LuaDLL.luaL_unref(L, LuaIndexes.LUA_REGISTRYINDEX, callbackRef);
                return false;
            }
            else
            {
                LuaDLL.lua_rawgeti(L, LuaIndexes.LUA_REGISTRYINDEX, callbackRef);
                wLua.L.Call(0);
                bool ret = LuaDLL.lua_toboolean(L, -1);
                LuaDLL.lua_pop(L, 1);
                return ret;
            }
        };
    }

    /// <summary>
    /// Lua signature is (gameObject, targetVector3Table, speed[, onFinish]); it returns nothing.
    /// The arguments are checked in order and each failure raises a Lua error, so the component is
    /// only touched when all checks pass.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int AddMoveBehavior(IntPtr L)
    {
        if (LuaDLL.lua_isuserdata(L, 1) == false)
        {
            LuaDLL.lua_pushstring(L, "AddMoveBehavior: param 1 must be gameobject");
            LuaDLL.lua_error(L);
            return 1;
        }
        if (LuaDLL.lua_istable(L, 2) == false)
        {
            LuaDLL.lua_pushstring(L, "AddMoveBehavior: param 2 must be vector3");
            LuaDLL.lua_error(L);
            return 1;
        }
        if (LuaDLL.lua_isnumber(L, 3) == false)
        {
            LuaDLL.lua_pushstring(L, "AddMoveBehavior: param 3 must be float");
            LuaDLL.lua_error(L);
            return 1;
        }

        // The callback counts as given whenever more than three values were passed. So
        // AddMoveBehavior(go, pos, 5, nil) has a top of 4 and fails the function check, rather
        // than meaning no callback.
        bool bCallBack = LuaDLL.lua_gettop(L) > 3;
        if (bCallBack && LuaDLL.lua_isfunction(L, 4) == false)
        {
            LuaDLL.lua_pushstring(L, "AddMoveBehavior: param 4 must be function");
            LuaDLL.lua_error(L);
            return 1;
        }

        IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
        GameObject go = null;
        object obj = null; 
        // Resolves the userdata through LuaStatic's object table. An unknown pointer, like an
        // object without ECObjectComponent, raises a Lua error after LuaStatic.traceback.
        if (LuaStatic.GetObj(ptr, out obj))
        {
            go = (GameObject)obj;
        }
        else
        {
            LuaStatic.traceback(L, "Lua traceback:");
            LuaDLL.lua_error(L);
            return 1;
        }
        ECObjectComponent ecObject = go.GetComponent<ECObjectComponent>();
        if (ecObject == null)
        {
            LuaStatic.traceback(L, "Lua traceback:");
            LuaDLL.lua_error(L);
            return 1;
        }
        Vector3 toPos = LuaStatic.ReadVector3FromLua(L, 2);
        float fMoveSpeed = LuaDLL.lua_tofloat(L, 3);
        OnBehaviorFinish bFins = null;
        if (bCallBack)
        {
            bFins = SetBehaviorOnFinishCallback(L, 4);
        }
        ecObject.AddMoveBehavior(toPos, fMoveSpeed, bFins);
        return 0;
    }

    /// <summary>
    /// Same pattern with a required boolean in slot 4, passed on as the skill-move flag. It must be
    /// an actual boolean, so nil is rejected. The optional callback moves to slot 5 and counts as
    /// given when more than four values were passed.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int AddHPMoveBehavior(IntPtr L)
    {
        if (LuaDLL.lua_isuserdata(L, 1) == false)
        {
            LuaDLL.lua_pushstring(L, "AddMoveBehavior: param 1 must be gameobject");
            LuaDLL.lua_error(L);
            return 1;
        }
        if (LuaDLL.lua_istable(L, 2) == false)
        {
            LuaDLL.lua_pushstring(L, "AddMoveBehavior: param 2 must be vector3");
            LuaDLL.lua_error(L);
            return 1;
        }
        if (LuaDLL.lua_isnumber(L, 3) == false)
        {
            LuaDLL.lua_pushstring(L, "AddMoveBehavior: param 3 must be float");
            LuaDLL.lua_error(L);
            return 1;
        }
        if (LuaDLL.lua_isboolean(L, 4) == false)
        {
            LuaDLL.lua_pushstring(L, "AddMoveBehavior: param 4 must be bool");
            LuaDLL.lua_error(L);
            return 1;
        }

        bool bCallBack = LuaDLL.lua_gettop(L) > 4;
        if (bCallBack && LuaDLL.lua_isfunction(L, 5) == false)
        {
            LuaDLL.lua_pushstring(L, "AddMoveBehavior: param 4 must be function");
            LuaDLL.lua_error(L);
            return 1;
        }

        IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
        GameObject go = null;
        object obj = null;
        if (LuaStatic.GetObj(ptr, out obj))
        {
            go = (GameObject)obj;
        }
        else
        {
            LuaStatic.traceback(L, "Lua traceback:");
            LuaDLL.lua_error(L);
            return 1;
        }
        ECObjectComponent ecObject = go.GetComponent<ECObjectComponent>();
        if (ecObject == null)
        {
            LuaStatic.traceback(L, "Lua traceback:");
            LuaDLL.lua_error(L);
            return 1;
        }
        Vector3 toPos = LuaStatic.ReadVector3FromLua(L, 2);
        float fMoveSpeed = LuaDLL.lua_tofloat(L, 3);
        bool bSkillMove = LuaDLL.lua_toboolean(L, 4);
        OnBehaviorFinish bFins = null;
        if (bCallBack)
        {
            bFins = SetBehaviorOnFinishCallback(L, 5);
        }
        ecObject.AddHPMoveBehavior(toPos, fMoveSpeed, bSkillMove, bFins);
        return 0;
    }

    /// <summary>
    /// Takes no target position: (gameObject, speed, skillMoveBool[, onFinish]). The callback
    /// counts as present when more than three values were passed, and the skill flag must be an
    /// actual boolean.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int AddHPJoystickMoveBehavior(IntPtr L)
    {
        if (LuaDLL.lua_isuserdata(L, 1) == false)
        {
            LuaDLL.lua_pushstring(L, "AddHPJoystickMoveBehavior: param 1 must be gameobject");
            LuaDLL.lua_error(L);
            return 1;
        }
        if (LuaDLL.lua_isnumber(L, 2) == false)
        {
            LuaDLL.lua_pushstring(L, "AddHPJoystickMoveBehavior: param 2 must be float");
            LuaDLL.lua_error(L);
            return 1;
        }
        if (LuaDLL.lua_isboolean(L, 3) == false)
        {
            LuaDLL.lua_pushstring(L, "AddHPJoystickMoveBehavior: param 3 must be bool");
            LuaDLL.lua_error(L);
            return 1;
        }

        bool bCallBack = LuaDLL.lua_gettop(L) > 3;
        if (bCallBack && LuaDLL.lua_isfunction(L, 4) == false)
        {
            LuaDLL.lua_pushstring(L, "AddHPJoystickMoveBehavior: param 4 must be function");
            LuaDLL.lua_error(L);
            return 1;
        }

        IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
        GameObject go = null;
        object obj = null;
        if (LuaStatic.GetObj(ptr, out obj))
        {
            go = (GameObject)obj;
        }
        else
        {
            LuaStatic.traceback(L, "Lua traceback:");
            LuaDLL.lua_error(L);
            return 1;
        }
        ECObjectComponent ecObject = go.GetComponent<ECObjectComponent>();
        if (ecObject == null)
        {
            LuaStatic.traceback(L, "Lua traceback:");
            LuaDLL.lua_error(L);
            return 1;
        }
        float fMoveSpeed = LuaDLL.lua_tofloat(L, 2);
        bool bSkillMove = LuaDLL.lua_toboolean(L, 3);
        OnBehaviorFinish bFins = null;
        if (bCallBack)
        {
            bFins = SetBehaviorOnFinishCallback(L, 4);
        }
        ecObject.AddHPJoystickMoveBehavior(fMoveSpeed, bSkillMove, bFins);
        return 0;
    }

    /// <summary>
    /// Signature is (gameObject, targetVector3Table, chargeTargetVector3Table, speed[, onFinish]).
    /// Both positions must be tables, and the callback is in slot 5, present when more than four
    /// values were passed.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int AddHPArcMoveBehavior(IntPtr L)
    {
        if (LuaDLL.lua_isuserdata(L, 1) == false)
        {
            LuaDLL.lua_pushstring(L, "AddArcMoveBehavior: param 1 must be gameobject");
            LuaDLL.lua_error(L);
            return 1;
        }
        if (LuaDLL.lua_istable(L, 2) == false)
        {
            LuaDLL.lua_pushstring(L, "AddArcMoveBehavior: param 2 must be vector3");
            LuaDLL.lua_error(L);
            return 1;
        }
        if (LuaDLL.lua_istable(L, 3) == false)
        {
            LuaDLL.lua_pushstring(L, "AddArcMoveBehavior: param 3 must be vector3");
            LuaDLL.lua_error(L);
            return 1;
        }
        if (LuaDLL.lua_isnumber(L, 4) == false)
        {
            LuaDLL.lua_pushstring(L, "AddArcMoveBehavior: param 4 must be float");
            LuaDLL.lua_error(L);
            return 1;
        }

        bool bCallBack = LuaDLL.lua_gettop(L) > 4;
        if (bCallBack && LuaDLL.lua_isfunction(L, 5) == false)
        {
            LuaDLL.lua_pushstring(L, "AddMoveBehavior: param 5 must be function");
            LuaDLL.lua_error(L);
            return 1;
        }

        IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
        GameObject go = null;
        object obj = null;
        if (LuaStatic.GetObj(ptr, out obj))
        {
            go = (GameObject)obj;
        }
        else
        {
            LuaStatic.traceback(L, "Lua traceback:");
            LuaDLL.lua_error(L);
            return 1;
        }
        ECObjectComponent ecObject = go.GetComponent<ECObjectComponent>();
        if (ecObject == null)
        {
            LuaStatic.traceback(L, "Lua traceback:");
            LuaDLL.lua_error(L);
            return 1;
        }
        Vector3 toPos = LuaStatic.ReadVector3FromLua(L, 2);
        Vector3 chargeTargetPos = LuaStatic.ReadVector3FromLua(L, 3);
        float fMoveSpeed = LuaDLL.lua_tofloat(L, 4);
        OnBehaviorFinish bFins = null;
        if (bCallBack)
        {
            bFins = SetBehaviorOnFinishCallback(L, 5);
        }
        ecObject.AddHPArcMoveBehavior(toPos, chargeTargetPos, fMoveSpeed, bFins);
        return 0;
    }

    /// <summary>
    /// Signature is (gameObject, speed). It changes the speed through the component and returns
    /// nothing. There is no callback argument, so no registry reference is created.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int ChangeHPArcMoveSpeed(IntPtr L)
    {
        if (LuaDLL.lua_isuserdata(L, 1) == false)
        {
            LuaDLL.lua_pushstring(L, "ChangeHPArcMoveSpeed: param 1 must be gameobject");
            LuaDLL.lua_error(L);
            return 1;
        }
        if (LuaDLL.lua_isnumber(L, 2) == false)
        {
            LuaDLL.lua_pushstring(L, "ChangeHPArcMoveSpeed: param 2 must be float");
            LuaDLL.lua_error(L);
            return 1;
        }

        IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
        GameObject go = null;
        object obj = null;
        if (LuaStatic.GetObj(ptr, out obj))
        {
            go = (GameObject)obj;
        }
        else
        {
            LuaStatic.traceback(L, "Lua traceback:");
            LuaDLL.lua_error(L);
            return 1;
        }
        ECObjectComponent ecObject = go.GetComponent<ECObjectComponent>();
        if (ecObject == null)
        {
            LuaStatic.traceback(L, "Lua traceback:");
            LuaDLL.lua_error(L);
            return 1;
        }
        
        float fMoveSpeed = LuaDLL.lua_tofloat(L, 2);
        
        ecObject.ChangeHPArcMoveSpeed(fMoveSpeed);
        return 0;
    }

    /// <summary>
    /// Signature is (gameObject, vector3Table). It returns one integer: whatever
    /// ECObjectComponent.ChangeChargeTargetPos yields for the new position.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int ChangeChargeTargetPos(IntPtr L)
    {
        if (LuaDLL.lua_isuserdata(L, 1) == false)
        {
            LuaDLL.lua_pushstring(L, "ChangeChargeTargetPos: param 1 must be gameobject");
            LuaDLL.lua_error(L);
            return 1;
        }
        if (LuaDLL.lua_istable(L, 2) == false)
        {
            LuaDLL.lua_pushstring(L, "ChangeChargeTargetPos: param 2 must be vector3");
            LuaDLL.lua_error(L);
            return 1;
        }
        IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
        GameObject go = null;
        object obj = null;
        if (LuaStatic.GetObj(ptr, out obj))
        {
            go = (GameObject)obj;
        }
        else
        {
            LuaStatic.traceback(L, "Lua traceback:");
            LuaDLL.lua_error(L);
            return 1;
        }
        ECObjectComponent ecObject = go.GetComponent<ECObjectComponent>();
        if (ecObject == null)
        {
            LuaStatic.traceback(L, "Lua traceback:");
            LuaDLL.lua_error(L);
            return 1;
        }

        Vector3 chargeTargetPos = LuaStatic.ReadVector3FromLua(L, 2);

        LuaDLL.lua_pushinteger( L, ecObject.ChangeChargeTargetPos(chargeTargetPos) );
        return 1;
    }

    /// <summary>
    /// Same argument layout as AddMoveBehavior: (gameObject, targetVector3Table, speed[,
    /// onFinish]), with the callback present when more than three values were passed. It is
    /// forwarded to AddHPAutoMoveBehavior on the component.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int AddHPAutoMoveBehavior(IntPtr L)
    {
        if (LuaDLL.lua_isuserdata(L, 1) == false)
        {
            LuaDLL.lua_pushstring(L, "AddHPAutoMoveBehavior: param 1 must be gameobject");
            LuaDLL.lua_error(L);
            return 1;
        }
        if (LuaDLL.lua_istable(L, 2) == false)
        {
            LuaDLL.lua_pushstring(L, "AddHPAutoMoveBehavior: param 2 must be vector3");
            LuaDLL.lua_error(L);
            return 1;
        }
        if (LuaDLL.lua_isnumber(L, 3) == false)
        {
            LuaDLL.lua_pushstring(L, "AddHPAutoMoveBehavior: param 3 must be float");
            LuaDLL.lua_error(L);
            return 1;
        }

        bool bCallBack = LuaDLL.lua_gettop(L) > 3;
        if (bCallBack && LuaDLL.lua_isfunction(L, 4) == false)
        {
            LuaDLL.lua_pushstring(L, "AddHPAutoMoveBehavior: param 4 must be function");
            LuaDLL.lua_error(L);
            return 1;
        }

        IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
        GameObject go = null;
        object obj = null;
        if (LuaStatic.GetObj(ptr, out obj))
        {
            go = (GameObject)obj;
        }
        else
        {
            LuaStatic.traceback(L, "Lua traceback:");
            LuaDLL.lua_error(L);
            return 1;
        }
        ECObjectComponent ecObject = go.GetComponent<ECObjectComponent>();
        if (ecObject == null)
        {
            LuaStatic.traceback(L, "Lua traceback:");
            LuaDLL.lua_error(L);
            return 1;
        }
        Vector3 toPos = LuaStatic.ReadVector3FromLua(L, 2);
        float fMoveSpeed = LuaDLL.lua_tofloat(L, 3);
        OnBehaviorFinish bFins = null;
        if (bCallBack)
        {
            bFins = SetBehaviorOnFinishCallback(L, 4);
        }
        ecObject.AddHPAutoMoveBehavior(toPos, fMoveSpeed, bFins);
        return 0;
    }

    #endregion
}
