/*
 * Lets Lua read and replace the UIScrollView that a UIDragScrollView component refers to, and ask
 * whether a handle still maps to a stored object. Register publishes the callbacks as
 * mtUIDragScrollView with a proxy mtpUIDragScrollView, and SetMtLink, run afterwards, chains them
 * to mtpMonoBehaviour and creates the global UIDragScrollView through createcstable.
 */
using System;
using LuaInterface;   
using System.Collections.Generic; 

namespace LuaInterface
{
    public class LuaUIDragScrollView
    {
        /// <summary>
        /// Same dictionary instance as LuaStatic.objs, read by get_isnil.
        /// </summary>
        public static readonly Dictionary<Int64, object> objs = LuaStatic.objs;

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_scrollView(IntPtr L)
        {
            // A missing or wrong-typed self becomes null and triggers the Lua error below.
            UIDragScrollView self = Funcs.GetObj(L, 1) as UIDragScrollView;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // A null scroll view is pushed with an empty type name; a present one is tagged
            // "UIScrollView".
            if (self.scrollView == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else LuaStatic.addGameObject2Lua(L, self.scrollView, "UIScrollView");
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_scrollView(IntPtr L)
        {
            UIDragScrollView self = Funcs.GetObj(L, 1) as UIDragScrollView;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // Nil clears the reference; another value is cast directly and throws
            // InvalidCastException if it is not a UIScrollView.
            if (!LuaDLL.lua_isnil(L, 2))
            {

                self.scrollView = (UIScrollView)Funcs.GetObj(L, 2);


            }
            else
            {
                self.scrollView = null;
            }
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_isnil(IntPtr L)
        {
            IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
            UIDragScrollView self = null;
            object o = null;
            // Unknown address yields true; a stored entry yields whether the typed reference
            // compares equal to null.
            if (objs.TryGetValue(ptr.ToInt64(), out o))
            {
                self = (UIDragScrollView)o;
                LuaDLL.lua_pushboolean(L, self == null);
            }
            else LuaDLL.lua_pushboolean(L, true);
            return 1;
        }

        public static void Register(IntPtr L)
        {
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, get_scrollView);
            LuaDLL.lua_setfield(L, -2, "get_scrollView");
            LuaDLL.lua_pushstdcallcfunction(L, set_scrollView);
            LuaDLL.lua_setfield(L, -2, "set_scrollView");
            LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");
            // Publishes the method table as mtUIDragScrollView while keeping it on the stack for
            // the proxy below.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtUIDragScrollView");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpUIDragScrollView");
            LuaDLL.lua_pop(L, 1);
        }

        public static void SetMtLink(IntPtr L)
        {
            // Needs Register to have run and mtpMonoBehaviour to exist as a global.
            LuaDLL.lua_getglobal(L, "mtUIDragScrollView");
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            LuaDLL.lua_setmetatable(L, -2);

            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "UIDragScrollView");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");

            LuaDLL.lua_newtable(L);
            // The three pushvalue(-4) calls copy mt, desc and meta in order, since each push
            // shifts the stack by one; the stack ends balanced after the final pop.
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "UIDragScrollView");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
