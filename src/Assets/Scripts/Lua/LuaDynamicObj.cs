/*
 * Binds DynamicObj to Lua the same way the Component bindings do, but with only get_isnil and
 * unbind as its own members. Register publishes the callback table as mtDynamicObj with the proxy
 * mtpDynamicObj. SetMtLink then chains it under mtpMonoBehaviour, so that global must already
 * exist, and creates the global DynamicObj table through createcstable.
 */
using System;
using UnityEngine;
using LuaInterface;

namespace LuaInterface
{
	public class LuaDynamicObj
	{
		public static readonly System.Collections.Generic.Dictionary<long, object> objs = LuaStatic.objs;
		
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_isnil(IntPtr L)
		{
			IntPtr us=LuaDLL.lua_touserdata(L,1);
			
			DynamicObj obj=null;
			
			object dobj = null;
			// An address with no entry in objs reports true, as does a stored entry that compares
			// equal to null.
			if (objs.TryGetValue(us.ToInt64(), out dobj))
			{
				obj=(DynamicObj)dobj;
				LuaDLL.lua_pushboolean(L, (obj==null));
			}else
			{
				LuaDLL.lua_pushboolean(L, true);
			}
			return 1;		
		}

		public static void Register(IntPtr L)
		{
			LuaDLL.lua_newtable(L);

			LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
            LuaDLL.lua_setfield(L,-2, "get_isnil");

            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");

			LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtDynamicObj");

            LuaDLL.lua_newtable(L);

            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");

			LuaDLL.lua_setglobal(L, "mtpDynamicObj");

            LuaDLL.lua_pop(L, 1);
		}

		public static void SetMtLink(IntPtr L)
		{
            LuaDLL.lua_getglobal(L, "mtDynamicObj");
            // Falls back to mtpMonoBehaviour rather than mtpObject, so DynamicObj lookups continue
            // on the MonoBehaviour layer.
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            LuaDLL.lua_setmetatable(L, -2); //mtDynamicObj
            LuaDLL.lua_newtable(L);
			//注册元表信息，以免被反射到的类型找不到元表。
			LuaDLL.lua_pushstring(L, "DynamicObj");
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
            LuaDLL.lua_setglobal(L, "DynamicObj");
            LuaDLL.lua_pop(L, 1);
        }

	}
}
