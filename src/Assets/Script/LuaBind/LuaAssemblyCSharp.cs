/*
 * Exposes the C# components SoundOne and SpeechChat to Lua as tables of stack-based callbacks.
 * Instance callbacks take their target from stack slot 1 through Funcs.GetObj and raise a Lua
 * error with a traceback when it is missing. They then read arguments from slot 2 onward, call the
 * C# member and push any result. Register builds each method table, publishes it as mt<Name>, and
 * adds a proxy mtp<Name> whose __index points to it. SetMtLink reads those globals, so it must run
 * after Register, and it expects mtpMonoBehaviour to exist already. The get_isnil functions and
 * SetLuaCallback look objects up in the shared LuaStatic.objs dictionary, keyed by userdata
 * address.
 */
namespace LuaInterface
{
	using System;
	using System.Collections.Generic;
	public class LuaSoundOne
	{
		public LuaSoundOne(){}
		/// <summary>
		/// Holds the same dictionary instance as LuaStatic.objs, so lookups here see every object
		/// registered through LuaStatic, keyed by userdata address as a long.
		/// </summary>
		public static readonly Dictionary<long,object> objs = LuaStatic.objs;
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_IsPlaying(IntPtr L)
		{
			// The as-cast turns both a missing object and an object of another type into null, so
			// both cases take the error branch below.
			SoundOne o = Funcs.GetObj(L,1) as SoundOne;
			if(o == null)
			{
				LuaStatic.traceback(L,"nullobj call");
				// lua_error raises the message that traceback left on the stack and does not
				// return normally; the return after it only satisfies the C# compiler.
				LuaDLL.lua_error(L);
				return 1;
			}
			// Getters return 1, the count of values pushed for Lua; setters return 0 because they
			// push nothing.
			LuaDLL.lua_pushboolean(L,o.IsPlaying);
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_IsPlaying(IntPtr L)
		{
			SoundOne o = Funcs.GetObj(L,1) as SoundOne;
			if(o == null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// lua_toboolean treats only nil and false as false, so calling the setter with no
			// value clears the flag, while passing 0 sets it.
			o.IsPlaying  = LuaDLL.lua_toboolean(L,2);
			return 0;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_volume(IntPtr L)
		{
			SoundOne o = Funcs.GetObj(L,1) as SoundOne;
			if(o == null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushnumber(L,o.volume);
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_volume(IntPtr L)
		{
			SoundOne o = Funcs.GetObj(L,1) as SoundOne;
			if(o == null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// lua_tonumber yields 0 for a missing or non-numeric argument, so such a call sets the
			// volume to 0; the double is narrowed to float.
			o.volume  = (float)LuaDLL.lua_tonumber(L,2);
			return 0;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_currentVolume(IntPtr L)
		{
			SoundOne o = Funcs.GetObj(L,1) as SoundOne;
			if(o == null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushnumber(L,o.currentVolume);
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_currentVolume(IntPtr L)
		{
			SoundOne o = Funcs.GetObj(L,1) as SoundOne;
			if(o == null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			o.currentVolume  = (float)LuaDLL.lua_tonumber(L,2);
			return 0;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_mute(IntPtr L)
		{
			SoundOne o = Funcs.GetObj(L,1) as SoundOne;
			if(o == null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushboolean(L,o.mute);
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_mute(IntPtr L)
		{
			SoundOne o = Funcs.GetObj(L,1) as SoundOne;
			if(o == null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			o.mute  = LuaDLL.lua_toboolean(L,2);
			return 0;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_minDistance(IntPtr L)
		{
			SoundOne o = Funcs.GetObj(L,1) as SoundOne;
			if(o == null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushnumber(L,o.minDistance);
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_minDistance(IntPtr L)
		{
			SoundOne o = Funcs.GetObj(L,1) as SoundOne;
			if(o == null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			o.minDistance  = (float)LuaDLL.lua_tonumber(L,2);
			return 0;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_maxDistance(IntPtr L)
		{
			SoundOne o = Funcs.GetObj(L,1) as SoundOne;
			if(o == null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushnumber(L,o.maxDistance);
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_maxDistance(IntPtr L)
		{
			SoundOne o = Funcs.GetObj(L,1) as SoundOne;
			if(o == null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			o.maxDistance  = (float)LuaDLL.lua_tonumber(L,2);
			return 0;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_m_playing(IntPtr L)
		{
			SoundOne o = Funcs.GetObj(L,1) as SoundOne;
			if(o == null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushboolean(L,o.m_playing);
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_m_playing(IntPtr L)
		{
			SoundOne o = Funcs.GetObj(L,1) as SoundOne;
			if(o == null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			o.m_playing  = LuaDLL.lua_toboolean(L,2);
			return 0;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_m_type(IntPtr L)
		{
			SoundOne o = Funcs.GetObj(L,1) as SoundOne;
			if(o == null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushstring(L,o.m_type);
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_m_type(IntPtr L)
		{
			SoundOne o = Funcs.GetObj(L,1) as SoundOne;
			if(o == null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			o.m_type  = LuaDLL.lua_tostring(L,2);
			return 0;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int Play(IntPtr L)
		{
			SoundOne o = Funcs.GetObj(L,1) as SoundOne;
			if(o == null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Play takes positional arguments from slots 2 and 3; a missing slot 2 becomes 0f and
			// a missing slot 3 becomes false.
			float arg0 = 0f;
			arg0  = (float)LuaDLL.lua_tonumber(L,2);
			bool arg1 = false;
			arg1  = LuaDLL.lua_toboolean(L,3);
			LUACALLBACKFUNC arg2 =  null;
			// The callback is optional and only used when slot 4 holds a function. It is copied to
			// the top because luaL_ref pops the top value, stores it in the registry and returns
			// the integer reference that LUACALLBACKFUNC wraps.
			if(LuaDLL.lua_isfunction(L,4))
			{
				LuaDLL.lua_pushvalue(L,4);
				arg2 = new LUACALLBACKFUNC(LuaDLL.luaL_ref(L,LuaIndexes.LUA_REGISTRYINDEX));
			}
			o.Play(arg0,arg1,arg2);
			return 0;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int Stop(IntPtr L)
		{
			SoundOne o = Funcs.GetObj(L,1) as SoundOne;
			if(o == null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			float arg0 = 0f;
			// Stop reads one number from slot 2, which becomes 0 when absent.
			arg0  = (float)LuaDLL.lua_tonumber(L,2);
			o.Stop(arg0);
			return 0;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_isnil(IntPtr L)
		{
			// Reads the raw userdata address instead of calling GetObj, so no error is raised. It
			// pushes true when the address has no entry in objs or the entry is null. Any stored
			// entry must be a SoundOne or null for the direct cast to succeed.
			IntPtr udata = LuaDLL.lua_touserdata(L,1);
			SoundOne o = null;
			object obj = null;
			if(objs.TryGetValue(udata.ToInt64(),out obj))
			{
				o = (SoundOne)obj;
				LuaDLL.lua_pushboolean(L,o == null);
			}
			else
			{
				LuaDLL.lua_pushboolean(L, true);
			}
			return 1;
		}
		public static void Register(IntPtr L)
		{
			// Each function below is pushed and then stored with setfield at -2, which pops it, so
			// the new method table stays at the top throughout.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstdcallcfunction(L,get_IsPlaying);
			LuaDLL.lua_setfield(L,-2,"get_IsPlaying");
			LuaDLL.lua_pushstdcallcfunction(L,set_IsPlaying);
			LuaDLL.lua_setfield(L,-2,"set_IsPlaying");
			LuaDLL.lua_pushstdcallcfunction(L,get_volume);
			LuaDLL.lua_setfield(L,-2,"get_volume");
			LuaDLL.lua_pushstdcallcfunction(L,set_volume);
			LuaDLL.lua_setfield(L,-2,"set_volume");
			LuaDLL.lua_pushstdcallcfunction(L,get_currentVolume);
			LuaDLL.lua_setfield(L,-2,"get_currentVolume");
			LuaDLL.lua_pushstdcallcfunction(L,set_currentVolume);
			LuaDLL.lua_setfield(L,-2,"set_currentVolume");
			LuaDLL.lua_pushstdcallcfunction(L,get_mute);
			LuaDLL.lua_setfield(L,-2,"get_mute");
			LuaDLL.lua_pushstdcallcfunction(L,set_mute);
			LuaDLL.lua_setfield(L,-2,"set_mute");
			LuaDLL.lua_pushstdcallcfunction(L,get_minDistance);
			LuaDLL.lua_setfield(L,-2,"get_minDistance");
			LuaDLL.lua_pushstdcallcfunction(L,set_minDistance);
			LuaDLL.lua_setfield(L,-2,"set_minDistance");
			LuaDLL.lua_pushstdcallcfunction(L,get_maxDistance);
			LuaDLL.lua_setfield(L,-2,"get_maxDistance");
			LuaDLL.lua_pushstdcallcfunction(L,set_maxDistance);
			LuaDLL.lua_setfield(L,-2,"set_maxDistance");
			LuaDLL.lua_pushstdcallcfunction(L,get_m_playing);
			LuaDLL.lua_setfield(L,-2,"get_m_playing");
			LuaDLL.lua_pushstdcallcfunction(L,set_m_playing);
			LuaDLL.lua_setfield(L,-2,"set_m_playing");
			LuaDLL.lua_pushstdcallcfunction(L,get_m_type);
			LuaDLL.lua_setfield(L,-2,"get_m_type");
			LuaDLL.lua_pushstdcallcfunction(L,set_m_type);
			LuaDLL.lua_setfield(L,-2,"set_m_type");
			LuaDLL.lua_pushstdcallcfunction(L,Play);
			LuaDLL.lua_setfield(L,-2,"Play");
			LuaDLL.lua_pushstdcallcfunction(L,Stop);
			LuaDLL.lua_setfield(L,-2,"Stop");
			LuaDLL.lua_pushstdcallcfunction(L,get_isnil);
			LuaDLL.lua_setfield(L,-2,"get_isnil");
			// Lua code calls unbind to reach LuaStatic.removeGameObjectFrameCache.
			LuaDLL.lua_pushstdcallcfunction(L,LuaStatic.removeGameObjectFrameCache);
			LuaDLL.lua_setfield(L,-2,"unbind");
			// Duplicates the method table because setglobal pops its value, and the original is
			// still needed for the proxy's __index.
			LuaDLL.lua_pushvalue(L,-1);
			LuaDLL.lua_setglobal(L, "mtSoundOne");
			// Builds the proxy: the copy of the method table becomes its __index, setglobal pops
			// the proxy, and the final pop removes the method table, leaving the stack as it was
			// on entry.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L,-2);
			LuaDLL.lua_setfield(L,-2,"__index");
			LuaDLL.lua_setglobal(L, "mtpSoundOne");
			LuaDLL.lua_pop(L, 1);
		}
		public static void SetMtLink(IntPtr L)
		{
			// Stack becomes [mt, parent proxy]; setmetatable pops the parent and makes it the
			// metatable of mt, so keys not found in mt are looked up through mtpMonoBehaviour's
			// __index.
			LuaDLL.lua_getglobal(L, "mtSoundOne");
			LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L, "SoundOne");
			LuaDLL.lua_setfield(L, -2, "name");
			LuaDLL.lua_pushstdcallcfunction(L,LuaStatic.GameObjectGC);
			LuaDLL.lua_setfield(L,-2,"__gc");
			// Stack is now [mt, T1, T2], where T1 carries name and __gc and T2 is empty. Each
			// pushvalue(-4) reaches the next of the three because the stack grows by one after
			// each push. As a result, createcstable is called with (mt, T1, T2).
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_getglobal(L, "createcstable");
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			// pcall pops the function and its three arguments and asks for no results. The
			// following setmetatable pops T2 and sets it as T1's metatable, setglobal publishes T1
			// as SoundOne, and the last pop removes mt.
			LuaDLL.lua_pcall(L, 3, 0, 0);
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_setglobal(L, "SoundOne");
			LuaDLL.lua_pop(L, 1);
		}
	}
	public class LuaSpeechChat
	{
		public LuaSpeechChat(){}
		public static readonly Dictionary<long,object> objs = LuaStatic.objs;
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int GetVolume(IntPtr L)
		{
			SpeechChat o = Funcs.GetObj(L,1) as SpeechChat;
			if(o == null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			string arg0 = null;
			arg0  = LuaDLL.lua_tostring(L,2);
			// The name string from slot 2 is passed straight through, and the float result is
			// pushed as a Lua number.
			float arg0ret = o.GetVolume(arg0);
			LuaDLL.lua_pushnumber(L,arg0ret);
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int StartRecording(IntPtr L)
		{
			SpeechChat o = Funcs.GetObj(L,1) as SpeechChat;
			if(o == null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			string arg0 = null;
			arg0  = LuaDLL.lua_tostring(L,2);
			bool arg1 = false;
			arg1  = LuaDLL.lua_toboolean(L,3);
			int arg2 = 0;
			arg2  = (int)LuaDLL.lua_tointeger(L,4);
			int arg3 = 0;
			arg3  = (int)LuaDLL.lua_tointeger(L,5);
			// Arguments come from slots 2–5 in order; missing integers become 0 and a missing
			// boolean becomes false.
			bool arg0ret = o.StartRecording(arg0,arg1,arg2,arg3);
			LuaDLL.lua_pushboolean(L,arg0ret);
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int StopRecording(IntPtr L)
		{
			SpeechChat o = Funcs.GetObj(L,1) as SpeechChat;
			if(o == null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			string arg0 = null;
			arg0  = LuaDLL.lua_tostring(L,2);
			float arg1 = 0f;
			arg1  = (float)LuaDLL.lua_tonumber(L,3);
			int arg2 = 0;
			arg2  = (int)LuaDLL.lua_tointeger(L,4);
			int arg3 = 0;
			arg3  = (int)LuaDLL.lua_tointeger(L,5);
			byte[] arg0ret = o.StopRecording(arg0,arg1,arg2,arg3);
			// A non-null byte array is wrapped in a ByteArray and pushed as a ByteArray object.
			// Null is handed to addGameObject2Lua with an empty type name, so the function returns
			// 1 result on both branches.
			if(arg0ret != null)
			{
				ByteArray retarg0 = new ByteArray(arg0ret);
				LuaStatic.addGameObject2Lua(L,retarg0,"ByteArray");
			}
			else
			{
				LuaStatic.addGameObject2Lua(L,null,string.Empty);
			}
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int CallLuaForFactor(IntPtr L)
		{
			SpeechChat o = Funcs.GetObj(L,1) as SpeechChat;
			if(o == null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			bool arg0ret = o.CallLuaForFactor();
			LuaDLL.lua_pushboolean(L,arg0ret);
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int isPlaying(IntPtr L)
		{
			SpeechChat o = Funcs.GetObj(L,1) as SpeechChat;
			if(o == null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			bool arg0ret = o.isPlaying();
			LuaDLL.lua_pushboolean(L,arg0ret);
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int PlayAudio(IntPtr L)
		{
			SpeechChat o = Funcs.GetObj(L,1) as SpeechChat;
			if(o == null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			byte[] arg0 = null;
			ByteArray temp0 = null;
			// The audio bytes may come from a ByteArray userdata or a Lua string; any userdata in
			// slot 2 must resolve to a ByteArray for the cast to succeed, and any other value
			// passes null.
			if(LuaDLL.lua_isuserdata(L,2))
			{
				temp0 = (ByteArray)Funcs.GetObj(L,2);
				arg0 = temp0.bytes;
			}
			else if(LuaDLL.lua_isstring(L,2))
			{
				arg0 = LuaDLL.lua_tolstring(L,2);
			}
			else
			{
				arg0 = null;
			}
			int arg1 = 0;
			// Slots 3 and 4 are read as integers and narrowed to int, and the float that PlayAudio
			// returns is pushed back.
			arg1  = (int)LuaDLL.lua_tointeger(L,3);
			int arg2 = 0;
			arg2  = (int)LuaDLL.lua_tointeger(L,4);
			float arg0ret = o.PlayAudio(arg0,arg1,arg2);
			LuaDLL.lua_pushnumber(L,arg0ret);
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int StopAudio(IntPtr L)
		{
			SpeechChat o = Funcs.GetObj(L,1) as SpeechChat;
			if(o == null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			o.StopAudio();
			return 0;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int ReadSoundData(IntPtr L)
		{
			// Static functions have no target object, so their arguments begin at slot 1; Lua
			// calls them without passing an instance first.
			string arg0 = null;
			arg0  = LuaDLL.lua_tostring(L,1);
			int arg1 = 0;
			arg1  = (int)LuaDLL.lua_tointeger(L,2);
			byte[] arg0ret = SpeechChat.ReadSoundData(arg0,arg1);
			if(arg0ret != null)
			{
				ByteArray retarg0 = new ByteArray(arg0ret);
				LuaStatic.addGameObject2Lua(L,retarg0,"ByteArray");
			}
			else
			{
				LuaStatic.addGameObject2Lua(L,null,string.Empty);
			}
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int opus_ReadSoundData(IntPtr L)
		{
			string arg0 = null;
			arg0  = LuaDLL.lua_tostring(L,1);
			int arg1 = 0;
			arg1  = (int)LuaDLL.lua_tointeger(L,2);
			int arg2 = 0;
			arg2  = (int)LuaDLL.lua_tointeger(L,3);
			byte[] arg0ret = SpeechChat.opus_ReadSoundData(arg0,arg1,arg2);
			if(arg0ret != null)
			{
				ByteArray retarg0 = new ByteArray(arg0ret);
				LuaStatic.addGameObject2Lua(L,retarg0,"ByteArray");
			}
			else
			{
				LuaStatic.addGameObject2Lua(L,null,string.Empty);
			}
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int WriteFile(IntPtr L)
		{
			byte[] arg0 = null;
			ByteArray temp0 = null;
			// Takes the same byte sources as PlayAudio, but reads them from slot 1, and reads the
			// destination string from slot 2.
			if(LuaDLL.lua_isuserdata(L,1))
			{
				temp0 = (ByteArray)Funcs.GetObj(L,1);
				arg0 = temp0.bytes;
			}
			else if(LuaDLL.lua_isstring(L,1))
			{
				arg0 = LuaDLL.lua_tolstring(L,1);
			}
			else
			{
				arg0 = null;
			}
			string arg1 = null;
			arg1  = LuaDLL.lua_tostring(L,2);
			bool arg0ret = SpeechChat.WriteFile(arg0,arg1);
			LuaDLL.lua_pushboolean(L,arg0ret);
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int ReadFile(IntPtr L)
		{
			string arg0 = null;
			arg0  = LuaDLL.lua_tostring(L,1);
			byte[] arg0ret = SpeechChat.ReadFile(arg0);
			if(arg0ret != null)
			{
				ByteArray retarg0 = new ByteArray(arg0ret);
				LuaStatic.addGameObject2Lua(L,retarg0,"ByteArray");
			}
			else
			{
				LuaStatic.addGameObject2Lua(L,null,string.Empty);
			}
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int EmptyFolder(IntPtr L)
		{
			string arg0 = null;
			arg0  = LuaDLL.lua_tostring(L,1);
			// The path comes from slot 1, and the boolean result of SpeechChat.EmptyFolder is
			// pushed unchanged.
			bool arg0ret = SpeechChat.EmptyFolder(arg0);
			LuaDLL.lua_pushboolean(L,arg0ret);
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_isnil(IntPtr L)
		{
			// As in SoundOne, this pushes true for an unknown address or a null entry, and never
			// raises a Lua error.
			IntPtr udata = LuaDLL.lua_touserdata(L,1);
			SpeechChat o = null;
			object obj = null;
			if(objs.TryGetValue(udata.ToInt64(),out obj))
			{
				o = (SpeechChat)obj;
				LuaDLL.lua_pushboolean(L,o == null);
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
			LuaDLL.lua_pushstdcallcfunction(L,GetVolume);
			LuaDLL.lua_setfield(L,-2,"GetVolume");
			LuaDLL.lua_pushstdcallcfunction(L,StartRecording);
			LuaDLL.lua_setfield(L,-2,"StartRecording");
			LuaDLL.lua_pushstdcallcfunction(L,StopRecording);
			LuaDLL.lua_setfield(L,-2,"StopRecording");
			LuaDLL.lua_pushstdcallcfunction(L,CallLuaForFactor);
			LuaDLL.lua_setfield(L,-2,"CallLuaForFactor");
			LuaDLL.lua_pushstdcallcfunction(L,isPlaying);
			LuaDLL.lua_setfield(L,-2,"isPlaying");
			LuaDLL.lua_pushstdcallcfunction(L,PlayAudio);
			LuaDLL.lua_setfield(L,-2,"PlayAudio");
			LuaDLL.lua_pushstdcallcfunction(L,StopAudio);
			LuaDLL.lua_setfield(L,-2,"StopAudio");
			LuaDLL.lua_pushstdcallcfunction(L,ReadSoundData);
			LuaDLL.lua_setfield(L,-2,"ReadSoundData");
			LuaDLL.lua_pushstdcallcfunction(L,opus_ReadSoundData);
			LuaDLL.lua_setfield(L,-2,"opus_ReadSoundData");
			LuaDLL.lua_pushstdcallcfunction(L,WriteFile);
			LuaDLL.lua_setfield(L,-2,"WriteFile");
			LuaDLL.lua_pushstdcallcfunction(L,ReadFile);
			LuaDLL.lua_setfield(L,-2,"ReadFile");
			LuaDLL.lua_pushstdcallcfunction(L,EmptyFolder);
			LuaDLL.lua_setfield(L,-2,"EmptyFolder");
			LuaDLL.lua_pushstdcallcfunction(L,get_isnil);
			LuaDLL.lua_setfield(L,-2,"get_isnil");
			LuaDLL.lua_pushstdcallcfunction(L,LuaStatic.removeGameObjectFrameCache);
			LuaDLL.lua_setfield(L,-2,"unbind");
			// Only SpeechChat's method table has SetLuaCallback; apart from that, this
			// registration follows the same stack steps as SoundOne's.
			LuaDLL.lua_pushstdcallcfunction(L,SetLuaCallback);
			LuaDLL.lua_setfield(L,-2,"SetLuaCallback");
			LuaDLL.lua_pushvalue(L,-1);
			LuaDLL.lua_setglobal(L, "mtSpeechChat");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L,-2);
			LuaDLL.lua_setfield(L,-2,"__index");
			LuaDLL.lua_setglobal(L, "mtpSpeechChat");
			LuaDLL.lua_pop(L, 1);
		}
		public static void SetMtLink(IntPtr L)
		{
			LuaDLL.lua_getglobal(L, "mtSpeechChat");
			LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L, "SpeechChat");
			LuaDLL.lua_setfield(L, -2, "name");
			LuaDLL.lua_pushstdcallcfunction(L,LuaStatic.GameObjectGC);
			LuaDLL.lua_setfield(L,-2,"__gc");
			LuaDLL.lua_newtable(L);
			// The same stack dance as SoundOne's SetMtLink: createcstable receives (mt, T1, T2),
			// T2 becomes T1's metatable, and T1 is published as the global SpeechChat.
			LuaDLL.lua_getglobal(L, "createcstable");
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pcall(L, 3, 0, 0);
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_setglobal(L, "SpeechChat");
			LuaDLL.lua_pop(L, 1);
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int SetLuaCallback(IntPtr L)
		{
			// Any C# exception in the body is caught and its text becomes the message of a Lua
			// error raised after the catch, instead of escaping into the native caller.
			string error = null;
			try
			{
			// Finds the target in objs by userdata address rather than through GetObj. An unknown
			// address raises an error carrying only a traceback. A null entry leaves o null, so
			// the call below throws and the catch turns it into a Lua error.
			IntPtr udata = LuaDLL.lua_touserdata(L,1);
			SpeechChat o = null;
			object obj = null;
			if(objs.TryGetValue(udata.ToInt64(),out obj))
			{
				o = (SpeechChat)obj;
			}
			else
			{
				LuaStatic.traceback(L,"Lua traceback:");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Slot 2 must be a table; any other value raises a Lua error before anything is stored
			// in the registry.
			if(!LuaDLL.lua_istable(L,2))
			{
				LuaStatic.traceback(L,"SetMsgTable #2 must be a table");
				LuaDLL.lua_error(L);
				return 1;
			}

			// luaL_ref pops the copied table and pins it in the registry. This keeps the table
			// alive after the call returns, and the object receives the integer reference instead
			// of the table.
			LuaDLL.lua_pushvalue(L,2);
			int arg0 = LuaDLL.luaL_ref(L,LuaIndexes.LUA_REGISTRYINDEX);
			o.SetLuaCallback(arg0);

			return 0;

			}
			catch(Exception e)
			{
				error = e.ToString();
			};
			LuaStatic.traceback(L,error);
			LuaDLL.lua_error(L);
			return 1;
			}
		}
}
