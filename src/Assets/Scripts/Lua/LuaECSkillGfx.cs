/*
 * Exposes the C# ECSkillGfx object's seven properties to Lua as get_/set_ pairs of native
 * callbacks. Register builds one table of these callbacks plus an unbind entry and stores it as
 * global mtECSkillGfx. It also stores a second global, mtpECSkillGfx, whose __index points at that
 * table. SetMtLink reads mtECSkillGfx back, so it must run after Register on the same Lua state.
 * Every callback takes the target object as Lua argument 1, and setters take the new value as
 * argument 2; a Lua error is raised when argument 1 does not resolve to an ECSkillGfx.
 */
namespace LuaInterface
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// Holds only static callbacks and setup methods with no per-object state; each call reaches
    /// its ECSkillGfx through the Lua stack.
    /// </summary>
    public class LuaECSkillGfx
    {
        /// <summary>
        /// Refers to the same dictionary instance as LuaStatic.objs, not a copy, so both names see
        /// one shared set of entries.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        /// <summary>
        /// The attribute lets native Lua code call this static method through the LuaCSFunction
        /// delegate on ahead-of-time compiled builds. The return value 1 tells Lua that one value,
        /// the path string, is left on the stack.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_FilePath(IntPtr L)
        {
            // The as cast gives null both when argument 1 resolves to nothing and when it resolves
            // to an object of another type, so both cases take the error branch.
            ECSkillGfx objLua = Funcs.GetObj(L, 1) as ECSkillGfx;
            if (objLua == null)
            {
                // Every accessor in this class opens with this same guard; the value returned
                // after lua_error is only seen if lua_error hands control back.
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushstring(L, objLua.FilePath);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_AsChild(IntPtr L)
        {
            ECSkillGfx objLua = Funcs.GetObj(L, 1) as ECSkillGfx;
            if (objLua == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The C# bool becomes a Lua boolean, so Lua scripts see true or false, not 1 or 0.
            LuaDLL.lua_pushboolean(L, objLua.AsChild);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_BornTime(IntPtr L)
        {
            ECSkillGfx objLua = Funcs.GetObj(L, 1) as ECSkillGfx;
            if (objLua == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Lua numbers are doubles, so the float is widened; widening is exact, and whatever
            // float set_BornTime stored reads back unchanged.
            LuaDLL.lua_pushnumber(L, (double)objLua.BornTime);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_Pos(IntPtr L)
        {
            ECSkillGfx objLua = Funcs.GetObj(L, 1) as ECSkillGfx;
            if (objLua == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // LuaStatic.WriteVector3ToLua is relied on to leave the whole Vector3 as a single Lua
            // value, which matches the count of 1 returned.
            LuaStatic.WriteVector3ToLua(L, objLua.Pos);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_Priority(IntPtr L)
        {
            ECSkillGfx objLua = Funcs.GetObj(L, 1) as ECSkillGfx;
            if (objLua == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Priority is pushed as a Lua integer, and set_Priority reads it back the same way.
            LuaDLL.lua_pushinteger(L, objLua.Priority);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_RefBone(IntPtr L)
        {
            ECSkillGfx objLua = Funcs.GetObj(L, 1) as ECSkillGfx;
            if (objLua == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushstring(L, objLua.RefBone);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_Rot(IntPtr L)
        {
            ECSkillGfx objLua = Funcs.GetObj(L, 1) as ECSkillGfx;
            if (objLua == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Rot goes through the same helper as Pos.
            LuaStatic.WriteVector3ToLua(L, objLua.Rot);
            return 1;
        }

        /// <summary>
        /// Must run before SetMtLink. Leaves the stack as it found it: lua_setfield pops each
        /// pushed function into the table, and the final pop removes the table itself.
        /// </summary>
        public static void Register(IntPtr L)
        {
            // The accessor table stays at index -1 while entries are added; lua_setfield with -2
            // stores the function just pushed into it.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECSkillGfx.get_FilePath));
            LuaDLL.lua_setfield(L, -2, "get_FilePath");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECSkillGfx.set_FilePath));
            LuaDLL.lua_setfield(L, -2, "set_FilePath");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECSkillGfx.get_BornTime));
            LuaDLL.lua_setfield(L, -2, "get_BornTime");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECSkillGfx.set_BornTime));
            LuaDLL.lua_setfield(L, -2, "set_BornTime");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECSkillGfx.get_Pos));
            LuaDLL.lua_setfield(L, -2, "get_Pos");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECSkillGfx.set_Pos));
            LuaDLL.lua_setfield(L, -2, "set_Pos");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECSkillGfx.get_Rot));
            LuaDLL.lua_setfield(L, -2, "get_Rot");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECSkillGfx.set_Rot));
            LuaDLL.lua_setfield(L, -2, "set_Rot");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECSkillGfx.get_AsChild));
            LuaDLL.lua_setfield(L, -2, "get_AsChild");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECSkillGfx.set_AsChild));
            LuaDLL.lua_setfield(L, -2, "set_AsChild");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECSkillGfx.get_RefBone));
            LuaDLL.lua_setfield(L, -2, "get_RefBone");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECSkillGfx.set_RefBone));
            LuaDLL.lua_setfield(L, -2, "set_RefBone");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECSkillGfx.get_Priority));
            LuaDLL.lua_setfield(L, -2, "get_Priority");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECSkillGfx.set_Priority));
            LuaDLL.lua_setfield(L, -2, "set_Priority");
            // The unbind key maps to the shared LuaStatic.removeGameObjectFrameCache rather than
            // to a method of this class.
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
            // lua_setglobal pops the value it stores, so the table is copied first; without the
            // copy it would be gone before the next table can point at it.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtECSkillGfx");
            // The stack becomes accessors, new table, accessors again; setfield then pops that
            // copy into the new table's __index. Any value with this table as metatable falls
            // through to the get_/set_ keys.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpECSkillGfx");
            // Pops the accessor table, the only value this method still has on the stack.
            LuaDLL.lua_pop(L, 1);
        }

        /// <summary>
        /// Reads the global that Register sets; if it runs first, nil is passed to createcstable in
        /// place of the accessor table. Publishes a global ECSkillGfx table that carries a name and
        /// a __gc entry. That table's metatable is first handed to the Lua function createcstable.
        /// </summary>
        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtECSkillGfx");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "ECSkillGfx");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            // The stack is now accessors, class table, meta table, createcstable. As the stack
            // grows, each pushvalue of -4 reaches one slot higher, so the three pushes copy
            // accessors, class table and meta table in that order.
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            // Calls createcstable with those three arguments and keeps no result, leaving
            // accessors, class table and meta table on the stack.
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // Pops the meta table and makes it the metatable of the class table beneath it.
            LuaDLL.lua_setmetatable(L, -2);
            // Pops the class table into the global ECSkillGfx; the following pop removes the
            // accessor table fetched at the start.
            LuaDLL.lua_setglobal(L, "ECSkillGfx");
            LuaDLL.lua_pop(L, 1);
        }

        /// <summary>
        /// Returns 0 because a setter leaves no values for Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_AsChild(IntPtr L)
        {
            ECSkillGfx objLua = Funcs.GetObj(L, 1) as ECSkillGfx;
            if (objLua == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // lua_toboolean gives false only for nil and false, so a Lua number 0 sets AsChild to
            // true, and a missing argument 2 sets it to false.
            objLua.AsChild = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_BornTime(IntPtr L)
        {
            ECSkillGfx objLua = Funcs.GetObj(L, 1) as ECSkillGfx;
            if (objLua == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The Lua double is narrowed to float; for example, 0.1 is stored as
            // 0.100000001490116, and that is what get_BornTime returns afterward.
            objLua.BornTime = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_FilePath(IntPtr L)
        {
            ECSkillGfx objLua = Funcs.GetObj(L, 1) as ECSkillGfx;
            if (objLua == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The string is stored as given, with no check that it names an existing file.
            objLua.FilePath = LuaDLL.lua_tostring(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_Pos(IntPtr L)
        {
            ECSkillGfx objLua = Funcs.GetObj(L, 1) as ECSkillGfx;
            if (objLua == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            Vector3 pos = new Vector3();
            // Argument 2 is converted by LuaStatic.ReadVector3FromLua and assigned to Pos as a
            // whole Vector3.
            pos = LuaStatic.ReadVector3FromLua(L, 2);
            objLua.Pos = pos;
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_Priority(IntPtr L)
        {
            ECSkillGfx objLua = Funcs.GetObj(L, 1) as ECSkillGfx;
            if (objLua == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // lua_tointeger gives 0 when argument 2 is not a number, so a missing or non-numeric
            // value sets Priority to 0.
            objLua.Priority = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_RefBone(IntPtr L)
        {
            ECSkillGfx objLua = Funcs.GetObj(L, 1) as ECSkillGfx;
            if (objLua == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            objLua.RefBone = LuaDLL.lua_tostring(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_Rot(IntPtr L)
        {
            ECSkillGfx objLua = Funcs.GetObj(L, 1) as ECSkillGfx;
            if (objLua == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            Vector3 rot = new Vector3();
            // Rot is read from argument 2 in the same way as Pos in set_Pos.
            rot = LuaStatic.ReadVector3FromLua(L, 2);
            objLua.Rot = rot;
            return 0;
        }
    }
}
