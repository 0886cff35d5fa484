/*
 * Exposes a UICenterOnChild component to Lua through static C functions that each take the
 * component's userdata as argument 1. Each resolves it through Funcs.GetObj and raises a Lua error
 * with a traceback when it resolves to null. Register builds a method table of these functions,
 * stores it as the global mtUICenterOnChild, and wraps it as the __index of the global
 * mtpUICenterOnChild. SetMtLink must run after Register because it reads mtUICenterOnChild back,
 * chains it to mtpMonoBehaviour and publishes a global UICenterOnChild table. get_isnil reports
 * liveness from the shared objs dictionary without raising.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LuaInterface
{
    public class LuaUICenterOnChild
    {
        /// <summary>
        /// This is the same dictionary instance as LuaStatic.objs, keyed by a userdata's address as
        /// a long; get_isnil reads it directly instead of going through Funcs.GetObj.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_centeredObject(IntPtr L)
        {
            UICenterOnChild obj = Funcs.GetObj(L, 1) as UICenterOnChild;
            // A missing or null component is treated as a script error: traceback builds the
            // message and lua_error raises it, so the Lua caller gets an error rather than a nil
            // result.
            if (null == obj)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Each branch pushes exactly one value, matching the return count of 1; a null
            // centeredObject is passed with an empty type name instead of the GameObject tag.
            if (null == obj.centeredObject)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, obj.centeredObject, "GameObject");
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_springStrength(IntPtr L)
        {
            UICenterOnChild obj = Funcs.GetObj(L, 1) as UICenterOnChild;
            if (null == obj)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // lua_pushnumber takes a double, so the float widens without loss.
            LuaDLL.lua_pushnumber(L, obj.springStrength);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_springStrength(IntPtr L)
        {
            UICenterOnChild obj = Funcs.GetObj(L, 1) as UICenterOnChild;
            if (null == obj)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // lua_tonumber yields a double, which is narrowed to float here, and it yields 0 for
            // an argument that is neither a number nor a numeric string; for example, setting 0.1
            // stores 0.1f, and get_springStrength then returns 0.100000001490116.
            obj.springStrength = (float)LuaDLL.lua_tonumber(L, 2);
            // Returns 0 because a setter leaves no results for Lua.
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_nextPageThreshold(IntPtr L)
        {
            UICenterOnChild obj = Funcs.GetObj(L, 1) as UICenterOnChild;
            if (null == obj)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, obj.nextPageThreshold);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_nextPageThreshold(IntPtr L)
        {
            UICenterOnChild obj = Funcs.GetObj(L, 1) as UICenterOnChild;
            if (null == obj)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // This follows the same narrowing and non-number-to-0 rule as set_springStrength.
            obj.nextPageThreshold = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int Recenter(IntPtr L)
        {
            UICenterOnChild obj = Funcs.GetObj(L, 1) as UICenterOnChild;
            if (null == obj)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.Recenter();
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int CenterOn(IntPtr L)
        {
            UICenterOnChild obj = Funcs.GetObj(L, 1) as UICenterOnChild;
            if (null == obj)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            Transform t;
            // A nil second argument becomes a null Transform; any other value must resolve to a
            // Transform, because the direct cast throws for another type.
            if (!LuaDLL.lua_isnil(L, 2))
            {
                t = (Transform)Funcs.GetObj(L, 2);
            }
            else
            {
                t = null;
            }
            obj.CenterOn(t);
            return 0;
        }

        /// <summary>
        /// 检测object是否为空
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_isnil(IntPtr L)
        {
            // Unlike the other entry points, this one never raises: the userdata address is looked
            // up in objs, and both an unknown address and a stored null give true.
            IntPtr p = LuaDLL.lua_touserdata(L, 1);
            UICenterOnChild obj = null;
            object o = null;
            if (objs.TryGetValue(p.ToInt64(), out o))
            {
                // Casting first lets the null comparison use the component type's own == operator
                // if it has one, rather than the plain reference check an object-typed compare
                // would do.
                obj = (UICenterOnChild)o;
                LuaDLL.lua_pushboolean(L, null == obj);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }


        public static void Register(IntPtr L)
        {
            // The stack stays balanced: the method table is built at the top, a copy is consumed
            // by setglobal, a fresh proxy table takes it as __index and is consumed by its own
            // setglobal, and the final pop removes the original.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, get_centeredObject);
            LuaDLL.lua_setfield(L, -2, "get_centeredObject");
            LuaDLL.lua_pushstdcallcfunction(L, get_springStrength);
            LuaDLL.lua_setfield(L, -2, "get_springStrength");
            LuaDLL.lua_pushstdcallcfunction(L, set_springStrength);
            LuaDLL.lua_setfield(L, -2, "set_springStrength");
            LuaDLL.lua_pushstdcallcfunction(L, get_nextPageThreshold);
            LuaDLL.lua_setfield(L, -2, "get_nextPageThreshold");
            LuaDLL.lua_pushstdcallcfunction(L, set_nextPageThreshold);
            LuaDLL.lua_setfield(L, -2, "set_nextPageThreshold");
            LuaDLL.lua_pushstdcallcfunction(L, Recenter);
            LuaDLL.lua_setfield(L, -2, "Recenter");
            LuaDLL.lua_pushstdcallcfunction(L, CenterOn);
            LuaDLL.lua_setfield(L, -2, "CenterOn");
            LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            // Scripts reach LuaStatic.removeGameObjectFrameCache under the name unbind.
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtUICenterOnChild");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpUICenterOnChild");
            LuaDLL.lua_pop(L, 1);
        }

        public static void SetMtLink(IntPtr L)
        {
            // This needs Register to have set mtUICenterOnChild and needs mtpMonoBehaviour to
            // exist; setmetatable makes mtpMonoBehaviour the method table's metatable, so lookups
            // missing from the method table are resolved through it.
            LuaDLL.lua_getglobal(L, "mtUICenterOnChild");
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            LuaDLL.lua_setmetatable(L, -2);
            // This table carries name and __gc and becomes the global UICenterOnChild.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "UICenterOnChild");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            // With the stack holding the method table, the named table, the empty table and the
            // function, each -4 copy pushes the next of those three tables, so createcstable
            // receives them in that order; pcall asks for no results.
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // Pops the table filled by createcstable and sets it as the named table's metatable;
            // setglobal then pops the named table, and the final pop drops the method table.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "UICenterOnChild");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
