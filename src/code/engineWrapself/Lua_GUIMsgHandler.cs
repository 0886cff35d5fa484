/*
 * Exposes GUIMsgHandler components to Lua with UnTouch, Touch and SetMsgTable, plus the usual
 * isnil and unbind entries. UnTouch resolves its receiver through Funcs.GetObj like the other
 * wrappers. Touch and SetMsgTable instead look up the userdata address directly in the shared
 * LuaStatic.objs dictionary, and they turn caught managed exceptions into Lua errors carrying the
 * exception text. SetMsgTable gives the handler two Lua registry references rather than the tables
 * themselves. Register and SetMtLink follow the same two-step setup as the other wrappers,
 * Register first.
 */
using System;

using LuaInterface;
using UnityEngine;
using System.Collections.Generic;
using Object = UnityEngine.Object;
using System.Security.Cryptography;


namespace LuaInterface
{
    public class LuaGUIMsgHandler
    {
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int UnTouch(IntPtr L)
        {
            GUIMsgHandler self = (Funcs.GetObj(L, 1) as GUIMsgHandler);
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            GameObject arg0 = null;
            if (LuaDLL.lua_isnil(L, 2))
            {
            }
            else
            {
                // A nil second argument reaches UnTouch as null. Anything else is cast directly,
                // which throws InvalidCastException for a non-GameObject.
                arg0 = ((GameObject)Funcs.GetObj(L, 2));
            }
            self.UnTouch(arg0);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_isnil(IntPtr L)
        {
            IntPtr ip = LuaDLL.lua_touserdata(L, 1);
            GUIMsgHandler ud = null;
            object o = null;
            if (objs.TryGetValue(ip.ToInt64(), out o))
            {
                ud = (GUIMsgHandler)o;
                LuaDLL.lua_pushboolean(L, ud == null);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }

        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        public static void Register(IntPtr L)
        {
            LuaDLL.lua_newtable(L);

            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaGUIMsgHandler.UnTouch));
            LuaDLL.lua_setfield(L,-2, "UnTouch");
            
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaGUIMsgHandler.get_isnil));
            LuaDLL.lua_setfield(L,-2, "get_isnil");
            
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L,-2, "unbind");
            
            // SetMsgTable and Touch are registered after unbind but are defined further down.
            // Order in the table does not affect lookup.
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaGUIMsgHandler.SetMsgTable));
            LuaDLL.lua_setfield(L,-2, "SetMsgTable");
            
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaGUIMsgHandler.Touch));
            LuaDLL.lua_setfield(L,-2, "Touch");
            
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtGUIMsgHandler");

            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpGUIMsgHandler");
            
            LuaDLL.lua_pop(L, 1);
        }
        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtGUIMsgHandler");
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            LuaDLL.lua_setmetatable(L, -2);

            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "GUIMsgHandler");
            LuaDLL.lua_setfield(L, -2, "name");

            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");

            // Same stack steps as the other SetMtLink methods: createcstable receives the method
            // table, the name table and the new table, and the new table ends up as the metatable
            // of the global GUIMsgHandler table.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            LuaDLL.lua_setmetatable(L, -2);
            
            LuaDLL.lua_setglobal(L, "GUIMsgHandler");

            LuaDLL.lua_pop(L, 1);
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int SetMsgTable(IntPtr L)
        {
            string error;
            try
            {
                // Resolves slot 1 by raw userdata address in objs rather than through
                // Funcs.GetObj. A non-userdata value is looked up as key 0.
                IntPtr c1 = LuaDLL.lua_touserdata(L, 1);GUIMsgHandler obj1 = null;object o1 = null;
                if (objs.TryGetValue(c1.ToInt64(), out o1))
                {
                    obj1 = (GUIMsgHandler)o1;
                }
                else
                {
                    LuaStatic.traceback(L, "Lua traceback:");
                    LuaDLL.lua_error(L);
                    return 1;
                }
                // Both tables are checked before any registry reference is taken, so a bad third
                // argument leaves no reference behind for the second.
                if (!LuaDLL.lua_istable(L, 2))
                {
                    LuaStatic.traceback(L, "SetMsgTable #2 must be a table");
                    LuaDLL.lua_error(L);
                    return 1;
                }
                if (!LuaDLL.lua_istable(L, 3))
                {
                    LuaStatic.traceback(L, "SetMsgTable #3 must be a table");
                    LuaDLL.lua_error(L);
                    return 1;
                }
                // pushvalue copies the table, and luaL_ref pops the copy and stores it in the
                // registry, returning an integer key. The table stays referenced from the registry
                // until luaL_unref is called with that number. ref1 comes from slot 2 and ref2
                // from slot 3.
                LuaDLL.lua_pushvalue(L, 2);
                int ref1 = LuaDLL.luaL_ref(L, LuaIndexes.LUA_REGISTRYINDEX);
                LuaDLL.lua_pushvalue(L, 3);
                int ref2 = LuaDLL.luaL_ref(L, LuaIndexes.LUA_REGISTRYINDEX);
                obj1.SetMsgTable(ref1 , ref2 );
                return 0;
            }
            catch (Exception a)
            {
                error = a.ToString();
            }
            // Reached only when an exception was caught, for example a failed cast or an exception
            // thrown by SetMsgTable. The exception text becomes the Lua error message.
            LuaStatic.traceback(L, error);
            LuaDLL.lua_error(L);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int Touch(IntPtr L)
        {
            string error;
            try
            {
                // Unlike SetMsgTable, this lookup failure names the expected argument in its
                // message.
                IntPtr c1 = LuaDLL.lua_touserdata(L, 1);GUIMsgHandler obj1 = null;object o1 = null;
                if (objs.TryGetValue(c1.ToInt64(), out o1))
                {
                    obj1 = (GUIMsgHandler)o1;
                }
                else
                {
                    LuaStatic.traceback(L, "Touch #1 must be GUIMsgHandler obj");
                    LuaDLL.lua_error(L);
                    return 1;
                }
                // The GameObject is also found by raw address. A nil slot 2 is looked up as key 0
                // and normally fails with the #2 error, and a stored object of another type throws
                // InvalidCastException, which the catch turns into a Lua error.
                IntPtr c2 = LuaDLL.lua_touserdata(L, 2);GameObject obj2 = null;object o2 = null;
                if (objs.TryGetValue(c2.ToInt64(), out o2))
                {
                    obj2 = (GameObject)o2;
                }
                else
                {
                    LuaStatic.traceback(L, "Touch #2 must be GameObject");
                    LuaDLL.lua_error(L);
                    return 1;
                }
                // Returns 0, so the Lua call yields nothing on success.
                obj1.Touch(obj2);
                return 0;
            }
            catch (Exception a)
            {
                error = a.ToString();
            }
            // The error is raised after the try/catch rather than inside the catch block, with the
            // full exception text as the message.
            LuaStatic.traceback(L, error);
            LuaDLL.lua_error(L);
            return 1;
        }

    }
}
