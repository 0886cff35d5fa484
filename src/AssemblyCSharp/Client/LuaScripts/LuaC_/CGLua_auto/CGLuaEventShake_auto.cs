/*
 * Exposes CGLuaEventShake's Shake to Lua through the same two-step setup as the other event
 * bindings. Register builds and publishes the method table and its __index wrapper. SetMtLink then
 * chains that table to mtpCGLuaEvent and creates the CGLuaEventShake global, which is why it has
 * to run second.
 */
using LuaInterface;

using System;
using System.Collections.Generic;
using UnityEngine;

namespace LuaInterface
{
	public class LuaCGLuaEventShake
	{

		public LuaCGLuaEventShake()
		{
		}
		public static readonly Dictionary<long, System.Object> objs = LuaStatic.objs;


		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int Shake( IntPtr L)
		{
			// Expects the colon call obj:Shake(target, offset, amount), so the arguments occupy
			// slots 2 to 4.
			CGLuaEventShake _CGLuaEventShake = Funcs.GetObj(L, 1) as CGLuaEventShake;
			if (_CGLuaEventShake == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			GameObject target = null;
			if (!LuaDLL.lua_isnil(L, 2))
			{
				target = (GameObject)Funcs.GetObj(L,2);
			}
			else
			{
				target = null;
			}
			Vector3 offset = new Vector3();
			Vector3 vectorArg = new Vector3();
			vectorArg =LuaStatic.ReadVector3FromLua(L, 3);
			 offset = vectorArg;
			float amount = 0;
			// For obj:Shake(go, v, 0.5), amount is 0.5; the double is narrowed to float.
			amount =(float)LuaDLL.lua_tonumber(L,4);
			_CGLuaEventShake.Shake(target,offset,amount);
			return 0;
		}


		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_isnil(IntPtr L)
		{
			IntPtr p = LuaDLL.lua_touserdata(L, 1);
			CGLuaEventShake temp = null;
			System.Object cached = null;
			if (objs.TryGetValue(p.ToInt64(), out cached))
			{
				temp = (CGLuaEventShake)cached;
				LuaDLL.lua_pushboolean(L, temp == null);
			}
			else
			{
				LuaDLL.lua_pushboolean(L, true);
			}
			return 1;
		}

		public static void Register(IntPtr L)
		{
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstdcallcfunction(L, Shake);
			LuaDLL.lua_setfield(L, -2, "Shake");
			LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
			LuaDLL.lua_setfield(L, -2, "get_isnil");
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
			LuaDLL.lua_setfield(L, -2, "unbind");
			// The duplicate is consumed by setglobal, which leaves the original on the stack to
			// become __index. The final pop restores the stack depth.
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtCGLuaEventShake");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
			LuaDLL.lua_setglobal(L, "mtpCGLuaEventShake");
			LuaDLL.lua_pop(L, 1);
		}


		public static void SetMtLink(IntPtr L)
		{
			LuaDLL.lua_getglobal(L, "mtCGLuaEventShake");
			// Pops mtpCGLuaEvent and sets it as the metatable of the method table, so names not
			// found here are looked up through the base event table.
			LuaDLL.lua_getglobal(L, "mtpCGLuaEvent");
			LuaDLL.lua_setmetatable(L, -2);

			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L, "CGLuaEventShake");
			LuaDLL.lua_setfield(L, -2, "name");

			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
			LuaDLL.lua_setfield(L, -2, "__gc");

			LuaDLL.lua_newtable(L);
			LuaDLL.lua_getglobal(L, "createcstable");
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pcall(L, 3, 0, 0);
			// Pops the metatable onto the info table, which setglobal then stores as
			// CGLuaEventShake. The last pop removes the method table.
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_setglobal(L, "CGLuaEventShake");

			LuaDLL.lua_pop(L, 1);
		}
	}
}
