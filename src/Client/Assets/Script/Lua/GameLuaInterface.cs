/*
 * Exposes game operations to Lua as static C functions, each matching the LuaCSFunction signature
 * and returning how many values it left on the Lua stack. Each one reads its arguments by stack
 * position, turns userdata handles into C# objects through LuaStatic.GetObj, and forwards the work
 * to an ECObjectComponent, EntryPoint.Instance, the time managers or Unity settings. Lua functions
 * used as callbacks are stored in the Lua registry with luaL_ref, and only the integer reference
 * is handed to C# code. Bad input either pushes a message or calls LuaStatic.traceback, and then
 * raises a Lua error with lua_error.
 */
using UnityEngine;
using System;
using LuaInterface;
using System.Collections;

using LANRAREL;

#region DELEGATES
public partial class GameLuaInterface
{

    /// <summary>
    /// Queues a turn behavior on the object's ECObjectComponent using a Vector3 read from a Lua
    /// table and a time in seconds. The type checks run before any object lookup, so a malformed
    /// call fails without touching the GameObject.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int AddTurnBehavior(IntPtr L)
    {
        if (!LuaDLL.lua_isuserdata(L, 1))
        {
            LuaDLL.lua_pushstring(L, "AddTurnBehavior: param 1 must be gameobject");
            LuaDLL.lua_error(L);
            return 1;
        }

        if (!LuaDLL.lua_istable(L, 2))
        {
            LuaDLL.lua_pushstring(L, "AddTurnBehavior: param 2 must be vector3");
            LuaDLL.lua_error(L);
            return 1;
        }

        if (!LuaDLL.lua_isnumber(L, 3))
        {
            LuaDLL.lua_pushstring(L, "AddTurnBehavior: param 3 must be float");
            LuaDLL.lua_error(L);
            return 1;
        }

        // The fourth argument is optional. It is type-checked only when more than three values
        // were passed, and only then is it wrapped as the finish callback; otherwise the callback
        // stays null.
        int valuecount = LuaDLL.lua_gettop(L);
        bool hascallback = valuecount > 3;
        if (hascallback && !LuaDLL.lua_isfunction(L, 4))
        {
            LuaDLL.lua_pushstring(L, "AddMoveBehavior: param 4 must be function");
            LuaDLL.lua_error(L);
            return 1;
        }
        
        IntPtr go = LuaDLL.lua_touserdata(L, 1);

        GameObject ob = null;
        object obj = null;
        // GetObj maps the userdata pointer back to the C# object it stands for. The cast assumes
        // the object is a GameObject, so any other type would throw here.
        if (LuaStatic.GetObj(go, out obj))
        {
            ob = (GameObject)obj;
        }
        else
        {
            LuaStatic.traceback(L);
            LuaDLL.lua_error(L);
            return 1;
        }

        // Every object-targeted binding in this class requires an ECObjectComponent already
        // attached, normally added earlier through AddECObjectComponent. Without one, the call
        // ends in a Lua error.
        ECObjectComponent ec = ob.GetComponent<ECObjectComponent>();
        if (ec == null)
        {
            LuaStatic.traceback(L);
            LuaDLL.lua_error(L);
            return 1;
        }

        Vector3 pos = LuaStatic.ReadVector3FromLua(L, 2);
        float time = (float)LuaDLL.lua_tonumber(L, 3);
        OnBehaviorFinish callback = null;
        if (hascallback)
            callback = SetBehaviorOnFinishCallback(L, 4);

        ec.AddTurnBehavior(pos, time, callback);

        return 0;
    }

