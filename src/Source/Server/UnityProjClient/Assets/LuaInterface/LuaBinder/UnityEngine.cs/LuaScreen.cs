/*
 * Exposes static UnityEngine.Screen properties and Screen.SetResolution to Lua as C functions that
 * take their arguments from stack index 1 onward, since there is no instance argument. Getters
 * push one value and return 1; setters write the property and return 0. Resolution values are
 * handed to Lua through LuaStatic.addGameObject2Lua under the type name "Resolution". Register
 * builds the function table and publishes it as the globals mtScreen and mtpScreen. SetMtLink must
 * run afterwards, since it reads mtScreen, and it creates the global Screen class table through
 * the Lua function createcstable.
 */
using System;
using LuaInterface;
using System.Collections.Generic;

namespace LuaInterface
{
public class LuaScreen
{
	public LuaScreen()
	{

	}

    /// <summary>
    /// Same dictionary as LuaStatic.objs; none of the functions in this class read or write it.
    /// </summary>
    public static readonly Dictionary<long, object> objs = LuaStatic.objs;

    // 字段 1) 生成static get_autorotateToLandscapeLeft(nint L) 
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int get_autorotateToLandscapeLeft(IntPtr L)
	{
        LuaDLL.lua_pushboolean(L, UnityEngine.Screen.autorotateToLandscapeLeft);
        return 1;
	}

	// 字段 1) 生成static set_autorotateToLandscapeLeft(nint L) 
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int set_autorotateToLandscapeLeft(IntPtr L)
	{
        // Lua truth rules apply: only nil and false give false, so a number such as 0 turns the
        // setting on, while a missing argument gives false.
        UnityEngine.Screen.autorotateToLandscapeLeft = LuaDLL.lua_toboolean(L, 1);
        return 0;
	}
    
	// 字段 1) 生成static get_autorotateToLandscapeRight(nint L) 
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int get_autorotateToLandscapeRight(IntPtr L)
	{
        LuaDLL.lua_pushboolean(L, UnityEngine.Screen.autorotateToLandscapeRight);
        return 1;
	}

	// 字段 1) 生成static set_autorotateToLandscapeRight(nint L) 
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int set_autorotateToLandscapeRight(IntPtr L)
	{
        UnityEngine.Screen.autorotateToLandscapeRight = LuaDLL.lua_toboolean(L, 1);
        return 0;
	}
    
	// 字段 1) 生成static get_autorotateToPortrait(nint L) 
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int get_autorotateToPortrait(IntPtr L)
	{
        LuaDLL.lua_pushboolean(L, UnityEngine.Screen.autorotateToPortrait);
        return 1;
	}

	// 字段 1) 生成static set_autorotateToPortrait(nint L) 
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int set_autorotateToPortrait(IntPtr L)
	{
        UnityEngine.Screen.autorotateToPortrait = LuaDLL.lua_toboolean(L, 1);
        return 0;
	}
    
	// 字段 1) 生成static get_autorotateToPortraitUpsideDown(nint L) 
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int get_autorotateToPortraitUpsideDown(IntPtr L)
	{
        LuaDLL.lua_pushboolean(L, UnityEngine.Screen.autorotateToPortraitUpsideDown);
        return 1;
	}

	// 字段 1) 生成static set_autorotateToPortraitUpsideDown(nint L) 
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int set_autorotateToPortraitUpsideDown(IntPtr L)
	{
        UnityEngine.Screen.autorotateToPortraitUpsideDown = LuaDLL.lua_toboolean(L, 1);
        return 0;
	}
    
	// 字段 2) 生成object get_currentResolution(nint L) 
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int get_currentResolution(IntPtr L)
	{
        // Pushes one wrapper tagged "Resolution", matching the class that LuaResolution.SetMtLink
        // creates; this property has no set_ counterpart here.
        LuaStatic.addGameObject2Lua(L, UnityEngine.Screen.currentResolution, "Resolution");
        return 1;
	}

	// 字段 1) 生成static get_dpi(nint L) 
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int get_dpi(IntPtr L)
	{
        // dpi is a float, so it is pushed as a Lua number rather than an integer.
        LuaDLL.lua_pushnumber(L, UnityEngine.Screen.dpi);
        return 1;
	}

	// 字段 1) 生成static get_fullScreen(nint L) 
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int get_fullScreen(IntPtr L)
	{
        LuaDLL.lua_pushboolean(L, UnityEngine.Screen.fullScreen);
        return 1;
	}

