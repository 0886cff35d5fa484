/*
 * Lets Lua read and write the height, width and refreshRate fields of a wrapped
 * UnityEngine.Resolution passed as the first argument. Register builds the table of these C
 * functions and publishes it as the global mtResolution. It also publishes mtpResolution, whose
 * __index is that table. SetMtLink reads those globals and mtpValueType, so it must run after
 * them, and it creates the global Resolution class table.
 */
using System;
using LuaInterface;
using System.Collections.Generic;

namespace LuaInterface
{
public class LuaResolution
{
	public LuaResolution()
	{

	}

    /// <summary>
    /// Same dictionary as LuaStatic.objs, mapping a Lua userdata's address to the C# value that
    /// userdata stands for.
    /// </summary>
    public static readonly Dictionary<long, object> objs = LuaStatic.objs;

    // método 1) gera a função estática get_height(nint L) 
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int get_height(IntPtr L)
	{
        // The cast unboxes a copy of the Resolution struct; the getter pushes one integer and so
        // returns 1.
        UnityEngine.Resolution arg0 = (UnityEngine.Resolution)Funcs.GetObj(L, 1);
        LuaDLL.lua_pushinteger(L, arg0.height);
        return 1;
	}

	// método 2) gera a função estática set_height(nint L) 
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int set_height(IntPtr L)
	{
        UnityEngine.Resolution arg0 = (UnityEngine.Resolution)Funcs.GetObj(L, 1);
        arg0.height = LuaDLL.lua_tointeger(L, 2);
        IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
        // Argument 2 was written into a struct copy, so the copy must be stored back under the
        // userdata's address, or later get_ calls would still see the old value.
        objs[ptr.ToInt64()] = arg0;
        return 0;
	}

	// método 3) gera a função estática get_width(nint L) 
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int get_width(IntPtr L)
	{
        UnityEngine.Resolution arg0 = (UnityEngine.Resolution)Funcs.GetObj(L, 1);
        LuaDLL.lua_pushinteger(L, arg0.width);
        return 1;
	}
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int set_width(IntPtr L)
	{
        UnityEngine.Resolution arg0 = (UnityEngine.Resolution)Funcs.GetObj(L, 1);
        arg0.width = LuaDLL.lua_tointeger(L, 2);
        IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
        objs[ptr.ToInt64()] = arg0;
        return 0;
	}
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int get_refreshRate(IntPtr L)
	{
        UnityEngine.Resolution arg0 = (UnityEngine.Resolution)Funcs.GetObj(L, 1);
        LuaDLL.lua_pushinteger(L, arg0.refreshRate);
        return 1;
	}
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int set_refreshRate(IntPtr L)
	{
        UnityEngine.Resolution arg0 = (UnityEngine.Resolution)Funcs.GetObj(L, 1);
        arg0.refreshRate = LuaDLL.lua_tointeger(L, 2);
        IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
        objs[ptr.ToInt64()] = arg0;
        return 0;
	}

    /// <summary>
    /// 将LuaScript中所有操作C#中Resolution类的函数向虚拟机注册
    /// </summary>
    public static void Register(IntPtr L)
    {
        LuaDLL.lua_newtable(L); // [+1] => stack

        // 字段属性成员函数注册
        LuaDLL.lua_pushstdcallcfunction(L, get_height); // [+1] => stack
        LuaDLL.lua_setfield(L, -2, "get_height"); // [-1] => stack
        LuaDLL.lua_pushstdcallcfunction(L, set_height); // [+1] => stack
        LuaDLL.lua_setfield(L, -2, "set_height"); // [-1] => stack
        LuaDLL.lua_pushstdcallcfunction(L, get_width); // [+1] => stack
        LuaDLL.lua_setfield(L, -2, "get_width"); // [-1] => stack
        LuaDLL.lua_pushstdcallcfunction(L, set_width); // [+1] => stack
        LuaDLL.lua_setfield(L, -2, "set_width"); // [-1] => stack
        LuaDLL.lua_pushstdcallcfunction(L, get_refreshRate); // [+1] => stack
        LuaDLL.lua_setfield(L, -2, "get_refreshRate"); // [-1] => stack
        LuaDLL.lua_pushstdcallcfunction(L, set_refreshRate); // [+1] => stack
        LuaDLL.lua_setfield(L, -2, "set_refreshRate"); // [-1] => stack

        // 对象的成员函数 & 操作符函数绑定
        LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
        LuaDLL.lua_setfield(L, -2, "unbind");

        // 创建名为mtResolution的元表,并设置给全局变量mtResolution 
        LuaDLL.lua_pushvalue(L, -1);
        // The pushvalue above duplicated the table, so setglobal consumes the copy and the table
        // stays on the stack.
        LuaDLL.lua_setglobal(L, "mtResolution");

        // another mtResolution. for use in :super 
        LuaDLL.lua_newtable(L);
        // The stack is [mt, new]; mt becomes new.__index, setglobal pops new, and the final pop
        // removes mt, leaving the stack as it was before Register.
        LuaDLL.lua_pushvalue(L, -2);
        LuaDLL.lua_setfield(L, -2, "__index");
        LuaDLL.lua_setglobal(L, "mtpResolution");

        // 弹出创建的元表
        LuaDLL.lua_pop(L, 1);
    }

    /// <summary>
    /// 将LuaScript中的元方法
    /// </summary>
    public static void SetMtLink(IntPtr L)
    {
        // 将mtResolution赋给metatable的metatable, 实现lua中多态方法调用 
        LuaDLL.lua_getglobal(L, "mtResolution");
        // Keys missing from mtResolution are then resolved through its metatable, mtpValueType.
        LuaDLL.lua_getglobal(L, "mtpValueType");
        LuaDLL.lua_setmetatable(L, -2);

        // ----------------------------------------------------------------
        // 创建名为Resolution的lua中类对象Resolution,并设值给在mtResolution的字段__index 
        LuaDLL.lua_newtable(L);
        LuaDLL.lua_pushstring(L, "Resolution");
        LuaDLL.lua_setfield(L, -2, "name");
        LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
        LuaDLL.lua_setfield(L, -2, "__gc");
        
        LuaDLL.lua_newtable(L);
        LuaDLL.lua_getglobal(L, "createcstable");
        // The stack is [mtResolution, class, meta, createcstable]; each push shifts the stack, so
        // the three pushvalue -4 calls copy mtResolution, class and meta in turn as
        // createcstable's arguments.
        LuaDLL.lua_pushvalue(L, -4);
        LuaDLL.lua_pushvalue(L, -4);
        LuaDLL.lua_pushvalue(L, -4);
        LuaDLL.lua_pcall(L, 3, 0, 0);
        // Pops meta into the class table's metatable; setglobal then pops the class, leaving only
        // mtResolution for the closing pop.
        LuaDLL.lua_setmetatable(L, -2);

        LuaDLL.lua_setglobal(L, "Resolution");

        // 弹出mtResolution
        LuaDLL.lua_pop(L, 1);
    }
}
}