    /// <summary>
    /// Charge counterpart of AddTurnBehavior, with the same argument contract and the same optional
    /// finish callback in position 4.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int AddChargeBehavior(IntPtr L)
    {
        if (!LuaDLL.lua_isuserdata(L, 1))
        {
            LuaDLL.lua_pushstring(L, "AddChargeBehavior: param 1 must be gameobject");
            LuaDLL.lua_error(L);
            return 1;
        }

        if (!LuaDLL.lua_istable(L, 2))
        {
            LuaDLL.lua_pushstring(L, "AddChargeBehavior: param 2 must be vector3");
            LuaDLL.lua_error(L);
            return 1;
        }

        if (!LuaDLL.lua_isnumber(L, 3))
        {
            LuaDLL.lua_pushstring(L, "AddChargeBehavior: param 3 must be float");
            LuaDLL.lua_error(L);
            return 1;
        }

        int valuecount = LuaDLL.lua_gettop(L);
        bool hascallback = valuecount > 3;
        if (hascallback && !LuaDLL.lua_isfunction(L, 4))
        {
            LuaDLL.lua_pushstring(L, "AddChargeBehavior: param 4 must be function");
            LuaDLL.lua_error(L);
            return 1;
        }
        IntPtr go = LuaDLL.lua_touserdata(L, 1);

        GameObject ob = null;
        object obj = null;
        if (LuaStatic.GetObj(go, out obj))
        {
            ob = (GameObject)obj;
        }
        else
        {
            LuaStatic.traceback(L);
            LuaDLL.lua_error(L);
            return 1;
        }

        ECObjectComponent ec = ob.GetComponent<ECObjectComponent>();
        if (ec == null)
        {
            LuaStatic.traceback(L);
            LuaDLL.lua_error(L);
            return 1;
        }

        Vector3 pos = LuaStatic.ReadVector3FromLua(L, 2);
        float time = (float)LuaDLL.lua_tonumber(L, 3);
        OnBehaviorFinish callback = null;
        if (hascallback)
            callback = SetBehaviorOnFinishCallback(L, 4);

        ec.AddChargeBehavior(pos, time, callback);

        return 0;
    }

    /// <summary>
    /// The second argument is a plain integer that is cast directly to BehaviorType. The value is
    /// not range-checked, so the Lua side must use the enum's numeric values.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int RemoveBehavior(IntPtr L)
    {
        if (!LuaDLL.lua_isuserdata(L, 1))
        {
            LuaDLL.lua_pushstring(L, "RemoveBehavior: param 1 must be gameobject");
            LuaDLL.lua_error(L);
            return 1;
        }

        if (!LuaDLL.lua_isnumber(L, 2))
        {
            LuaDLL.lua_pushstring(L, "RemoveBehavior: param 2 must be number");
            LuaDLL.lua_error(L);
            return 1;
        }

        IntPtr go = LuaDLL.lua_touserdata(L, 1);

        GameObject ob = null;
        object obj = null;
        if (LuaStatic.GetObj(go, out obj))
        {
            ob = (GameObject)obj;
        }
        else
        {
            LuaStatic.traceback(L);
            LuaDLL.lua_error(L);
            return 1;
        }

        ECObjectComponent ec = ob.GetComponent<ECObjectComponent>();
        if (ec == null)
        {
            LuaStatic.traceback(L);
            LuaDLL.lua_error(L);
            return 1;
        }

        int behavior = LuaDLL.lua_tointeger(L, 2);

        ec.RemoveBehavior((BehaviorType)behavior);

        return 0;
    }

    /// <summary>
    /// Registers a timer on one object and returns its integer id to Lua, which later passes the id
    /// to RemoveTimer or ResetTimer. The arguments are object, interval, loop flag, callback and an
    /// optional end callback. Unlike the behavior bindings, none of the argument types are checked
    /// beforehand.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int AddTimer(IntPtr L)
    {
        IntPtr go = LuaDLL.lua_touserdata(L, 1);

        GameObject ob = null;
        object obj = null;
        if (LuaStatic.GetObj(go, out obj))
        {
            ob = (GameObject)obj;
        }
        else
        {
            LuaStatic.traceback(L, string.Format("objptr {0}", go));
            LuaDLL.lua_error(L);
            return 1;
        }

        ECObjectComponent ec = ob.GetComponent<ECObjectComponent>();
        string debuginfo;
        if (ec == null)
        {
            debuginfo = ob.name + "has no ECObjectComponent";
            LuaStatic.traceback(L, debuginfo);
            LuaDLL.lua_error(L);
            return 1;
        }

        float timevalue = (float)LuaDLL.lua_tonumber(L, 2);
        bool loop = LuaDLL.lua_toboolean(L, 3);

        // The callback in slot 4 is copied to the top of the stack because luaL_ref pops the value
        // it stores. The returned registry key keeps the Lua function alive while the timer holds
        // it.
        LuaDLL.lua_pushvalue(L, 4);
        int callback_ref = LuaDLL.luaL_ref(L, LuaIndexes.LUA_REGISTRYINDEX);

        int endcallback_ref;
        // Passing nil or omitting slot 5 gives LUA_NOREF, which tells the timer there is no end
        // callback to call.
        if (!LuaDLL.lua_isnil(L, 5))
        {
            LuaDLL.lua_pushvalue(L, 5);
            endcallback_ref = LuaDLL.luaL_ref(L, LuaIndexes.LUA_REGISTRYINDEX);
        }
        else
        {
            endcallback_ref = LUAREF.LUA_NOREF;
        }

        int timerid = ec.AddTimer(timevalue, loop, callback_ref, endcallback_ref);
        LuaDLL.lua_pushinteger(L, timerid);
        return 1;
    }