	// 字段 1) 生成static set_fullScreen(nint L) 
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int set_fullScreen(IntPtr L)
	{
        UnityEngine.Screen.fullScreen = LuaDLL.lua_toboolean(L, 1);
        return 0;
	}
    
	// 字段 1) 生成static get_height(nint L) 
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int get_height(IntPtr L)
	{
        // Read-only here: height, width and dpi have getters but no setters registered.
        LuaDLL.lua_pushinteger(L, UnityEngine.Screen.height);
        return 1;
	}

	// 字段 1) 生成static get_lockCursor(nint L) 
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int get_lockCursor(IntPtr L)
	{
        LuaDLL.lua_pushboolean(L, UnityEngine.Screen.lockCursor);
        return 1;
	}

	// 字段 1) 生成static set_lockCursor(nint L) 
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int set_lockCursor(IntPtr L)
	{
        UnityEngine.Screen.lockCursor = LuaDLL.lua_toboolean(L, 1);
        return 0;
	}
    
	// 字段 1) 生成static get_orientation(nint L) 
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int get_orientation(IntPtr L)
	{
        // The enum crosses to Lua as its underlying integer, and set_orientation casts an integer
        // back, so Lua code must use the same numeric values.
        LuaDLL.lua_pushinteger(L, (int)UnityEngine.Screen.orientation);
        return 1;
	}

	// 字段 1) 生成static set_orientation(nint L) 
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int set_orientation(IntPtr L)
	{
        // lua_tointeger yields 0 when argument 1 is missing or not a number, and that 0 is cast
        // like any other value.
        UnityEngine.Screen.orientation = (UnityEngine.ScreenOrientation)LuaDLL.lua_tointeger(L, 1);
        return 0;
	}
    
	// 字段 2) 生成Table get_resolutions(nint L) 
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int get_resolutions(IntPtr L)
	{
        // n1 counts the entries so that keys start at 1, the convention Lua's # operator and
        // ipairs expect; an empty resolutions array returns an empty table.
        int n1 = 0;
        LuaDLL.lua_newtable(L);
        foreach (UnityEngine.Resolution ref1 in UnityEngine.Screen.resolutions)
        {
           LuaStatic.addGameObject2Lua(L, ref1, "Resolution");
           n1 = n1 + 1;
           // After the wrapper is pushed, the stack is [table, res]. Pushing n1 gives [table, res,
           // n1], insert moves the key under the value to give [table, n1, res], and settable pops
           // both to store table[n1] = res. For three resolutions the keys are 1, 2 and 3.
           LuaDLL.lua_pushnumber(L, n1);
           LuaDLL.lua_insert(L, -2);
           LuaDLL.lua_settable(L, -3);
        }
        
        // Only the filled table remains above the arguments, so one result is returned.
        return 1;
	}

	// 字段 1) 生成static get_showCursor(nint L) 
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int get_showCursor(IntPtr L)
	{
        LuaDLL.lua_pushboolean(L, UnityEngine.Screen.showCursor);
        return 1;
	}

	// 字段 1) 生成static set_showCursor(nint L) 
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int set_showCursor(IntPtr L)
	{
        UnityEngine.Screen.showCursor = LuaDLL.lua_toboolean(L, 1);
        return 0;
	}
    
	// 字段 1) 生成static get_sleepTimeout(nint L) 
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int get_sleepTimeout(IntPtr L)
	{
        LuaDLL.lua_pushinteger(L, UnityEngine.Screen.sleepTimeout);
        return 1;
	}

	// 字段 1) 生成static set_sleepTimeout(nint L) 
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int set_sleepTimeout(IntPtr L)
	{
        // As with the other setters, only stack index 1 is read, and a missing argument becomes 0.
        UnityEngine.Screen.sleepTimeout = LuaDLL.lua_tointeger(L, 1);
        return 0;
	}
    
	// 字段 1) 生成static get_width(nint L) 
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int get_width(IntPtr L)
	{
        LuaDLL.lua_pushinteger(L, UnityEngine.Screen.width);
        return 1;
	}
    
