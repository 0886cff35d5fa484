/*
 * Exposes a TweenRotation component to Lua as C functions that take the wrapped tweener as
 * argument 1 and check it. Each then reads or writes one member, or calls one method, and returns
 * how many values it pushed. Register gathers the functions into a method table published as
 * global mtTweenRotation, and wraps it in a proxy whose __index is that table, published as
 * mtpTweenRotation. SetMtLink must run after this Register and after the one that publishes
 * mtpUITweener, because it makes mtTweenRotation fall back to UITweener and then builds the global
 * TweenRotation static table.
 */
using System;
using System.Collections.Generic;

namespace LuaInterface
{
    public class LuaTweenRotation
    {
        /// <summary>
        /// Same dictionary instance as LuaStatic.objs, taken at class initialization; get_isnil
        /// finds wrapped objects in it by the address of their Lua userdata.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;
        
        #region System.Object functions
        #region getter
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_cachedTransform(IntPtr L)
        {
            // If argument 1 is missing or is not a TweenRotation, the as-cast gives null and the
            // call raises a Lua error with a traceback instead of producing a value.
            TweenRotation obj = Funcs.GetObj(L, 1) as TweenRotation;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
			
            // A null transform is still pushed, with an empty class name, so the getter leaves
            // exactly the one value its return of 1 promises.
            if (obj.cachedTransform == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
                return 1;
            }
			
            LuaStatic.addGameObject2Lua(L, obj.cachedTransform, "Transform");
            
            return 1;
        }
        #endregion
        
        #region setter
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_cachedTransform(IntPtr L)
        {
            TweenRotation obj = Funcs.GetObj(L, 1) as TweenRotation;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // Lua nil at argument 2 clears the cached transform; any other value is cast to
            // Transform.
            if (!LuaDLL.lua_isnil(L, 2))
                obj.cachedTransform = (UnityEngine.Transform)Funcs.GetObj(L, 2);
            else
                obj.cachedTransform = null;
            
            return 0;
        }

        
        #endregion
        #endregion
		
		#region properties
        #region getter
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_rotation(IntPtr L)
        {
            TweenRotation obj = Funcs.GetObj(L, 1) as TweenRotation;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

			// Quaternions go to Lua as wrapped objects under the class name "Quaternion", while
			// from and to go through the Vector3 read and write helpers.
			LuaStatic.addGameObject2Lua(L, obj.rotation, "Quaternion");
            return 1;
        }
        #endregion
        
        #region setter
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_rotation(IntPtr L)
        {
            TweenRotation obj = Funcs.GetObj(L, 1) as TweenRotation;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // Nil stores default(Quaternion), which is (0,0,0,0) and not the identity rotation
            // (0,0,0,1); set_value and Begin behave the same way.
            if (!LuaDLL.lua_isnil(L, 2))            
				obj.rotation = (UnityEngine.Quaternion)Funcs.GetObj(L, 2);			
            else
				obj.rotation = default(UnityEngine.Quaternion);
            
            return 0;
        }

        #endregion
        
        #region getter
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_value(IntPtr L)
        {
            TweenRotation obj = Funcs.GetObj(L, 1) as TweenRotation;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

			LuaStatic.addGameObject2Lua(L, obj.value, "Quaternion");
            return 1;
        }
        #endregion
        
        #region setter
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_value(IntPtr L)
        {
            TweenRotation obj = Funcs.GetObj(L, 1) as TweenRotation;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            if (!LuaDLL.lua_isnil(L, 2))            
				obj.value = (UnityEngine.Quaternion)Funcs.GetObj(L, 2);			
            else
				obj.value = default(UnityEngine.Quaternion);
            
            return 0;
        }

        #endregion
        
        #region getter
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_from(IntPtr L)
        {
            TweenRotation obj = Funcs.GetObj(L, 1) as TweenRotation;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

			LuaStatic.WriteVector3ToLua(L, obj.from);
            return 1;
        }
        #endregion
        
        #region setter
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_from(IntPtr L)
        {
            TweenRotation obj = Funcs.GetObj(L, 1) as TweenRotation;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

			// Argument 2 has no nil check here, so how a missing value is handled is left to
			// ReadVector3FromLua; the default initializer is overwritten at once.
			UnityEngine.Vector3 _from = default(UnityEngine.Vector3);
			_from = LuaStatic.ReadVector3FromLua(L, 2);
			obj.from = _from;
            
            return 0;
        }

        
        #endregion
        
        #region getter
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_to(IntPtr L)
        {
            TweenRotation obj = Funcs.GetObj(L, 1) as TweenRotation;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

			LuaStatic.WriteVector3ToLua(L, obj.to);
            return 1;
        }
        #endregion
        
        #region setter
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_to(IntPtr L)
        {
            TweenRotation obj = Funcs.GetObj(L, 1) as TweenRotation;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

			UnityEngine.Vector3 _to = default(UnityEngine.Vector3);
			_to = LuaStatic.ReadVector3FromLua(L, 2);
			obj.to = _to;
            
            return 0;
        }

        #endregion
		
		#endregion