    /// <summary>
    /// Same contract as AddTimer but with no owning object, so every argument shifts down by one
    /// slot. The timer lives in EntryPoint.Instance and the call passes false as the final flag.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int AddGlobalTimer(IntPtr L)
    {
        float timevalue = (float)LuaDLL.lua_tonumber(L, 1);
        bool loop = LuaDLL.lua_toboolean(L, 2);

        LuaDLL.lua_pushvalue(L, 3);
        int callback_ref = LuaDLL.luaL_ref(L, LuaIndexes.LUA_REGISTRYINDEX);

        int endcallback_ref;
        if (!LuaDLL.lua_isnil(L, 4))
        {
            LuaDLL.lua_pushvalue(L, 4);
            endcallback_ref = LuaDLL.luaL_ref(L, LuaIndexes.LUA_REGISTRYINDEX);
        }
        else
        {
            endcallback_ref = LUAREF.LUA_NOREF;
        }

        int timerid = EntryPoint.Instance.AddTimer(timevalue, loop, callback_ref, endcallback_ref, false);
        LuaDLL.lua_pushinteger(L, timerid);
        return 1;
    }

    /// <summary>
    /// Identical to AddGlobalTimer except that it passes true as the final flag to
    /// EntryPoint.Instance.AddTimer.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int AddGlobalLateTimer(IntPtr L)
    {
        float timevalue = (float)LuaDLL.lua_tonumber(L, 1);
        bool loop = LuaDLL.lua_toboolean(L, 2);

        LuaDLL.lua_pushvalue(L, 3);
        int callback_ref = LuaDLL.luaL_ref(L, LuaIndexes.LUA_REGISTRYINDEX);

        int endcallback_ref;
        if (!LuaDLL.lua_isnil(L, 4))
        {
            LuaDLL.lua_pushvalue(L, 4);
            endcallback_ref = LuaDLL.luaL_ref(L, LuaIndexes.LUA_REGISTRYINDEX);
        }
        else
        {
            endcallback_ref = LUAREF.LUA_NOREF;
        }

        int timerid = EntryPoint.Instance.AddTimer(timevalue, loop, callback_ref, endcallback_ref, true);
        LuaDLL.lua_pushinteger(L, timerid);
        return 1;
    }

