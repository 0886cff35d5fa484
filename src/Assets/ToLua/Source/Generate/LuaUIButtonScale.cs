/*
 * Exposes the tweenTarget, hover, pressed and duration members of UIButtonScale to Lua as plain
 * get_/set_ C functions, plus a get_isnil check and an unbind entry. Each accessor takes the
 * wrapped object as Lua argument 1 and, for setters, the new value as argument 2, and raises a Lua
 * error when the object cannot be resolved. Register builds the method table and stores it in the
 * globals mtUIButtonScale and mtpUIButtonScale. SetMtLink then chains that table to
 * mtpMonoBehaviour and publishes the UIButtonScale global, so Register must run before SetMtLink.
 */
using System;
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;

namespace LuaInterface
{
public class LuaUIButtonScale
{
	/*---------Auto Get/Set UIButtonScale property---------*/

	public static readonly Dictionary<long, System.Object> objs = LuaStatic.objs;
    
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_tweenTarget(IntPtr L)
    {
        // Argument 1 is the Lua-side object; a failed lookup or a different type both become null
        // through the as-cast.
        UIButtonScale obj = Funcs.GetObj(L, 1) as UIButtonScale;
        if (obj == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            // Lua's lua_error does not return normally, so the return value below only satisfies
            // the C# signature.
            LuaDLL.lua_error(L);
            return 1;
        }

        if (obj.tweenTarget == null)
        {
            // A null target is still pushed, with an empty type name, so Lua always receives
            // exactly one result.
            LuaStatic.addGameObject2Lua(L, null, string.Empty);
        }
        else
        {
            LuaStatic.addGameObject2Lua(L, obj.tweenTarget, "Transform");
        }
        
        // The return value is the count of values pushed onto the Lua stack.
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_tweenTarget(IntPtr L)
    {
        UIButtonScale obj = Funcs.GetObj(L, 1) as UIButtonScale;
        if (obj == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }

        // Lua nil clears the target; any other value must resolve to a Transform or the explicit
        // cast throws InvalidCastException.
        if (!LuaDLL.lua_isnil(L, 2)) 
        {
            obj.tweenTarget = (UnityEngine.Transform)Funcs.GetObj(L, 2);
        }
        else
        {
            obj.tweenTarget = null;
        }
        
        // Setters push nothing, so they report zero results.
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_hover(IntPtr L)
    {
        UIButtonScale obj = Funcs.GetObj(L, 1) as UIButtonScale;
        if (obj == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        LuaStatic.WriteVector3ToLua(L, obj.hover);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_hover(IntPtr L)
    {
        UIButtonScale obj = Funcs.GetObj(L, 1) as UIButtonScale;
        if (obj == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        UnityEngine.Vector3 v0 = default(UnityEngine.Vector3); v0 = LuaStatic.ReadVector3FromLua(L, 2);
        obj.hover = v0;
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_pressed(IntPtr L)
    {
        UIButtonScale obj = Funcs.GetObj(L, 1) as UIButtonScale;
        if (obj == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        LuaStatic.WriteVector3ToLua(L, obj.pressed);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_pressed(IntPtr L)
    {
        UIButtonScale obj = Funcs.GetObj(L, 1) as UIButtonScale;
        if (obj == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        UnityEngine.Vector3 v0 = default(UnityEngine.Vector3); v0 = LuaStatic.ReadVector3FromLua(L, 2);
        obj.pressed = v0;
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_duration(IntPtr L)
    {
        UIButtonScale obj = Funcs.GetObj(L, 1) as UIButtonScale;
        if (obj == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        LuaDLL.lua_pushnumber(L, obj.duration);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_duration(IntPtr L)
    {
        UIButtonScale obj = Funcs.GetObj(L, 1) as UIButtonScale;
        if (obj == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // lua_tonumber yields a double and gives 0 for a non-numeric argument; the value is
        // narrowed to float, so 0.25 stays 0.25.
        obj.duration = (float)LuaDLL.lua_tonumber(L, 2);
        return 0;
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_isnil(IntPtr L)
    {
        // The userdata pointer itself is the key into objs, which is how wrapper and C# object are
        // paired.
        IntPtr iPtr = LuaDLL.lua_touserdata(L, 1);
        UIButtonScale obj = null;
        System.Object null_obj = null;
        if (objs.TryGetValue(iPtr.ToInt64(), out null_obj))
        {
            obj = (UIButtonScale)null_obj;
            LuaDLL.lua_pushboolean(L, obj == null);
        }
        else
        {
            // An unknown pointer counts as nil, so Lua sees true both for a missing entry and for
            // a stored null.
            LuaDLL.lua_pushboolean(L, true);
        }
        return 1;
    }

    public static void Register(IntPtr L)
    {
        // The method table T is left on the stack; every setfield below targets index -2, which is
        // T after each function push.
        LuaDLL.lua_newtable(L);

        LuaDLL.lua_pushstdcallcfunction(L, get_tweenTarget);
        LuaDLL.lua_setfield(L, -2, "get_tweenTarget");

        LuaDLL.lua_pushstdcallcfunction(L, set_tweenTarget);
        LuaDLL.lua_setfield(L, -2, "set_tweenTarget");

        LuaDLL.lua_pushstdcallcfunction(L, get_hover);
        LuaDLL.lua_setfield(L, -2, "get_hover");

        LuaDLL.lua_pushstdcallcfunction(L, set_hover);
        LuaDLL.lua_setfield(L, -2, "set_hover");

        LuaDLL.lua_pushstdcallcfunction(L, get_pressed);
        LuaDLL.lua_setfield(L, -2, "get_pressed");

        LuaDLL.lua_pushstdcallcfunction(L, set_pressed);
        LuaDLL.lua_setfield(L, -2, "set_pressed");

        LuaDLL.lua_pushstdcallcfunction(L, get_duration);
        LuaDLL.lua_setfield(L, -2, "get_duration");

        LuaDLL.lua_pushstdcallcfunction(L, set_duration);
        LuaDLL.lua_setfield(L, -2, "set_duration");

        LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
        LuaDLL.lua_setfield(L, -2, "get_isnil");

        LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
        LuaDLL.lua_setfield(L, -2, "unbind");

        // T is duplicated so setglobal can consume the copy while T stays on the stack.
        LuaDLL.lua_pushvalue(L, -1);
        LuaDLL.lua_setglobal(L, "mtUIButtonScale");

        // A second table gets __index = T and becomes mtpUIButtonScale; the final pop removes T,
        // so the stack ends as it began.
        LuaDLL.lua_newtable(L);
        LuaDLL.lua_pushvalue(L, -2);
        LuaDLL.lua_setfield(L, -2, "__index");
        LuaDLL.lua_setglobal(L, "mtpUIButtonScale");
        LuaDLL.lua_pop(L, 1);
    }

    public static void SetMtLink(IntPtr L)
    {
        LuaDLL.lua_getglobal(L, "mtUIButtonScale"); //this is global name
        LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
        // Lookups missing in mtUIButtonScale now fall through to the MonoBehaviour prototype's
        // __index.
        LuaDLL.lua_setmetatable(L, -2);

        LuaDLL.lua_newtable(L);

        LuaDLL.lua_pushstring(L, "UIButtonScale");
        LuaDLL.lua_setfield(L, -2, "name");

        LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
        LuaDLL.lua_setfield(L, -2, "__gc");

        // Stack is now method table, class table, new table; each pushvalue(-4) copies one of
        // these in that order, as they sit four slots down after every push.
        LuaDLL.lua_newtable(L);
        LuaDLL.lua_getglobal(L, "createcstable");
        LuaDLL.lua_pushvalue(L, -4);
        LuaDLL.lua_pushvalue(L, -4);
        LuaDLL.lua_pushvalue(L, -4);
        // createcstable receives the three tables and returns nothing; the empty table then
        // becomes the class table's metatable.
        LuaDLL.lua_pcall(L, 3, 0, 0);
        LuaDLL.lua_setmetatable(L, -2);

        LuaDLL.lua_setglobal(L, "UIButtonScale");
        // The class table is consumed by setglobal and this pop removes the method table, leaving
        // the stack balanced.
        LuaDLL.lua_pop(L, 1);
    }
}
}
