/*
 * Lets Lua scripts read and write the fields of an ECMallItem object. Each get_ function reads the
 * C# object in Lua stack slot 1 and pushes one value, and each set_ function writes slot 2 into
 * that object. Register builds a table of these functions under their own names plus an unbind
 * entry, publishes it as the global mtECMallItem, and creates a second global mtpECMallItem whose
 * __index points at it. SetMtLink must run after Register: it reads mtECMallItem back, passes it
 * with two new tables to the Lua function createcstable, and publishes one of those tables as the
 * global ECMallItem.
 */
namespace LuaInterface
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class LuaECMallItem
    {
        /// <summary>
        /// Holds the same dictionary instance as LuaStatic.objs, so entries added or removed under
        /// either name are visible through both. The accessors in this class reach their objects
        /// through Funcs.GetObj rather than through this field.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        /// <summary>
        /// Every get_ method below follows this pattern. MonoPInvokeCallback marks the static
        /// method as callable from native Lua code on ahead-of-time compiled platforms. The object
        /// comes from stack slot 1, which is the self argument of a colon call such as
        /// item:get_CurrentPrice(). Returning 1 tells Lua that one result was pushed.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_CurrentPrice(IntPtr L)
        {
            // The as cast also turns a stack value of any other type into null, so a wrong-type
            // argument takes the same error path as a missing object.
            ECMallItem item = Funcs.GetObj(L, 1) as ECMallItem;
            if (item == null)
            {
                // traceback receives the message before lua_error raises the Lua error, so the
                // script gets a nullobj call error instead of the C# code dereferencing null.
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, item.CurrentPrice);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_BuyType(IntPtr L)
        {
            ECMallItem item = Funcs.GetObj(L, 1) as ECMallItem;
            if (item == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, item.BuyType);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_cmn_uselimit_to_buy(IntPtr L)
        {
            ECMallItem item = Funcs.GetObj(L, 1) as ECMallItem;
            if (item == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, item.cmn_uselimit_to_buy);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_Count(IntPtr L)
        {
            ECMallItem item = Funcs.GetObj(L, 1) as ECMallItem;
            if (item == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, item.Count);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_ID(IntPtr L)
        {
            ECMallItem item = Funcs.GetObj(L, 1) as ECMallItem;
            if (item == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, item.ID);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_IsHot(IntPtr L)
        {
            ECMallItem item = Funcs.GetObj(L, 1) as ECMallItem;
            if (item == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Booleans reach Lua as true or false rather than as numbers, so scripts can test the
            // result directly. IsNew, IsPromote and IsTimeLimit are pushed the same way.
            LuaDLL.lua_pushboolean(L, item.IsHot);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_IsNew(IntPtr L)
        {
            ECMallItem item = Funcs.GetObj(L, 1) as ECMallItem;
            if (item == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, item.IsNew);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_IsPromote(IntPtr L)
        {
            ECMallItem item = Funcs.GetObj(L, 1) as ECMallItem;
            if (item == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, item.IsPromote);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_IsTimeLimit(IntPtr L)
        {
            ECMallItem item = Funcs.GetObj(L, 1) as ECMallItem;
            if (item == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, item.IsTimeLimit);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_Name(IntPtr L)
        {
            ECMallItem item = Funcs.GetObj(L, 1) as ECMallItem;
            if (item == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // lua_pushstring copies the text into a Lua string, so a later change to item.Name
            // does not change a value Lua already holds.
            LuaDLL.lua_pushstring(L, item.Name);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_OriginalPrice(IntPtr L)
        {
            ECMallItem item = Funcs.GetObj(L, 1) as ECMallItem;
            if (item == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, item.OriginalPrice);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_PaymentType(IntPtr L)
        {
            ECMallItem item = Funcs.GetObj(L, 1) as ECMallItem;
            if (item == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, item.PaymentType);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_RestrictGender(IntPtr L)
        {
            ECMallItem item = Funcs.GetObj(L, 1) as ECMallItem;
            if (item == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // RestrictGender and RestrictProf are pushed with lua_pushnumber, so Lua receives them
            // as floating-point numbers. The other numeric fields use lua_pushinteger.
            LuaDLL.lua_pushnumber(L, item.RestrictGender);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_RestrictLevelMax(IntPtr L)
        {
            ECMallItem item = Funcs.GetObj(L, 1) as ECMallItem;
            if (item == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, item.RestrictLevelMax);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_RestrictLevelMin(IntPtr L)
        {
            ECMallItem item = Funcs.GetObj(L, 1) as ECMallItem;
            if (item == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, item.RestrictLevelMin);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_RestrictProf(IntPtr L)
        {
            ECMallItem item = Funcs.GetObj(L, 1) as ECMallItem;
            if (item == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Uses the same floating-point path as get_RestrictGender, and set_RestrictProf casts
            // the value back to uint.
            LuaDLL.lua_pushnumber(L, item.RestrictProf);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_RestrictVIPLevel(IntPtr L)
        {
            ECMallItem item = Funcs.GetObj(L, 1) as ECMallItem;
            if (item == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, item.RestrictVIPLevel);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_SellBeginTime(IntPtr L)
        {
            ECMallItem item = Funcs.GetObj(L, 1) as ECMallItem;
            if (item == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // SellBeginTime and SellEndTime are passed through as plain integers, with no time
            // conversion in this wrapper.
            LuaDLL.lua_pushinteger(L, item.SellBeginTime);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_SellEndTime(IntPtr L)
        {
            ECMallItem item = Funcs.GetObj(L, 1) as ECMallItem;
            if (item == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, item.SellEndTime);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_TemplID(IntPtr L)
        {
            ECMallItem item = Funcs.GetObj(L, 1) as ECMallItem;
            if (item == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, item.TemplID);
            return 1;
        }

        /// <summary>
        /// Every set_ method follows this pattern: slot 1 is the object and slot 2 the new value.
        /// Returning 0 tells Lua nothing was pushed, so item:set_CurrentPrice(120) yields no
        /// results. The same null-object check runs before any write.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_CurrentPrice(IntPtr L)
        {
            ECMallItem item = Funcs.GetObj(L, 1) as ECMallItem;
            if (item == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // lua_tointeger gives 0 for a value Lua cannot turn into a number, so passing nil or a
            // table stores 0 instead of raising an error.
            item.CurrentPrice = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_BuyType(IntPtr L)
        {
            ECMallItem item = Funcs.GetObj(L, 1) as ECMallItem;
            if (item == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            item.BuyType = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_cmn_uselimit_to_buy(IntPtr L)
        {
            ECMallItem item = Funcs.GetObj(L, 1) as ECMallItem;
            if (item == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            item.cmn_uselimit_to_buy = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_Count(IntPtr L)
        {
            ECMallItem item = Funcs.GetObj(L, 1) as ECMallItem;
            if (item == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            item.Count = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_ID(IntPtr L)
        {
            ECMallItem item = Funcs.GetObj(L, 1) as ECMallItem;
            if (item == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            item.ID = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_IsHot(IntPtr L)
        {
            ECMallItem item = Funcs.GetObj(L, 1) as ECMallItem;
            if (item == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // lua_toboolean follows Lua truth rules: only nil and false give false, so passing 0
            // sets IsHot to true.
            item.IsHot = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_IsNew(IntPtr L)
        {
            ECMallItem item = Funcs.GetObj(L, 1) as ECMallItem;
            if (item == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            item.IsNew = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_IsPromote(IntPtr L)
        {
            ECMallItem item = Funcs.GetObj(L, 1) as ECMallItem;
            if (item == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            item.IsPromote = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_IsTimeLimit(IntPtr L)
        {
            ECMallItem item = Funcs.GetObj(L, 1) as ECMallItem;
            if (item == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            item.IsTimeLimit = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_Name(IntPtr L)
        {
            ECMallItem item = Funcs.GetObj(L, 1) as ECMallItem;
            if (item == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // lua_tostring converts a number argument to its string form, so set_Name(item, 5)
            // stores "5".
            item.Name = LuaDLL.lua_tostring(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_OriginalPrice(IntPtr L)
        {
            ECMallItem item = Funcs.GetObj(L, 1) as ECMallItem;
            if (item == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            item.OriginalPrice = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_PaymentType(IntPtr L)
        {
            ECMallItem item = Funcs.GetObj(L, 1) as ECMallItem;
            if (item == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            item.PaymentType = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_RestrictGender(IntPtr L)
        {
            ECMallItem item = Funcs.GetObj(L, 1) as ECMallItem;
            if (item == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The double from lua_tonumber is cast to uint, which drops any fraction, so 2.9
            // stores 2.
            item.RestrictGender = (uint) LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_RestrictLevelMax(IntPtr L)
        {
            ECMallItem item = Funcs.GetObj(L, 1) as ECMallItem;
            if (item == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            item.RestrictLevelMax = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_RestrictLevelMin(IntPtr L)
        {
            ECMallItem item = Funcs.GetObj(L, 1) as ECMallItem;
            if (item == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The minimum and maximum levels are written independently, and this setter does not
            // compare RestrictLevelMin with RestrictLevelMax.
            item.RestrictLevelMin = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_RestrictProf(IntPtr L)
        {
            ECMallItem item = Funcs.GetObj(L, 1) as ECMallItem;
            if (item == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Mirrors set_RestrictGender: the number is truncated to uint, matching the
            // floating-point form that get_RestrictProf pushes.
            item.RestrictProf = (uint) LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_RestrictVIPLevel(IntPtr L)
        {
            ECMallItem item = Funcs.GetObj(L, 1) as ECMallItem;
            if (item == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            item.RestrictVIPLevel = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_SellBeginTime(IntPtr L)
        {
            ECMallItem item = Funcs.GetObj(L, 1) as ECMallItem;
            if (item == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The value is stored exactly as passed, and nothing here compares SellBeginTime with
            // SellEndTime.
            item.SellBeginTime = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_SellEndTime(IntPtr L)
        {
            ECMallItem item = Funcs.GetObj(L, 1) as ECMallItem;
            if (item == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            item.SellEndTime = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_TemplID(IntPtr L)
        {
            ECMallItem item = Funcs.GetObj(L, 1) as ECMallItem;
            if (item == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            item.TemplID = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }
        /// <summary>
        /// Builds the method table and leaves the Lua stack as it found it. Each
        /// pushstdcallcfunction/setfield pair stores one function in the table at -2 under its own
        /// name and pops that function, so the table stays on top throughout. This must run before
        /// SetMtLink, which reads the mtECMallItem global created here.
        /// </summary>
        public static void Register(IntPtr L)
        {
            // This new table, T, is the method table that every setfield(-2, ...) below writes
            // into.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECMallItem.get_ID));
            LuaDLL.lua_setfield(L, -2, "get_ID");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECMallItem.set_ID));
            LuaDLL.lua_setfield(L, -2, "set_ID");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECMallItem.get_Name));
            LuaDLL.lua_setfield(L, -2, "get_Name");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECMallItem.set_Name));
            LuaDLL.lua_setfield(L, -2, "set_Name");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECMallItem.get_TemplID));
            LuaDLL.lua_setfield(L, -2, "get_TemplID");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECMallItem.set_TemplID));
            LuaDLL.lua_setfield(L, -2, "set_TemplID");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECMallItem.get_Count));
            LuaDLL.lua_setfield(L, -2, "get_Count");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECMallItem.set_Count));
            LuaDLL.lua_setfield(L, -2, "set_Count");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECMallItem.get_IsNew));
            LuaDLL.lua_setfield(L, -2, "get_IsNew");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECMallItem.set_IsNew));
            LuaDLL.lua_setfield(L, -2, "set_IsNew");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECMallItem.get_IsPromote));
            LuaDLL.lua_setfield(L, -2, "get_IsPromote");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECMallItem.set_IsPromote));
            LuaDLL.lua_setfield(L, -2, "set_IsPromote");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECMallItem.get_IsHot));
            LuaDLL.lua_setfield(L, -2, "get_IsHot");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECMallItem.set_IsHot));
            LuaDLL.lua_setfield(L, -2, "set_IsHot");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECMallItem.get_IsTimeLimit));
            LuaDLL.lua_setfield(L, -2, "get_IsTimeLimit");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECMallItem.set_IsTimeLimit));
            LuaDLL.lua_setfield(L, -2, "set_IsTimeLimit");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECMallItem.get_OriginalPrice));
            LuaDLL.lua_setfield(L, -2, "get_OriginalPrice");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECMallItem.set_OriginalPrice));
            LuaDLL.lua_setfield(L, -2, "set_OriginalPrice");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECMallItem.get_RestrictLevelMin));
            LuaDLL.lua_setfield(L, -2, "get_RestrictLevelMin");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECMallItem.set_RestrictLevelMin));
            LuaDLL.lua_setfield(L, -2, "set_RestrictLevelMin");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECMallItem.get_RestrictLevelMax));
            LuaDLL.lua_setfield(L, -2, "get_RestrictLevelMax");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECMallItem.set_RestrictLevelMax));
            LuaDLL.lua_setfield(L, -2, "set_RestrictLevelMax");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECMallItem.get_RestrictVIPLevel));
            LuaDLL.lua_setfield(L, -2, "get_RestrictVIPLevel");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECMallItem.set_RestrictVIPLevel));
            LuaDLL.lua_setfield(L, -2, "set_RestrictVIPLevel");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECMallItem.get_RestrictProf));
            LuaDLL.lua_setfield(L, -2, "get_RestrictProf");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECMallItem.set_RestrictProf));
            LuaDLL.lua_setfield(L, -2, "set_RestrictProf");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECMallItem.get_RestrictGender));
            LuaDLL.lua_setfield(L, -2, "get_RestrictGender");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECMallItem.set_RestrictGender));
            LuaDLL.lua_setfield(L, -2, "set_RestrictGender");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECMallItem.get_SellBeginTime));
            LuaDLL.lua_setfield(L, -2, "get_SellBeginTime");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECMallItem.set_SellBeginTime));
            LuaDLL.lua_setfield(L, -2, "set_SellBeginTime");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECMallItem.get_SellEndTime));
            LuaDLL.lua_setfield(L, -2, "get_SellEndTime");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECMallItem.set_SellEndTime));
            LuaDLL.lua_setfield(L, -2, "set_SellEndTime");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECMallItem.get_cmn_uselimit_to_buy));
            LuaDLL.lua_setfield(L, -2, "get_cmn_uselimit_to_buy");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECMallItem.set_cmn_uselimit_to_buy));
            LuaDLL.lua_setfield(L, -2, "set_cmn_uselimit_to_buy");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECMallItem.get_BuyType));
            LuaDLL.lua_setfield(L, -2, "get_BuyType");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECMallItem.set_BuyType));
            LuaDLL.lua_setfield(L, -2, "set_BuyType");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECMallItem.get_PaymentType));
            LuaDLL.lua_setfield(L, -2, "get_PaymentType");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECMallItem.set_PaymentType));
            LuaDLL.lua_setfield(L, -2, "set_PaymentType");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECMallItem.get_CurrentPrice));
            LuaDLL.lua_setfield(L, -2, "get_CurrentPrice");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECMallItem.set_CurrentPrice));
            LuaDLL.lua_setfield(L, -2, "set_CurrentPrice");
            // unbind maps to the shared LuaStatic.removeGameObjectFrameCache rather than to a
            // method of this class, so Lua can call that function on an ECMallItem object too.
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
            // pushvalue duplicates T because setglobal pops its argument. The copy becomes
            // mtECMallItem, and the original stays on the stack for the next step.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtECMallItem");
            // A second table, P, is created. Once P.__index is T, any value whose metatable is P
            // finds the get_ and set_ functions through T; for example, obj:get_ID() looks up
            // get_ID in T.
            LuaDLL.lua_newtable(L);
            // The stack is T, P, so index -2 is T, and this pushes another copy of T to be stored
            // as P.__index.
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            // setglobal pops P into mtpECMallItem, leaving only T, and the final pop removes T so
            // the stack is balanced.
            LuaDLL.lua_setglobal(L, "mtpECMallItem");
            LuaDLL.lua_pop(L, 1);
        }

        /// <summary>
        /// Creates the global ECMallItem from the method table. The stack grows as T
        /// (mtECMallItem), then M, which gets a name field and a __gc field, then a new table C.
        /// createcstable(T, M, C) is then called, after which C becomes M's metatable. This depends
        /// on Register having run and on the Lua global createcstable being defined.
        /// </summary>
        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtECMallItem");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "ECMallItem");
            // M's name field holds the type's string, and its __gc field points at the shared
            // LuaStatic.GameObjectGC; createcstable receives M with both fields already set.
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            // With T, M, C and F on the stack, each pushvalue(-4) copies one of T, M and C in
            // turn, because every push shifts the earlier entries down by one: first -4 is T, then
            // M, then C.
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            // Calls createcstable(T, M, C) in protected mode with no results kept. The status code
            // is not examined, and on success the stack is back to T, M, C.
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // Pops C and makes it the metatable of M, which now sits at -2.
            LuaDLL.lua_setmetatable(L, -2);
            // Pops M into the global ECMallItem, and the following pop drops T, leaving the stack
            // as it was on entry.
            LuaDLL.lua_setglobal(L, "ECMallItem");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
