/*
 * Exposes the FxCacheMan effect pool to Lua as static C callbacks. Each callback reads its
 * arguments from the Lua stack, calls into FxCacheMan, and pushes at most one result. Instance
 * callbacks take their receiver from stack slot 1 through Funcs.GetObj and raise a Lua error when
 * it is not an FxCacheMan. The LOD and cost-level callbacks work on static members and read their
 * arguments from slot 1 onward. Register builds the method table and publishes it as the globals
 * mtFxCacheMan and mtpFxCacheMan. SetMtLink must run after Register, and after mtpMonoBehaviour
 * exists, to link that table to mtpMonoBehaviour and create the global FxCacheMan table.
 */
using System;

using LuaInterface;
using UnityEngine;
using System.Collections.Generic;
using Object = UnityEngine.Object;
using System.Security.Cryptography;


namespace LuaInterface
{
    /// <summary>
    /// Holds no state of its own beyond the objs alias; every callback follows the Lua C function
    /// contract of returning how many values it pushed.
    /// </summary>
    public class LuaFxCacheMan
    {
        /// <summary>
        /// Always pushes exactly one value. When no instance exists, it passes null with an empty
        /// class name instead of the "FxCacheMan" name.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_Instance(IntPtr L)
        {
            if (FxCacheMan.Instance == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty); 
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, FxCacheMan.Instance, "FxCacheMan"); 
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_RenderHide(IntPtr L)
        {
            // The as-cast yields null both when GetObj finds nothing at slot 1 and when the object
            // there is not an FxCacheMan, so both cases land in the error branch.
            FxCacheMan self = (Funcs.GetObj(L, 1) as FxCacheMan);
            if( self == null )
            {
                // traceback prepares the message with the call stack, and lua_error raises it in
                // the calling Lua code.
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            bool RenderHide = self.RenderHide;
            LuaDLL.lua_pushboolean(L, RenderHide);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_RenderHide(IntPtr L)
        {
            FxCacheMan self = (Funcs.GetObj(L, 1) as FxCacheMan);
            if( self == null )
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // lua_toboolean follows Lua truthiness: only nil and false give false. A missing slot
            // 2 turns RenderHide off, while 0 or an empty string turns it on.
            self.RenderHide = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_maxFxCount(IntPtr L)
        {
            FxCacheMan self = (Funcs.GetObj(L, 1) as FxCacheMan);
            if( self == null )
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            int maxFxCount = self.maxFxCount;
            LuaDLL.lua_pushinteger(L, maxFxCount);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_maxFxCount(IntPtr L)
        {
            FxCacheMan self = (Funcs.GetObj(L, 1) as FxCacheMan);
            if( self == null )
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // lua_tointeger gives 0 for a value that is neither a number nor a numeric string, so
            // a missing or wrong argument sets the limit to 0.
            self.maxFxCount = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_maxUnusedFxCount(IntPtr L)
        {
            FxCacheMan self = (Funcs.GetObj(L, 1) as FxCacheMan);
            if( self == null )
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            int maxUnusedFxCount = self.maxUnusedFxCount;
            LuaDLL.lua_pushinteger(L, maxUnusedFxCount);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_maxUnusedFxCount(IntPtr L)
        {
            FxCacheMan self = (Funcs.GetObj(L, 1) as FxCacheMan);
            if( self == null )
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Same conversion as set_maxFxCount: an absent slot 2 stores 0.
            self.maxUnusedFxCount = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_lodLevel(IntPtr L)
        {
            // Static member, so there is no receiver and nothing is read from the stack.
            int lodLevel = FxCacheMan.lodLevel;
            LuaDLL.lua_pushinteger(L, lodLevel);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_lodLevel(IntPtr L)
        {
            // The value comes from slot 1 because there is no receiver. A colon-style call would
            // put the receiver in slot 1, where lua_tointeger turns it into 0.
            FxCacheMan.lodLevel = LuaDLL.lua_tointeger(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_HighLodLevel(IntPtr L)
        {
            int HighLodLevel = FxCacheMan.HighLodLevel;
            LuaDLL.lua_pushinteger(L, HighLodLevel);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_HighLodLevel(IntPtr L)
        {
            // Same slot-1 convention as set_lodLevel.
            FxCacheMan.HighLodLevel = LuaDLL.lua_tointeger(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_MidLodLevel(IntPtr L)
        {
            int MidLodLevel = FxCacheMan.MidLodLevel;
            LuaDLL.lua_pushinteger(L, MidLodLevel);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_MidLodLevel(IntPtr L)
        {
            // Same slot-1 convention as set_lodLevel.
            FxCacheMan.MidLodLevel = LuaDLL.lua_tointeger(L, 1);
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_LodIndex(IntPtr L)
        {
            // Only a getter is registered for LodIndex, so Lua cannot assign it through this
            // table.
            int LodIndex = FxCacheMan.LodIndex;
            LuaDLL.lua_pushinteger(L, LodIndex);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int GetMaxLodCostLevelCount(IntPtr L)
        {
            int arg0 = 0;
            arg0 = LuaDLL.lua_tointeger(L, 1);

            int arg1 = 0;
            arg1 = LuaDLL.lua_tointeger(L, 2);
            // Both integers are positional from slot 1 with no receiver, and absent ones arrive as
            // 0. For example, a Lua call with (2, 5) forwards 2 and 5, and a call with (2)
            // forwards 2 and 0.
            int o = FxCacheMan.GetMaxLodCostLevelCount(arg0, arg1);
            LuaDLL.lua_pushinteger(L, o);
            return 1;
        }



        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int SetMaxLodCostLevelCount(IntPtr L)
        {
            int arg0 = 0;
            arg0 = LuaDLL.lua_tointeger(L,1);
            
            int arg1 = 0;
            arg1 = LuaDLL.lua_tointeger(L,2);
            
            int arg2 = 0;
            arg2 = LuaDLL.lua_tointeger(L,3);
            
            // Nothing is pushed and 0 is returned, so the Lua call yields no values.
            FxCacheMan.SetMaxLodCostLevelCount(arg0, arg1, arg2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int GetCurLodCostLevelCount(IntPtr L)
        {
            int arg0 = 0;
            arg0 = LuaDLL.lua_tointeger(L, 1);

            int arg1 = 0;
            arg1 = LuaDLL.lua_tointeger(L, 2);
            // Mirrors GetMaxLodCostLevelCount: two positional integers in, one integer pushed
            // back.
            int o = FxCacheMan.GetCurLodCostLevelCount(arg0, arg1);
            LuaDLL.lua_pushinteger(L, o);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int SetCurLodCostLevelCount(IntPtr L)
        {
            int arg0 = 0;
            arg0 = LuaDLL.lua_tointeger(L, 1);

            int arg1 = 0;
            arg1 = LuaDLL.lua_tointeger(L, 2);

            int arg2 = 0;
            arg2 = LuaDLL.lua_tointeger(L, 3);

            // Mirrors SetMaxLodCostLevelCount, with three positional integers from slots 1 to 3.
            FxCacheMan.SetCurLodCostLevelCount(arg0, arg1, arg2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int RequestFx(IntPtr L)
        {
            FxCacheMan self = (Funcs.GetObj(L, 1) as FxCacheMan);
            if( self == null )
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            string arg0 = null;
            // Slot 2 is the effect name and slot 3 an integer. lua_tostring also accepts numbers
            // and converts them to strings.
            arg0 = LuaDLL.lua_tostring(L,2);
            
            int arg1 = 0;
            arg1 = LuaDLL.lua_tointeger(L,3);
            
            FxOne o = self.RequestFx(arg0, arg1);
            // The class name handed to addGameObject2Lua defaults to the runtime type of the
            // returned effect, so a subclass of FxOne is passed under its own name.
            string cname = (o == null) ? string.Empty : o.GetType().Name;
            // lua_isstring is also true for numbers, so a numeric fourth argument is converted and
            // used as the class name. A call with 'FxOne' as the fourth argument passes 'FxOne'
            // even when the effect is a subclass.
            if (LuaDLL.lua_isstring(L, 4))
            {
                cname = LuaDLL.lua_tostring(L, 4); //使用指定类
            }
            // A null effect ignores any override and passes null with an empty name.
            if (o == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty); 
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, o, cname); 
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int GiveBack(IntPtr L)
        {
            FxCacheMan self = (Funcs.GetObj(L, 1) as FxCacheMan);
            if( self == null )
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            FxOne arg0 = null;
            // A nil second argument reaches GiveBack as null. Any other value goes through a
            // direct cast, which throws InvalidCastException if the object is not an FxOne.
            if (LuaDLL.lua_isnil(L, 2))
            {
            }
            else
            {
                arg0 = ((FxOne)Funcs.GetObj(L, 2));
            }
            self.GiveBack(arg0);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int RemoveFx(IntPtr L)
        {
            FxCacheMan self = (Funcs.GetObj(L, 1) as FxCacheMan);
            if( self == null )
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Same argument handling as GiveBack: nil becomes null, and anything else must be an
            // FxOne.
            FxOne arg0 = null;
            if (LuaDLL.lua_isnil(L, 2))
            {
            }
            else
            {
                arg0 = ((FxOne)Funcs.GetObj(L, 2));
            }
            self.RemoveFx(arg0);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_isnil(IntPtr L)
        {
            // The key is the userdata's address, and lua_touserdata gives a null pointer for
            // non-userdata values, which is looked up as key 0. The result is true when the
            // address is unknown or its stored entry is null.
            IntPtr ip = LuaDLL.lua_touserdata(L, 1);
            FxCacheMan ud = null;
            object o = null;
            if (objs.TryGetValue(ip.ToInt64(), out o))
            {
                ud = (FxCacheMan)o;
                LuaDLL.lua_pushboolean(L, ud == null);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }

        /// <summary>
        /// Initialized from LuaStatic.objs, so it refers to the same dictionary object that
        /// LuaFxOne and LuaGUIMsgHandler also alias. Entries are keyed by userdata address.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        public static void Register(IntPtr L)
        {
            // With the new table at the top, each push/setfield pair stores one callback under its
            // Lua name. setfield pops only the function, leaving the table ready for the next
            // pair.
            LuaDLL.lua_newtable(L);

            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaFxCacheMan.get_Instance));
            LuaDLL.lua_setfield(L,-2, "get_Instance");
            
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaFxCacheMan.get_RenderHide));
            LuaDLL.lua_setfield(L,-2, "get_RenderHide");
            
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaFxCacheMan.set_RenderHide));
            LuaDLL.lua_setfield(L,-2, "set_RenderHide");
            
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaFxCacheMan.get_maxFxCount));
            LuaDLL.lua_setfield(L,-2, "get_maxFxCount");
            
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaFxCacheMan.set_maxFxCount));
            LuaDLL.lua_setfield(L,-2, "set_maxFxCount");
            
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaFxCacheMan.get_maxUnusedFxCount));
            LuaDLL.lua_setfield(L,-2, "get_maxUnusedFxCount");
            
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaFxCacheMan.set_maxUnusedFxCount));
            LuaDLL.lua_setfield(L,-2, "set_maxUnusedFxCount");
            
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaFxCacheMan.get_lodLevel));
            LuaDLL.lua_setfield(L,-2, "get_lodLevel");
            
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaFxCacheMan.set_lodLevel));
            LuaDLL.lua_setfield(L,-2, "set_lodLevel");

            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaFxCacheMan.get_HighLodLevel));
            LuaDLL.lua_setfield(L, -2, "get_HighLodLevel");
            
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaFxCacheMan.set_HighLodLevel));
            LuaDLL.lua_setfield(L,-2, "set_HighLodLevel");
            
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaFxCacheMan.get_MidLodLevel));
            LuaDLL.lua_setfield(L,-2, "get_MidLodLevel");
            
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaFxCacheMan.set_MidLodLevel));
            LuaDLL.lua_setfield(L,-2, "set_MidLodLevel");
            
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaFxCacheMan.get_LodIndex));
            LuaDLL.lua_setfield(L,-2, "get_LodIndex");
            
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaFxCacheMan.GetMaxLodCostLevelCount));
            LuaDLL.lua_setfield(L,-2, "GetMaxLodCostLevelCount");
            
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaFxCacheMan.SetMaxLodCostLevelCount));
            LuaDLL.lua_setfield(L,-2, "SetMaxLodCostLevelCount");

            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaFxCacheMan.GetCurLodCostLevelCount));
            LuaDLL.lua_setfield(L, -2, "GetCurLodCostLevelCount");

            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaFxCacheMan.SetCurLodCostLevelCount));
            LuaDLL.lua_setfield(L, -2, "SetCurLodCostLevelCount");
            
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaFxCacheMan.RequestFx));
            LuaDLL.lua_setfield(L,-2, "RequestFx");
            
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaFxCacheMan.GiveBack));
            LuaDLL.lua_setfield(L,-2, "GiveBack");
            
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaFxCacheMan.RemoveFx));
            LuaDLL.lua_setfield(L,-2, "RemoveFx");
            
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaFxCacheMan.get_isnil));
            LuaDLL.lua_setfield(L,-2, "get_isnil");
            
            // unbind maps to the shared LuaStatic.removeGameObjectFrameCache rather than a
            // class-specific callback.
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L,-2, "unbind");
            
            // Stack from here, with T as the method table and P as the prototype: pushvalue gives
            // [T,T], and setglobal sets mtFxCacheMan = T, leaving [T]. newtable gives [T,P],
            // pushvalue(-2) gives [T,P,T], and setfield sets P.__index = T, leaving [T,P].
            // setglobal sets mtpFxCacheMan = P, leaving [T].
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtFxCacheMan");

            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpFxCacheMan");
            
            LuaDLL.lua_pop(L, 1);
        }
        /// <summary>
        /// Requires Register to have run. Setting mtpMonoBehaviour as the metatable of mtFxCacheMan
        /// sends lookups of keys missing from mtFxCacheMan through mtpMonoBehaviour.
        /// </summary>
        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtFxCacheMan");
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            LuaDLL.lua_setmetatable(L, -2);

            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "FxCacheMan");
            LuaDLL.lua_setfield(L, -2, "name");

            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");

            // The stack is [T, N, C] after this newtable. Each pushvalue(-4) reaches one slot
            // higher because the previous push grew the stack, so the copies are T, N and C in
            // order. createcstable(T, N, C) then runs under pcall with no results kept.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // Pops C and makes it N's metatable, leaving [T, N]. N then becomes the global
            // FxCacheMan, and the final pop removes T.
            LuaDLL.lua_setmetatable(L, -2);
            
            LuaDLL.lua_setglobal(L, "FxCacheMan");

            LuaDLL.lua_pop(L, 1);
        }
    }
}
