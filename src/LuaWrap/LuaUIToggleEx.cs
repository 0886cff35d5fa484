/*
 * Exposes UIToggleEx to Lua as stack-based callbacks. Each get_/set_ pair reads or writes one
 * member, converting values with Funcs.GetObj and LuaStatic.addGameObject2Lua. The member is on
 * the UIToggleEx in stack slot 1, except for the static list and current, which take no self
 * argument. Register gathers the callbacks into a method table, published as the global
 * mtUIToggleEx, and adds a proxy mtpUIToggleEx whose __index points at it. SetMtLink must run
 * after Register and after mtpUIWidgetContainer exists; it chains lookups to that parent and
 * builds the global UIToggleEx table through createcstable. Liveness checks go through the objs
 * registry shared with LuaStatic.
 */
using System;
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;

namespace LuaInterface
{
    public class LuaUIToggleEx
    {
        /// <summary>
        /// Same dictionary instance as LuaStatic.objs, keyed by a userdata address widened to a
        /// 64-bit integer; get_isnil reads it to decide whether a Lua handle still maps to an
        /// object.
        /// </summary>
        public static readonly System.Collections.Generic.Dictionary<long, object> objs = LuaStatic.objs;

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_value(IntPtr L)
        {
            // Slot 1 is the self argument; the `as` cast turns both a null result and an object of
            // another type into null, so both take the error path.
            UIToggleEx o = Funcs.GetObj(L, 1) as UIToggleEx;
            if(o == null)
            {
                // Every instance accessor shares this guard: it records a traceback with the
                // message and raises a Lua error instead of touching a null target.
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, o.value);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_value(IntPtr L)
        {
            UIToggleEx o = Funcs.GetObj(L, 1) as UIToggleEx;
            if(o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // lua_toboolean follows Lua truthiness: only nil and false give false, so passing 0 or
            // an empty string sets value to true.
            o.value = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_isChecked(IntPtr L)
        {
            UIToggleEx o = Funcs.GetObj(L, 1) as UIToggleEx;
            if(o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Reads isChecked, a separate member from value; each wrapper touches only its own
            // member.
            LuaDLL.lua_pushboolean(L, o.isChecked);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_isChecked(IntPtr L)
        {
            UIToggleEx o = Funcs.GetObj(L, 1) as UIToggleEx;
            if(o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            o.isChecked = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_list(IntPtr L)
        {
            // n is the 1-based Lua array index and ends equal to the number of elements copied.
            int n = 0;
            LuaDLL.lua_newtable(L);
            // Walks the static list shared by all toggles; null entries still get an index, so Lua
            // positions match the C# list.
            foreach(UIToggleEx e in UIToggleEx.list)
            {
                if(e == null)
                {
                    LuaStatic.addGameObject2Lua(L, null, string.Empty);
                }
                else
                {
                    LuaStatic.addGameObject2Lua(L, e, "UIToggleEx");
                }
                n++;
                // The stack is table, value; pushing n and calling lua_insert at -2 gives table,
                // key, value, and lua_settable at -3 stores table[n] = value and pops both. The
                // third element, for example, lands at key 3, and the stack goes back to just the
                // table, which is the single result.
                LuaDLL.lua_pushnumber( L, n );
                LuaDLL.lua_insert( L, -2 );
                LuaDLL.lua_settable( L, -3 );
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_list(IntPtr L)
        {
            // Replaces the static list with a fresh BetterList before reading, so the old contents
            // are dropped even when the Lua table is empty.
            UIToggleEx.list = new BetterList<UIToggleEx>();
            // The table comes from slot 1 because list is static, and entries 1 to len are copied
            // in order.
            int len = LuaDLL.lua_objlen( L, 1 );
            for( int i = 0; i < len; i ++ )
            {
                UIToggleEx v = null;
                LuaDLL.lua_pushinteger(L, i + 1);
                // After the key is pushed, -2 reaches the table only while the table is the top
                // stack value, so this expects it to be the sole argument.
                LuaDLL.lua_gettable(L, -2);
                // A nil entry becomes a null element so positions stay aligned; any other value is
                // cast directly, which throws InvalidCastException if the bound object is not a
                // UIToggleEx.
                if(!LuaDLL.lua_isnil(L, -1))
                {
                    v = (UIToggleEx)Funcs.GetObj(L, -1);
                }
                else
                {
                    v = null;
                }
                // Popping the fetched value puts the table back on top, so the next pushed key
                // again leaves it at -2.
                LuaDLL.lua_pop( L, 1 );
                UIToggleEx.list.Add(v);
            }
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_current(IntPtr L)
        {
            // This is a static member, so no self is read; a null current still goes through
            // addGameObject2Lua with an empty type name.
            if(UIToggleEx.current == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, UIToggleEx.current, "UIToggleEx");
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_current(IntPtr L)
        {
            // Slot 1 holds the new value because there is no self; nil clears current, and
            // anything else is cast directly to UIToggleEx.
            if(!LuaDLL.lua_isnil(L, 1))
            {
                UIToggleEx.current = (UIToggleEx)Funcs.GetObj(L,1);
            }
            else
            {
                UIToggleEx.current = null;
            }
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_group(IntPtr L)
        {
            UIToggleEx o = Funcs.GetObj(L, 1) as UIToggleEx;
            if(o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, o.group);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_group(IntPtr L)
        {
            UIToggleEx o = Funcs.GetObj(L, 1) as UIToggleEx;
            if(o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // lua_tointeger yields 0 for a value that is neither a number nor a numeric string, so
            // such an argument sets group 0.
            o.group = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_activeSprite(IntPtr L)
        {
            UIToggleEx o = Funcs.GetObj(L, 1) as UIToggleEx;
            if(o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if(o.activeSprite == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                // Tags the value with the declared member type name UIWidget rather than its
                // runtime type; GetActiveToggle, by contrast, defaults to the runtime type name.
                LuaStatic.addGameObject2Lua(L, o.activeSprite, "UIWidget");
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_activeSprite(IntPtr L)
        {
            UIToggleEx o = Funcs.GetObj(L, 1) as UIToggleEx;
            if(o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Slot 2 is the new value: nil clears the reference, and anything else is cast to
            // UIWidget, throwing InvalidCastException if the bound object is of another type.
            if(!LuaDLL.lua_isnil(L, 2))
            {
                o.activeSprite = (UIWidget)Funcs.GetObj(L,2);
            }
            else
            {
                o.activeSprite = null;
            }
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_activeAnimation(IntPtr L)
        {
            UIToggleEx o = Funcs.GetObj(L, 1) as UIToggleEx;
            if(o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if(o.activeAnimation == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                // Like activeSprite, this passes the declared type name Animation.
                LuaStatic.addGameObject2Lua(L, o.activeAnimation, "Animation");
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_activeAnimation(IntPtr L)
        {
            UIToggleEx o = Funcs.GetObj(L, 1) as UIToggleEx;
            if(o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if(!LuaDLL.lua_isnil(L, 2))
            {
                // nil clears the reference; a non-Animation object makes the direct cast throw.
                o.activeAnimation = (Animation)Funcs.GetObj(L,2);
            }
            else
            {
                o.activeAnimation = null;
            }
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_inactiveSprite(IntPtr L)
        {
            UIToggleEx o = Funcs.GetObj(L, 1) as UIToggleEx;
            if(o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if(o.inactiveSprite == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                // Same shape as get_activeSprite, tagged UIWidget.
                LuaStatic.addGameObject2Lua(L, o.inactiveSprite, "UIWidget");
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_inactiveSprite(IntPtr L)
        {
            UIToggleEx o = Funcs.GetObj(L, 1) as UIToggleEx;
            if(o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if(!LuaDLL.lua_isnil(L, 2))
            {
                // Same nil-or-cast rule as set_activeSprite.
                o.inactiveSprite = (UIWidget)Funcs.GetObj(L,2);
            }
            else
            {
                o.inactiveSprite = null;
            }
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_inactiveAnimation(IntPtr L)
        {
            UIToggleEx o = Funcs.GetObj(L, 1) as UIToggleEx;
            if(o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if(o.inactiveAnimation == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, o.inactiveAnimation, "Animation");
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_inactiveAnimation(IntPtr L)
        {
            UIToggleEx o = Funcs.GetObj(L, 1) as UIToggleEx;
            if(o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if(!LuaDLL.lua_isnil(L, 2))
            {
                // Same nil-or-cast rule, casting to Animation.
                o.inactiveAnimation = (Animation)Funcs.GetObj(L,2);
            }
            else
            {
                o.inactiveAnimation = null;
            }
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_startsActive(IntPtr L)
        {
            UIToggleEx o = Funcs.GetObj(L, 1) as UIToggleEx;
            if(o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, o.startsActive);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_startsActive(IntPtr L)
        {
            UIToggleEx o = Funcs.GetObj(L, 1) as UIToggleEx;
            if(o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Uses the same truthiness rule as set_value.
            o.startsActive = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_instantTween(IntPtr L)
        {
            UIToggleEx o = Funcs.GetObj(L, 1) as UIToggleEx;
            if(o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, o.instantTween);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_instantTween(IntPtr L)
        {
            UIToggleEx o = Funcs.GetObj(L, 1) as UIToggleEx;
            if(o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Uses the same truthiness rule as set_value.
            o.instantTween = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_optionCanBeNone(IntPtr L)
        {
            UIToggleEx o = Funcs.GetObj(L, 1) as UIToggleEx;
            if(o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, o.optionCanBeNone);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_optionCanBeNone(IntPtr L)
        {
            UIToggleEx o = Funcs.GetObj(L, 1) as UIToggleEx;
            if(o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Uses the same truthiness rule as set_value.
            o.optionCanBeNone = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_onChange(IntPtr L)
        {
            UIToggleEx o = Funcs.GetObj(L, 1) as UIToggleEx;
            if(o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Builds a fresh Lua array of the onChange delegates with the same key/value insertion
            // as get_list, so editing the returned table does not change o.onChange itself.
            int n = 0;
            LuaDLL.lua_newtable(L);
            foreach(EventDelegate e in o.onChange)
            {
                if(e == null)
                {
                    LuaStatic.addGameObject2Lua(L, null, string.Empty);
                }
                else
                {
                    LuaStatic.addGameObject2Lua(L, e, "EventDelegate");
                }
                n++;
                LuaDLL.lua_pushnumber( L, n );
                LuaDLL.lua_insert( L, -2 );
                LuaDLL.lua_settable( L, -3 );
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_onChange(IntPtr L)
        {
            UIToggleEx o = Funcs.GetObj(L, 1) as UIToggleEx;
            if(o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Discards the existing delegate list first, so every earlier handler is removed even
            // when the new table is empty or shorter.
            o.onChange = new List<EventDelegate>();
            // Self is slot 1 and the table is slot 2; as in set_list, -2 reaches the table after a
            // key push only if the table is the top argument.
            int len = LuaDLL.lua_objlen( L, 2 );
            for( int i = 0; i < len; i ++ )
            {
                EventDelegate v = null;
                LuaDLL.lua_pushinteger(L, i + 1);
                LuaDLL.lua_gettable(L, -2);
                if(!LuaDLL.lua_isnil(L, -1))
                {
                    // nil entries become null delegates; any other value is cast directly to
                    // EventDelegate.
                    v = (EventDelegate)Funcs.GetObj(L, -1);
                }
                else
                {
                    v = null;
                }
                LuaDLL.lua_pop( L, 1 );
                o.onChange.Add(v);
            }
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int GetActiveToggle(IntPtr L)
        {
            int group = 0;
            // The group number is read from slot 1; a non-numeric value becomes group 0.
            group = LuaDLL.lua_tointeger(L, 1);
            UIToggleEx result = UIToggleEx.GetActiveToggle(group);
            // The default name is the result's runtime type, so a subclass reports its own name;
            // an optional slot-2 string overrides it. lua_isstring also accepts numbers, so a
            // number there is converted and used as the name.
            string tname = result!=null?result.GetType().Name:string.Empty;
            if(LuaDLL.lua_isstring(L, 2))
            {
                tname = LuaDLL.lua_tostring(L, 2);
            }
            if(result == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, result, tname);
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_isnil(IntPtr L)
        {
            // Uses the raw userdata address in slot 1 as the objs key. A handle absent from the
            // registry reports true, as does one whose stored object compares equal to null.
            IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
            UIToggleEx obj = null;
            object _obj = null;
            if(objs.TryGetValue(ptr.ToInt64(), out _obj))
            {
                obj = (UIToggleEx)_obj;
                LuaDLL.lua_pushboolean(L, obj == null);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }

        public static void Register(IntPtr L)
        {
            // Builds the method table on top of the stack; every callback is stored under its own
            // name.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, get_value);
            LuaDLL.lua_setfield(L, -2, "get_value");
            LuaDLL.lua_pushstdcallcfunction(L, set_value);
            LuaDLL.lua_setfield(L, -2, "set_value");
            LuaDLL.lua_pushstdcallcfunction(L, get_isChecked);
            LuaDLL.lua_setfield(L, -2, "get_isChecked");
            LuaDLL.lua_pushstdcallcfunction(L, set_isChecked);
            LuaDLL.lua_setfield(L, -2, "set_isChecked");
            LuaDLL.lua_pushstdcallcfunction(L, get_list);
            LuaDLL.lua_setfield(L, -2, "get_list");
            LuaDLL.lua_pushstdcallcfunction(L, set_list);
            LuaDLL.lua_setfield(L, -2, "set_list");
            LuaDLL.lua_pushstdcallcfunction(L, get_current);
            LuaDLL.lua_setfield(L, -2, "get_current");
            LuaDLL.lua_pushstdcallcfunction(L, set_current);
            LuaDLL.lua_setfield(L, -2, "set_current");
            LuaDLL.lua_pushstdcallcfunction(L, get_group);
            LuaDLL.lua_setfield(L, -2, "get_group");
            LuaDLL.lua_pushstdcallcfunction(L, set_group);
            LuaDLL.lua_setfield(L, -2, "set_group");
            LuaDLL.lua_pushstdcallcfunction(L, get_activeSprite);
            LuaDLL.lua_setfield(L, -2, "get_activeSprite");
            LuaDLL.lua_pushstdcallcfunction(L, set_activeSprite);
            LuaDLL.lua_setfield(L, -2, "set_activeSprite");
            LuaDLL.lua_pushstdcallcfunction(L, get_activeAnimation);
            LuaDLL.lua_setfield(L, -2, "get_activeAnimation");
            LuaDLL.lua_pushstdcallcfunction(L, set_activeAnimation);
            LuaDLL.lua_setfield(L, -2, "set_activeAnimation");
            LuaDLL.lua_pushstdcallcfunction(L, get_inactiveSprite);
            LuaDLL.lua_setfield(L, -2, "get_inactiveSprite");
            LuaDLL.lua_pushstdcallcfunction(L, set_inactiveSprite);
            LuaDLL.lua_setfield(L, -2, "set_inactiveSprite");
            LuaDLL.lua_pushstdcallcfunction(L, get_inactiveAnimation);
            LuaDLL.lua_setfield(L, -2, "get_inactiveAnimation");
            LuaDLL.lua_pushstdcallcfunction(L, set_inactiveAnimation);
            LuaDLL.lua_setfield(L, -2, "set_inactiveAnimation");
            LuaDLL.lua_pushstdcallcfunction(L, get_startsActive);
            LuaDLL.lua_setfield(L, -2, "get_startsActive");
            LuaDLL.lua_pushstdcallcfunction(L, set_startsActive);
            LuaDLL.lua_setfield(L, -2, "set_startsActive");
            LuaDLL.lua_pushstdcallcfunction(L, get_instantTween);
            LuaDLL.lua_setfield(L, -2, "get_instantTween");
            LuaDLL.lua_pushstdcallcfunction(L, set_instantTween);
            LuaDLL.lua_setfield(L, -2, "set_instantTween");
            LuaDLL.lua_pushstdcallcfunction(L, get_optionCanBeNone);
            LuaDLL.lua_setfield(L, -2, "get_optionCanBeNone");
            LuaDLL.lua_pushstdcallcfunction(L, set_optionCanBeNone);
            LuaDLL.lua_setfield(L, -2, "set_optionCanBeNone");
            LuaDLL.lua_pushstdcallcfunction(L, get_onChange);
            LuaDLL.lua_setfield(L, -2, "get_onChange");
            LuaDLL.lua_pushstdcallcfunction(L, set_onChange);
            LuaDLL.lua_setfield(L, -2, "set_onChange");
            LuaDLL.lua_pushstdcallcfunction(L, GetActiveToggle);
            LuaDLL.lua_setfield(L, -2, "GetActiveToggle");
            LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            // unbind maps to the shared LuaStatic.removeGameObjectFrameCache rather than a
            // type-specific callback.
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");
            // Duplicates the table so that lua_setglobal consumes the copy and the original stays
            // on the stack for the __index link.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtUIToggleEx");

            // The stack is methods, proxy; pushvalue -2 copies the method table so proxy.__index =
            // methods, and the proxy becomes mtpUIToggleEx. The final pop removes the method
            // table, leaving the stack as it was on entry.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpUIToggleEx");
            LuaDLL.lua_pop(L, 1);
        }

        public static void SetMtLink(IntPtr L)
        {
            // Needs globals set by Register for this type and for UIWidgetContainer. Making
            // mtpUIWidgetContainer the metatable of mtUIToggleEx sends names missing here through
            // the parent's __index.
            LuaDLL.lua_getglobal(L, "mtUIToggleEx");
            LuaDLL.lua_getglobal(L, "mtpUIWidgetContainer");
            LuaDLL.lua_setmetatable(L, -2);

            // With the method table M below, this builds table T1 holding name and the __gc hook
            // LuaStatic.GameObjectGC.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "UIToggleEx");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            // The stack is M, T1, T2, createcstable. Each pushvalue -4 copies M, then T1, then T2,
            // so the call is createcstable(M, T1, T2) with no results, leaving M, T1, T2.
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L,-4);
            LuaDLL.lua_pushvalue(L,-4);
            LuaDLL.lua_pushvalue(L,-4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // T2 becomes T1's metatable and is popped. T1 is stored as the global UIToggleEx, and
            // the last pop removes M, so the stack ends empty relative to entry.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "UIToggleEx");
            LuaDLL.lua_pop(L,1);
        }
    }
}
