/*
 * Exposes Unity's static input API to a Lua state through native-callable C# functions. Each
 * callback reads its arguments from Lua stack slots 1 and 2, calls the matching UnityEngine.Input
 * member, pushes the result and returns how many values it pushed: 1 for getters and queries, 0
 * for setters and ResetInputAxes. Register gathers every callback into one table and publishes it
 * as the global mtInput, plus an mtpInput table whose __index points at it. SetMtLink reads the
 * mtInput global, so it must run after Register; it builds the global Input through the Lua
 * function createcstable.
 */
using System;
using LuaInterface;
using System.Collections.Generic;
using UnityEngine;

namespace LuaInterface
{
public class LuaInput
{
    /// <summary>
    /// Refers to the same dictionary instance as LuaStatic.objs, because the dictionary is a
    /// reference type and only the reference is copied.
    /// </summary>
    public static readonly System.Collections.Generic.Dictionary<long, object> objs = LuaStatic.objs;

	/// <summary>
	/// The attribute marks the static method as a LuaCSFunction callback that native Lua code can
	/// invoke. The Lua return value is the count of results left on the stack, so a getter pushes
	/// one value and returns 1.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_compensateSensors(System.IntPtr L)
	{
		LuaDLL.lua_pushboolean(L, UnityEngine.Input.compensateSensors);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_compensateSensors(System.IntPtr L)
	{
		 // lua_toboolean follows Lua truthiness: nil and false give false, and any other value,
		 // including 0, gives true. The setter pushes nothing, so it returns 0.
		 UnityEngine.Input.compensateSensors = LuaDLL.lua_toboolean(L, 1);
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_isGyroAvailable(System.IntPtr L)
	{
		LuaDLL.lua_pushboolean(L, UnityEngine.Input.isGyroAvailable);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_gyro(System.IntPtr L)
	{
		// When no gyroscope object exists, null is handed to addGameObject2Lua with an empty class
		// name, so a result is still pushed and the count of 1 stays correct.
		if (UnityEngine.Input.gyro == null)
		{
			LuaStatic.addGameObject2Lua(L, null, string.Empty);
		}
		else
		{
			LuaStatic.addGameObject2Lua(L, UnityEngine.Input.gyro, "Gyroscope");
		}
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_mousePosition(System.IntPtr L)
	{
		// Vectors go through LuaStatic's vector writer rather than being wrapped as objects, so
		// Lua receives the value in whatever form WriteVector3ToLua produces.
		LuaStatic.WriteVector3ToLua(L, UnityEngine.Input.mousePosition);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_mouseScrollDelta(System.IntPtr L)
	{
		// mouseScrollDelta is a Vector2; Unity's implicit conversion to Vector3 sets z to 0, so a
		// scroll of (0, 1) reaches Lua as (0, 1, 0).
		LuaStatic.WriteVector3ToLua(L, UnityEngine.Input.mouseScrollDelta);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_mousePresent(System.IntPtr L)
	{
		LuaDLL.lua_pushboolean(L, UnityEngine.Input.mousePresent);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_simulateMouseWithTouches(System.IntPtr L)
	{
		LuaDLL.lua_pushboolean(L, UnityEngine.Input.simulateMouseWithTouches);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_simulateMouseWithTouches(System.IntPtr L)
	{
		 UnityEngine.Input.simulateMouseWithTouches = LuaDLL.lua_toboolean(L, 1);
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_anyKey(System.IntPtr L)
	{
		LuaDLL.lua_pushboolean(L, UnityEngine.Input.anyKey);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_anyKeyDown(System.IntPtr L)
	{
		LuaDLL.lua_pushboolean(L, UnityEngine.Input.anyKeyDown);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_inputString(System.IntPtr L)
	{
		// The returned string holds the characters typed during the current frame.
		LuaDLL.lua_pushstring(L, UnityEngine.Input.inputString);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_acceleration(System.IntPtr L)
	{
		LuaStatic.WriteVector3ToLua(L, UnityEngine.Input.acceleration);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_accelerationEvents(System.IntPtr L)
	{
		// i is the next Lua array key. Lua arrays start at 1, so it is incremented before it is
		// pushed.
		int i = 0;
		
		// The result table is created first so that it sits below each element and key, at stack
		// index -3 when lua_settable runs.
		LuaDLL.lua_newtable(L);
		foreach(AccelerationEvent item in UnityEngine.Input.accelerationEvents)
		{
			// Stack after this push: [table, event]. After the key is pushed and lua_insert moves
			// it down: [table, key, event]. lua_settable(-3) then assigns table[key] = event and
			// pops both. With three events the keys are 1, 2 and 3, and with none an empty table
			// is still returned.
			LuaStatic.addGameObject2Lua(L, item, "AccelerationEvent");
			i ++;
			LuaDLL.lua_pushnumber(L, i);
			LuaDLL.lua_insert(L, -2);
			LuaDLL.lua_settable(L, -3);
		}
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_accelerationEventCount(System.IntPtr L)
	{
		LuaDLL.lua_pushinteger(L, UnityEngine.Input.accelerationEventCount);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_touches(System.IntPtr L)
	{
		int i = 0;
		
		LuaDLL.lua_newtable(L);
		foreach(Touch item in UnityEngine.Input.touches)
		{
			// Same array-building sequence as get_accelerationEvents; each Touch is wrapped under
			// the class name "Touch".
			LuaStatic.addGameObject2Lua(L, item, "Touch");
			i ++;
			LuaDLL.lua_pushnumber(L, i);
			LuaDLL.lua_insert(L, -2);
			LuaDLL.lua_settable(L, -3);
		}
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_touchCount(System.IntPtr L)
	{
		LuaDLL.lua_pushinteger(L, UnityEngine.Input.touchCount);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_eatKeyPressOnTextFieldFocus(System.IntPtr L)
	{
		LuaDLL.lua_pushboolean(L, UnityEngine.Input.eatKeyPressOnTextFieldFocus);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_eatKeyPressOnTextFieldFocus(System.IntPtr L)
	{
		 UnityEngine.Input.eatKeyPressOnTextFieldFocus = LuaDLL.lua_toboolean(L, 1);
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_touchSupported(System.IntPtr L)
	{
		LuaDLL.lua_pushboolean(L, UnityEngine.Input.touchSupported);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_multiTouchEnabled(System.IntPtr L)
	{
		LuaDLL.lua_pushboolean(L, UnityEngine.Input.multiTouchEnabled);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_multiTouchEnabled(System.IntPtr L)
	{
		 UnityEngine.Input.multiTouchEnabled = LuaDLL.lua_toboolean(L, 1);
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_compass(System.IntPtr L)
	{
		// Handled like get_gyro: a missing compass still pushes one value, made from null and an
		// empty class name.
		if (UnityEngine.Input.compass == null)
		{
			LuaStatic.addGameObject2Lua(L, null, string.Empty);
		}
		else
		{
			LuaStatic.addGameObject2Lua(L, UnityEngine.Input.compass, "Compass");
		}
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_deviceOrientation(System.IntPtr L)
	{
		// The enum is pushed as its underlying integer, so Lua compares against numeric
		// DeviceOrientation values rather than names.
		LuaDLL.lua_pushinteger(L, (int)UnityEngine.Input.deviceOrientation);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_imeCompositionMode(System.IntPtr L)
	{
		LuaDLL.lua_pushinteger(L, (int)UnityEngine.Input.imeCompositionMode);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_imeCompositionMode(System.IntPtr L)
	{
		 // The Lua integer is cast straight to IMECompositionMode with no range check, so Lua has
		 // to pass one of the enum's numeric values.
		 UnityEngine.Input.imeCompositionMode = (IMECompositionMode)LuaDLL.lua_tointeger(L, 1);
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_compositionString(System.IntPtr L)
	{
		LuaDLL.lua_pushstring(L, UnityEngine.Input.compositionString);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_imeIsSelected(System.IntPtr L)
	{
		LuaDLL.lua_pushboolean(L, UnityEngine.Input.imeIsSelected);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_compositionCursorPos(System.IntPtr L)
	{
		// Passed as a Vector2 here, unlike the Vector3 getters, so it uses the Vector2 writer.
		LuaStatic.WriteVector2ToLua(L, UnityEngine.Input.compositionCursorPos);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_compositionCursorPos(System.IntPtr L)
	{
		UnityEngine.Vector2 v;
		
		v = new Vector2();
		// The Vector2 is read from stack slot 1, the first Lua argument; the new Vector2()
		// assigned just before is overwritten.
		v = LuaStatic.ReadVector2FromLua(L, 1);
		UnityEngine.Input.compositionCursorPos = v;
		
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetAxis(System.IntPtr L)
	{
		string a = null;
		// The axis name is the first Lua argument, converted with lua_tostring before it is handed
		// to Unity.
		a = LuaDLL.lua_tostring(L, 1);
		float o = UnityEngine.Input.GetAxis(a);
		LuaDLL.lua_pushnumber(L, o);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetAxisRaw(System.IntPtr L)
	{
		string a = null;
		a = LuaDLL.lua_tostring(L, 1);
		float o = UnityEngine.Input.GetAxisRaw(a);
		LuaDLL.lua_pushnumber(L, o);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetButton(System.IntPtr L)
	{
		string a = null;
		a = LuaDLL.lua_tostring(L, 1);
		// GetButton, GetButtonDown and GetButtonUp all take the button name from slot 1 and push a
		// single boolean.
		bool o = UnityEngine.Input.GetButton(a);
		LuaDLL.lua_pushboolean(L, o);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetButtonDown(System.IntPtr L)
	{
		string a = null;
		a = LuaDLL.lua_tostring(L, 1);
		bool o = UnityEngine.Input.GetButtonDown(a);
		LuaDLL.lua_pushboolean(L, o);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetButtonUp(System.IntPtr L)
	{
		string a = null;
		a = LuaDLL.lua_tostring(L, 1);
		bool o = UnityEngine.Input.GetButtonUp(a);
		LuaDLL.lua_pushboolean(L, o);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetKey(System.IntPtr L)
	{
		string a = null;
		a = LuaDLL.lua_tostring(L, 1);
		// This is the string-named key overload. Lua has no overloading, so the KeyCode overload
		// is registered separately as GetKey_2.
		bool o = UnityEngine.Input.GetKey(a);
		LuaDLL.lua_pushboolean(L, o);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetKey_2(System.IntPtr L)
	{
		UnityEngine.KeyCode a = default(KeyCode);
		// The _2 variants read the key as an integer and cast it to KeyCode, so Lua passes the
		// enum's numeric value instead of a key name.
		a = (KeyCode)LuaDLL.lua_tointeger(L, 1);
		bool o = UnityEngine.Input.GetKey(a);
		LuaDLL.lua_pushboolean(L, o);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetKeyDown(System.IntPtr L)
	{
		string a = null;
		a = LuaDLL.lua_tostring(L, 1);
		bool o = UnityEngine.Input.GetKeyDown(a);
		LuaDLL.lua_pushboolean(L, o);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetKeyDown_2(System.IntPtr L)
	{
		UnityEngine.KeyCode a = default(KeyCode);
		a = (KeyCode)LuaDLL.lua_tointeger(L, 1);
		bool o = UnityEngine.Input.GetKeyDown(a);
		LuaDLL.lua_pushboolean(L, o);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetKeyUp(System.IntPtr L)
	{
		string a = null;
		a = LuaDLL.lua_tostring(L, 1);
		bool o = UnityEngine.Input.GetKeyUp(a);
		LuaDLL.lua_pushboolean(L, o);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetKeyUp_2(System.IntPtr L)
	{
		UnityEngine.KeyCode a = default(KeyCode);
		a = (KeyCode)LuaDLL.lua_tointeger(L, 1);
		bool o = UnityEngine.Input.GetKeyUp(a);
		LuaDLL.lua_pushboolean(L, o);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetJoystickNames(System.IntPtr L)
	{
		// Names are copied into a Lua array with keys starting at 1, using the same push, insert
		// and settable sequence as the table getters above.
		string[] o = UnityEngine.Input.GetJoystickNames();
		int i = 0;
		
		LuaDLL.lua_newtable(L);
		foreach(string item in o)
		{
			LuaDLL.lua_pushstring(L, item);
			i ++;
			LuaDLL.lua_pushnumber(L, i);
			LuaDLL.lua_insert(L, -2);
			LuaDLL.lua_settable(L, -3);
		}
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetMouseButton(System.IntPtr L)
	{
		int a = 0;
		// The mouse button index comes from the first Lua argument as an integer and is passed to
		// Unity as it is.
		a = LuaDLL.lua_tointeger(L, 1);
		bool o = UnityEngine.Input.GetMouseButton(a);
		LuaDLL.lua_pushboolean(L, o);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetMouseButtonDown(System.IntPtr L)
	{
		int a = 0;
		a = LuaDLL.lua_tointeger(L, 1);
		bool o = UnityEngine.Input.GetMouseButtonDown(a);
		LuaDLL.lua_pushboolean(L, o);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetMouseButtonUp(System.IntPtr L)
	{
		int a = 0;
		a = LuaDLL.lua_tointeger(L, 1);
		bool o = UnityEngine.Input.GetMouseButtonUp(a);
		LuaDLL.lua_pushboolean(L, o);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ResetInputAxes(System.IntPtr L)
	{
		// Pushes no result, so it returns 0.
		UnityEngine.Input.ResetInputAxes();
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetAccelerationEvent(System.IntPtr L)
	{
		int a = 0;
		a = LuaDLL.lua_tointeger(L, 1);
		AccelerationEvent o = UnityEngine.Input.GetAccelerationEvent(a);
		// The wrapper's class name defaults to the runtime type name ("AccelerationEvent"). A
		// string in slot 2 replaces it, so Lua can choose which class the wrapped value is exposed
		// as.
		string className = o.GetType().Name;
		if(LuaDLL.lua_isstring(L, 2))
		{
			className = LuaDLL.lua_tostring(L, 2);
		}
		LuaStatic.addGameObject2Lua(L, o, className);

		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetTouch(System.IntPtr L)
	{
		int a = 0;
		a = LuaDLL.lua_tointeger(L, 1);
		// The touch index comes from slot 1. As in GetAccelerationEvent, the class name defaults
		// to "Touch" unless a string is passed as the second argument.
		Touch o = UnityEngine.Input.GetTouch(a);
		string className = o.GetType().Name;
		if(LuaDLL.lua_isstring(L, 2))
		{
			className = LuaDLL.lua_tostring(L, 2);
		}
		LuaStatic.addGameObject2Lua(L, o, className);

		return 1;
	}
	static public void Register(System.IntPtr L)
	{
		// Builds the function table T. Each pushstdcallcfunction/setfield pair leaves T on top, so
		// every setfield targets index -2 and stores one callback under its C# name.
		LuaDLL.lua_newtable(L);
		LuaDLL.lua_pushstdcallcfunction(L, get_compensateSensors);
		LuaDLL.lua_setfield(L, -2, "get_compensateSensors");
		
		LuaDLL.lua_pushstdcallcfunction(L, set_compensateSensors);
		LuaDLL.lua_setfield(L, -2, "set_compensateSensors");
		
		LuaDLL.lua_pushstdcallcfunction(L, get_isGyroAvailable);
		LuaDLL.lua_setfield(L, -2, "get_isGyroAvailable");
		
		LuaDLL.lua_pushstdcallcfunction(L, get_gyro);
		LuaDLL.lua_setfield(L, -2, "get_gyro");
		
		LuaDLL.lua_pushstdcallcfunction(L, get_mousePosition);
		LuaDLL.lua_setfield(L, -2, "get_mousePosition");
		
		LuaDLL.lua_pushstdcallcfunction(L, get_mouseScrollDelta);
		LuaDLL.lua_setfield(L, -2, "get_mouseScrollDelta");
		
		LuaDLL.lua_pushstdcallcfunction(L, get_mousePresent);
		LuaDLL.lua_setfield(L, -2, "get_mousePresent");
		
		LuaDLL.lua_pushstdcallcfunction(L, get_simulateMouseWithTouches);
		LuaDLL.lua_setfield(L, -2, "get_simulateMouseWithTouches");
		
		LuaDLL.lua_pushstdcallcfunction(L, set_simulateMouseWithTouches);
		LuaDLL.lua_setfield(L, -2, "set_simulateMouseWithTouches");
		
		LuaDLL.lua_pushstdcallcfunction(L, get_anyKey);
		LuaDLL.lua_setfield(L, -2, "get_anyKey");
		
		LuaDLL.lua_pushstdcallcfunction(L, get_anyKeyDown);
		LuaDLL.lua_setfield(L, -2, "get_anyKeyDown");
		
		LuaDLL.lua_pushstdcallcfunction(L, get_inputString);
		LuaDLL.lua_setfield(L, -2, "get_inputString");
		
		LuaDLL.lua_pushstdcallcfunction(L, get_acceleration);
		LuaDLL.lua_setfield(L, -2, "get_acceleration");
		
		LuaDLL.lua_pushstdcallcfunction(L, get_accelerationEvents);
		LuaDLL.lua_setfield(L, -2, "get_accelerationEvents");
		
		LuaDLL.lua_pushstdcallcfunction(L, get_accelerationEventCount);
		LuaDLL.lua_setfield(L, -2, "get_accelerationEventCount");
		
		LuaDLL.lua_pushstdcallcfunction(L, get_touches);
		LuaDLL.lua_setfield(L, -2, "get_touches");
		
		LuaDLL.lua_pushstdcallcfunction(L, get_touchCount);
		LuaDLL.lua_setfield(L, -2, "get_touchCount");
		
		LuaDLL.lua_pushstdcallcfunction(L, get_eatKeyPressOnTextFieldFocus);
		LuaDLL.lua_setfield(L, -2, "get_eatKeyPressOnTextFieldFocus");
		
		LuaDLL.lua_pushstdcallcfunction(L, set_eatKeyPressOnTextFieldFocus);
		LuaDLL.lua_setfield(L, -2, "set_eatKeyPressOnTextFieldFocus");
		
		LuaDLL.lua_pushstdcallcfunction(L, get_touchSupported);
		LuaDLL.lua_setfield(L, -2, "get_touchSupported");
		
		LuaDLL.lua_pushstdcallcfunction(L, get_multiTouchEnabled);
		LuaDLL.lua_setfield(L, -2, "get_multiTouchEnabled");
		
		LuaDLL.lua_pushstdcallcfunction(L, set_multiTouchEnabled);
		LuaDLL.lua_setfield(L, -2, "set_multiTouchEnabled");
		
		LuaDLL.lua_pushstdcallcfunction(L, get_compass);
		LuaDLL.lua_setfield(L, -2, "get_compass");
		
		LuaDLL.lua_pushstdcallcfunction(L, get_deviceOrientation);
		LuaDLL.lua_setfield(L, -2, "get_deviceOrientation");
		
		LuaDLL.lua_pushstdcallcfunction(L, get_imeCompositionMode);
		LuaDLL.lua_setfield(L, -2, "get_imeCompositionMode");
		
		LuaDLL.lua_pushstdcallcfunction(L, set_imeCompositionMode);
		LuaDLL.lua_setfield(L, -2, "set_imeCompositionMode");
		
		LuaDLL.lua_pushstdcallcfunction(L, get_compositionString);
		LuaDLL.lua_setfield(L, -2, "get_compositionString");
		
		LuaDLL.lua_pushstdcallcfunction(L, get_imeIsSelected);
		LuaDLL.lua_setfield(L, -2, "get_imeIsSelected");
		
		LuaDLL.lua_pushstdcallcfunction(L, get_compositionCursorPos);
		LuaDLL.lua_setfield(L, -2, "get_compositionCursorPos");
		
		LuaDLL.lua_pushstdcallcfunction(L, set_compositionCursorPos);
		LuaDLL.lua_setfield(L, -2, "set_compositionCursorPos");
		
		LuaDLL.lua_pushstdcallcfunction(L, GetAxis);
		LuaDLL.lua_setfield(L, -2, "GetAxis");
		
		LuaDLL.lua_pushstdcallcfunction(L, GetAxisRaw);
		LuaDLL.lua_setfield(L, -2, "GetAxisRaw");
		
		LuaDLL.lua_pushstdcallcfunction(L, GetButton);
		LuaDLL.lua_setfield(L, -2, "GetButton");
		
		LuaDLL.lua_pushstdcallcfunction(L, GetButtonDown);
		LuaDLL.lua_setfield(L, -2, "GetButtonDown");
		
		LuaDLL.lua_pushstdcallcfunction(L, GetButtonUp);
		LuaDLL.lua_setfield(L, -2, "GetButtonUp");
		
		LuaDLL.lua_pushstdcallcfunction(L, GetKey);
		LuaDLL.lua_setfield(L, -2, "GetKey");
		
		LuaDLL.lua_pushstdcallcfunction(L, GetKey_2);
		LuaDLL.lua_setfield(L, -2, "GetKey_2");
		
		LuaDLL.lua_pushstdcallcfunction(L, GetKeyDown);
		LuaDLL.lua_setfield(L, -2, "GetKeyDown");
		
		LuaDLL.lua_pushstdcallcfunction(L, GetKeyDown_2);
		LuaDLL.lua_setfield(L, -2, "GetKeyDown_2");
		
		LuaDLL.lua_pushstdcallcfunction(L, GetKeyUp);
		LuaDLL.lua_setfield(L, -2, "GetKeyUp");
		
		LuaDLL.lua_pushstdcallcfunction(L, GetKeyUp_2);
		LuaDLL.lua_setfield(L, -2, "GetKeyUp_2");
		
		LuaDLL.lua_pushstdcallcfunction(L, GetJoystickNames);
		LuaDLL.lua_setfield(L, -2, "GetJoystickNames");
		
		LuaDLL.lua_pushstdcallcfunction(L, GetMouseButton);
		LuaDLL.lua_setfield(L, -2, "GetMouseButton");
		
		LuaDLL.lua_pushstdcallcfunction(L, GetMouseButtonDown);
		LuaDLL.lua_setfield(L, -2, "GetMouseButtonDown");
		
		LuaDLL.lua_pushstdcallcfunction(L, GetMouseButtonUp);
		LuaDLL.lua_setfield(L, -2, "GetMouseButtonUp");
		
		LuaDLL.lua_pushstdcallcfunction(L, ResetInputAxes);
		LuaDLL.lua_setfield(L, -2, "ResetInputAxes");
		
		LuaDLL.lua_pushstdcallcfunction(L, GetAccelerationEvent);
		LuaDLL.lua_setfield(L, -2, "GetAccelerationEvent");
		
		LuaDLL.lua_pushstdcallcfunction(L, GetTouch);
		LuaDLL.lua_setfield(L, -2, "GetTouch");
		
		// Lua sees LuaStatic.removeGameObjectFrameCache under the key "unbind" instead of its C#
		// name.
		LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
		LuaDLL.lua_setfield(L, -2, "unbind");
		// T is duplicated so that setglobal can take one copy as mtInput while the other stays on
		// the stack for the next step.
		LuaDLL.lua_pushvalue(L, -1);
		LuaDLL.lua_setglobal(L, "mtInput");
		// Builds a second table P and sets P.__index = T (pushvalue -2 fetches T from beneath P).
		// P is then stored as mtpInput, and the final pop removes the last copy of T, leaving the
		// stack as it was on entry.
		LuaDLL.lua_newtable(L);
		LuaDLL.lua_pushvalue(L, -2);
		LuaDLL.lua_setfield(L, -2, "__index");
		LuaDLL.lua_setglobal(L, "mtpInput");
		LuaDLL.lua_pop(L, 1);
	}
	
	static public void SetMtLink(System.IntPtr L)
	{
		// Stack after the next lines: [mtInput, M, C], where M is a new table with name = "Input"
		// and __gc = LuaStatic.GameObjectGC, and C is an empty table.
		LuaDLL.lua_getglobal(L, "mtInput");
		LuaDLL.lua_newtable(L);
		LuaDLL.lua_pushstring(L, "Input");
		LuaDLL.lua_setfield(L, -2, "name");
		LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
		LuaDLL.lua_setfield(L, -2, "__gc");
		LuaDLL.lua_newtable(L);
		
		// With createcstable pushed, each pushvalue(-4) reaches three slots below the top. Because
		// every push shifts the stack, the three calls copy mtInput, then M, then C, so
		// createcstable is called as createcstable(mtInput, M, C) and its results are discarded.
		LuaDLL.lua_getglobal(L, "createcstable");
		LuaDLL.lua_pushvalue(L, -4);
		LuaDLL.lua_pushvalue(L, -4);
		LuaDLL.lua_pushvalue(L, -4);
		LuaDLL.lua_pcall(L, 3, 0, 0);
		// lua_setmetatable pops C and makes it M's metatable. setglobal then pops M and stores it
		// as the global Input, and the last pop removes mtInput.
		LuaDLL.lua_setmetatable(L, -2);
		LuaDLL.lua_setglobal(L, "Input");
		LuaDLL.lua_pop(L,1);
	}
}
}
