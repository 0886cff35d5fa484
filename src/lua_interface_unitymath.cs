/*
 * Binds SpringPanel and SpringPosition to Lua with one callback scheme. Each callback reads
 * arguments by stack index and converts them: vectors go through LuaStatic's Vector3 helpers,
 * numbers through lua_tonumber and flags through lua_toboolean. It then touches the component and
 * returns its result count. The static current accessors and Begin read no self, so their
 * arguments start at index 1; instance accessors expect the component there. Register publishes
 * each member table and its __index proxy as globals. SetMtLink, which must follow it, links the
 * member table under mtpMonoBehaviour and publishes a class table with a __gc handler.
 */
namespace LuaInterface
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// Keeps no state beyond objs; each Lua call resolves its SpringPanel afresh from the stack.
    /// </summary>
    public class LuaSpringPanel
    {
        public LuaSpringPanel()
        {
        }

        /// <summary>
        /// Same dictionary reference LuaStatic.objs held at class initialisation; only get_isnil
        /// reads it.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_current(IntPtr L)
        {
            // current is static on SpringPanel, so nothing is read from the stack. A null current
            // is still pushed with an empty type name, giving one result.
            if (SpringPanel.current == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, SpringPanel.current, "SpringPanel");
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_current(IntPtr L)
        {
            // Index 1 holds the value itself because this accessor has no self. Nil stores null;
            // anything else must resolve to a SpringPanel.
            if (!LuaDLL.lua_isnil(L, 1))
            {
                SpringPanel.current = (SpringPanel)Funcs.GetObj(L, 1);
            }
            else
            {
                SpringPanel.current = null;
            }
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_target(IntPtr L)
        {
            // Anything at index 1 that GetObj does not resolve to a SpringPanel raises "nullobj
            // call" through traceback and lua_error.
            SpringPanel a = Funcs.GetObj(L, 1) as SpringPanel;
            if (a == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The target is pushed through LuaStatic.WriteVector3ToLua rather than as a wrapped
            // object, adding one result.
            LuaStatic.WriteVector3ToLua(L, a.target);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_target(IntPtr L)
        {
            SpringPanel a = Funcs.GetObj(L, 1) as SpringPanel;
            if (a == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            Vector3 vecval, _temp_vecval = default(Vector3);
            vecval = _temp_vecval;
            // The vector at index 2 is read with LuaStatic.ReadVector3FromLua, the counterpart of
            // the writer used in get_target.
            vecval = LuaStatic.ReadVector3FromLua(L, 2);
            a.target = vecval;
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_strength(IntPtr L)
        {
            SpringPanel a = Funcs.GetObj(L, 1) as SpringPanel;
            if (a == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, a.strength);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_strength(IntPtr L)
        {
            SpringPanel a = Funcs.GetObj(L, 1) as SpringPanel;
            if (a == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // lua_tonumber yields a double, and 0 for values that are neither numbers nor numeric
            // strings, so a missing argument sets strength to 0. The float cast then narrows the
            // value.
            a.strength = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        /// <summary>
        /// Static entry taking a GameObject or nil, a Vector3, a strength and an optional type tag;
        /// the SpringPanel that SpringPanel.Begin returns comes back as one result.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int Begin(IntPtr L)
        {
            GameObject goarg = null;
            if (!LuaDLL.lua_isnil(L, 1))
            {
                goarg = (GameObject)Funcs.GetObj(L, 1);
            }
            else
            {
                goarg = null;
            }
            Vector3 pos, _temp_pos = default(Vector3);
            pos = _temp_pos;
            pos = LuaStatic.ReadVector3FromLua(L, 2);
            float strength2 = 0;
            strength2 = (float)LuaDLL.lua_tonumber(L, 3);
            SpringPanel result = SpringPanel.Begin(goarg, pos, strength2);
            // The tag defaults to the result's runtime type name, and a string at index 4
            // overrides it. Begin(go, pos, 8) tags a SpringPanel "SpringPanel"; Begin(go, pos, 8,
            // "Custom") tags it "Custom". lua_isstring is also true for numbers, so a number there
            // becomes the tag.
            string gos = result != null ? result.GetType().Name : string.Empty;
            if (LuaDLL.lua_isstring(L, 4))
            {
                gos = LuaDLL.lua_tostring(L, 4);
            }
            // A null result is still pushed with an empty name, so callers get exactly one result.
            if (result == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, result, gos);
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_isnil(IntPtr L)
        {
            // Pushes false only when the userdata address at index 1 is a key in objs and the
            // stored SpringPanel is not null by UnityEngine.Object's equality, which counts
            // destroyed components as null.
            IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
            SpringPanel rt = null;
            object t = null;
            if (objs.TryGetValue(ptr.ToInt64(), out t))
            {
                rt = (SpringPanel)t;
                LuaDLL.lua_pushboolean(L, rt == null);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }

        /// <summary>
        /// Nine entries share one member table, static and instance alike; Lua tells them apart
        /// only by whether a self argument is passed.
        /// </summary>
        public static void Register(IntPtr L)
        {
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaSpringPanel.get_current));
            LuaDLL.lua_setfield(L, -2, "get_current");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaSpringPanel.set_current));
            LuaDLL.lua_setfield(L, -2, "set_current");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaSpringPanel.get_target));
            LuaDLL.lua_setfield(L, -2, "get_target");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaSpringPanel.set_target));
            LuaDLL.lua_setfield(L, -2, "set_target");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaSpringPanel.get_strength));
            LuaDLL.lua_setfield(L, -2, "get_strength");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaSpringPanel.set_strength));
            LuaDLL.lua_setfield(L, -2, "set_strength");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaSpringPanel.Begin));
            LuaDLL.lua_setfield(L, -2, "Begin");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaSpringPanel.get_isnil));
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
            // Duplicated because lua_setglobal pops; the original stays for the __index proxy and
            // is popped at the end.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtSpringPanel");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpSpringPanel");
            LuaDLL.lua_pop(L, 1);
        }

        /// <summary>
        /// mtpMonoBehaviour must already be a global; if it is nil, lua_setmetatable leaves the
        /// member table with no metatable.
        /// </summary>
        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtSpringPanel");
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "SpringPanel");
            LuaDLL.lua_setfield(L, -2, "name");
            // The class table carries the type name and LuaStatic.GameObjectGC under __gc.
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            // The three pushvalue(-4) copies pass the member, class and empty tables to
            // createcstable in that order; the pcall expects no results.
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // The empty table becomes the class table's metatable, the class table becomes global
            // SpringPanel, and the final pop removes the member table.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "SpringPanel");
            LuaDLL.lua_pop(L, 1);
        }
    }

    /// <summary>
    /// Follows LuaSpringPanel's layout, adding the worldSpace, ignoreTimeScale and updateScrollView
    /// flags.
    /// </summary>
    public class LuaSpringPosition
    {
        public LuaSpringPosition()
        {
        }

        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_current(IntPtr L)
        {
            // Reads SpringPosition's own static current, independent of SpringPanel.current.
            if (SpringPosition.current == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, SpringPosition.current, "SpringPosition");
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_current(IntPtr L)
        {
            // No self argument, so the new value sits at index 1; nil stores null.
            if (!LuaDLL.lua_isnil(L, 1))
            {
                SpringPosition.current = (SpringPosition)Funcs.GetObj(L, 1);
            }
            else
            {
                SpringPosition.current = null;
            }
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_target(IntPtr L)
        {
            // Resolves and type-checks the component at index 1; failure raises "nullobj call".
            SpringPosition a = Funcs.GetObj(L, 1) as SpringPosition;
            if (a == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Pushed as a Vector3 through LuaStatic, the form set_target reads back.
            LuaStatic.WriteVector3ToLua(L, a.target);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_target(IntPtr L)
        {
            SpringPosition a = Funcs.GetObj(L, 1) as SpringPosition;
            if (a == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            Vector3 vecval, _temp_vecval = default(Vector3);
            vecval = _temp_vecval;
            vecval = LuaStatic.ReadVector3FromLua(L, 2);
            a.target = vecval;
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_strength(IntPtr L)
        {
            SpringPosition a = Funcs.GetObj(L, 1) as SpringPosition;
            if (a == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, a.strength);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_strength(IntPtr L)
        {
            SpringPosition a = Funcs.GetObj(L, 1) as SpringPosition;
            if (a == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Non-numeric input converts to 0 before the float cast.
            a.strength = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_worldSpace(IntPtr L)
        {
            SpringPosition a = Funcs.GetObj(L, 1) as SpringPosition;
            if (a == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The flag is pushed as a Lua boolean, one result.
            LuaDLL.lua_pushboolean(L, a.worldSpace);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_worldSpace(IntPtr L)
        {
            SpringPosition a = Funcs.GetObj(L, 1) as SpringPosition;
            if (a == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // lua_toboolean follows Lua truth, where only nil and false are false.
            // set_worldSpace(sp, 0) therefore sets worldSpace true, since 0 is truthy in Lua, and
            // omitting argument 2 reads nil and sets it false.
            a.worldSpace = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_ignoreTimeScale(IntPtr L)
        {
            SpringPosition a = Funcs.GetObj(L, 1) as SpringPosition;
            if (a == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, a.ignoreTimeScale);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_ignoreTimeScale(IntPtr L)
        {
            SpringPosition a = Funcs.GetObj(L, 1) as SpringPosition;
            if (a == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Uses the same truth rule as set_worldSpace, so any non-nil, non-false value enables
            // it.
            a.ignoreTimeScale = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_updateScrollView(IntPtr L)
        {
            SpringPosition a = Funcs.GetObj(L, 1) as SpringPosition;
            if (a == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, a.updateScrollView);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_updateScrollView(IntPtr L)
        {
            SpringPosition a = Funcs.GetObj(L, 1) as SpringPosition;
            if (a == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Uses the same truth conversion; passing the string "false" still sets
            // updateScrollView true.
            a.updateScrollView = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int Begin(IntPtr L)
        {
            GameObject goarg = null;
            if (!LuaDLL.lua_isnil(L, 1))
            {
                goarg = (GameObject)Funcs.GetObj(L, 1);
            }
            else
            {
                goarg = null;
            }
            Vector3 pos, _temp_pos = default(Vector3);
            pos = _temp_pos;
            pos = LuaStatic.ReadVector3FromLua(L, 2);
            float strength2 = 0;
            strength2 = (float)LuaDLL.lua_tonumber(L, 3);
            // Arguments arrive as GameObject-or-nil, Vector3 and strength at indices 1 to 3, with
            // the same nil and number rules as LuaSpringPanel.Begin.
            SpringPosition result = SpringPosition.Begin(goarg, pos, strength2);
            // The runtime type name becomes the tag unless index 4 holds a string or number, which
            // then replaces it.
            string gos = result != null ? result.GetType().Name : string.Empty;
            if (LuaDLL.lua_isstring(L, 4))
            {
                gos = LuaDLL.lua_tostring(L, 4);
            }
            if (result == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, result, gos);
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_isnil(IntPtr L)
        {
            IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
            SpringPosition rt = null;
            object t = null;
            // A missing key or a destroyed or null SpringPosition pushes true; only a live stored
            // component pushes false.
            if (objs.TryGetValue(ptr.ToInt64(), out t))
            {
                rt = (SpringPosition)t;
                LuaDLL.lua_pushboolean(L, rt == null);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }

        /// <summary>
        /// Fifteen entries: getter and setter pairs for six properties, plus Begin, get_isnil and
        /// unbind, which maps to LuaStatic.removeGameObjectFrameCache.
        /// </summary>
        public static void Register(IntPtr L)
        {
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaSpringPosition.get_current));
            LuaDLL.lua_setfield(L, -2, "get_current");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaSpringPosition.set_current));
            LuaDLL.lua_setfield(L, -2, "set_current");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaSpringPosition.get_target));
            LuaDLL.lua_setfield(L, -2, "get_target");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaSpringPosition.set_target));
            LuaDLL.lua_setfield(L, -2, "set_target");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaSpringPosition.get_strength));
            LuaDLL.lua_setfield(L, -2, "get_strength");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaSpringPosition.set_strength));
            LuaDLL.lua_setfield(L, -2, "set_strength");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaSpringPosition.get_worldSpace));
            LuaDLL.lua_setfield(L, -2, "get_worldSpace");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaSpringPosition.set_worldSpace));
            LuaDLL.lua_setfield(L, -2, "set_worldSpace");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaSpringPosition.get_ignoreTimeScale));
            LuaDLL.lua_setfield(L, -2, "get_ignoreTimeScale");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaSpringPosition.set_ignoreTimeScale));
            LuaDLL.lua_setfield(L, -2, "set_ignoreTimeScale");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaSpringPosition.get_updateScrollView));
            LuaDLL.lua_setfield(L, -2, "get_updateScrollView");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaSpringPosition.set_updateScrollView));
            LuaDLL.lua_setfield(L, -2, "set_updateScrollView");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaSpringPosition.Begin));
            LuaDLL.lua_setfield(L, -2, "Begin");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaSpringPosition.get_isnil));
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
            // The copy feeds lua_setglobal, which pops it; the original becomes the proxy's
            // __index.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtSpringPosition");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpSpringPosition");
            LuaDLL.lua_pop(L, 1);
        }

        /// <summary>
        /// Must follow Register for this type and the registration that sets mtpMonoBehaviour.
        /// </summary>
        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtSpringPosition");
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "SpringPosition");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            // createcstable receives the member, class and empty tables, in that order, from the
            // three pushvalue(-4) copies.
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // Gives the class table its metatable; the class table is then published as global
            // SpringPosition and the member table popped.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "SpringPosition");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
