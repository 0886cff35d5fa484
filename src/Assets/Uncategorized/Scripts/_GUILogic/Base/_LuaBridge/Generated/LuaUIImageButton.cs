/*
 * Exposes the fields of UIImageButton to Lua through static callbacks. Each callback takes the
 * button from stack slot 1, then either pushes a field's value or assigns slot 2 to it. Register
 * collects the callbacks into a table, stores it as the global mtUIImageButton, and publishes a
 * wrapper table whose __index is that table as mtpUIImageButton. SetMtLink has to run after
 * Register and after mtpMonoBehaviour exists, because it reads both globals to chain lookups and
 * to build the UIImageButton global. get_isnil reads the same object map that LuaStatic.objs
 * refers to.
 */
namespace LuaInterface
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class LuaUIImageButton
    {
        /// <summary>
        /// Holds the dictionary reference LuaStatic.objs had when this class was initialized.
        /// get_isnil uses userdata addresses, converted to long, as keys into it.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_isEnabled(IntPtr L)
        {
            UIImageButton button = Funcs.GetObj(L, 1) as UIImageButton;
            if (button == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, button.isEnabled);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_isEnabled(IntPtr L)
        {
            UIImageButton button = Funcs.GetObj(L, 1) as UIImageButton;
            if (button == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // lua_toboolean follows Lua truthiness, so nil or a missing argument sets false and
            // any other value sets true. The setter returns 0 because it pushes no results.
            button.isEnabled = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_target(IntPtr L)
        {
            UIImageButton button = Funcs.GetObj(L, 1) as UIImageButton;
            if (button == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // A null target is still handed to addGameObject2Lua, with an empty type name, so the
            // getter always pushes one value for its return of 1. A non-null target is passed with
            // the type name UISprite.
            if (button.target == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, button.target, "UISprite");
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_target(IntPtr L)
        {
            UIImageButton button = Funcs.GetObj(L, 1) as UIImageButton;
            if (button == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Only an explicit nil in slot 2 clears the target. Any other value goes through a
            // hard C# cast, so a resolved object that is not a UISprite throws
            // InvalidCastException rather than raising a Lua error.
            if (!LuaDLL.lua_isnil(L, 2))
            {
                button.target = (UISprite) Funcs.GetObj(L, 2);
            }
            else
            {
                button.target = null;
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_normalSprite(IntPtr L)
        {
            UIImageButton button = Funcs.GetObj(L, 1) as UIImageButton;
            if (button == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushstring(L, button.normalSprite);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_normalSprite(IntPtr L)
        {
            UIImageButton button = Funcs.GetObj(L, 1) as UIImageButton;
            if (button == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The value of slot 2 is assigned exactly as lua_tostring returns it, with no type
            // check first. The same holds for the hover, pressed and disabled sprite setters.
            button.normalSprite = LuaDLL.lua_tostring(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_hoverSprite(IntPtr L)
        {
            UIImageButton button = Funcs.GetObj(L, 1) as UIImageButton;
            if (button == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushstring(L, button.hoverSprite);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_hoverSprite(IntPtr L)
        {
            UIImageButton button = Funcs.GetObj(L, 1) as UIImageButton;
            if (button == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            button.hoverSprite = LuaDLL.lua_tostring(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_pressedSprite(IntPtr L)
        {
            UIImageButton button = Funcs.GetObj(L, 1) as UIImageButton;
            if (button == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushstring(L, button.pressedSprite);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_pressedSprite(IntPtr L)
        {
            UIImageButton button = Funcs.GetObj(L, 1) as UIImageButton;
            if (button == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            button.pressedSprite = LuaDLL.lua_tostring(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_disabledSprite(IntPtr L)
        {
            UIImageButton button = Funcs.GetObj(L, 1) as UIImageButton;
            if (button == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Like the other sprite getters, this pushes the stored string through lua_pushstring,
            // even if the string is empty or null.
            LuaDLL.lua_pushstring(L, button.disabledSprite);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_disabledSprite(IntPtr L)
        {
            UIImageButton button = Funcs.GetObj(L, 1) as UIImageButton;
            if (button == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            button.disabledSprite = LuaDLL.lua_tostring(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_pixelSnap(IntPtr L)
        {
            UIImageButton button = Funcs.GetObj(L, 1) as UIImageButton;
            if (button == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, button.pixelSnap);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_pixelSnap(IntPtr L)
        {
            UIImageButton button = Funcs.GetObj(L, 1) as UIImageButton;
            if (button == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Uses the same truthiness rule as set_isEnabled: only nil or false turn pixel
            // snapping off.
            button.pixelSnap = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_isnil(IntPtr L)
        {
            // Skips Funcs.GetObj and looks the raw userdata address up in objs. It pushes true
            // when the address has no entry, for example after the binding was removed. Otherwise
            // it pushes whether the stored entry compares equal to null. The cast assumes every
            // entry found here is a UIImageButton.
            IntPtr intPtr = LuaDLL.lua_touserdata(L, 1);
            UIImageButton component = null;
            object obj = null;
            if (objs.TryGetValue(intPtr.ToInt64(), out obj))
            {
                component = (UIImageButton) obj;
                LuaDLL.lua_pushboolean(L, component == null);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }

        public static void Register(IntPtr L)
        {
            // Stack trace: the new table T sits at -1. Each pushed function sits briefly at -1
            // with T at -2, and lua_setfield pops the function into T under its name.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUIImageButton.get_isEnabled));
            LuaDLL.lua_setfield(L, -2, "get_isEnabled");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUIImageButton.set_isEnabled));
            LuaDLL.lua_setfield(L, -2, "set_isEnabled");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUIImageButton.get_target));
            LuaDLL.lua_setfield(L, -2, "get_target");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUIImageButton.set_target));
            LuaDLL.lua_setfield(L, -2, "set_target");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUIImageButton.get_normalSprite));
            LuaDLL.lua_setfield(L, -2, "get_normalSprite");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUIImageButton.set_normalSprite));
            LuaDLL.lua_setfield(L, -2, "set_normalSprite");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUIImageButton.get_hoverSprite));
            LuaDLL.lua_setfield(L, -2, "get_hoverSprite");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUIImageButton.set_hoverSprite));
            LuaDLL.lua_setfield(L, -2, "set_hoverSprite");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUIImageButton.get_pressedSprite));
            LuaDLL.lua_setfield(L, -2, "get_pressedSprite");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUIImageButton.set_pressedSprite));
            LuaDLL.lua_setfield(L, -2, "set_pressedSprite");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUIImageButton.get_disabledSprite));
            LuaDLL.lua_setfield(L, -2, "get_disabledSprite");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUIImageButton.set_disabledSprite));
            LuaDLL.lua_setfield(L, -2, "set_disabledSprite");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUIImageButton.get_pixelSnap));
            LuaDLL.lua_setfield(L, -2, "get_pixelSnap");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUIImageButton.set_pixelSnap));
            LuaDLL.lua_setfield(L, -2, "set_pixelSnap");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUIImageButton.get_isnil));
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            // unbind maps to LuaStatic.removeGameObjectFrameCache rather than to a callback in
            // this class.
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
            // Duplicates T so that lua_setglobal can pop the copy into mtUIImageButton while T
            // stays on the stack for the next step.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtUIImageButton");
            // Builds table P, copies T on top and stores it as P.__index, then pops P into
            // mtpUIImageButton. The final pop removes T, so the Lua stack ends as it started.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpUIImageButton");
            LuaDLL.lua_pop(L, 1);
        }

        public static void SetMtLink(IntPtr L)
        {
            // Pushes mtUIImageButton as T and mtpMonoBehaviour as M. lua_setmetatable pops M and
            // makes it T's metatable, so a name missing from T is looked up through M.
            LuaDLL.lua_getglobal(L, "mtUIImageButton");
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            LuaDLL.lua_setmetatable(L, -2);
            // Creates table N, the UIImageButton global, holding the name string and a __gc
            // handler, LuaStatic.GameObjectGC. The stack is now T, N.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "UIImageButton");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");
            // Pushes an empty table C, then the createcstable function. Each pushvalue at -4
            // copies the next of T, N and C in turn, because every push shifts the earlier values
            // down one slot. pcall therefore calls createcstable(T, N, C) and asks for no results.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // Once pcall has popped the function and its arguments, the stack is T, N, C.
            // lua_setmetatable pops C and makes it N's metatable.
            LuaDLL.lua_setmetatable(L, -2);
            // Pops N into the UIImageButton global. The last pop discards T, leaving the stack
            // balanced.
            LuaDLL.lua_setglobal(L, "UIImageButton");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