        #region public functions
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int Begin(IntPtr L)
        {
			// Begin is static, so argument 1 is the GameObject to tween, not a tweener; nil is
			// passed to TweenRotation.Begin as null.
			UnityEngine.GameObject _go = null;
			if (!LuaDLL.lua_isnil(L, 1))
				_go = (UnityEngine.GameObject)Funcs.GetObj(L, 1);
			else
				_go = null;

			float _duration = 0;
			// lua_tonumber gives 0 for a value it cannot convert, so an absent duration becomes 0.
			_duration = (float)LuaDLL.lua_tonumber(L, 2);

			UnityEngine.Quaternion _rot = default(UnityEngine.Quaternion);
			if (!LuaDLL.lua_isnil(L, 3))
				_rot = (UnityEngine.Quaternion)Funcs.GetObj(L, 3);
			else
			{
				UnityEngine.Quaternion UnityEngine_Quaternion_int0 = default(UnityEngine.Quaternion);
				_rot = UnityEngine_Quaternion_int0;
			}

			TweenRotation gen_ret = TweenRotation.Begin(_go, _duration, _rot);
			// The wrapper's class name defaults to the runtime type of the returned component, so
			// a subclass is wrapped under its own name.
			string className = gen_ret != null ? gen_ret.GetType().Name : string.Empty;

			// An optional argument 4 overrides that name; lua_isstring also accepts numbers, so
			// Begin(go, 0.5, q, 2) wraps the result under "2".
			if (LuaDLL.lua_isstring(L, 4))
				className = LuaDLL.lua_tostring(L, 4);

			if (gen_ret == null)
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			else
				LuaStatic.addGameObject2Lua(L, gen_ret, className);

            return 1;
		}
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int SetStartToCurrentValue(IntPtr L)
        {
			TweenRotation obj = Funcs.GetObj(L, 1) as TweenRotation;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.SetStartToCurrentValue();
            return 0;
		}
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int SetEndToCurrentValue(IntPtr L)
        {
			TweenRotation obj = Funcs.GetObj(L, 1) as TweenRotation;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.SetEndToCurrentValue();
            return 0;
		}

        #endregion
		
		#region 定制functions
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_isnil(IntPtr L)
        {
            // lua_touserdata gives the address of argument 1, or NULL when it is not userdata, and
            // that address is the key into objs.
            IntPtr p = LuaDLL.lua_touserdata(L, 1);

            TweenRotation obj = null;
            object o = null;
            // An address not found in objs counts as nil. For a found entry, the == null test
            // binds to the TweenRotation type, so any equality operator that type carries decides
            // the result.
            if (objs.TryGetValue(p.ToInt64(), out o))
            {
                obj = (TweenRotation)o;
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
			LuaDLL.lua_pushstdcallcfunction(L, get_cachedTransform);
			LuaDLL.lua_setfield(L, -2, "get_cachedTransform");
			LuaDLL.lua_pushstdcallcfunction(L, set_cachedTransform);
			LuaDLL.lua_setfield(L, -2, "set_cachedTransform");
			LuaDLL.lua_pushstdcallcfunction(L, get_rotation);
			LuaDLL.lua_setfield(L, -2, "get_rotation");
			LuaDLL.lua_pushstdcallcfunction(L, set_rotation);
			LuaDLL.lua_setfield(L, -2, "set_rotation");
			LuaDLL.lua_pushstdcallcfunction(L, get_value);
			LuaDLL.lua_setfield(L, -2, "get_value");
			LuaDLL.lua_pushstdcallcfunction(L, set_value);
			LuaDLL.lua_setfield(L, -2, "set_value");
			LuaDLL.lua_pushstdcallcfunction(L, get_from);
			LuaDLL.lua_setfield(L, -2, "get_from");
			LuaDLL.lua_pushstdcallcfunction(L, set_from);
			LuaDLL.lua_setfield(L, -2, "set_from");
			LuaDLL.lua_pushstdcallcfunction(L, get_to);
			LuaDLL.lua_setfield(L, -2, "get_to");
			LuaDLL.lua_pushstdcallcfunction(L, set_to);
			LuaDLL.lua_setfield(L, -2, "set_to");
			LuaDLL.lua_pushstdcallcfunction(L, Begin);
			LuaDLL.lua_setfield(L, -2, "Begin");
			LuaDLL.lua_pushstdcallcfunction(L, SetStartToCurrentValue);
			LuaDLL.lua_setfield(L, -2, "SetStartToCurrentValue");
			LuaDLL.lua_pushstdcallcfunction(L, SetEndToCurrentValue);
			LuaDLL.lua_setfield(L, -2, "SetEndToCurrentValue");
			LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
			LuaDLL.lua_setfield(L, -2, "get_isnil");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");
            // lua_setglobal consumes the copy, which leaves the method table on the stack for the
            // proxy built next.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtTweenRotation");
            
            // The proxy's __index points at the method table. lua_setglobal pops the proxy and the
            // final pop removes the method table, so the stack ends as it started.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpTweenRotation");
            LuaDLL.lua_pop(L, 1);
        }
        
        public static void SetMtLink(IntPtr L)
        {
			// With mtpUITweener as the metatable of mtTweenRotation, names not found here resolve
			// through UITweener's proxy. If that global does not exist yet, lua_getglobal pushes
			// nil and the table gets no fallback.
			LuaDLL.lua_getglobal(L, "mtTweenRotation");
			LuaDLL.lua_getglobal(L, "mtpUITweener");
			LuaDLL.lua_setmetatable(L, -2);
            //add static table
			LuaDLL.lua_newtable(L);
            // The stack is now method table, static table; the static table gets a name field and
            // a __gc field set to LuaStatic.GameObjectGC.
            LuaDLL.lua_pushstring(L, "TweenRotation");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
            LuaDLL.lua_setfield(L, -2, "__gc");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_getglobal(L, "createcstable");
			// After createcstable is pushed, the method table, static table and fresh table sit at
			// -5, -4 and -3, and each lua_pushvalue(L, -4) copies the next of them in turn.
			// createcstable therefore receives them in that order.
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			// The call asks for no results, so on success the stack is back to method table,
			// static table, fresh table.
			LuaDLL.lua_pcall(L, 3, 0, 0);
			// The fresh table becomes the static table's metatable, the static table is published
			// as global TweenRotation, and the last pop removes the method table.
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_setglobal(L, "TweenRotation");
			LuaDLL.lua_pop(L, 1);
        }
    }
}