	// 方法 4) 生成静态函数 SetResolution(nint L) 
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int SetResolution(IntPtr L)
	{
        // Reads width, height, fullscreen and the preferred refresh rate from arguments 1 to 4, in
        // that order. The zero and false initial values are overwritten at once. A missing
        // argument still ends up as 0 or false through lua_tointeger and lua_toboolean, so a
        // three-argument call passes a refresh rate of 0.
        System.Int32 arg0 = 0;
            arg0 = LuaDLL.lua_tointeger(L, 1);
        System.Int32 arg1 = 0;
            arg1 = LuaDLL.lua_tointeger(L, 2);
        System.Boolean arg2 = false;
            arg2 = LuaDLL.lua_toboolean(L, 3);
        System.Int32 arg3 = 0;
            arg3 = LuaDLL.lua_tointeger(L, 4);
        UnityEngine.Screen.SetResolution(arg0,arg1,arg2,arg3);
        return 0;
	}
    
    /// <summary>
    /// 将LuaScript中所有操作C#中Screen类的函数向虚拟机注册
    /// </summary>
    public static void Register(IntPtr L)
    {
        // Starts the method table that holds every get_/set_ function and SetResolution; each
        // push/setfield pair below leaves the stack at this single table.
        LuaDLL.lua_newtable(L); // [+1] => stack
		
		// lua中的一个变量方法成员注册
        LuaDLL.lua_pushstdcallcfunction(L, get_autorotateToLandscapeLeft); // [+1] => stack
        LuaDLL.lua_setfield(L, -2, "get_autorotateToLandscapeLeft"); // [-1] => stack
        LuaDLL.lua_pushstdcallcfunction(L, set_autorotateToLandscapeLeft); // [+1] => stack
        LuaDLL.lua_setfield(L, -2, "set_autorotateToLandscapeLeft"); // [-1] => stack
        LuaDLL.lua_pushstdcallcfunction(L, get_autorotateToLandscapeRight); // [+1] => stack
        LuaDLL.lua_setfield(L, -2, "get_autorotateToLandscapeRight"); // [-1] => stack
        LuaDLL.lua_pushstdcallcfunction(L, set_autorotateToLandscapeRight); // [+1] => stack
        LuaDLL.lua_setfield(L, -2, "set_autorotateToLandscapeRight"); // [-1] => stack
        LuaDLL.lua_pushstdcallcfunction(L, get_autorotateToPortrait); // [+1] => stack
        LuaDLL.lua_setfield(L, -2, "get_autorotateToPortrait"); // [-1] => stack
        LuaDLL.lua_pushstdcallcfunction(L, set_autorotateToPortrait); // [+1] => stack
        LuaDLL.lua_setfield(L, -2, "set_autorotateToPortrait"); // [-1] => stack
        LuaDLL.lua_pushstdcallcfunction(L, get_autorotateToPortraitUpsideDown); // [+1] => stack
        LuaDLL.lua_setfield(L, -2, "get_autorotateToPortraitUpsideDown"); // [-1] => stack
        LuaDLL.lua_pushstdcallcfunction(L, set_autorotateToPortraitUpsideDown); // [+1] => stack
        LuaDLL.lua_setfield(L, -2, "set_autorotateToPortraitUpsideDown"); // [-1] => stack
        LuaDLL.lua_pushstdcallcfunction(L, get_currentResolution); // [+1] => stack
        LuaDLL.lua_setfield(L, -2, "get_currentResolution"); // [-1] => stack
        LuaDLL.lua_pushstdcallcfunction(L, get_dpi); // [+1] => stack
        LuaDLL.lua_setfield(L, -2, "get_dpi"); // [-1] => stack
        LuaDLL.lua_pushstdcallcfunction(L, get_fullScreen); // [+1] => stack
        LuaDLL.lua_setfield(L, -2, "get_fullScreen"); // [-1] => stack
        LuaDLL.lua_pushstdcallcfunction(L, set_fullScreen); // [+1] => stack
        LuaDLL.lua_setfield(L, -2, "set_fullScreen"); // [-1] => stack
        LuaDLL.lua_pushstdcallcfunction(L, get_height); // [+1] => stack
        LuaDLL.lua_setfield(L, -2, "get_height"); // [-1] => stack
        LuaDLL.lua_pushstdcallcfunction(L, get_lockCursor); // [+1] => stack
        LuaDLL.lua_setfield(L, -2, "get_lockCursor"); // [-1] => stack
        LuaDLL.lua_pushstdcallcfunction(L, set_lockCursor); // [+1] => stack
        LuaDLL.lua_setfield(L, -2, "set_lockCursor"); // [-1] => stack
        LuaDLL.lua_pushstdcallcfunction(L, get_orientation); // [+1] => stack
        LuaDLL.lua_setfield(L, -2, "get_orientation"); // [-1] => stack
        LuaDLL.lua_pushstdcallcfunction(L, set_orientation); // [+1] => stack
        LuaDLL.lua_setfield(L, -2, "set_orientation"); // [-1] => stack
        LuaDLL.lua_pushstdcallcfunction(L, get_resolutions); // [+1] => stack
        LuaDLL.lua_setfield(L, -2, "get_resolutions"); // [-1] => stack
        LuaDLL.lua_pushstdcallcfunction(L, get_showCursor); // [+1] => stack
        LuaDLL.lua_setfield(L, -2, "get_showCursor"); // [-1] => stack
        LuaDLL.lua_pushstdcallcfunction(L, set_showCursor); // [+1] => stack
        LuaDLL.lua_setfield(L, -2, "set_showCursor"); // [-1] => stack
        LuaDLL.lua_pushstdcallcfunction(L, get_sleepTimeout); // [+1] => stack
        LuaDLL.lua_setfield(L, -2, "get_sleepTimeout"); // [-1] => stack
        LuaDLL.lua_pushstdcallcfunction(L, set_sleepTimeout); // [+1] => stack
        LuaDLL.lua_setfield(L, -2, "set_sleepTimeout"); // [-1] => stack
        LuaDLL.lua_pushstdcallcfunction(L, get_width); // [+1] => stack
        LuaDLL.lua_setfield(L, -2, "get_width"); // [-1] => stack
		
		// 静态成员函数注册
        LuaDLL.lua_pushstdcallcfunction(L, SetResolution); // [+1] => stack
        // Argument 1 is read as the width, so Lua must call this with the width first; a colon
        // call that passes a self table first would shift every argument by one.
        LuaDLL.lua_setfield(L, -2, "SetResolution"); // [-1] => stack

        // 对象的成员函数 & 操作符函数绑定
        LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
        // unbind maps to LuaStatic.removeGameObjectFrameCache, the same function LuaResolution
        // registers under this name.
        LuaDLL.lua_setfield(L, -2, "unbind");

        // 创建名为mtScreen的元表,并设置给全局变量mtScreen 
        LuaDLL.lua_pushvalue(L, -1);
        // The pushvalue above made a copy for setglobal to consume, keeping the table on the stack
        // for mtpScreen.
        LuaDLL.lua_setglobal(L, "mtScreen");

        // another mtScreen. for use in :super 
        LuaDLL.lua_newtable(L);
        // With the stack at [mtScreen, new], the copy of mtScreen becomes new.__index; setglobal
        // pops new, and the final pop removes mtScreen.
        LuaDLL.lua_pushvalue(L, -2);
        LuaDLL.lua_setfield(L, -2, "__index");
        LuaDLL.lua_setglobal(L, "mtpScreen");

        // 弹出创建的元表
        LuaDLL.lua_pop(L, 1);
    }

