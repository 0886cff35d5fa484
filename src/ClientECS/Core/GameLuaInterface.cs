/*
 * Exposes static functions that Lua scripts call through the native Lua API. Each function reads
 * its arguments from the Lua stack by position, calls into game singletons and helpers
 * (EntryPoint.Instance, ECGame.Instance, ResCacheMan.Instance, ECUtility, ECUnityHelper), pushes
 * its results and returns how many values it pushed. Userdata arguments are turned back into C#
 * objects with LuaStatic.GetObj. When that lookup or an explicit type check fails, the function
 * raises a Lua error instead of returning normally. Protocol statistics rely on the static tables
 * protocols and proto_times and the flag m_bProtoStatisticEnable: enabling clears the tables, and
 * disabling writes them out and stops recording. Cooldown times cross the boundary as integer
 * milliseconds, and Lua callbacks are kept in the registry through luaL_ref references so that
 * components can call them later.
 */
using System;
using System.Collections.Generic;
using System.IO;
using LuaInterface;
using UnityEngine;

public partial class GameLuaInterface
{
	/// <summary>
	/// Lua numbers arrive as doubles and are narrowed to float before Mathf.Lerp, which clamps t to
	/// 0..1. For example, from 0, to 10 and t 1.5 yields 10. It returns 1 because exactly one value
	/// is pushed.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int Lerpf(IntPtr L)
	{
		double from = LuaDLL.lua_tonumber(L, 1);
		double to = LuaDLL.lua_tonumber(L, 2);
		double t = LuaDLL.lua_tonumber(L, 3);
		LuaDLL.lua_pushnumber(L, Mathf.Lerp((float)from, (float)to, (float)t));
		return 1;
	}

	/// <summary>
	/// Mathf.LerpAngle takes the shorter way around the circle. With from 350, to 10 and t 0.5, the
	/// wrapped difference is 20, so the result is 360 rather than 180; the result is not normalised
	/// to 0..360.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int LerpAngle(IntPtr L)
	{
		double from = LuaDLL.lua_tonumber(L, 1);
		double to = LuaDLL.lua_tonumber(L, 2);
		double t = LuaDLL.lua_tonumber(L, 3);
		LuaDLL.lua_pushnumber(L, Mathf.LerpAngle((float)from, (float)to, (float)t));
		return 1;
	}

