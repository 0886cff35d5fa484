/*
 * Exposes UnityEngine.Resources to a Lua state. Register builds a function table holding Load,
 * UnloadAsset, UnloadUnusedAssets and unbind, and publishes it as the global mtResources. It also
 * publishes mtpResources, whose __index points at that table. SetMtLink reads mtResources back, so
 * it must run after Register. Each wrapper reads its arguments from the Lua stack and returns its
 * results through LuaStatic.addGameObject2Lua.
 */
using System;
using LuaInterface;
using System.Collections.Generic;

namespace LuaInterface
{
public class LuaResources
{
	public LuaResources()
	{

	}

    /// <summary>
    /// Holds the same dictionary instance as LuaStatic.objs, so entries added through either name
    /// are seen by both.
    /// </summary>
    public static readonly Dictionary<long, object> objs = LuaStatic.objs;

	// 方法 1) 生成静态函数 Load(nint L) 
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int Load(IntPtr L)
	{
        System.String arg0 = null;
               // Argument 1 is the Resources path, for example Load("ui/panel").
               arg0 = LuaDLL.lua_tostring(L, 1);
        UnityEngine.Object arg1 = UnityEngine.Resources.Load(arg0);
        string reStr1 = (arg1 == null) ? string.Empty : arg1.GetType().Name;
        // An optional string at argument 2 replaces the runtime type name, so a loaded GameObject
        // is tagged "GameObject" unless the caller passes a name.
        if(LuaDLL.lua_isstring(L, 2)) {
           reStr1 = LuaDLL.lua_tostring(L, 2);
        }
        // A failed load still pushes a value, with an empty name, so Lua always gets one result.
        if(arg1 == null) {
           LuaStatic.addGameObject2Lua(L, null, string.Empty);
        }
        else {
           LuaStatic.addGameObject2Lua(L, arg1, reStr1);
        }
        return 1;
	}

	// 方法 2) 生成静态函数 UnloadAsset(nint L) 
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int UnloadAsset(IntPtr L)
	{
        UnityEngine.Object arg0 = null;
        if(!LuaDLL.lua_isnil(L, 1)) {
           // A nil argument leaves arg0 null, and null is what UnloadAsset receives.
           arg0 = (UnityEngine.Object)Funcs.GetObj(L, 1);
        }
        else {
           arg0 = null;
        }
        UnityEngine.Resources.UnloadAsset(arg0);
        return 0;
	}

	// 方法 3) 生成静态函数 UnloadUnusedAssets(nint L) 
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int UnloadUnusedAssets(IntPtr L)
	{
                UnityEngine.AsyncOperation arg1 = UnityEngine.Resources.UnloadUnusedAssets();
        string reStr5 = (arg1 == null) ? string.Empty : arg1.GetType().Name;
        // Here the optional name is argument 1, since this call takes no other input.
        if(LuaDLL.lua_isstring(L, 1)) {
                  reStr5 = LuaDLL.lua_tostring(L, 1);
        }
        if(arg1 == null) {
           LuaStatic.addGameObject2Lua(L, null, string.Empty);
        }
        else {
           LuaStatic.addGameObject2Lua(L, arg1, reStr5);
        }
        return 1;
	}

    /// <summary>
    /// 将LuaScript中所有操作C#中Resources类的函数向虚拟机注册
    /// </summary>
    public static void Register(IntPtr L)
    {
        LuaDLL.lua_newtable(L); // [+1] => stack
		
		// 静态成员函数注册
        LuaDLL.lua_pushstdcallcfunction(L, Load); // [+1] => stack
        // lua_setfield pops the function and leaves the table on top, so -2 addresses the table
        // again for the next pair.
        LuaDLL.lua_setfield(L, -2, "Load"); // [-1] => stack
        LuaDLL.lua_pushstdcallcfunction(L, UnloadAsset); // [+1] => stack
        LuaDLL.lua_setfield(L, -2, "UnloadAsset"); // [-1] => stack
        LuaDLL.lua_pushstdcallcfunction(L, UnloadUnusedAssets); // [+1] => stack
        LuaDLL.lua_setfield(L, -2, "UnloadUnusedAssets"); // [-1] => stack

        // 对象的成员函数 & 操作符函数绑定
        LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
        LuaDLL.lua_setfield(L, -2, "unbind");

        // 创建名为mtResources的元表,并设置给全局变量mtResources 
        LuaDLL.lua_pushvalue(L, -1);
        LuaDLL.lua_setglobal(L, "mtResources");

        // another mtResources. for use in :super 
        LuaDLL.lua_newtable(L);
        LuaDLL.lua_pushvalue(L, -2);
        LuaDLL.lua_setfield(L, -2, "__index");
        LuaDLL.lua_setglobal(L, "mtpResources");

        // 弹出创建的元表
        LuaDLL.lua_pop(L, 1);
    }

    /// <summary>
    /// 将LuaScript中的元方法
    /// </summary>
    public static void SetMtLink(IntPtr L)
    {
        LuaDLL.lua_getglobal(L, "mtResources");

        // ----------------------------------------------------------------
        // 创建名为Resources的lua中类对象Resources,并设值给在mtResources的字段__index 
        LuaDLL.lua_newtable(L);
        LuaDLL.lua_pushstring(L, "Resources"); 
        LuaDLL.lua_setfield(L, -2, "name");
        LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
        LuaDLL.lua_setfield(L, -2, "__gc");

        LuaDLL.lua_newtable(L);
        LuaDLL.lua_getglobal(L, "createcstable");
        // Each -4 reaches one deeper, so createcstable receives mtResources, the new Resources
        // table and the fresh empty table, in that order.
        LuaDLL.lua_pushvalue(L, -4);
        LuaDLL.lua_pushvalue(L, -4);
        LuaDLL.lua_pushvalue(L, -4);
        LuaDLL.lua_pcall(L, 3, 0, 0);
        // Sets the table that createcstable filled as the metatable of Resources.
        LuaDLL.lua_setmetatable(L, -2);

        LuaDLL.lua_setglobal(L, "Resources");

        // 弹出mtResources
        LuaDLL.lua_pop(L, 1);
    }
}
}