    /// <summary>
    /// 将LuaScript中的元方法
    /// </summary>
    public static void SetMtLink(IntPtr L)
    {
        // Needs Register to have run so that mtScreen exists; unlike LuaResolution.SetMtLink, no
        // metatable is chained onto mtScreen here.
        LuaDLL.lua_getglobal(L, "mtScreen");

        // ----------------------------------------------------------------
        // 创建名为Screen的lua中类对象Screen,并设值给在mtScreen的字段__index 
        LuaDLL.lua_newtable(L);
        LuaDLL.lua_pushstring(L, "Screen"); 
        LuaDLL.lua_setfield(L, -2, "name");
        LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
        LuaDLL.lua_setfield(L, -2, "__gc");

        LuaDLL.lua_newtable(L);
        LuaDLL.lua_getglobal(L, "createcstable");
        // The stack is [mtScreen, class, meta, createcstable]; each pushvalue -4 reaches one slot
        // deeper than the last because the stack has grown, so the arguments are mtScreen, class
        // and meta, in that order.
        LuaDLL.lua_pushvalue(L, -4);
        LuaDLL.lua_pushvalue(L, -4);
        LuaDLL.lua_pushvalue(L, -4);
        // Three arguments and no results kept, so the stack returns to [mtScreen, class, meta].
        LuaDLL.lua_pcall(L, 3, 0, 0);
        // meta is popped into the class table's metatable; setglobal then pops the class as the
        // global Screen, and the closing pop removes mtScreen.
        LuaDLL.lua_setmetatable(L, -2);

        LuaDLL.lua_setglobal(L, "Screen");

        // 弹出mtScreen
        LuaDLL.lua_pop(L, 1);
    }
}
}