	/// <summary>
	/// Both arguments must be Lua tables readable as Vector3. Vector3.Angle returns unsigned
	/// degrees between 0 and 180.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int Angle(IntPtr L)
	{
		Vector3 from = LuaStatic.ReadVector3FromLua(L, 1);
		Vector3 to = LuaStatic.ReadVector3FromLua(L, 2);
		LuaDLL.lua_pushnumber(L, Vector3.Angle(from, to));
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int ShowFPS(IntPtr L)
	{
		// lua_toboolean treats nil and a missing argument as false, so calling with no argument
		// hides the display.
		EntryPoint.Instance.ShowFPS(LuaDLL.lua_toboolean(L, 1));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int ProtocolStatistic(IntPtr L)
	{
		// Argument true starts a new recording session, and false ends it and dumps the results.
		bool enable = LuaDLL.lua_toboolean(L, 1);
		if (enable)
		{
			// Both tables are cleared before the flag is set, so counts from an earlier session
			// never mix into the new one.
			protocols.Clear();
			proto_times.Clear();
			m_bProtoStatisticEnable = true;
		}
		else
		{
			// The relative path resolves against the process working directory, and
			// FileMode.Create overwrites any previous dump.
			string path = "prot_static.csv";
			FileStream stream = new FileStream(path, FileMode.Create);
			StreamWriter writer = new StreamWriter(stream);
			Debug.Log("======= Protocol Statistic Start=======");
			foreach (KeyValuePair<int, int> entry in protocols)
			{
				int protocolId = entry.Key;
				int count = entry.Value;
				// proto_times holds the summed time for each protocol id, so dividing by the call
				// count gives the mean; for example, a total of 30 over 3 calls writes 10.
				double averageTime = proto_times[protocolId] / count;
				// Each row is id, count, average, and the file has no header row.
				string line = string.Concat(new object[] { protocolId, ",", count, ",", averageTime, "\n" });
				Debug.Log(line);
				writer.Write(line);
			}
			Debug.Log("======= Protocol Statistic End=======");
			writer.Flush();
			writer.Close();
			stream.Close();
			// The flag is cleared only after the file is closed, so recording stays on until the
			// dump finishes.
			m_bProtoStatisticEnable = false;
		}
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int ShowStat(IntPtr L)
	{
		EntryPoint.Instance.ShowStat(LuaDLL.lua_toboolean(L, 1));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int ShowMemAlloc(IntPtr L)
	{
		// The Lua argument is not read; this call always passes true.
		EntryPoint.Instance.ShowMemAlloc(true);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int GetAssetsPath(IntPtr L)
	{
		LuaDLL.lua_pushstring(L, EntryPoint.Instance.AssetsPath);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int AddStatInfo(IntPtr L)
	{
		// The five arguments are x, y, width, height and a text. The first four form the Rect the
		// text is shown at.
		float x = LuaDLL.lua_tofloat(L, 1);
		float y = LuaDLL.lua_tofloat(L, 2);
		float width = LuaDLL.lua_tofloat(L, 3);
		float height = LuaDLL.lua_tofloat(L, 4);
		string info = LuaDLL.lua_tostring(L, 5);
		EntryPoint.Instance.AddStatInfo(new Rect(x, y, width, height), info);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int GetTotalTimerCount(IntPtr L)
	{
		LuaDLL.lua_pushinteger(L, ECTimerList.total_count);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int RemoveAllStatInfo(IntPtr L)
	{
		EntryPoint.Instance.RemoveAllStatInfo();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int StaticBatching(IntPtr L)
	{
		IntPtr userData = LuaDLL.lua_touserdata(L, 1);
		GameObject go = null;
		object obj = null;
		// The userdata must resolve to a live object; otherwise a traceback is pushed and a Lua
		// error is raised before any batching happens.
		if (LuaStatic.GetObj(userData, out obj))
		{
			go = (GameObject)obj;
		}
		else
		{
			LuaStatic.traceback(L, "Lua traceback:");
			LuaDLL.lua_error(L);
			return 1;
		}
		ECUnityHelper.StaticBatching(go);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int GenAlphaTexFromJPG(IntPtr L)
	{
		// The whole body is inside try, so any exception, such as an invalid cast when a userdata
		// is not a ByteArray, becomes a Lua error carrying the exception text.
		try
		{
			byte[] colorBytes = null;
			// Either argument may be a non-userdata value, such as nil. In that case its byte
			// array stays null and is passed on as null.
			if (LuaDLL.lua_isuserdata(L, 1))
			{
				IntPtr colorData = LuaDLL.lua_touserdata(L, 1);
				object colorObj;
				LuaStatic.GetObj(colorData, out colorObj);
				ByteArray colorArray = (ByteArray)colorObj;
				colorBytes = colorArray.bytes;
			}

			byte[] alphaBytes = null;
			if (LuaDLL.lua_isuserdata(L, 2))
			{
				IntPtr alphaData = LuaDLL.lua_touserdata(L, 2);
				object alphaObj;
				LuaStatic.GetObj(alphaData, out alphaObj);
				ByteArray alphaArray = (ByteArray)alphaObj;
				alphaBytes = alphaArray.bytes;
			}

			Texture2D texture = ECUnityHelper.GenAlphaTexFromJPG(colorBytes, alphaBytes);
			// The new texture is pushed to Lua as userdata tagged with the type name "Texture2D".
			LuaStatic.addGameObject2Lua(L, texture, "Texture2D");
			return 1;
		}
		catch (Exception ex)
		{
			LuaStatic.traceback(L, ex.ToString());
			LuaDLL.lua_error(L);
			return 1;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int GetUITableTotalBounds(IntPtr L)
	{
		IntPtr userData = LuaDLL.lua_touserdata(L, 1);
		UITable table = null;
		object obj = null;
		if (LuaStatic.GetObj(userData, out obj))
		{
			table = (UITable)obj;
		}
		else
		{
			LuaStatic.traceback(L, "Lua traceback:");
			LuaDLL.lua_error(L);
			return 1;
		}

		// Results vary in count: when the bounds are valid, Lua receives true followed by min x,
		// y, z and max x, y, z (7 values); otherwise only false.
		if (table.mTotalBoundsValid)
		{
			LuaDLL.lua_pushboolean(L, true);
			Vector3 min = table.mTotalBounds.min;
			Vector3 max = table.mTotalBounds.max;
			LuaDLL.lua_pushnumber(L, min.x);
			LuaDLL.lua_pushnumber(L, min.y);
			LuaDLL.lua_pushnumber(L, min.z);
			LuaDLL.lua_pushnumber(L, max.x);
			LuaDLL.lua_pushnumber(L, max.y);
			LuaDLL.lua_pushnumber(L, max.z);
			return 7;
		}
		LuaDLL.lua_pushboolean(L, false);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int AddCoolDownData(IntPtr L)
	{
		int index = LuaDLL.lua_tointeger(L, 1);
		int curTime = LuaDLL.lua_tointeger(L, 2);
		int maxTime = LuaDLL.lua_tointeger(L, 3);
		// Milliseconds are converted to seconds by float division. For example, 1500 and 3000
		// become 1.5 and 3.0.
		ECGame.Instance.TimeMgr.SetCoolDownData(index, curTime / 1000f, maxTime / 1000f);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int UpdateCoolDownData(IntPtr L)
	{
		int index = LuaDLL.lua_tointeger(L, 1);
		int time = LuaDLL.lua_tointeger(L, 2);
		// Current and maximum time are both set to the same converted value, so the entry restarts
		// with a new length.
		ECGame.Instance.TimeMgr.SetCoolDownData(index, time / 1000f, time / 1000f);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int GetCoolDownData(IntPtr L)
	{
		int index = LuaDLL.lua_tointeger(L, 1);
		CoolDownItem item = ECGame.Instance.TimeMgr.GetCoolDownData(index);
		// An unknown index yields 0, 0, so Lua always receives exactly two numbers.
		if (item == null)
		{
			LuaDLL.lua_pushnumber(L, 0d);
			LuaDLL.lua_pushnumber(L, 0d);
		}
		else
		{
			LuaDLL.lua_pushnumber(L, item.CurTime);
			LuaDLL.lua_pushnumber(L, item.MaxTime);
		}
		return 2;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int GC(IntPtr L)
	{
		// This forces only a managed-heap collection; memory owned by the Lua state is not
		// affected.
		System.GC.Collect();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int GetMonoTotalMemory(IntPtr L)
	{
		// Passing false returns the current estimate in bytes without waiting for a collection.
		LuaDLL.lua_pushnumber(L, System.GC.GetTotalMemory(false));
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int Utf8ToUnicode(IntPtr L)
	{
		string text = LuaDLL.lua_tostring(L, 1);
		byte[] bytes = ECUtility.Utf8ToUnicode(text);
		// The bytes are pushed with an explicit length, so any zero bytes in the converted data
		// are kept in the Lua string.
		LuaDLL.lua_pushlstring(L, bytes, bytes.Length);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int UnicodeToUtf8(IntPtr L)
	{
		// lua_tolstring yields the raw bytes of the Lua string, including any embedded zero bytes,
		// before they are decoded.
		byte[] bytes = LuaDLL.lua_tolstring(L, 1);
		string text = ECUtility.UnicodeToUtf8(bytes);
		LuaDLL.lua_pushstring(L, text);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int GetSupportPlaneHeight(IntPtr L)
	{
		if (!LuaDLL.lua_istable(L, 1))
		{
			LuaDLL.lua_pushstring(L, "GetSupportPlaneHeight: param 1 must be vector3");
			LuaDLL.lua_error(L);
			return 1;
		}
		Vector3 pos = LuaStatic.ReadVector3FromLua(L, 1);
		// The y coordinate is raised by 50 before the query. For example, a point at y 2 is passed
		// as y 52, together with 0 as the second argument.
		pos.y = pos.y + 50f;
		LuaDLL.lua_pushnumber(L, ECUtility.GetSupportPlaneHeight(pos, 0f));
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int CheckArcPointAvailable(IntPtr L)
	{
		// All three arguments are checked to be tables before any is read, because
		// ReadVector3FromLua expects a table at each index.
		if (!LuaDLL.lua_istable(L, 1))
		{
			LuaDLL.lua_pushstring(L, "CheckArcPointAvailable: param 1 must be vector3");
			LuaDLL.lua_error(L);
			return 1;
		}
		if (!LuaDLL.lua_istable(L, 2))
		{
			LuaDLL.lua_pushstring(L, "CheckArcPointAvailable: param 2 must be vector3");
			LuaDLL.lua_error(L);
			return 1;
		}
		if (!LuaDLL.lua_istable(L, 3))
		{
			LuaDLL.lua_pushstring(L, "CheckArcPointAvailable: param 3 must be vector3");
			LuaDLL.lua_error(L);
			return 1;
		}
		Vector3 first = LuaStatic.ReadVector3FromLua(L, 1);
		Vector3 second = LuaStatic.ReadVector3FromLua(L, 2);
		Vector3 third = LuaStatic.ReadVector3FromLua(L, 3);
		LuaDLL.lua_pushboolean(L, ECUtility.CheckArcPointAvailable(first, second, third));
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int CheckLinePointAvailable(IntPtr L)
	{
		if (!LuaDLL.lua_istable(L, 1))
		{
			LuaDLL.lua_pushstring(L, "CheckLinePointAvailable: param 1 must be vector3");
			LuaDLL.lua_error(L);
			return 1;
		}
		if (!LuaDLL.lua_istable(L, 2))
		{
			LuaDLL.lua_pushstring(L, "CheckLinePointAvailable: param 2 must be vector3");
			LuaDLL.lua_error(L);
			return 1;
		}
		Vector3 start = LuaStatic.ReadVector3FromLua(L, 1);
		Vector3 end = LuaStatic.ReadVector3FromLua(L, 2);
		// reached starts as the start point and is passed by ref. If the utility leaves it
		// unchanged, Lua receives the start's x and z. Only x and z are returned; y is dropped.
		Vector3 reached = start;
		bool available = ECUtility.CheckLinePointAvailable(start, end, ref reached);
		LuaDLL.lua_pushboolean(L, available);
		LuaDLL.lua_pushnumber(L, reached.x);
		LuaDLL.lua_pushnumber(L, reached.z);
		return 3;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int AddCoolDownComponent(IntPtr L)
	{
		// The fourth argument is optional and is validated and used only when exactly four
		// arguments are given.
		int argCount = LuaDLL.lua_gettop(L);
		if (!LuaDLL.lua_isuserdata(L, 1))
		{
			LuaDLL.lua_pushstring(L, "AddCoolDownComponent: param 1 must be gameobject");
			LuaDLL.lua_error(L);
			return 1;
		}
		if (!LuaDLL.lua_isnumber(L, 2))
		{
			LuaDLL.lua_pushstring(L, "AddCoolDownComponent: param 2 must be int");
			LuaDLL.lua_error(L);
			return 1;
		}
		if (!LuaDLL.lua_isboolean(L, 3))
		{
			LuaDLL.lua_pushstring(L, "AddCoolDownComponent: param 3 must be boolean");
			LuaDLL.lua_error(L);
			return 1;
		}
		if (argCount == 4 && !LuaDLL.lua_isuserdata(L, 4))
		{
			LuaDLL.lua_pushstring(L, "AddCoolDownComponent: param 4 must be gameobject");
			LuaDLL.lua_error(L);
			return 1;
		}

		IntPtr userData = LuaDLL.lua_touserdata(L, 1);
		GameObject go = null;
		object obj = null;
		if (LuaStatic.GetObj(userData, out obj))
		{
			go = (GameObject)obj;
		}
		else
		{
			LuaStatic.traceback(L, "Lua traceback:");
			LuaDLL.lua_error(L);
			return 1;
		}
		// The target must carry a UISprite; the optional gray object is held to the same rule.
		if (go.GetComponent<UISprite>() == null)
		{
			LuaDLL.lua_pushstring(L, "AddCoolDownComponent: gameobject must have UISprite Component");
			LuaDLL.lua_error(L);
			return 1;
		}

		GameObject grayGo = null;
		if (argCount == 4)
		{
			IntPtr grayData = LuaDLL.lua_touserdata(L, 4);
			object grayObj = null;
			if (LuaStatic.GetObj(grayData, out grayObj))
			{
				grayGo = (GameObject)grayObj;
			}
			else
			{
				LuaStatic.traceback(L, "Lua traceback:");
				LuaDLL.lua_error(L);
				return 1;
			}
			if (grayGo.GetComponent<UISprite>() == null)
			{
				LuaDLL.lua_pushstring(L, "AddCoolDownComponent: gray gameobject must have UISprite Component");
				LuaDLL.lua_error(L);
				return 1;
			}
		}

		// An existing component is reused, so repeated calls reconfigure it instead of stacking a
		// second one.
		CoolDownComponent coolDown = go.GetComponent<CoolDownComponent>();
		if (coolDown == null)
		{
			coolDown = go.AddComponent<CoolDownComponent>();
		}
		int cdIndex = LuaDLL.lua_tointeger(L, 2);
		bool isForward = LuaDLL.lua_toboolean(L, 3);
		if (coolDown != null)
		{
			coolDown.CDIndex = cdIndex;
			coolDown.IsForward = isForward;
		}
		if (grayGo != null)
		{
			coolDown.GraySprite = grayGo.GetComponent<UISprite>();
		}
		// The object is activated only after the component is fully configured.
		go.SetActive(true);
		return 0;
	}

	private static CoolDownComponent.OnOver SetCoolDownComponentOverCallback(IntPtr L, int nCallBackIndex)
	{
		// The function is copied to the top of the stack and stored in the registry, so it stays
		// alive after the calling Lua function returns.
		LuaDLL.lua_pushvalue(L, nCallBackIndex);
		int callbackRef = LuaDLL.luaL_ref(L, LuaIndexes.LUA_REGISTRYINDEX);
		return new CoolDownComponent.OnOver(() =>
		{
			// When wLua.L is null, the callback returns without touching the stack and without
			// releasing the reference.
			if (wLua.L == null)
			{
				return;
			}
			LuaDLL.lua_rawgeti(L, LuaIndexes.LUA_REGISTRYINDEX, callbackRef);
			// The reference is released as soon as the callback fires, so the registry no longer
			// holds the Lua function after its first run.
			LuaDLL.luaL_unref(L, LuaIndexes.LUA_REGISTRYINDEX, callbackRef);
			// A value that is not a function is popped so the Lua stack stays balanced.
			if (LuaDLL.lua_isnil(L, -1) || !LuaDLL.lua_isfunction(L, -1))
			{
				LuaDLL.lua_pop(L, 1);
				return;
			}
			// The lambda captured L from the registering call, but the call itself goes through
			// wLua.L with zero arguments.
			wLua.L.Call(0);
		});
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int AddCoolDownComponentWithOverCB(IntPtr L)
	{
		if (!LuaDLL.lua_isuserdata(L, 1))
		{
			LuaDLL.lua_pushstring(L, "AddCoolDownComponentWithOverCB: param 1 must be gameobject");
			LuaDLL.lua_error(L);
			return 1;
		}
		if (!LuaDLL.lua_isnumber(L, 2))
		{
			LuaDLL.lua_pushstring(L, "AddCoolDownComponentWithOverCB: param 2 must be int");
			LuaDLL.lua_error(L);
			return 1;
		}
		if (!LuaDLL.lua_isboolean(L, 3))
		{
			LuaDLL.lua_pushstring(L, "AddCoolDownComponentWithOverCB: param 3 must be boolean");
			LuaDLL.lua_error(L);
			return 1;
		}
		// Arguments 4 and 5 accept nil, which means no gray sprite and no completion callback
		// respectively.
		if (!LuaDLL.lua_isnil(L, 4) && !LuaDLL.lua_isuserdata(L, 4))
		{
			LuaDLL.lua_pushstring(L, "AddCoolDownComponentWithOverCB: param 4 must be gameobject");
			LuaDLL.lua_error(L);
			return 1;
		}
		if (!LuaDLL.lua_isnil(L, 5) && !LuaDLL.lua_isfunction(L, 5))
		{
			LuaDLL.lua_pushstring(L, "AddCoolDownComponentWithOverCB: param 5 must be function");
			LuaDLL.lua_error(L);
			return 1;
		}

		IntPtr userData = LuaDLL.lua_touserdata(L, 1);
		GameObject go = null;
		object obj = null;
		if (LuaStatic.GetObj(userData, out obj))
		{
			go = (GameObject)obj;
		}
		else
		{
			LuaStatic.traceback(L, "Lua traceback:");
			LuaDLL.lua_error(L);
			return 1;
		}
		if (go.GetComponent<UISprite>() == null)
		{
			LuaDLL.lua_pushstring(L, "AddCoolDownComponentWithOverCB: gameobject must have UISprite Component");
			LuaDLL.lua_error(L);
			return 1;
		}

		int cdIndex = LuaDLL.lua_tointeger(L, 2);
		bool isForward = LuaDLL.lua_toboolean(L, 3);

		GameObject grayGo = null;
		if (!LuaDLL.lua_isnil(L, 4))
		{
			IntPtr grayData = LuaDLL.lua_touserdata(L, 4);
			object grayObj = null;
			if (LuaStatic.GetObj(grayData, out grayObj))
			{
				grayGo = (GameObject)grayObj;
			}
			else
			{
				LuaStatic.traceback(L, "Lua traceback:");
				LuaDLL.lua_error(L);
				return 1;
			}
			if (grayGo.GetComponent<UISprite>() == null)
			{
				LuaDLL.lua_pushstring(L, "AddCoolDownComponentWithOverCB: gray gameobject must have UISprite Component");
				LuaDLL.lua_error(L);
				return 1;
			}
		}

		CoolDownComponent coolDown = go.GetComponent<CoolDownComponent>();
		if (coolDown == null)
		{
			coolDown = go.AddComponent<CoolDownComponent>();
		}
		// onOver is replaced only when a function is given, so passing nil keeps any callback set
		// by an earlier call.
		if (coolDown != null && LuaDLL.lua_isfunction(L, 5))
		{
			coolDown.onOver = SetCoolDownComponentOverCallback(L, 5);
		}
		if (coolDown != null)
		{
			coolDown.CDIndex = cdIndex;
			coolDown.IsForward = isForward;
		}
		if (grayGo != null)
		{
			coolDown.GraySprite = grayGo.GetComponent<UISprite>();
		}
		go.SetActive(true);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int AddDieFlyEffect(IntPtr L)
	{
		if (!LuaDLL.lua_isuserdata(L, 1))
		{
			LuaDLL.lua_pushstring(L, "AddDieFlyEffect: param 1 must be gameobject");
			LuaDLL.lua_error(L);
			return 1;
		}
		if (!LuaDLL.lua_istable(L, 2))
		{
			LuaDLL.lua_pushstring(L, "AddDieFlyEffect: param 2 must be vector3");
			LuaDLL.lua_error(L);
			return 1;
		}
		// lua_isstring also accepts numbers, which lua_tostring then reads in their string form.
		if (!LuaDLL.lua_isstring(L, 3))
		{
			LuaDLL.lua_pushstring(L, "AddDieFlyEffect: param 3 must be string");
			LuaDLL.lua_error(L);
			return 1;
		}

		IntPtr userData = LuaDLL.lua_touserdata(L, 1);
		GameObject go = null;
		object obj = null;
		if (LuaStatic.GetObj(userData, out obj))
		{
			go = (GameObject)obj;
		}
		else
		{
			LuaStatic.traceback(L, "Lua traceback:");
			LuaDLL.lua_error(L);
			return 1;
		}

		Vector3 direction = LuaStatic.ReadVector3FromLua(L, 2);
		string effectName = LuaDLL.lua_tostring(L, 3);
		// An existing DieFlyEffect is reused, and Play runs again on every call with the new
		// direction and effect name.
		DieFlyEffect effect = go.GetComponent<DieFlyEffect>();
		if (effect == null)
		{
			effect = go.AddComponent<DieFlyEffect>();
		}
		effect.Play(direction, effectName);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int AddHudFollowCB(IntPtr L)
	{
		if (!LuaDLL.lua_isuserdata(L, 1))
		{
			LuaDLL.lua_pushstring(L, "AddHudFollowCB: param 1 must be gameobject");
			LuaDLL.lua_error(L);
			return 1;
		}
		if (!LuaDLL.lua_isnil(L, 2) && !LuaDLL.lua_isfunction(L, 2))
		{
			LuaDLL.lua_pushstring(L, "AddHudFollowCB: param 2 must be function");
			LuaDLL.lua_error(L);
			return 1;
		}

		IntPtr userData = LuaDLL.lua_touserdata(L, 1);
		GameObject go = null;
		object obj = null;
		if (LuaStatic.GetObj(userData, out obj))
		{
			go = (GameObject)obj;
		}
		else
		{
			LuaStatic.traceback(L, "Lua traceback:");
			LuaDLL.lua_error(L);
			return 1;
		}

		// HUDFollowTarget is never added here; the object must already have one, or a Lua error is
		// raised.
		HUDFollowTarget follow = go.GetComponent<HUDFollowTarget>();
		if (follow == null)
		{
			LuaDLL.lua_pushstring(L, "AddHudFollowCB: gameobject must have HUDFollowTarget Component");
			LuaDLL.lua_error(L);
			return 1;
		}
		LuaDLL.lua_pushvalue(L, 2);
		// When argument 2 is nil, luaL_ref stores nothing and returns LUA_REFNIL, and that value
		// is what SetCBWhenVisible receives.
		follow.SetCBWhenVisible(LuaDLL.luaL_ref(L, LuaIndexes.LUA_REGISTRYINDEX));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int EnableHudText(IntPtr L)
	{
		// This static flag applies to every ECObjectComponent at once, not to a single object.
		ECObjectComponent.EnableHudText = LuaDLL.lua_toboolean(L, 1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int EnableIOLog(IntPtr L)
	{
		AssetUtility.FileLoader.EnableLog(LuaDLL.lua_toboolean(L, 1));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int GetIOLog(IntPtr L)
	{
		LuaDLL.lua_pushstring(L, AssetUtility.FileLoader.GetLog());
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int EnableResLog(IntPtr L)
	{
		bool enable = LuaDLL.lua_toboolean(L, 1);
		// A missing second argument reads as false, so only the summary log is enabled.
		bool detail = LuaDLL.lua_toboolean(L, 2);
		AssetUtility.ResourceManager.EnableLog(enable, detail);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int GetResLog(IntPtr L)
	{
		LuaDLL.lua_pushstring(L, AssetUtility.ResourceManager.GetLog());
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int FindResCache(IntPtr L)
	{
		string key = LuaDLL.lua_tostring(L, 1);
		ResCacheMan.entry cacheEntry;
		if (ResCacheMan.Instance.FindResCache(key, out cacheEntry))
		{
			// Both values are pushed with the type name of res, including the asset.
			string typeName = ((object)cacheEntry.res).GetType().Name;
			LuaStatic.addGameObject2Lua(L, cacheEntry.res, typeName);
			// The implicit bool conversion of UnityEngine.Object is false for null and for
			// destroyed objects, and nil is pushed in either case.
			if (cacheEntry.asset)
			{
				LuaStatic.addGameObject2Lua(L, cacheEntry.asset, typeName);
			}
			else
			{
				LuaDLL.lua_pushnil(L);
			}
		}
		else
		{
			// On a miss Lua receives two nils, so the result count is always two.
			LuaDLL.lua_pushnil(L);
			LuaDLL.lua_pushnil(L);
		}
		return 2;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int AddResCache(IntPtr L)
	{
		string key = LuaDLL.lua_tostring(L, 1);
		IntPtr userData = LuaDLL.lua_touserdata(L, 2);
		// A zero pointer, for example when argument 2 is not userdata, ends the call without
		// caching anything.
		if (userData.ToInt64() == 0L)
		{
			return 1;
		}

		UnityEngine.Object res = null;
		object obj = null;
		if (LuaStatic.GetObj(userData, out obj))
		{
			res = (UnityEngine.Object)obj;
		}
		else
		{
			LuaStatic.traceback(L, "Lua traceback:");
			LuaDLL.lua_error(L);
			return 1;
		}

		UnityEngine.Object asset = null;
		// Argument 3 is optional; nil caches the resource without an asset.
		if (!LuaDLL.lua_isnil(L, 3))
		{
			userData = LuaDLL.lua_touserdata(L, 3);
			if (LuaStatic.GetObj(userData, out obj))
			{
				asset = (UnityEngine.Object)obj;
			}
			else
			{
				LuaStatic.traceback(L, "Lua traceback:");
				LuaDLL.lua_error(L);
				return 1;
			}
		}
		// The resource and optional asset are stored together under the given key, which
		// FindResCache later looks up.
		ResCacheMan.Instance.AddResCache(key, res, asset);
		return 0;
	}
}
