/*
 * Exposes a Unity ParticleSystemRenderer's render mode, scale factors, maximum particle size and
 * mesh to Lua as static C callbacks, and publishes them through global tables. Each accessor takes
 * the target from stack slot 1 via Funcs.GetObj and raises a Lua error with a nullobj traceback
 * when that slot does not resolve to a ParticleSystemRenderer. Setters read the new value from
 * slot 2. Register must run first, because it creates the method table and its __index proxy as
 * globals. SetMtLink runs afterwards, once the Renderer proxy global also exists, to chain lookups
 * to it and create the ParticleSystemRenderer class global.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace LuaInterface
{
	public class LuaParticleSystemRenderer
    {
        /// <summary>
        /// This is the same dictionary instance as LuaStatic.objs, keyed by the address of a Lua
        /// userdata; get_isnil reads it to tell whether a Lua handle still maps to an object.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

		/// <summary>
		/// The enum is pushed as its integer value, so Lua sees ParticleSystemRenderMode members as
		/// plain numbers. The method returns 1 because one result is left on the stack.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_renderMode(IntPtr L)
		{
			ParticleSystemRenderer instance = Funcs.GetObj(L, 1) as ParticleSystemRenderer;
			
			// The as-cast yields null both when no object is found and when the object has another
			// type, so both cases raise the same nullobj error.
			if (instance == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			LuaDLL.lua_pushinteger(L, (int) instance.renderMode);
			return 1;
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_renderMode(IntPtr L)
		{
			ParticleSystemRenderer instance = Funcs.GetObj(L, 1) as ParticleSystemRenderer;
			
			if (instance == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			// The integer is cast straight to the enum with no range check, so any number Lua
			// passes is stored as it is.
			instance.renderMode = (ParticleSystemRenderMode) LuaDLL.lua_tointeger(L, 2);
			// Setters push nothing, so they report zero results.
			return 0;
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_lengthScale(IntPtr L)
		{
			ParticleSystemRenderer instance = Funcs.GetObj(L, 1) as ParticleSystemRenderer;
			
			if (instance == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			LuaDLL.lua_pushnumber(L, instance.lengthScale);
			return 1;
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_lengthScale(IntPtr L)
		{
			ParticleSystemRenderer instance = Funcs.GetObj(L, 1) as ParticleSystemRenderer;
			
			if (instance == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			// Lua numbers arrive as double and are narrowed to float. Under the Lua C API, a value
			// that is neither a number nor a numeric string reads as 0.
			instance.lengthScale = (float) LuaDLL.lua_tonumber(L, 2);
			return 0;
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_velocityScale(IntPtr L)
		{
			ParticleSystemRenderer instance = Funcs.GetObj(L, 1) as ParticleSystemRenderer;
			
			if (instance == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			LuaDLL.lua_pushnumber(L, instance.velocityScale);
			return 1;
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_velocityScale(IntPtr L)
		{
			ParticleSystemRenderer instance = Funcs.GetObj(L, 1) as ParticleSystemRenderer;
			
			if (instance == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			instance.velocityScale = (float) LuaDLL.lua_tonumber(L, 2);
			return 0;
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_cameraVelocityScale(IntPtr L)
		{
			ParticleSystemRenderer instance = Funcs.GetObj(L, 1) as ParticleSystemRenderer;
			
			if (instance == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			LuaDLL.lua_pushnumber(L, instance.cameraVelocityScale);
			return 1;
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_cameraVelocityScale(IntPtr L)
		{
			ParticleSystemRenderer instance = Funcs.GetObj(L, 1) as ParticleSystemRenderer;
			
			if (instance == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			instance.cameraVelocityScale = (float) LuaDLL.lua_tonumber(L, 2);
			return 0;
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_maxParticleSize(IntPtr L)
		{
			ParticleSystemRenderer instance = Funcs.GetObj(L, 1) as ParticleSystemRenderer;
			
			if (instance == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			LuaDLL.lua_pushnumber(L, instance.maxParticleSize);
			return 1;
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_maxParticleSize(IntPtr L)
		{
			ParticleSystemRenderer instance = Funcs.GetObj(L, 1) as ParticleSystemRenderer;
			
			if (instance == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			instance.maxParticleSize = (float) LuaDLL.lua_tonumber(L, 2);
			return 0;
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_mesh(IntPtr L)
		{
			ParticleSystemRenderer instance = Funcs.GetObj(L, 1) as ParticleSystemRenderer;
			
			if (instance == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			// Both branches go through addGameObject2Lua; the null case passes an empty type name
			// instead of "Mesh".
			if (instance.mesh == null)
			{
				LuaStatic.addGameObject2Lua(L, null, String.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, instance.mesh , "Mesh");
			}
			return 1;
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_mesh(IntPtr L)
		{
			ParticleSystemRenderer instance = Funcs.GetObj(L, 1) as ParticleSystemRenderer;
			
			if (instance == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			// Lua nil clears the mesh. Any other value is fetched from slot 2 and hard-cast to
			// Mesh, so it must be a Mesh handle.
			if (!LuaDLL.lua_isnil(L, 2))
			{
				instance.mesh = (Mesh) Funcs.GetObj(L, 2);
			}
			else
			{
				instance.mesh = null;
			}
			return 0;
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_isnil(IntPtr L)
		{
			var ud = LuaDLL.lua_touserdata(L, 1);
			ParticleSystemRenderer instance = null;
			object o = null;
            // The userdata pointer itself is the lookup key, matching how objs is keyed, and a
            // handle that is not in objs counts as nil. A found entry is compared with null after
            // the cast. Because ParticleSystemRenderer derives from UnityEngine.Object, that
            // comparison uses Unity's equality, which also reports destroyed objects as null.
            if (objs.TryGetValue(ud.ToInt64(), out o))
			{
				instance = (ParticleSystemRenderer) o;
				LuaDLL.lua_pushboolean(L, instance == null);
			}
			else
			{
				LuaDLL.lua_pushboolean(L, true);
			}
			return 1;
		}


		/// <summary>
		/// Builds method table T: each pair of calls pushes a function and stores it into T at
		/// index -2. T is then stored as the global mtParticleSystemRenderer. A second table P with
		/// P.__index = T becomes mtpParticleSystemRenderer, the proxy other types can chain to. The
		/// final pop removes T, so the stack ends as it started.
		/// </summary>
		public static void Register(IntPtr L)
		{
			LuaDLL.lua_newtable(L);
						
			LuaDLL.lua_pushstdcallcfunction(L, get_renderMode);
            LuaDLL.lua_setfield(L, -2, "get_renderMode");

            LuaDLL.lua_pushstdcallcfunction(L, set_renderMode);
            LuaDLL.lua_setfield(L, -2, "set_renderMode");

            LuaDLL.lua_pushstdcallcfunction(L, get_lengthScale);
            LuaDLL.lua_setfield(L, -2, "get_lengthScale");

            LuaDLL.lua_pushstdcallcfunction(L, set_lengthScale);
            LuaDLL.lua_setfield(L, -2, "set_lengthScale");

            LuaDLL.lua_pushstdcallcfunction(L, get_velocityScale);
            LuaDLL.lua_setfield(L, -2, "get_velocityScale");

            LuaDLL.lua_pushstdcallcfunction(L, set_velocityScale);
            LuaDLL.lua_setfield(L, -2, "set_velocityScale");

            LuaDLL.lua_pushstdcallcfunction(L, get_cameraVelocityScale);
            LuaDLL.lua_setfield(L, -2, "get_cameraVelocityScale");

            LuaDLL.lua_pushstdcallcfunction(L, set_cameraVelocityScale);
            LuaDLL.lua_setfield(L, -2, "set_cameraVelocityScale");

            LuaDLL.lua_pushstdcallcfunction(L, get_maxParticleSize);
            LuaDLL.lua_setfield(L, -2, "get_maxParticleSize");

            LuaDLL.lua_pushstdcallcfunction(L, set_maxParticleSize);
            LuaDLL.lua_setfield(L, -2, "set_maxParticleSize");

            LuaDLL.lua_pushstdcallcfunction(L, get_mesh);
            LuaDLL.lua_setfield(L, -2, "get_mesh");

            LuaDLL.lua_pushstdcallcfunction(L, set_mesh);
            LuaDLL.lua_setfield(L, -2, "set_mesh");

            LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
            LuaDLL.lua_setfield(L, -2, "get_isnil");
						
			// unbind maps to the LuaStatic helper removeGameObjectFrameCache, not to a
			// type-specific function.
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");
						
            // T is duplicated so that it survives setglobal, which pops its value.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtParticleSystemRenderer");
						
  			LuaDLL.lua_newtable(L);
  			LuaDLL.lua_pushvalue(L, -2);

  			LuaDLL.lua_setfield(L, -2, "__index");

            LuaDLL.lua_setglobal(L, "mtpParticleSystemRenderer");

            LuaDLL.lua_pop(L, 1);	
		}

        public static void SetMtLink(IntPtr L)
        {
            // Gives T the Renderer proxy as its metatable, so a name missing from T is looked up
            // through mtpRenderer.__index. Both globals must already exist, which means Register
            // has run for this type and for Renderer.
            LuaDLL.lua_getglobal(L, "mtParticleSystemRenderer");
            LuaDLL.lua_getglobal(L, "mtpRenderer");
            LuaDLL.lua_setmetatable(L, -2);

			// Class table N carries the type name and uses LuaStatic.GameObjectGC as __gc.
			LuaDLL.lua_newtable(L);
			
			LuaDLL.lua_pushstring(L, "ParticleSystemRenderer");
			LuaDLL.lua_setfield(L, -2, "name");
			
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
			LuaDLL.lua_setfield(L, -2, "__gc");
			
			// The stack here is T, N, C, createcstable. Each pushvalue(-4) copies T, then N, then
			// C, so the call is createcstable(T, N, C) with no results. After it, C becomes N's
			// metatable.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_getglobal(L, "createcstable");
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pcall(L, 3, 0, 0);
			LuaDLL.lua_setmetatable(L, -2);
			 
			// N becomes the global ParticleSystemRenderer, and the final pop removes T.
			LuaDLL.lua_setglobal(L, "ParticleSystemRenderer");
			
			LuaDLL.lua_pop(L, 1);
        }
	}
}
