/*
 * Exposes ECGameSession to Lua. Register builds a table of static callbacks, publishes it as the
 * global mtECGameSession and sets it as the __index of a second global, mtpECGameSession.
 * SetMtLink must run after Register, because it reads mtECGameSession back to build the global
 * ECGameSession. Most callbacks take the session at stack index 1 through Funcs.GetObj and raise a
 * Lua error with a traceback when it is not an ECGameSession. Tick, SendLuaProtocol and
 * GetProtocols instead look the userdata pointer up in the shared objs dictionary. A nil Lua
 * argument for an Octets or OctetsStream parameter becomes null.
 */
namespace LuaInterface
{
	using System;
	using System.Collections.Generic;

	public class LuaECGameSession
	{
		#region lua exports
		/// <summary>
		/// This is the same dictionary instance as LuaStatic.objs, keyed by a Lua userdata pointer
		/// converted to Int64, so lookups here see every object registered there.
		/// </summary>
		public readonly static System.Collections.Generic.Dictionary<long, object> objs = LuaStatic.objs;

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static public int ConnectToServer(IntPtr L)
		{
			var obj = Funcs.GetObj(L, 1) as ECGameSession;
			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Arguments are read by position: a string at slot 2, an integer at slot 3, strings at
			// slots 4 and 5, and an optional Octets at slot 6.
			string arg0 = null;
			arg0 = LuaDLL.lua_tostring(L, 2);
			int arg1 = 0;
			arg1 = LuaDLL.lua_tointeger(L, 3);
			string arg2 = null;
			arg2 = LuaDLL.lua_tostring(L, 4);
			string arg3 = null;
			arg3 = LuaDLL.lua_tostring(L, 5);
			LANRAREL.Common.Octets arg4;
			// An explicit nil becomes null, while any other value is cast directly, so an object
			// that is not an Octets throws InvalidCastException.
			if (!LuaDLL.lua_isnil(L, 6))
			{
				arg4 = (LANRAREL.Common.Octets)Funcs.GetObj(L, 6);
			}
			else
			{
				arg4 = null;
			}
			obj.ConnectToServer(arg0, arg1, arg2, arg3, arg4);
			return 0;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static public int Close(IntPtr L)
		{
			var obj = Funcs.GetObj(L, 1) as ECGameSession;
			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			obj.Close();
			return 0;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static public int Instance(IntPtr L)
		{
			var ret = ECGameSession.Instance();
			// The class name defaults to the runtime type name. A string at index 1 replaces it,
			// and so does a number, because lua_isstring accepts numbers. A null singleton is
			// pushed with an empty name.
			var className = (ret == null) ? string.Empty : ret.GetType().Name;
			if (LuaDLL.lua_isstring(L, 1))
			{
				className = LuaDLL.lua_tostring(L, 1);
			}
			if (ret == null)
			{
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, ret, className);
			}
			return 1;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static public int OnPrtc_Challenge(IntPtr L)
		{
			var obj = Funcs.GetObj(L, 1) as ECGameSession;
			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LANRAREL.Common.OctetsStream arg0;
			if (!LuaDLL.lua_isnil(L, 2))
			{
				arg0 = (LANRAREL.Common.OctetsStream)Funcs.GetObj(L, 2);
			}
			else
			{
				arg0 = null;
			}
			// The session's boolean result is the single Lua return value.
			bool ret = obj.OnPrtc_Challenge(arg0);
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static public int OnPrtc_KeyExchange(IntPtr L)
		{
			var obj = Funcs.GetObj(L, 1) as ECGameSession;
			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LANRAREL.Common.OctetsStream arg0;
			if (!LuaDLL.lua_isnil(L, 2))
			{
				arg0 = (LANRAREL.Common.OctetsStream)Funcs.GetObj(L, 2);
			}
			else
			{
				arg0 = null;
			}
			bool ret = obj.OnPrtc_KeyExchange(arg0);
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static public int SetChannel(IntPtr L)
		{
			var obj = Funcs.GetObj(L, 1) as ECGameSession;
			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LANRAREL.Common.Octets arg0;
			if (!LuaDLL.lua_isnil(L, 2))
			{
				arg0 = (LANRAREL.Common.Octets)Funcs.GetObj(L, 2);
			}
			else
			{
				arg0 = null;
			}
			obj.SetChannel(arg0);
			return 0;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static public int SetPlatform(IntPtr L)
		{
			var obj = Funcs.GetObj(L, 1) as ECGameSession;
			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LANRAREL.Common.Octets arg0;
			if (!LuaDLL.lua_isnil(L, 2))
			{
				arg0 = (LANRAREL.Common.Octets)Funcs.GetObj(L, 2);
			}
			else
			{
				arg0 = null;
			}
			obj.SetPlatform(arg0);
			return 0;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static public int SetSubChannel(IntPtr L)
		{
			var obj = Funcs.GetObj(L, 1) as ECGameSession;
			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LANRAREL.Common.Octets arg0;
			if (!LuaDLL.lua_isnil(L, 2))
			{
				arg0 = (LANRAREL.Common.Octets)Funcs.GetObj(L, 2);
			}
			else
			{
				arg0 = null;
			}
			obj.SetSubChannel(arg0);
			return 0;
		}
		
		/// <summary>
		/// Leaves the Lua stack as it found it. The method table is created, filled and copied into
		/// the global mtECGameSession, then set as __index of a new table stored as
		/// mtpECGameSession, and finally popped.
		/// </summary>
		public static void Register(IntPtr L)
		{
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(ConnectToServer));
			LuaDLL.lua_setfield(L, -2, "ConnectToServer");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(Close));
			LuaDLL.lua_setfield(L, -2, "Close");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(Instance));
			LuaDLL.lua_setfield(L, -2, "Instance");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(OnPrtc_Challenge));
			LuaDLL.lua_setfield(L, -2, "OnPrtc_Challenge");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(OnPrtc_KeyExchange));
			LuaDLL.lua_setfield(L, -2, "OnPrtc_KeyExchange");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(SetChannel));
			LuaDLL.lua_setfield(L, -2, "SetChannel");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(SetPlatform));
			LuaDLL.lua_setfield(L, -2, "SetPlatform");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(SetSubChannel));
			LuaDLL.lua_setfield(L, -2, "SetSubChannel");
			// unbind maps to LuaStatic.removeGameObjectFrameCache, the same callback the ECMall
			// binding registers.
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.removeGameObjectFrameCache));
			LuaDLL.lua_setfield(L, -2, "unbind");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(Tick));
			LuaDLL.lua_setfield(L, -2, "Tick");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(SendLuaProtocol));
			LuaDLL.lua_setfield(L, -2, "SendLuaProtocol");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(GetProtocols));
			LuaDLL.lua_setfield(L, -2, "GetProtocols");
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtECGameSession");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
			LuaDLL.lua_setglobal(L, "mtpECGameSession");

			LuaDLL.lua_pop(L, 1);
		}

		/// <summary>
		/// Requires Register to have run. After the second lua_newtable the stack holds the method
		/// table, a table holding name and __gc, and an empty third table.
		/// </summary>
		public static void SetMtLink(IntPtr L)
		{
			LuaDLL.lua_getglobal(L, "mtECGameSession");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L, "ECGameSession");
			LuaDLL.lua_setfield(L, -2, "name");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.GameObjectGC));
			LuaDLL.lua_setfield(L, -2, "__gc");
			LuaDLL.lua_newtable(L);

			LuaDLL.lua_getglobal(L, "createcstable");
			// Each pushvalue -4 reaches back past the values already pushed, so createcstable
			// receives the three tables in their stack order.
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			// The call takes three arguments and returns no results, so on success the stack is
			// back to the three tables.
			LuaDLL.lua_pcall(L, 3, 0, 0);

			// Pops the third table and makes it the metatable of the name/__gc table. That table
			// is then stored as the global ECGameSession, and the method table is popped.
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_setglobal(L, "ECGameSession");
			LuaDLL.lua_pop(L, 1);
		}
		#endregion

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int Tick(System.IntPtr L)
		{
			IntPtr udata = LuaDLL.lua_touserdata(L, 1);
			ECGameSession ecgamesession = null;
			object tempudata = null;
			// An unregistered pointer raises a Lua error. Slot 2 is read as a double and narrowed
			// to float before it is passed to Tick.
			if (objs.TryGetValue(udata.ToInt64(), out tempudata))
			{
				ecgamesession = (ECGameSession)tempudata;
			}
			else
			{
				LuaStatic.traceback(L, "Lua traceback:");
				LuaDLL.lua_error(L);
				return 1;
			}
			float p0 = (float)LuaDLL.lua_tonumber(L, 2);
			ecgamesession.Tick(p0);
			return 0;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int SendLuaProtocol(System.IntPtr L)
		{
			IntPtr udata = LuaDLL.lua_touserdata(L, 1);
			ECGameSession ecgamesession = null;
			object tempudata = null;
			if (objs.TryGetValue(udata.ToInt64(), out tempudata))
			{
				ecgamesession = (ECGameSession)tempudata;
			}
			else
			{
				LuaStatic.traceback(L, "Lua traceback:");
				LuaDLL.lua_error(L);
				return 1;
			}
			int p0 = LuaDLL.lua_tointeger(L, 2);
			// Slot 3 is cast with no nil check, so a nil arrives as a null stream. It is wrapped
			// with the integer from slot 2 in one CommonData and passed to SendNetData.
			LANRAREL.Common.OctetsStream p1 = (LANRAREL.Common.OctetsStream)Funcs.GetObj(L, 3);

			ecgamesession.SendNetData(new LANRAREL.CommonData(p0, p1));
			return 0;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int GetProtocols(System.IntPtr L)
		{
			IntPtr udata = LuaDLL.lua_touserdata(L, 1);
			// An entry that is not an ECGameSession returns zero results. A pointer that is absent
			// from objs throws KeyNotFoundException from the indexer.
			ECGameSession self = objs[udata.ToInt64()] as ECGameSession;
			if (self == null)
				return 0;

			List<LANRAREL.CommonData> pList = self.GetProtocols();

			// Builds a flat array of alternating pairs. With two protocols the table is {type1,
			// data1, type2, data2}, so Lua reads entry k from slots 2k-1 and 2k.
			LuaDLL.lua_newtable(L);
			int i = 1;
			foreach (LANRAREL.CommonData p in pList)
			{
				{//pair[0] protocol type
					LuaDLL.lua_pushinteger(L, p.getProtocolType());
					LuaDLL.lua_rawseti(L, -2, i);
					++i;
				}
				{//pair[1] protocol data
					// Each CommonData is pushed under the class name "userdata".
					LuaStatic.addGameObject2Lua(L, p, "userdata");
					LuaDLL.lua_rawseti(L, -2, i);
					++i;
				}
			}
			// The list is emptied once its entries are in the Lua table, so any other holder of
			// that same list object sees it empty.
			pList.Clear();

			return 1;
		}
	} // class LuaECGameSession
}//namespace LuaInterface