    /// <summary>
    /// Removes a timer by the id that AddTimer returned for this same object. Ids from the global
    /// timer functions belong to EntryPoint.Instance and go to RemoveGlobalTimer instead.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int RemoveTimer(IntPtr L)
    {
        IntPtr go = LuaDLL.lua_touserdata(L, 1);

        GameObject ob = null;
        object obj = null;
        if (LuaStatic.GetObj(go, out obj))
        {
            ob = (GameObject)obj;
        }
        else
        {
            LuaStatic.traceback(L);
            LuaDLL.lua_error(L);
            return 1;
        }

        ECObjectComponent ec = ob.GetComponent<ECObjectComponent>();
        if(ec == null)
        {
            LuaStatic.traceback(L);
            LuaDLL.lua_error(L);
            return 1;
        }

        int timerid = LuaDLL.lua_tointeger(L, 2);
        ec.RemoveTimer(timerid);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int RemoveGlobalTimer(IntPtr L)
    {
        int timerid = LuaDLL.lua_tointeger(L, 1);
            EntryPoint.Instance.RemoveTimer(timerid);
        return 0;
    }

    /// <summary>
    /// Calls ResetTimer on the object's component with the given id. It needs the same object and
    /// id pairing as RemoveTimer.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int ResetTimer(IntPtr L)
    {
        IntPtr go = LuaDLL.lua_touserdata(L, 1);

        GameObject ob = null;
        object obj = null;
        if (LuaStatic.GetObj(go, out obj))
        {
            ob = (GameObject)obj;
        }
        else
        {
            LuaStatic.traceback(L);
            LuaDLL.lua_error(L);
            return 1;
        }

        ECObjectComponent ec = ob.GetComponent<ECObjectComponent>();
        if (ec == null)
        {
            LuaStatic.traceback(L);
            LuaDLL.lua_error(L);
            return 1;
        }

        int timerid = LuaDLL.lua_tointeger(L, 2);
        ec.ResetTimer(timerid);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int ResetGlobalTimer(IntPtr L)
    {
        int timerid = LuaDLL.lua_tointeger(L, 1);
            EntryPoint.Instance.ResetTimer(timerid);
        return 0;
    }

    /// <summary>
    /// Returns the aggregated debug text from ECTimerList as a single Lua string.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int GetAllTimerDebugInfo(IntPtr L)
    {
        string info = ECTimerList.GetAllDebugInfo();
        LuaDLL.lua_pushstring(L, info);
        return 1;
    }
    /// <summary>
    /// Forwards a region type and four numbers from slots 2 to 6 to the component without
    /// interpreting them. What a to d mean depends on the region type handled in
    /// ECObjectComponent.AddRegion.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int AddRegion(IntPtr L)
    {
        IntPtr go = LuaDLL.lua_touserdata(L, 1);

        GameObject ob = null;
        object obj = null;
        if (LuaStatic.GetObj(go, out obj))
        {
            ob = (GameObject)obj;
        }
        else
        {
            LuaStatic.traceback(L);
            LuaDLL.lua_error(L);
            return 1;
        }

        ECObjectComponent ec = ob.GetComponent<ECObjectComponent>();
        if (ec == null)
        {
            LuaStatic.traceback(L);
            LuaDLL.lua_error(L);
            return 1;
        }

        int region_type = LuaDLL.lua_tointeger(L, 2);
        float a = LuaDLL.lua_tofloat(L, 3);
        float b = LuaDLL.lua_tofloat(L, 4);
        float c = LuaDLL.lua_tofloat(L, 5);
        float d = LuaDLL.lua_tofloat(L, 6);
        ec.AddRegion(region_type, a, b, c, d);
        return 0;
    }

    /// <summary>
    /// Reuses the UIScreenShot on the UI main camera, or adds one, and makes sure it is enabled.
    /// This happens before slot 2 is checked, so a call with a bad argument still leaves the
    /// component enabled. The file name comes from slot 1 and the string returned by
    /// snap.SnapFullScreen is passed back to Lua.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int SnapFullScreen(IntPtr L)
    {
        UIScreenShot snap = UICamera.mainCamera.gameObject.GetComponent<UIScreenShot>();
        if (snap == null)
        {
            snap = UICamera.mainCamera.gameObject.AddComponent<UIScreenShot>();
        }
        else
        {
            snap.enabled = true;
        }

        if (!LuaDLL.lua_isfunction(L, 2))
        {
            LuaDLL.lua_pushstring(L, "SnapFullScreen: #2 param must be function");
            LuaDLL.lua_error(L);
            return 0;
        }

        // The callback is pinned in the registry so it can be found later, after the screenshot
        // finishes, when SnapFullScreenCallback receives this reference.
        LuaDLL.lua_pushvalue(L, 2);
        int callback_ref = LuaDLL.luaL_ref(L,LuaIndexes.LUA_REGISTRYINDEX);

        LuaDLL.lua_pushstring(L, snap.SnapFullScreen(LuaDLL.lua_tostring(L, 1), callback_ref, SnapFullScreenCallback));
        return 1;
    }

    /// <summary>
    /// Completion handler for SnapFullScreen. It uses the global wLua state instead of a passed-in
    /// state pointer.
    /// </summary>
    static void SnapFullScreenCallback(int callbackRef, bool bResult, string fileName)
    {
        IntPtr L = wLua.L.L;

        LuaDLL.lua_rawgeti(L, LuaIndexes.LUA_REGISTRYINDEX, callbackRef);
        // The reference is released right after the function is fetched, so each callback fires at
        // most once. The fetched copy stays on the stack for the call below.
        LuaDLL.luaL_unref(L,LuaIndexes.LUA_REGISTRYINDEX, callbackRef);
        // A nil entry is popped so the shared stack stays balanced. Otherwise the function is
        // called with (bResult, fileName) and no results are expected.
        if (LuaDLL.lua_isnil(L, -1))
        {
            LuaDLL.lua_pop(L, 1);
        }
        else
        {
            LuaDLL.lua_pushboolean(L, bResult);
            LuaDLL.lua_pushstring(L, fileName);

            wLua.L.PCall(2, 0);
        }
    }

    /// <summary>
    /// Clears every region previously added to the object's component through AddRegion.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int ClearRegions(IntPtr L)
    {
        IntPtr go = LuaDLL.lua_touserdata(L, 1);

        GameObject ob = null;
        object obj = null;
        if (LuaStatic.GetObj(go, out obj))
        {
            ob = (GameObject)obj;
        }
        else
        {
            LuaStatic.traceback(L);
            LuaDLL.lua_error(L);
            return 1;
        }

        ECObjectComponent ec = ob.GetComponent<ECObjectComponent>();
        if (ec == null)
        {
            LuaStatic.traceback(L);
            LuaDLL.lua_error(L);
            return 1;
        }

        ec.ClearRegions();
        return 0;
    }

    /// <summary>
    /// Moves the object to the given position but takes its height from
    /// ECUtility.GetSupportPlaneHeight instead of using the Lua value.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int NotifyObjectPos(IntPtr L)
    {
        if (!LuaDLL.lua_isuserdata(L, 1))
        {
            LuaDLL.lua_pushstring(L, "NotifyObjectPos: param 1 must be gameobject");
            LuaDLL.lua_error(L);
            return 1;
        }

        if (!LuaDLL.lua_istable(L, 2))
        {
            LuaDLL.lua_pushstring(L, "NotifyObjectPos: param 2 must be vector3");
            LuaDLL.lua_error(L);
            return 1;
        }


        IntPtr go = LuaDLL.lua_touserdata(L, 1);

        GameObject ob = null;
        object obj = null;
        if (LuaStatic.GetObj(go, out obj))
        {
            ob = (GameObject)obj;
        }
        else
        {
            LuaStatic.traceback(L);
            LuaDLL.lua_error(L);
            return 1;
        }

        Vector3 newpos = LuaStatic.ReadVector3FromLua(L, 2);
        Debug.Log(newpos.y);
        // Y is raised by 50 before the height query. For example, a Lua position with y = 10 is
        // queried at y = 60, and the result then replaces y entirely.
        newpos.y = newpos.y + 50f;
        newpos.y = ECUtility.GetSupportPlaneHeight(newpos);
        Debug.Log(newpos.y);
        ob.transform.position = newpos;
        return 0;
    }

    /// <summary>
    /// Argument order is: Lua-side owner value, GameObject, mono_control flag and optional
    /// positionlocked flag. The owner value in slot 1 can be any Lua value; it is stored as a
    /// registry reference and handed to the component.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int AddECObjectComponent(IntPtr L)
    {
        LuaDLL.lua_pushvalue(L, 1);
        int objref = LuaDLL.luaL_ref(L,LuaIndexes.LUA_REGISTRYINDEX);

        IntPtr go = LuaDLL.lua_touserdata(L, 2);

        GameObject ob = null;
        object obj = null;
        if (LuaStatic.GetObj(go, out obj))
        {
            ob = (GameObject)obj;
        }
        else
        {
            LuaStatic.traceback(L);
            LuaDLL.lua_error(L);
            return 1;
        }

        bool mono_control = LuaDLL.lua_toboolean(L, 3);

        bool positionlocked = false;
        // A missing or nil fourth argument leaves positionlocked false. Any other value is read
        // with Lua truthiness.
        if (!LuaDLL.lua_isnil(L, 4))
        {
            positionlocked = LuaDLL.lua_toboolean(L, 4);
        }

        // AddComponent attaches a new ECObjectComponent on every call without checking for an
        // existing one, so the Lua side should call this only once per object.
        ECObjectComponent ec = ob.AddComponent<ECObjectComponent>();
        ec.InitObjRef(objref, mono_control, positionlocked);
        return 0;
    }

    /// <summary>
    /// Replaces the scene lightmaps with pairs taken from a Lua array. Nil clears all lightmaps.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int SetLightmaps(IntPtr L)
    {
        if (LuaDLL.lua_isnil(L, 1))
        {
            LightmapSettings.lightmaps = new LightmapData[0];
            return 0;
        }

        if (!LuaDLL.lua_istable(L, 1))
        {
            LuaDLL.lua_pushstring(L, "SetLightmaps: param 1 must be table");
            LuaDLL.lua_error(L);
            return 1;
        }

        ArrayList list = new ArrayList();

        // Entries are read two at a time, far texture at the odd index and near texture at the
        // even index. The loop counter is advanced inside the body as well, so a 4-entry table
        // yields two LightmapData built from (1,2) and (3,4).
        int sz = LuaDLL.lua_objlen(L, 1); // param 1
        for (int i = 1; i <= sz; i++)
        {
            LuaDLL.lua_pushinteger(L, i);
            // Index -2 refers to the table only while it is the topmost argument, so this binding
            // expects to be called with that single argument. After the pop below, -2 refers to
            // the table again for the second lookup.
            LuaDLL.lua_gettable(L, -2);
            IntPtr farlmAddr = LuaDLL.lua_touserdata(L, -1);
            LuaDLL.lua_pop(L, 1);

            i++;

            LuaDLL.lua_pushinteger(L, i);
            LuaDLL.lua_gettable(L, -2);
            IntPtr nearlmAddr = LuaDLL.lua_touserdata(L, -1);

            object farlmobj = null;
            Texture2D texfar = null;

            object nearlmobj = null;
            Texture2D texnear = null;

            if (!LuaStatic.GetObj(farlmAddr, out farlmobj) || !LuaStatic.GetObj(nearlmAddr, out nearlmobj))
            {
                LuaStatic.traceback(L);
                LuaDLL.lua_error(L);
                return 1;
            }

            // The runtime type name is compared rather than using a cast. A mismatched pair is
            // logged with its 1-based table index and skipped instead of raising an error.
            if(!farlmobj.GetType().Name.Equals("Texture2D"))
            {
                string dinfo = string.Format("SetLightmaps #{0} must be a Texture2D", i - 1);
                Debug.Log(dinfo);
            }
            else if(!nearlmobj.GetType().Name.Equals("Texture2D"))
            {
                string dinfo = string.Format("SetLightmaps #{0} must be a Texture2D", i);
                Debug.Log(dinfo);
            }
            else
            {
                // When the same texture is given for both slots, it is used as the far map only
                // and the near map is left null.
                if (object.Equals(farlmobj, nearlmobj))
                {
                    texfar = farlmobj as Texture2D;
                    texnear = null;
                }
                else
                {
                    texfar = farlmobj as Texture2D;
                    texnear = nearlmobj as Texture2D;
                }

                LightmapData ldata = new LightmapData();
                ldata.lightmapNear = texnear;
                ldata.lightmapFar = texfar;

                list.Add(ldata);
            }
            // Pops the near entry that was left on the stack in every branch, so the table is back
            // on top for the next iteration.
            LuaDLL.lua_pop(L, 1);
        }


        LightmapSettings.lightmaps = (LightmapData[])list.ToArray(typeof(LightmapData));
        return 0;
    }

    /// <summary>
    /// Returns two 16-bit values. The first is the low 16 bits of local epoch milliseconds plus the
    /// given offset; the second is the low 16 bits of milliseconds since start.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int GetServerSendTime(IntPtr L)
    {
        double epochtime = LuaDLL.lua_tonumber(L, 1);
        // The & 0xffff mask wraps the sum to the range 0 to 65535. For example, a sum of 70000
        // becomes 4464.
        ushort delta = (ushort)((long)(ECTimeManager.GetMillisecondsFromEpoch() + epochtime) & 0xffff);

        ushort systime = (ushort)((long)ECTimeManager.GetMillisecondsFromStart() & 0xffff);

        LuaDLL.lua_pushnumber(L,delta);
        LuaDLL.lua_pushnumber(L,systime);
        return 2;

    }

    /// <summary>
    /// Computes server epoch milliseconds minus local epoch milliseconds, stores the result in
    /// ECTimeManager.ServerDeltaTime and returns it. For example, server 1000500 against local
    /// 1000000 gives 500, meaning the server is ahead.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int GetServerDeltaTime(IntPtr L)
    {
        double epochtime = LuaDLL.lua_tonumber(L, 1);
        double delta = epochtime - ECTimeManager.GetMillisecondsFromEpoch();

        ECTimeManager.ServerDeltaTime = delta;
        LuaDLL.lua_pushnumber(L, delta);
        return 1;
    }

    /// <summary>
    /// Passes the integer bias straight to the game's time manager; its unit is defined there.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int SetTimeZoneBias(IntPtr L)
    {
        int bias = LuaDLL.lua_tointeger(L, 1);
        ECGame.Instance.TimeMgr.SetTimeZoneBias(bias);
        return 0;
    }

    /// <summary>
    /// Splits a timestamp into seven integers: year, month, day, day of week, hour, minute and
    /// second. The day of week comes from .NET DayOfWeek, where Sunday is 0.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int SystemLocalTime(IntPtr L)
    {
        DateTime dt;
        // A numeric argument is read as seconds since 1970-01-01 UTC and converted to the device's
        // local zone. Without one, the current local time is used. For example, 0 gives the epoch
        // moment in local time.
        if (LuaDLL.lua_isnumber(L, 1))
        {
            double lp = LuaDLL.lua_tonumber(L, 1);
            DateTime originTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            dt = TimeZone.CurrentTimeZone.ToLocalTime(originTime.AddSeconds(lp));

        }
        else
        {
            dt = DateTime.Now;
        }

        LuaDLL.lua_pushinteger(L, dt.Year);
        LuaDLL.lua_pushinteger(L, dt.Month);
        LuaDLL.lua_pushinteger(L, dt.Day);
        LuaDLL.lua_pushinteger(L, (int)dt.DayOfWeek);
        LuaDLL.lua_pushinteger(L, dt.Hour);
        LuaDLL.lua_pushinteger(L, dt.Minute);
        LuaDLL.lua_pushinteger(L, dt.Second);

        return 7;
    }

    /// <summary>
    /// Creates a controller in SleepTimeoutManager and returns its id. Set and Remove take that id
    /// as their first argument.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int AddSleepTimeoutController(IntPtr L)
    {
        int ci = SleepTimeoutManager.Instance.addController();
        LuaDLL.lua_pushinteger(L, ci);

        return 1;
    }

    /// <summary>
    /// Forwards an id, a type code and a time to the sleep timeout manager. The meaning of type and
    /// time is defined by setController.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int SetSleepTimeoutController(IntPtr L)
    {
        int ci = LuaDLL.lua_tointeger(L, 1);
        int type = LuaDLL.lua_tointeger(L, 2);
        int time = LuaDLL.lua_tointeger(L, 3);
        SleepTimeoutManager.Instance.setController(ci, type, time);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int RemoveSleepTimeoutController(IntPtr L)
    {
        int ci = LuaDLL.lua_tointeger(L, 1);
        SleepTimeoutManager.Instance.removeController(ci);
        return 0;
    }

    /// <summary>
    /// Wraps the OctetsStream from a CommonData handle as new Lua userdata tagged "OctetsStream".
    /// The direct cast throws if slot 1 holds any other C# type.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int GetProtoStream(IntPtr L)
    {
        IntPtr go = LuaDLL.lua_touserdata(L, 1);

        CommonData acd=null;
        object obj = null;
        if (LuaStatic.GetObj(go, out obj))
        {

            acd = (CommonData)obj;
            
        }
        else
        {
            LuaStatic.traceback(L);
            LuaDLL.lua_error(L);
            return 1;
        }

        LANRAREL.Common.OctetsStream protoStream = acd.GetData();
        LuaStatic.addGameObject2Lua(L, protoStream, "OctetsStream");
        return 1;
    }

    /// <summary>
    /// Ensures that registry[tablename] holds a table. In both branches that table is left on top
    /// of the stack, either from getfield or from the pushvalue copy that survives setfield, so the
    /// caller must pop it.
    /// </summary>
    static void CreateCacheTable(IntPtr L, string tablename)
    {
        LuaDLL.lua_getfield(L, LuaIndexes.LUA_REGISTRYINDEX, tablename);
        if (LuaDLL.lua_isnil(L, -1))
        {
            LuaDLL.lua_pop(L, 1);
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setfield(L, LuaIndexes.LUA_REGISTRYINDEX, tablename);
        }
    }
}
#endregion
