/*
 * Binds a UIDragResize component for Lua. Each callback takes the component from stack slot 1 and
 * raises a "nullobj call" Lua error if it is missing. Otherwise a getter pushes one field and a
 * setter stores slot 2 into it. The exposed state is the widget to resize, a pivot enum and four
 * integer size limits. Register publishes the callbacks as the global method table mtUIDragResize
 * with proxy mtpUIDragResize. SetMtLink runs after Register and after mtpMonoBehaviour exists: it
 * chains the table to MonoBehaviour and creates the global UIDragResize class through
 * createcstable.
 */
using System;
using LuaInterface;   
using System.Collections.Generic; 

namespace LuaInterface
{
    public class LuaUIDragResize
    {
        /// <summary>
        /// Same dictionary instance as LuaStatic.objs, keyed by userdata address; only get_isnil
        /// reads it here.
        /// </summary>
        public static readonly Dictionary<Int64, object> objs = LuaStatic.objs;

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_target(IntPtr L)
        {
            // The as-cast yields null for a missing object or one that is not a UIDragResize,
            // which leads to the Lua error below.
            UIDragResize self = Funcs.GetObj(L, 1) as UIDragResize;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // A null widget is pushed with an empty type name so Lua still gets one result; a
            // present one is tagged "UIWidget".
            if (self.target == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else LuaStatic.addGameObject2Lua(L, self.target, "UIWidget");
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_target(IntPtr L)
        {
            UIDragResize self = Funcs.GetObj(L, 1) as UIDragResize;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // Nil clears the target; otherwise the direct cast throws InvalidCastException if slot
            // 2 resolves to something that is not a UIWidget.
            if (!LuaDLL.lua_isnil(L, 2))
            {

                self.target = (UIWidget)Funcs.GetObj(L, 2);


            }
            else
            {
                self.target = null;
            }
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_pivot(IntPtr L)
        {
            UIDragResize self = Funcs.GetObj(L, 1) as UIDragResize;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The UIWidget.Pivot enum crosses to Lua as its underlying integer.
            LuaDLL.lua_pushinteger(L, (int)self.pivot);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_pivot(IntPtr L)
        {
            UIDragResize self = Funcs.GetObj(L, 1) as UIDragResize;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Any integer is cast without a range check, so a value that matches no Pivot member
            // is stored as is.
            self.pivot = (UIWidget.Pivot)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_minWidth(IntPtr L)
        {
            UIDragResize self = Funcs.GetObj(L, 1) as UIDragResize;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Pushed as a Lua integer, one result.
            LuaDLL.lua_pushinteger(L, self.minWidth);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_minWidth(IntPtr L)
        {
            UIDragResize self = Funcs.GetObj(L, 1) as UIDragResize;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Each limit is set on its own; nothing here compares minWidth with maxWidth, so e.g.
            // minWidth 200 and maxWidth 100 are both accepted as given.
            self.minWidth = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_minHeight(IntPtr L)
        {
            UIDragResize self = Funcs.GetObj(L, 1) as UIDragResize;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, self.minHeight);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_minHeight(IntPtr L)
        {
            UIDragResize self = Funcs.GetObj(L, 1) as UIDragResize;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Like set_minWidth, with no comparison to maxHeight.
            self.minHeight = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_maxWidth(IntPtr L)
        {
            UIDragResize self = Funcs.GetObj(L, 1) as UIDragResize;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, self.maxWidth);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_maxWidth(IntPtr L)
        {
            UIDragResize self = Funcs.GetObj(L, 1) as UIDragResize;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Stored as read from slot 2, independent of minWidth.
            self.maxWidth = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_maxHeight(IntPtr L)
        {
            UIDragResize self = Funcs.GetObj(L, 1) as UIDragResize;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, self.maxHeight);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_maxHeight(IntPtr L)
        {
            UIDragResize self = Funcs.GetObj(L, 1) as UIDragResize;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Stored as read from slot 2, independent of minHeight.
            self.maxHeight = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_isnil(IntPtr L)
        {
            // Looks up the raw userdata address rather than calling Funcs.GetObj, so this check
            // never raises "nullobj call".
            IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
            UIDragResize self = null;
            object o = null;
            // Missing from objs gives true; a found entry gives whether the typed UIDragResize
            // reference compares equal to null.
            if (objs.TryGetValue(ptr.ToInt64(), out o))
            {
                self = (UIDragResize)o;
                LuaDLL.lua_pushboolean(L, self == null);
            }
            else LuaDLL.lua_pushboolean(L, true);
            return 1;
        }

        public static void Register(IntPtr L)
        {
            // The method table stays at -1 while each function is pushed and then popped into its
            // named field.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, get_target);
            LuaDLL.lua_setfield(L, -2, "get_target");
            LuaDLL.lua_pushstdcallcfunction(L, set_target);
            LuaDLL.lua_setfield(L, -2, "set_target");
            LuaDLL.lua_pushstdcallcfunction(L, get_pivot);
            LuaDLL.lua_setfield(L, -2, "get_pivot");
            LuaDLL.lua_pushstdcallcfunction(L, set_pivot);
            LuaDLL.lua_setfield(L, -2, "set_pivot");
            LuaDLL.lua_pushstdcallcfunction(L, get_minWidth);
            LuaDLL.lua_setfield(L, -2, "get_minWidth");
            LuaDLL.lua_pushstdcallcfunction(L, set_minWidth);
            LuaDLL.lua_setfield(L, -2, "set_minWidth");
            LuaDLL.lua_pushstdcallcfunction(L, get_minHeight);
            LuaDLL.lua_setfield(L, -2, "get_minHeight");
            LuaDLL.lua_pushstdcallcfunction(L, set_minHeight);
            LuaDLL.lua_setfield(L, -2, "set_minHeight");
            LuaDLL.lua_pushstdcallcfunction(L, get_maxWidth);
            LuaDLL.lua_setfield(L, -2, "get_maxWidth");
            LuaDLL.lua_pushstdcallcfunction(L, set_maxWidth);
            LuaDLL.lua_setfield(L, -2, "set_maxWidth");
            LuaDLL.lua_pushstdcallcfunction(L, get_maxHeight);
            LuaDLL.lua_setfield(L, -2, "get_maxHeight");
            LuaDLL.lua_pushstdcallcfunction(L, set_maxHeight);
            LuaDLL.lua_setfield(L, -2, "set_maxHeight");
            LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            // "unbind" is served by a LuaStatic callback rather than one of this class.
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");
            // The copy is consumed by setglobal, keeping the method table on the stack for the
            // proxy's __index.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtUIDragResize");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpUIDragResize");
            // Pops the method table, restoring the caller's stack.
            LuaDLL.lua_pop(L, 1);
        }

        public static void SetMtLink(IntPtr L)
        {
            // Requires mtUIDragResize from Register and the global mtpMonoBehaviour; names missing
            // from mtUIDragResize are then looked up through it.
            LuaDLL.lua_getglobal(L, "mtUIDragResize");
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            LuaDLL.lua_setmetatable(L, -2);

            // Descriptor with the type name and a __gc field set to LuaStatic.GameObjectGC.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "UIDragResize");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");

            LuaDLL.lua_newtable(L);
            // With [mt, desc, meta, createcstable] on the stack, three pushvalue(-4) calls copy
            // mt, desc and meta in order, because each push shifts the stack by one.
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // Pops meta into desc's metatable, publishes desc as UIDragResize and pops mt, leaving
            // the stack balanced.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "UIDragResize");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
