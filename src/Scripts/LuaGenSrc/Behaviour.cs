/*
 * Exposes a Unity Behaviour's enabled flag and a liveness check to Lua as callbacks that take the
 * object from stack slot 1 and push results back. Register publishes the callbacks as global
 * mtBehaviour and an __index wrapper mtpBehaviour. SetMtLink, which needs those globals and
 * mtpComponent to exist already, chains mtBehaviour to mtpComponent and creates the global
 * Behaviour class table.
 */
using System;
using System.Collections.Generic;

namespace LuaInterface
{
    public  class LuaBehaviour
    {

        public LuaBehaviour()
        {

        }
        public static readonly Dictionary<long, object> objs = LuaStatic.objs; 
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_enabled(System.IntPtr L)
        {
            UnityEngine.Behaviour t_Lua = Funcs.GetObj(L, 1) as UnityEngine.Behaviour;
            if (t_Lua == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, t_Lua.enabled);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_enabled(System.IntPtr L)
        {
            
            UnityEngine.Behaviour t_Lua = Funcs.GetObj(L, 1) as UnityEngine.Behaviour;
            if (t_Lua == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // lua_toboolean follows Lua truthiness, so only nil and false disable the component; a
            // Lua 0 or empty string enables it.
            t_Lua.enabled = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }
        
        /// <summary>
        /// Unlike the other callbacks this never raises an error: it returns true when slot 1's
        /// userdata has no entry in objs, or when the stored object compares equal to null.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_isnil(System.IntPtr L)
        {
            // The userdata pointer, widened to Int64, is the key into objs.
            IntPtr ud = LuaDLL.lua_touserdata(L, 1);
UnityEngine.Behaviour t_Lua = null;
object o = null;
if (objs.TryGetValue(ud.ToInt64(),out o))
{
	t_Lua = (UnityEngine.Behaviour)o;
	// UnityEngine.Object overloads ==, so a Behaviour whose native object was destroyed compares
	// equal to null and reports as nil even though the C# reference still exists.
	LuaDLL.lua_pushboolean(L,t_Lua == null); 
}
else
{
	LuaDLL.lua_pushboolean(L,true);
}
            return 1;
        }

        public static void Register(System.IntPtr L)
        { 
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_enabled));
            LuaDLL.lua_setfield(L, -2, "get_enabled");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_enabled));
            LuaDLL.lua_setfield(L, -2, "set_enabled");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_isnil));
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
            LuaDLL.lua_pushvalue(L, -1);//dumplicate table
            LuaDLL.lua_setglobal(L, "mtBehaviour");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpBehaviour");
            LuaDLL.lua_pop(L, 1);
        }
        public static void SetMtLink(System.IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtBehaviour");
            // Sets mtpComponent as the metatable of mtBehaviour, so names missing from mtBehaviour
            // are looked up through mtpComponent's __index; Component's registration must have run
            // first.
            LuaDLL.lua_getglobal(L, "mtpComponent");
            LuaDLL.lua_setmetatable(L, -2);
            // The class table gets name "Behaviour" and a GameObjectGC __gc hook, is passed with
            // mtBehaviour and an empty table to createcstable, takes that empty table as its
            // metatable, and becomes global Behaviour; the last pop removes mtBehaviour.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "Behaviour");
            
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "Behaviour");
            LuaDLL.lua_pop(L, 1);
        }
    } 
} 
