/*
 * Exposes UIToggle's fields, its static list and current, and its static GetActiveToggle lookup to
 * Lua as native-callable functions that read arguments from and push results onto the Lua stack.
 * Instance accessors expect the wrapped toggle at stack slot 1 and raise a Lua error when that
 * slot does not resolve to a UIToggle. Collections cross as fresh 1-based Lua tables in both
 * directions, and setters replace the C# collection wholesale. Register must run before SetMtLink,
 * because SetMtLink reads the global mtUIToggle that Register publishes and chains it to
 * mtpUIWidgetContainer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;

namespace LuaInterface
{
    public class LuaUIToggle
    {
        /// <summary>
        /// Shares the dictionary instance held by LuaStatic.objs; get_isnil looks up userdata
        /// addresses, converted to long, as keys in it.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        #region get/set for field

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_value(IntPtr L)
        {
            // The `as` cast turns a slot holding some other type into null, so a mistyped argument
            // and a missing object both take the error branch below.
            UIToggle obj = Funcs.GetObj(L, 1) as UIToggle;

            if (obj == null)
            {
                // Records a traceback tagged "nullobj call" and then raises a Lua error; the
                // return after lua_error is only there because C# needs every path to return.
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // The return value is the count of results pushed for Lua, so getters return 1 and
            // setters return 0.
            LuaDLL.lua_pushboolean(L, obj.value);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_value(IntPtr L)
        {
            UIToggle obj = Funcs.GetObj(L, 1) as UIToggle;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // Follows Lua truthiness: only nil and false become false, so passing the number 0
            // sets the value to true.
            obj.value = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_isChecked(IntPtr L)
        {
            UIToggle obj = Funcs.GetObj(L, 1) as UIToggle;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            LuaDLL.lua_pushboolean(L, obj.isChecked);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_isChecked(IntPtr L)
        {
            UIToggle obj = Funcs.GetObj(L, 1) as UIToggle;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            obj.isChecked = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_list(IntPtr L)
        {
            // Keys start at 1 because index is incremented before it is pushed, so the first
            // toggle lands at key 1, matching Lua array conventions.
            int index = 0;
            LuaDLL.lua_newtable(L);

            // Null entries are not skipped: they are pushed through addGameObject2Lua with a null
            // object, so they still use up a key and later keys keep their positions.
            foreach (var it in UIToggle.list)
            {
                if (it == null)
                {
                    LuaStatic.addGameObject2Lua(L, null, string.Empty);
                }
                else
                {
                    LuaStatic.addGameObject2Lua(L, it, "UIToggle");
                }

                index += 1;

                LuaDLL.lua_pushnumber(L, index);

                // After the value and then the key are pushed, the stack is table, value, key;
                // lua_insert moves the key below the value so lua_settable(-3) sees table, key,
                // value and pops both.
                LuaDLL.lua_insert(L, -2);

                LuaDLL.lua_settable(L, -3);
            }

            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_list(IntPtr L)
        {
            // The static list is replaced before the table is read, so an empty or non-table
            // argument leaves UIToggle.list empty rather than unchanged.
            UIToggle.list = new BetterList<UIToggle>();

            // The length comes from slot 1, but lua_gettable(-2) below finds the table only if
            // slot 1 is also the stack top, so this must be called with the table as its only
            // argument.
            int len = LuaDLL.lua_objlen(L, 1);
    
            for (int n = 0; n < len; n++)
            {
                UIToggle obj = null;
                LuaDLL.lua_pushinteger(L, n + 1);
                // For len 3 this reads keys 1, 2, 3 in order, and the list keeps that order.
                LuaDLL.lua_gettable(L, -2);

                if (!LuaDLL.lua_isnil(L, -1))
                {
                    // A direct cast, so a non-nil entry that is not a UIToggle throws an
                    // InvalidCastException instead of being stored as null.
                    obj = (UIToggle)Funcs.GetObj(L, -1);
                }
                else
                {
                    obj = null;
                }

                // Popping the fetched value keeps the table at -2 for the next lua_gettable.
                LuaDLL.lua_pop(L, 1);
                UIToggle.list.Add(obj);
            }

            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_current(IntPtr L)
        {
            // Static property, so no self argument is read; a null current reaches Lua through the
            // same null path as other missing objects.
            if (UIToggle.current == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, UIToggle.current, "UIToggle");
            }

            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_current(IntPtr L)
        {
            // Takes the new value from slot 1 because there is no instance argument; nil clears
            // current.
            if (!LuaDLL.lua_isnil(L, 1))
            {
                UIToggle.current = (UIToggle)Funcs.GetObj(L, 1);
            }
            else
            {
                UIToggle.current = null;
            }

            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_group(IntPtr L)
        {
            UIToggle obj = Funcs.GetObj(L, 1) as UIToggle;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            LuaDLL.lua_pushinteger(L, obj.group);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_group(IntPtr L)
        {
            UIToggle obj = Funcs.GetObj(L, 1) as UIToggle;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // lua_tointeger yields 0 for a value Lua cannot convert to a number, so a bad argument
            // silently moves the toggle into group 0.
            obj.group = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_activeSprite(IntPtr L)
        {
            UIToggle obj = Funcs.GetObj(L, 1) as UIToggle;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // The sprite is pushed under the fixed type name "UIWidget", the field's declared
            // type, whereas GetActiveToggle uses the object's runtime type name.
            if (obj.activeSprite == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, obj.activeSprite, "UIWidget");
            }

            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_activeSprite(IntPtr L)
        {
            UIToggle obj = Funcs.GetObj(L, 1) as UIToggle;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            if (!LuaDLL.lua_isnil(L, 2))
            {
                // Direct cast: a non-nil argument that is not a UIWidget throws instead of
                // clearing the field.
                obj.activeSprite = (UIWidget)Funcs.GetObj(L, 2);
            }
            else
            {
                obj.activeSprite = null;
            }

            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_activeAnimation(IntPtr L)
        {
            UIToggle obj = Funcs.GetObj(L, 1) as UIToggle;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            if (obj.activeAnimation == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                // Pushed under the fixed type name "Animation"; a null field takes the same null
                // path as the other object getters.
                LuaStatic.addGameObject2Lua(L, obj.activeAnimation, "Animation");
            }

            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_activeAnimation(IntPtr L)
        {
            UIToggle obj = Funcs.GetObj(L, 1) as UIToggle;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            if (!LuaDLL.lua_isnil(L, 2))
            {
                obj.activeAnimation = (Animation)Funcs.GetObj(L, 2);
            }
            else
            {
                obj.activeAnimation = null;
            }

            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_startsActive(IntPtr L)
        {
            UIToggle obj = Funcs.GetObj(L, 1) as UIToggle;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            LuaDLL.lua_pushboolean(L, obj.startsActive);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_startsActive(IntPtr L)
        {
            UIToggle obj = Funcs.GetObj(L, 1) as UIToggle;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            obj.startsActive = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_instantTween(IntPtr L)
        {
            UIToggle obj = Funcs.GetObj(L, 1) as UIToggle;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            LuaDLL.lua_pushboolean(L, obj.instantTween);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_instantTween(IntPtr L)
        {
            UIToggle obj = Funcs.GetObj(L, 1) as UIToggle;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            obj.instantTween = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_optionCanBeNone(IntPtr L)
        {
            UIToggle obj = Funcs.GetObj(L, 1) as UIToggle;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            LuaDLL.lua_pushboolean(L, obj.optionCanBeNone);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_optionCanBeNone(IntPtr L)
        {
            UIToggle obj = Funcs.GetObj(L, 1) as UIToggle;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            obj.optionCanBeNone = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_onChange(IntPtr L)
        {
            UIToggle obj = Funcs.GetObj(L, 1) as UIToggle;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // Builds the same 1-based table shape as get_list, with each delegate pushed under the
            // type name "EventDelegate".
            int index = 0;
            LuaDLL.lua_newtable(L);

            foreach (var it in obj.onChange)
            {
                if (it == null)
                {
                    LuaStatic.addGameObject2Lua(L, null, string.Empty);
                }
                else
                {
                    LuaStatic.addGameObject2Lua(L, it, "EventDelegate");
                }

                index += 1;

                LuaDLL.lua_pushnumber(L, index);

                LuaDLL.lua_insert(L, -2);

                LuaDLL.lua_settable(L, -3);
            }

            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_onChange(IntPtr L)
        {
            UIToggle obj = Funcs.GetObj(L, 1) as UIToggle;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // The handler list is replaced with a new List before the table is read, so a Lua
            // table with no entries removes every existing handler.
            obj.onChange = new List<EventDelegate>();

            // The table is read from slot 2, and lua_gettable(-2) only reaches it if slot 2 is the
            // top, so callers must pass exactly the toggle and the table.
            int len = LuaDLL.lua_objlen(L, 2);
    
            for (int n = 0; n < len; n++)
            {
                EventDelegate objItem = null;
                LuaDLL.lua_pushinteger(L, n + 1);
                LuaDLL.lua_gettable(L, -2);

                if (!LuaDLL.lua_isnil(L, -1))
                {
                    // Nil entries are kept as null items, so a Lua table of length 3 always
                    // produces three list entries.
                    objItem = (EventDelegate)Funcs.GetObj(L, -1);
                }
                else
                {
                    objItem = null;
                }

                LuaDLL.lua_pop(L, 1);
                obj.onChange.Add(objItem);
            }

            return 0;
        }

        #endregion


        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int GetActiveToggle(IntPtr L)
        {
            
            int index = 0;
            // The group number comes from slot 1; there is no instance argument because
            // UIToggle.GetActiveToggle is static.
            index = LuaDLL.lua_tointeger(L, 1);

            UIToggle ret = UIToggle.GetActiveToggle(index);
            
            // Defaults to the runtime type name of the toggle found, so a subclass is pushed under
            // its own name.
            string t = ret != null ? ret.GetType().Name : string.Empty;
            
            // An optional second argument overrides that name; lua_isstring also accepts numbers,
            // so a numeric second argument is converted with lua_tostring and used as the name.
            if (LuaDLL.lua_isstring(L, 2))
            {
                t = LuaDLL.lua_tostring(L, 2);
            }

            // With no active toggle in the group, the null path is taken and any override name is
            // ignored.
            if (ret == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {

                LuaStatic.addGameObject2Lua(L, ret, t);
            }

            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_isnil(IntPtr L)
        {
            // The userdata address itself is the key into objs, so a Lua value that is not
            // userdata from this binding misses the lookup.
            IntPtr objPtr = LuaDLL.lua_touserdata(L, 1);
            UIToggle obj = null;
            object objValue = null;

            if (objs.TryGetValue(objPtr.ToInt64(), out objValue))
            {
                // Unity's overloaded == treats a destroyed UnityEngine.Object as null, so a toggle
                // that is still registered but destroyed reports true as well.
                obj = (UIToggle)objValue;
                LuaDLL.lua_pushboolean(L, (obj == null));
            }
            else
            {
                // An unknown or unregistered handle is also reported as nil.
                LuaDLL.lua_pushboolean(L, true);
            }

            return 1;
        }

        #region Register LuaStatic

        public static void Register(IntPtr L)
        {
            // Each pushstdcallcfunction and setfield pair stores one accessor in this method table
            // under its Lua-side name and pops the function, so the table stays at the top.
            LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_value));
			LuaDLL.lua_setfield(L, -2, "get_value");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_value));
			LuaDLL.lua_setfield(L, -2, "set_value");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_isChecked));
			LuaDLL.lua_setfield(L, -2, "get_isChecked");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_isChecked));
			LuaDLL.lua_setfield(L, -2, "set_isChecked");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_list));
			LuaDLL.lua_setfield(L, -2, "get_list");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_list));
			LuaDLL.lua_setfield(L, -2, "set_list");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_current));
			LuaDLL.lua_setfield(L, -2, "get_current");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_current));
			LuaDLL.lua_setfield(L, -2, "set_current");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_group));
			LuaDLL.lua_setfield(L, -2, "get_group");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_group));
			LuaDLL.lua_setfield(L, -2, "set_group");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_activeSprite));
			LuaDLL.lua_setfield(L, -2, "get_activeSprite");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_activeSprite));
			LuaDLL.lua_setfield(L, -2, "set_activeSprite");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_activeAnimation));
			LuaDLL.lua_setfield(L, -2, "get_activeAnimation");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_activeAnimation));
			LuaDLL.lua_setfield(L, -2, "set_activeAnimation");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_startsActive));
			LuaDLL.lua_setfield(L, -2, "get_startsActive");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_startsActive));
			LuaDLL.lua_setfield(L, -2, "set_startsActive");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_instantTween));
			LuaDLL.lua_setfield(L, -2, "get_instantTween");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_instantTween));
			LuaDLL.lua_setfield(L, -2, "set_instantTween");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_optionCanBeNone));
			LuaDLL.lua_setfield(L, -2, "get_optionCanBeNone");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_optionCanBeNone));
			LuaDLL.lua_setfield(L, -2, "set_optionCanBeNone");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_onChange));
			LuaDLL.lua_setfield(L, -2, "get_onChange");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_onChange));
			LuaDLL.lua_setfield(L, -2, "set_onChange");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(GetActiveToggle));
			LuaDLL.lua_setfield(L, -2, "GetActiveToggle");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_isnil));
			LuaDLL.lua_setfield(L, -2, "get_isnil");
			// "unbind" maps to LuaStatic.removeGameObjectFrameCache rather than a member of this
			// class.
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.removeGameObjectFrameCache));
			LuaDLL.lua_setfield(L, -2, "unbind");
            // Duplicates the method table so one copy is consumed by lua_setglobal and the
            // original stays on the stack for the proxy table below.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtUIToggle");

            // Builds mtpUIToggle, whose __index points at the method table; the final pop removes
            // the method table, leaving the stack as it was on entry.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpUIToggle");
            LuaDLL.lua_pop(L, 1);
        }

        #endregion

        #region SetMtLink

        public static void SetMtLink(IntPtr L)
        {
            // Stack trace from here: mtUIToggle, then mtpUIWidgetContainer; lua_setmetatable pops
            // the second and makes it the metatable of the first, so lookups missing on UIToggle
            // fall back through that table's __index. If mtpUIWidgetContainer is not yet set, nil
            // is pushed and the metatable is cleared instead.
            LuaDLL.lua_getglobal(L, "mtUIToggle");
            LuaDLL.lua_getglobal(L, "mtpUIWidgetContainer");
            LuaDLL.lua_setmetatable(L, -2);
            // This table T receives the fields "name" and "__gc", the latter pointing at
            // LuaStatic.GameObjectGC.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "UIToggle");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");
            // A second table U is pushed, then createcstable; the stack is now mtUIToggle, T, U,
            // createcstable.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            // Each pushvalue(-4) copies the entry four down, and the stack grows by one each time,
            // so the three calls push mtUIToggle, T and U in that order as createcstable's three
            // arguments.
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            // Calls createcstable with 3 arguments and no results, which leaves mtUIToggle, T, U
            // on the stack.
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // Pops U and sets it as T's metatable; T is then published as the global UIToggle, and
            // the last pop removes mtUIToggle to rebalance the stack.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "UIToggle");
			LuaDLL.lua_pop(L, 1);
        }
        #endregion
    }
}
