/*
 * Gives Lua two ways to start a TweenTransform on a GameObject. One takes a single target
 * transform and the other takes a second transform as well; the nil check and unbind match the
 * other wrappers. Every other name resolves through mtpUITweener once SetMtLink links the tables,
 * so Register must run first and the UITweener proxy must already be published.
 */
using System;
using System.Collections.Generic;

namespace LuaInterface
{
    public class LuaTweenTransform
    {
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        #region public functions
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int Begin(IntPtr L)
        {
			// Argument 1 is the GameObject to tween; nil is passed to TweenTransform.Begin as
			// null.
			UnityEngine.GameObject _go = null;
			if (!LuaDLL.lua_isnil(L, 1))
				_go = (UnityEngine.GameObject)Funcs.GetObj(L, 1);
			else
				_go = null;

			float _duration = 0;
			// An absent or non-numeric duration becomes 0 through lua_tonumber.
			_duration = (float)LuaDLL.lua_tonumber(L, 2);

			UnityEngine.Transform _to = null;
			// A nil target transform is passed on as null, not rejected.
			if (!LuaDLL.lua_isnil(L, 3))
				_to = (UnityEngine.Transform)Funcs.GetObj(L, 3);
			else
				_to = null;

			TweenTransform gen_ret = TweenTransform.Begin(_go, _duration, _to);
			// The wrapper is named after the result's runtime type unless argument 4 holds a
			// string or number, whose text is used instead.
			string className = gen_ret != null ? gen_ret.GetType().Name : string.Empty;

			if (LuaDLL.lua_isstring(L, 4))
				className = LuaDLL.lua_tostring(L, 4);

			if (gen_ret == null)
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			else
				LuaStatic.addGameObject2Lua(L, gen_ret, className);

            return 1;
		}
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int BeginEx(IntPtr L)
        {
			UnityEngine.GameObject _go = null;
			if (!LuaDLL.lua_isnil(L, 1))
				_go = (UnityEngine.GameObject)Funcs.GetObj(L, 1);
			else
				_go = null;

			float _duration = 0;
			_duration = (float)LuaDLL.lua_tonumber(L, 2);

			UnityEngine.Transform _to = null;
			if (!LuaDLL.lua_isnil(L, 3))
				_to = (UnityEngine.Transform)Funcs.GetObj(L, 3);
			else
				_to = null;

			UnityEngine.Transform _cusTo = null;
			// The transform at argument 4 selects the four-argument Begin overload, which moves
			// the optional class-name override to argument 5.
			if (!LuaDLL.lua_isnil(L, 4))
				_cusTo = (UnityEngine.Transform)Funcs.GetObj(L, 4);
			else
				_cusTo = null;

			TweenTransform gen_ret = TweenTransform.Begin(_go, _duration, _to, _cusTo);
			string className = gen_ret != null ? gen_ret.GetType().Name : string.Empty;

			if (LuaDLL.lua_isstring(L, 5))
				className = LuaDLL.lua_tostring(L, 5);

			// A null result is still pushed, with an empty name, so both entry points always
			// return one value.
			if (gen_ret == null)
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			else
				LuaStatic.addGameObject2Lua(L, gen_ret, className);

            return 1;
		}

        #endregion
		
		#region 定制functions
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_isnil(IntPtr L)
        {
            IntPtr p = LuaDLL.lua_touserdata(L, 1);

            TweenTransform obj = null;
            object o = null;
            // Unknown userdata addresses report true; a found entry is compared with null through
            // the TweenTransform type.
            if (objs.TryGetValue(p.ToInt64(), out o))
            {
                obj = (TweenTransform)o;
                LuaDLL.lua_pushboolean(L, obj == null);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, true);
            }
            
            return 1;
        }
        #endregion

		public static void Register(IntPtr L)
		{
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstdcallcfunction(L, Begin);
			LuaDLL.lua_setfield(L, -2, "Begin");
			LuaDLL.lua_pushstdcallcfunction(L, BeginEx);
			LuaDLL.lua_setfield(L, -2, "BeginEx");
			LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
			LuaDLL.lua_setfield(L, -2, "get_isnil");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtTweenTransform");
            
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpTweenTransform");
            LuaDLL.lua_pop(L, 1);
        }
        
        public static void SetMtLink(IntPtr L)
        {
			LuaDLL.lua_getglobal(L, "mtTweenTransform");
			// Links mtTweenTransform to UITweener's proxy. It then builds the global
			// TweenTransform static table by passing the method table, the static table and a
			// fresh metatable to createcstable.
			LuaDLL.lua_getglobal(L, "mtpUITweener");
			LuaDLL.lua_setmetatable(L, -2);
            //add static table
			LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "TweenTransform");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
            LuaDLL.lua_setfield(L, -2, "__gc");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_getglobal(L, "createcstable");
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pcall(L, 3, 0, 0);
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_setglobal(L, "TweenTransform");
			LuaDLL.lua_pop(L, 1);
        }
    }
}
