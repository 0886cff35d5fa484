/*
 * Exposes the C# ECSkillMoveJumpInfo object's six fields to Lua as get_/set_ pairs of native
 * callbacks, in the same way LuaECSkillGfx does. Register builds the accessor table with an unbind
 * entry and stores it as global mtECSkillMoveJumpInfo. It also stores mtpECSkillMoveJumpInfo,
 * whose __index points at that table. SetMtLink must then run to publish the global
 * ECSkillMoveJumpInfo. Times, the ratio and the displacement pass as Lua numbers narrowed to
 * float, and Type and PerformIdx pass as integers.
 */
namespace LuaInterface
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// Only static callbacks and setup methods live here; each accessor finds its
    /// ECSkillMoveJumpInfo as Lua argument 1.
    /// </summary>
    public class LuaECSkillMoveJumpInfo
    {
        /// <summary>
        /// Shares the dictionary instance behind LuaStatic.objs, the same one LuaECSkillGfx.objs
        /// refers to.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        /// <summary>
        /// Returns 1 for the single number pushed; when argument 1 is not an ECSkillMoveJumpInfo, a
        /// Lua error is raised instead.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_BeginTime(IntPtr L)
        {
            ECSkillMoveJumpInfo objLua = Funcs.GetObj(L, 1) as ECSkillMoveJumpInfo;
            if (objLua == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The float is widened to a Lua double exactly, so a value stored by set_BeginTime
            // reads back unchanged.
            LuaDLL.lua_pushnumber(L, (double)objLua.BeginTime);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_EndTime(IntPtr L)
        {
            ECSkillMoveJumpInfo objLua = Funcs.GetObj(L, 1) as ECSkillMoveJumpInfo;
            if (objLua == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, (double)objLua.EndTime);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_PerformIdx(IntPtr L)
        {
            ECSkillMoveJumpInfo objLua = Funcs.GetObj(L, 1) as ECSkillMoveJumpInfo;
            if (objLua == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, objLua.PerformIdx);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_Type(IntPtr L)
        {
            ECSkillMoveJumpInfo objLua = Funcs.GetObj(L, 1) as ECSkillMoveJumpInfo;
            if (objLua == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The enum is pushed as its underlying integer, so Lua scripts compare Type against
            // plain numbers.
            LuaDLL.lua_pushinteger(L, (int)objLua.Type);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_UpDisplace(IntPtr L)
        {
            ECSkillMoveJumpInfo objLua = Funcs.GetObj(L, 1) as ECSkillMoveJumpInfo;
            if (objLua == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, (double)objLua.UpDisplace);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_UpTimeRatio(IntPtr L)
        {
            ECSkillMoveJumpInfo objLua = Funcs.GetObj(L, 1) as ECSkillMoveJumpInfo;
            if (objLua == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, (double)objLua.UpTimeRatio);
            return 1;
        }

        /// <summary>
        /// Must run before SetMtLink, which reads the mtECSkillMoveJumpInfo global set here. Each
        /// lua_setfield with -2 pops the function just pushed into the table at -1, and the final
        /// pop leaves the stack as it was.
        /// </summary>
        public static void Register(IntPtr L)
        {
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECSkillMoveJumpInfo.get_Type));
            LuaDLL.lua_setfield(L, -2, "get_Type");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECSkillMoveJumpInfo.set_Type));
            LuaDLL.lua_setfield(L, -2, "set_Type");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECSkillMoveJumpInfo.get_PerformIdx));
            LuaDLL.lua_setfield(L, -2, "get_PerformIdx");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECSkillMoveJumpInfo.set_PerformIdx));
            LuaDLL.lua_setfield(L, -2, "set_PerformIdx");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECSkillMoveJumpInfo.get_BeginTime));
            LuaDLL.lua_setfield(L, -2, "get_BeginTime");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECSkillMoveJumpInfo.set_BeginTime));
            LuaDLL.lua_setfield(L, -2, "set_BeginTime");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECSkillMoveJumpInfo.get_EndTime));
            LuaDLL.lua_setfield(L, -2, "get_EndTime");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECSkillMoveJumpInfo.set_EndTime));
            LuaDLL.lua_setfield(L, -2, "set_EndTime");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECSkillMoveJumpInfo.get_UpTimeRatio));
            LuaDLL.lua_setfield(L, -2, "get_UpTimeRatio");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECSkillMoveJumpInfo.set_UpTimeRatio));
            LuaDLL.lua_setfield(L, -2, "set_UpTimeRatio");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECSkillMoveJumpInfo.get_UpDisplace));
            LuaDLL.lua_setfield(L, -2, "get_UpDisplace");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECSkillMoveJumpInfo.set_UpDisplace));
            LuaDLL.lua_setfield(L, -2, "set_UpDisplace");
            // unbind maps to the shared LuaStatic.removeGameObjectFrameCache, the same callback
            // LuaECSkillGfx registers.
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
            // Copied before lua_setglobal pops it, so the accessor table is still on the stack to
            // become the __index of the mtp table.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtECSkillMoveJumpInfo");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpECSkillMoveJumpInfo");
            LuaDLL.lua_pop(L, 1);
        }

        /// <summary>
        /// Leaves the stack as it found it. The global ECSkillMoveJumpInfo becomes a table with a
        /// name and a __gc entry. Its metatable is first passed to createcstable together with the
        /// accessor table.
        /// </summary>
        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtECSkillMoveJumpInfo");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "ECSkillMoveJumpInfo");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            // With accessors, class table, meta table and createcstable on the stack, each
            // pushvalue of -4 copies the next of the first three, so createcstable gets them in
            // that order.
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            LuaDLL.lua_setmetatable(L, -2);
            // Stores the class table, whose metatable was set just above; the following pop
            // removes the accessor table fetched at the start.
            LuaDLL.lua_setglobal(L, "ECSkillMoveJumpInfo");
            LuaDLL.lua_pop(L, 1);
        }

        /// <summary>
        /// Returns 0 because nothing is left for Lua; the guard raises a Lua error when argument 1
        /// is not an ECSkillMoveJumpInfo.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_BeginTime(IntPtr L)
        {
            ECSkillMoveJumpInfo objLua = Funcs.GetObj(L, 1) as ECSkillMoveJumpInfo;
            if (objLua == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // A missing or non-numeric argument 2 reads as 0, and the double is narrowed to float,
            // so 0.1 is stored as 0.100000001490116.
            objLua.BeginTime = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_EndTime(IntPtr L)
        {
            ECSkillMoveJumpInfo objLua = Funcs.GetObj(L, 1) as ECSkillMoveJumpInfo;
            if (objLua == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            objLua.EndTime = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_PerformIdx(IntPtr L)
        {
            ECSkillMoveJumpInfo objLua = Funcs.GetObj(L, 1) as ECSkillMoveJumpInfo;
            if (objLua == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // lua_tointeger gives 0 for a missing or non-numeric argument 2, so PerformIdx becomes
            // 0 in that case.
            objLua.PerformIdx = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_Type(IntPtr L)
        {
            ECSkillMoveJumpInfo objLua = Funcs.GetObj(L, 1) as ECSkillMoveJumpInfo;
            if (objLua == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The integer is cast straight to e_SkillMoveJumpInfo_Type; the cast accepts any
            // integer, including ones that name no member of the enum.
            objLua.Type = (e_SkillMoveJumpInfo_Type)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_UpDisplace(IntPtr L)
        {
            ECSkillMoveJumpInfo objLua = Funcs.GetObj(L, 1) as ECSkillMoveJumpInfo;
            if (objLua == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Narrowed to float like the times; a missing argument 2 sets UpDisplace to 0.
            objLua.UpDisplace = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_UpTimeRatio(IntPtr L)
        {
            ECSkillMoveJumpInfo objLua = Funcs.GetObj(L, 1) as ECSkillMoveJumpInfo;
            if (objLua == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The ratio is stored as given after narrowing to float; no range is enforced on it
            // here.
            objLua.UpTimeRatio = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }
    }
}
