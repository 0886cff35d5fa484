/*
 * Exposes NGUI-style TweenAlpha components to Lua through static C functions that read and write
 * the tween's alpha, value, from and to numbers and its cached rect, start a tween, and copy the
 * current value into the start or end point. Each callback takes the target object from stack slot
 * 1 through Funcs.GetObj and pushes its results back onto the Lua stack. Register builds the
 * method table and publishes it as the globals mtTweenAlpha and mtpTweenAlpha. SetMtLink must run
 * after it: it chains that table under mtpUITweener and creates the global TweenAlpha table.
 */
namespace LuaInterface
{
using System;
using System.Collections.Generic;
using AOT;


public class LuaTweenAlpha
{
    /// <summary>
    /// Same dictionary instance as LuaStatic.objs, keyed by userdata address, so lookups here see
    /// objects bound by any wrapper.
    /// </summary>
    public static readonly Dictionary<long, object> objs = LuaStatic.objs;
	/// <summary>
	/// Each accessor follows one pattern: fetch slot 1, cast with 'as' so any non-TweenAlpha
	/// becomes null, and raise a Lua error with a traceback instead of touching a null object.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_cachedRect(IntPtr L)
    {
        TweenAlpha obj = Funcs.GetObj(L, 1) as TweenAlpha;

        if (obj == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // With no cached rect, addGameObject2Lua is still called with null and an empty type name,
        // so exactly one value lands on the stack to match the return count of 1.
        if (obj.cachedRect == null)
        {
           LuaStatic.addGameObject2Lua(L, null, string.Empty);
        }
        else
        {
            LuaStatic.addGameObject2Lua(L, (object)obj.cachedRect, "UIRect");
        }
        return 1;
    }

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_alpha(IntPtr L)
    {
        TweenAlpha obj = Funcs.GetObj(L, 1) as TweenAlpha;

        if (obj == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        LuaDLL.lua_pushnumber(L, obj.alpha);
        return 1;
    }

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_alpha(IntPtr L)
    {
        TweenAlpha obj = Funcs.GetObj(L, 1) as TweenAlpha;

        if (obj == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // lua_tonumber yields 0 for a non-numeric argument, so set_alpha(obj, "x") sets alpha to
        // 0.0 rather than failing; the double is narrowed to float.
        obj.alpha = (float)LuaDLL.lua_tonumber(L, 2);
        // Setters return 0 because they leave no results on the stack for Lua.
        return 0;
    }

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_value(IntPtr L)
    {
        TweenAlpha obj = Funcs.GetObj(L, 1) as TweenAlpha;

        if (obj == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        LuaDLL.lua_pushnumber(L, obj.value);
        return 1;
    }

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_value(IntPtr L)
    {
        TweenAlpha obj = Funcs.GetObj(L, 1) as TweenAlpha;

        if (obj == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        obj.value = (float)LuaDLL.lua_tonumber(L, 2);
        return 0;
    }

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_from(IntPtr L)
    {
        TweenAlpha obj = Funcs.GetObj(L, 1) as TweenAlpha;

        if (obj == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        LuaDLL.lua_pushnumber(L, obj.from);
        return 1;
    }

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_from(IntPtr L)
    {
        TweenAlpha obj = Funcs.GetObj(L, 1) as TweenAlpha;

        if (obj == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        obj.from = (float)LuaDLL.lua_tonumber(L, 2);
        return 0;
    }

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_to(IntPtr L)
    {
        TweenAlpha obj = Funcs.GetObj(L, 1) as TweenAlpha;

        if (obj == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        LuaDLL.lua_pushnumber(L, obj.to);
        return 1;
    }

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_to(IntPtr L)
    {
        TweenAlpha obj = Funcs.GetObj(L, 1) as TweenAlpha;

        if (obj == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        obj.to = (float)LuaDLL.lua_tonumber(L, 2);
        return 0;
    }

	/// <summary>
	/// Lua arguments are (gameObject or nil, duration, target alpha, optional binding name); for
	/// example Begin(go, 0.5, 0) fades go to alpha 0 over 0.5 seconds and returns the tween.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int Begin(IntPtr L)
    {
        UnityEngine.GameObject go;
        float fDuration;
        float to;
        TweenAlpha ta;
        string userName;

            if (!LuaDLL.lua_isnil(L, 1))
            {
                go = (UnityEngine.GameObject)Funcs.GetObj(L, 1);
            }
            else
            {
                go = null;
            }
            fDuration = (float)LuaDLL.lua_tonumber(L, 2);
            to = (float)LuaDLL.lua_tonumber(L, 3);
            ta = TweenAlpha.Begin(go, fDuration, to);

            // The binding name defaults to the runtime type name, so a subclass instance is bound
            // under its own name unless slot 4 overrides it.
            userName = ta != null ? ta.GetType().Name : string.Empty;
            // lua_isstring is also true for numbers, so a numeric fourth argument is converted to
            // its string form and used as the name.
            if (LuaDLL.lua_isstring(L, 4))
            {
                userName = LuaDLL.lua_tostring(L, 4);
            }

            if (ta == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, ta, userName);
            }
        return 1;
    }

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int SetStartToCurrentValue(IntPtr L)
    {
        TweenAlpha obj = Funcs.GetObj(L, 1) as TweenAlpha;

        if (obj == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        obj.SetStartToCurrentValue();
        return 0;
    }

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int SetEndToCurrentValue(IntPtr L)
    {
        TweenAlpha obj = Funcs.GetObj(L, 1) as TweenAlpha;

        if (obj == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        obj.SetEndToCurrentValue();
        return 0;
    }

	/// <summary>
	/// Reports true when the userdata in slot 1 is not in objs or maps to null, letting Lua detect
	/// a wrapper whose C# object has gone away without raising an error.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_isnil(IntPtr L)
    {
        IntPtr p = LuaDLL.lua_touserdata(L, 1);        
        TweenAlpha obj = null;
        object o = null;
        if (objs.TryGetValue(p.ToInt64(), out o))
        {
            obj = (TweenAlpha)o;
            LuaDLL.lua_pushboolean(L, obj == null);
        }
        else
        {
            LuaDLL.lua_pushboolean(L, true);
        }
        return 1;
    }


    /// <summary>
    /// Leaves the Lua stack as it found it: every pushed function is popped into a field of the new
    /// table, and the two globals take their own copies.
    /// </summary>
    public static void Register(IntPtr L)
    {
        LuaDLL.lua_newtable(L);
        LuaDLL.lua_pushstdcallcfunction(L, get_cachedRect);
        LuaDLL.lua_setfield(L, -2, "get_cachedRect");
        LuaDLL.lua_pushstdcallcfunction(L, get_alpha);
        LuaDLL.lua_setfield(L, -2, "get_alpha");
        LuaDLL.lua_pushstdcallcfunction(L, set_alpha);
        LuaDLL.lua_setfield(L, -2, "set_alpha");
        LuaDLL.lua_pushstdcallcfunction(L, get_value);
        LuaDLL.lua_setfield(L, -2, "get_value");
        LuaDLL.lua_pushstdcallcfunction(L, set_value);
        LuaDLL.lua_setfield(L, -2, "set_value");
        LuaDLL.lua_pushstdcallcfunction(L, get_from);
        LuaDLL.lua_setfield(L, -2, "get_from");
        LuaDLL.lua_pushstdcallcfunction(L, set_from);
        LuaDLL.lua_setfield(L, -2, "set_from");
        LuaDLL.lua_pushstdcallcfunction(L, get_to);
        LuaDLL.lua_setfield(L, -2, "get_to");
        LuaDLL.lua_pushstdcallcfunction(L, set_to);
        LuaDLL.lua_setfield(L, -2, "set_to");
        LuaDLL.lua_pushstdcallcfunction(L, Begin);
        LuaDLL.lua_setfield(L, -2, "Begin");
        LuaDLL.lua_pushstdcallcfunction(L, SetStartToCurrentValue);
        LuaDLL.lua_setfield(L, -2, "SetStartToCurrentValue");
        LuaDLL.lua_pushstdcallcfunction(L, SetEndToCurrentValue);
        LuaDLL.lua_setfield(L, -2, "SetEndToCurrentValue");
        LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
        LuaDLL.lua_setfield(L, -2, "get_isnil");
        LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
        LuaDLL.lua_setfield(L, -2, "unbind");
        // Duplicates the method table so setglobal can consume the copy while the original stays
        // on the stack for the proxy table below.
        LuaDLL.lua_pushvalue(L, -1);
        LuaDLL.lua_setglobal(L, "mtTweenAlpha");
        // Builds a second table whose __index is the method table, giving mtpTweenAlpha a form
        // usable as a metatable for inheritance.
        LuaDLL.lua_newtable(L);
        LuaDLL.lua_pushvalue(L, -2);
        LuaDLL.lua_setfield(L, -2, "__index");
        LuaDLL.lua_setglobal(L, "mtpTweenAlpha");
        LuaDLL.lua_pop(L, 1);
    }

    /// <summary>
    /// Sets mtpUITweener as the metatable of mtTweenAlpha, so a key missing here is looked up
    /// through that table's __index, if it has one.
    /// </summary>
    public static void SetMtLink(IntPtr L)
    {
        LuaDLL.lua_getglobal(L, "mtTweenAlpha");
        LuaDLL.lua_getglobal(L, "mtpUITweener");
        LuaDLL.lua_setmetatable(L, -2);
        LuaDLL.lua_newtable(L);
        LuaDLL.lua_pushstring(L, "TweenAlpha");
        LuaDLL.lua_setfield(L, -2, "name");
        LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
        LuaDLL.lua_setfield(L, -2, "__gc");
        // Stack is now method table, type table, fresh table; the three pushvalue(-4) calls copy
        // them in that order as the arguments to createcstable.
        LuaDLL.lua_newtable(L);
        LuaDLL.lua_getglobal(L, "createcstable");
        LuaDLL.lua_pushvalue(L, -4);
        LuaDLL.lua_pushvalue(L, -4);
        LuaDLL.lua_pushvalue(L, -4);
        // The call consumes the function and its three arguments with no results, leaving method
        // table, type table and fresh table.
        LuaDLL.lua_pcall(L, 3, 0, 0);
        // The fresh table becomes the metatable of the type table, which carries the name field
        // and the __gc hook.
        LuaDLL.lua_setmetatable(L, -2);
        LuaDLL.lua_setglobal(L, "TweenAlpha");
        // Pops the method table left from the first getglobal, restoring the stack to its starting
        // depth.
        LuaDLL.lua_pop(L, 1);
    }
}
}
