/*
 * Exposes a Unity physics raycast to Lua through LuaDLL calls. Register builds a method table
 * holding "unbind" and "RayCastByVec" and stores it as global mtPhysics, plus a table whose
 * __index points to it as mtpPhysics. SetMtLink needs Register to have run first, since it reads
 * mtPhysics back and passes it to the Lua function createcstable while building the global
 * Physics.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace LuaInterface
{
	public class LuaPhysics
    {
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;
        public static void Register(IntPtr L)
		{
			LuaDLL.lua_newtable(L);
			
						
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");
						
			LuaDLL.lua_pushstdcallcfunction(L, RayCastByVec);
			LuaDLL.lua_setfield(L, -2, "RayCastByVec");
			
            // The copy is consumed by setglobal, leaving the method table on the stack for the
            // __index link below.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtPhysics");
			
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L, -2);

			LuaDLL.lua_setfield(L, -2, "__index");

            LuaDLL.lua_setglobal(L, "mtpPhysics");

            // Pops the method table, restoring the stack to its state on entry.
            LuaDLL.lua_pop(L, 1);	
		}
		
		public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtPhysics");
			
			LuaDLL.lua_newtable(L);
			
			LuaDLL.lua_pushstring(L, "Physics");
			LuaDLL.lua_setfield(L, -2, "name");
			
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
			LuaDLL.lua_setfield(L, -2, "__gc");
			
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_getglobal(L, "createcstable");
			// Each -4 reaches one slot deeper as the stack grows, so createcstable receives
			// mtPhysics, the name/__gc table and the empty table, in that order.
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pcall(L, 3, 0, 0);
			// Pops the empty table and makes it the metatable of the name/__gc table, which
			// becomes global Physics.
			LuaDLL.lua_setmetatable(L, -2);
			 
			LuaDLL.lua_setglobal(L, "Physics");
			
			LuaDLL.lua_pop(L, 1);
        }

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int RayCastByVec(IntPtr L)
		{
			try
			{
				if(LuaDLL.lua_gettop(L) < 4)
				{
					LuaStatic.traceback(L, "RayCastByVec must be >= 4 params");
					LuaDLL.lua_error(L);
					return 1;
				}
				
				Vector3 from = LuaStatic.ReadVector3FromLua(L, 1);
				Vector3 direction = LuaStatic.ReadVector3FromLua(L, 2);
				float maxDistance = LuaDLL.lua_tofloat(L, 3);
				int layerMask = LuaDLL.lua_tointeger(L, 4);
				RaycastHit hit;
                // On a hit, Lua receives true plus a table of the hit's fields.
                if (Physics.Raycast(from, direction, out hit, maxDistance, layerMask))
				{
					LuaDLL.lua_pushboolean(L, true);
					LuaDLL.lua_newtable(L);
					LuaStatic.WriteVector3ToLua(L, hit.barycentricCoordinate);
					LuaDLL.lua_setfield(L, -2, "barycentricCoordinate");
					LuaStatic.addGameObject2Lua(L, hit.collider, "Collider");
					LuaDLL.lua_setfield(L, -2, "collider");
					LuaDLL.lua_pushnumber(L, hit.distance);
					LuaDLL.lua_setfield(L, -2, "distance");
					LuaStatic.WriteVector3ToLua(L, hit.normal);
					LuaDLL.lua_setfield(L, -2, "normal");
					LuaStatic.WriteVector3ToLua(L, hit.point);
					LuaDLL.lua_setfield(L, -2, "point");
					return 2;
				}
				else
				{
					// No hit pushes nothing, so Lua callers get nil.
					return 0;
				}
			}
			catch(System.Exception e)
			{
				string error = e.ToString();
				LuaStatic.traceback(L, error);
				LuaDLL.lua_error(L);
				return 1;
			}
		}
	}
}
