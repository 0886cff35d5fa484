/*
 * Exposes UnityEngine.Shader to Lua through static callbacks. Each callback reads its arguments
 * from the Lua stack by position, calls the matching Shader member, pushes any result back and
 * returns how many values it pushed. Instance members take the Shader userdata in slot 1 and
 * resolve it with Funcs.GetObj, while static members start their arguments at slot 1. Register
 * must run first: it gathers the callbacks into one method table, publishes it as mtShader and
 * wraps it as the __index of mtpShader. SetMtLink then reads mtShader back, chains it to mtpObject
 * and builds the global Shader table, so it needs Register, mtpObject and createcstable to be in
 * place already.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;

namespace LuaInterface
{

public class LuaShader
{
	/// <summary>
	/// Same dictionary instance as LuaStatic.objs, keyed by a userdata address widened to Int64;
	/// get_isnil reads it to map a Lua handle back to its C# object.
	/// </summary>
	static public  readonly Dictionary<Int64, object> objs = LuaStatic.objs;
	//bool get_isSupported
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static public int get_isSupported(IntPtr L)
	{
		// Slot 1 is the receiver; the as-cast yields null both when the lookup finds nothing and
		// when the object is not a Shader, and either case takes the error path below.
		Shader self = Funcs.GetObj(L, 1) as Shader;
		if (self == null)
		{
			// Raises a Lua error with a traceback message instead of reading from a null Shader.
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		LuaDLL.lua_pushboolean(L, self.isSupported);
		// Returns 1 because exactly one value, the boolean, was pushed for Lua to receive.
		return 1;
	}


	//int get_maximumLOD
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static public int get_maximumLOD(IntPtr L)
	{
		Shader self = Funcs.GetObj(L, 1) as Shader;
		if (self == null)
		{
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		LuaDLL.lua_pushinteger(L, self.maximumLOD);
		return 1;
	}


	//void set_maximumLOD
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static public int set_maximumLOD(IntPtr L)
	{
		Shader self = Funcs.GetObj(L, 1) as Shader;
		if (self == null)
		{
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		// Slot 2 holds the new value; setters push nothing, so they return 0.
		self.maximumLOD = (Int32)LuaDLL.lua_tointeger(L, 2);
		return 0;
	}


	//[static] int get_globalMaximumLOD
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static public int get_globalMaximumLOD(IntPtr L)
	{
		LuaDLL.lua_pushinteger(L, Shader.globalMaximumLOD);
		return 1;
	}


	//[static] void set_globalMaximumLOD
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static public int set_globalMaximumLOD(IntPtr L)
	{
		// Static setter, so there is no receiver and the value sits in slot 1, not slot 2.
		Shader.globalMaximumLOD = (Int32)LuaDLL.lua_tointeger(L, 1);
		return 0;
	}


	//int get_renderQueue
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static public int get_renderQueue(IntPtr L)
	{
		Shader self = Funcs.GetObj(L, 1) as Shader;
		if (self == null)
		{
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		LuaDLL.lua_pushinteger(L, self.renderQueue);
		return 1;
	}


	//[static] Shader Find(string name)
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static public int Find(IntPtr L)
	{
		String arg0 = null;
		arg0 = LuaDLL.lua_tostring(L, 1);
		Shader obj = Shader.Find(arg0);
		// Lua metatable name for the wrapper: the object's runtime type name by default, replaced
		// by slot 2 when the caller passes a string there.
		string metaname = obj == null ? string.Empty : obj.GetType().Name;
		if (LuaDLL.lua_isstring(L, 2))
		{
			metaname = LuaDLL.lua_tostring(L, 2);
		}

		// Both branches hand off to addGameObject2Lua and the method reports one result either
		// way; a shader that was not found goes through with an empty metatable name.
		if (obj == null)
		{
			LuaStatic.addGameObject2Lua(L, null, string.Empty);
		}
		else
		{
			LuaStatic.addGameObject2Lua(L, obj, metaname);
		}

		return 1;
	}


	//[static] void EnableKeyword(string keyword)
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static public int EnableKeyword(IntPtr L)
	{
		String arg0 = null;
		arg0 = LuaDLL.lua_tostring(L, 1);
		Shader.EnableKeyword(arg0);
		return 0;
	}


	//[static] void DisableKeyword(string keyword)
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static public int DisableKeyword(IntPtr L)
	{
		String arg0 = null;
		arg0 = LuaDLL.lua_tostring(L, 1);
		Shader.DisableKeyword(arg0);
		return 0;
	}


	//[static] void SetGlobalColor(string name, Color value)
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static public int SetGlobalColor(IntPtr L)
	{
		String arg0 = null;
		arg0 = LuaDLL.lua_tostring(L, 1);
		Color arg1 = new Color();
		// A nil slot 2 keeps the default Color, all four components zero, instead of attempting
		// the cast; any other value must unbox to Color or the cast throws.
		if (!LuaDLL.lua_isnil(L, 2))
		{
			arg1 = (Color)Funcs.GetObj(L, 2);
		}
		else
		{
			arg1 = new Color();
		}
		Shader.SetGlobalColor(arg0, arg1);
		return 0;
	}


	//[static] void SetGlobalColor(int nameID, Color value)
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static public int SetGlobalColor_2(IntPtr L)
	{
		// Overload keyed by the integer property ID from PropertyToID instead of the name;
		// Register exposes it under the _2 suffix because the table holds one function per name.
		Int32 arg0 = 0;
		arg0 = (Int32)LuaDLL.lua_tointeger(L, 1);
		Color arg1 = new Color();
		if (!LuaDLL.lua_isnil(L, 2))
		{
			arg1 = (Color)Funcs.GetObj(L, 2);
		}
		else
		{
			arg1 = new Color();
		}
		Shader.SetGlobalColor(arg0, arg1);
		return 0;
	}


	//[static] void SetGlobalVector(string name, Vector4 value)
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static public int SetGlobalVector(IntPtr L)
	{
		String arg0 = null;
		arg0 = LuaDLL.lua_tostring(L, 1);
		Vector4 arg1 = new Vector4();
		Vector4 arg1_origin = new Vector4();
		// Unlike the color, texture and matrix setters there is no nil check here, so how a nil or
		// malformed vector is handled is left to ReadVector4FromLua.
		arg1_origin = LuaStatic.ReadVector4FromLua(L, 2);
		arg1 = arg1_origin;

		Shader.SetGlobalVector(arg0, arg1);
		return 0;
	}


	//[static] void SetGlobalVector(int nameID, Vector4 value)
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static public int SetGlobalVector_2(IntPtr L)
	{
		Int32 arg0 = 0;
		arg0 = (Int32)LuaDLL.lua_tointeger(L, 1);
		Vector4 arg1 = new Vector4();
		Vector4 arg1_origin = new Vector4();
		arg1_origin = LuaStatic.ReadVector4FromLua(L, 2);
		arg1 = arg1_origin;

		Shader.SetGlobalVector(arg0, arg1);
		return 0;
	}


	//[static] void SetGlobalFloat(string name, float value)
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static public int SetGlobalFloat(IntPtr L)
	{
		String arg0 = null;
		arg0 = LuaDLL.lua_tostring(L, 1);
		float arg1 = 0;
		// lua_tonumber yields a double, which is narrowed to float for the Shader call.
		arg1 = (float)LuaDLL.lua_tonumber(L, 2);
		Shader.SetGlobalFloat(arg0, arg1);
		return 0;
	}


	//[static] void SetGlobalFloat(int nameID, float value)
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static public int SetGlobalFloat_2(IntPtr L)
	{
		Int32 arg0 = 0;
		arg0 = (Int32)LuaDLL.lua_tointeger(L, 1);
		float arg1 = 0;
		arg1 = (float)LuaDLL.lua_tonumber(L, 2);
		Shader.SetGlobalFloat(arg0, arg1);
		return 0;
	}


	//[static] void SetGlobalInt(string name, int value)
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static public int SetGlobalInt(IntPtr L)
	{
		String arg0 = null;
		arg0 = LuaDLL.lua_tostring(L, 1);
		Int32 arg1 = 0;
		arg1 = (Int32)LuaDLL.lua_tointeger(L, 2);
		Shader.SetGlobalInt(arg0, arg1);
		return 0;
	}


	//[static] void SetGlobalInt(int nameID, int value)
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static public int SetGlobalInt_2(IntPtr L)
	{
		Int32 arg0 = 0;
		arg0 = (Int32)LuaDLL.lua_tointeger(L, 1);
		Int32 arg1 = 0;
		arg1 = (Int32)LuaDLL.lua_tointeger(L, 2);
		Shader.SetGlobalInt(arg0, arg1);
		return 0;
	}


	//[static] void SetGlobalTexture(string name, Texture value)
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static public int SetGlobalTexture(IntPtr L)
	{
		String arg0 = null;
		arg0 = LuaDLL.lua_tostring(L, 1);
		Texture arg1 = null;
		if (!LuaDLL.lua_isnil(L, 2))
		{
			// Nil maps to a null Texture, which is passed on to Shader.SetGlobalTexture as is.
			arg1 = (Texture)Funcs.GetObj(L, 2);
		}
		else
		{
			arg1 = null;
		}
		Shader.SetGlobalTexture(arg0, arg1);
		return 0;
	}


	//[static] void SetGlobalTexture(int nameID, Texture value)
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static public int SetGlobalTexture_2(IntPtr L)
	{
		Int32 arg0 = 0;
		arg0 = (Int32)LuaDLL.lua_tointeger(L, 1);
		Texture arg1 = null;
		if (!LuaDLL.lua_isnil(L, 2))
		{
			arg1 = (Texture)Funcs.GetObj(L, 2);
		}
		else
		{
			arg1 = null;
		}
		Shader.SetGlobalTexture(arg0, arg1);
		return 0;
	}


	//[static] void SetGlobalMatrix(string name, Matrix4x4 value)
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static public int SetGlobalMatrix(IntPtr L)
	{
		String arg0 = null;
		arg0 = LuaDLL.lua_tostring(L, 1);
		Matrix4x4 arg1 = new Matrix4x4();
		// A nil slot 2 leaves new Matrix4x4(), whose sixteen entries are all zero, so it is the
		// zero matrix and not the identity.
		if (!LuaDLL.lua_isnil(L, 2))
		{
			arg1 = (Matrix4x4)Funcs.GetObj(L, 2);
		}
		else
		{
			arg1 = new Matrix4x4();
		}
		Shader.SetGlobalMatrix(arg0, arg1);
		return 0;
	}


	//[static] void SetGlobalMatrix(int nameID, Matrix4x4 value)
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static public int SetGlobalMatrix_2(IntPtr L)
	{
		Int32 arg0 = 0;
		arg0 = (Int32)LuaDLL.lua_tointeger(L, 1);
		Matrix4x4 arg1 = new Matrix4x4();
		if (!LuaDLL.lua_isnil(L, 2))
		{
			arg1 = (Matrix4x4)Funcs.GetObj(L, 2);
		}
		else
		{
			arg1 = new Matrix4x4();
		}
		Shader.SetGlobalMatrix(arg0, arg1);
		return 0;
	}


	//[static] void SetGlobalTexGenMode(string propertyName, TexGenMode mode)
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static public int SetGlobalTexGenMode(IntPtr L)
	{
		String arg0 = null;
		arg0 = LuaDLL.lua_tostring(L, 1);
		TexGenMode arg1 = 0;
		// The integer is cast straight to the enum with no range check, so a value outside
		// TexGenMode's defined members is passed on unchanged.
		arg1 = (TexGenMode)LuaDLL.lua_tointeger(L, 2);
		Shader.SetGlobalTexGenMode(arg0, arg1);
		return 0;
	}


	//[static] void SetGlobalTextureMatrixName(string name, string matrixName)
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static public int SetGlobalTextureMatrixName(IntPtr L)
	{
		String arg0 = null;
		arg0 = LuaDLL.lua_tostring(L, 1);
		String arg1 = null;
		arg1 = LuaDLL.lua_tostring(L, 2);
		Shader.SetGlobalTextureMatrixName(arg0, arg1);
		return 0;
	}


	//[static] void SetGlobalBuffer(string name, ComputeBuffer value)
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static public int SetGlobalBuffer(IntPtr L)
	{
		String arg0 = null;
		arg0 = LuaDLL.lua_tostring(L, 1);
		ComputeBuffer arg1 = null;
		if (!LuaDLL.lua_isnil(L, 2))
		{
			arg1 = (ComputeBuffer)Funcs.GetObj(L, 2);
		}
		else
		{
			arg1 = null;
		}
		Shader.SetGlobalBuffer(arg0, arg1);
		return 0;
	}


	//[static] int PropertyToID(string name)
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static public int PropertyToID(IntPtr L)
	{
		String arg0 = null;
		arg0 = LuaDLL.lua_tostring(L, 1);
		// The returned ID is the value the _2 overloads expect in slot 1.
		Int32 obj = Shader.PropertyToID(arg0);
		LuaDLL.lua_pushinteger(L, obj);
		return 1;
	}


	//[static] void WarmupAllShaders()
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static public int WarmupAllShaders(IntPtr L)
	{
		Shader.WarmupAllShaders();
		return 0;
	}


	//bool get_isnil(Shader self)
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static public int get_isnil(IntPtr L)
	{
		// Takes the raw userdata address in slot 1 and uses it as the objs key directly, bypassing
		// Funcs.GetObj.
		IntPtr par1 = LuaDLL.lua_touserdata(L, 1);
		Shader self = null;
		object obj = null;

		// A handle with no entry counts as nil and pushes true; a found entry is compared with
		// null through UnityEngine.Object equality, so a destroyed Shader also reports true.
		if (objs.TryGetValue(par1.ToInt64(), out obj))
		{
			self = (Shader)obj;
			LuaDLL.lua_pushboolean(L, self == null);
		}
		else
		{
			LuaDLL.lua_pushboolean(L, true);
		}
		return 1;
	}


	static public void Register(IntPtr L)
	{
		// The method table stays just below the top while each push/setfield pair adds one entry;
		// index -2 reaches the table because the function just pushed sits at -1.
		LuaDLL.lua_newtable(L);
		LuaDLL.lua_pushstdcallcfunction(L, get_isSupported);
		LuaDLL.lua_setfield(L, -2, "get_isSupported");
		LuaDLL.lua_pushstdcallcfunction(L, get_maximumLOD);
		LuaDLL.lua_setfield(L, -2, "get_maximumLOD");
		LuaDLL.lua_pushstdcallcfunction(L, set_maximumLOD);
		LuaDLL.lua_setfield(L, -2, "set_maximumLOD");
		LuaDLL.lua_pushstdcallcfunction(L, get_globalMaximumLOD);
		LuaDLL.lua_setfield(L, -2, "get_globalMaximumLOD");
		LuaDLL.lua_pushstdcallcfunction(L, set_globalMaximumLOD);
		LuaDLL.lua_setfield(L, -2, "set_globalMaximumLOD");
		LuaDLL.lua_pushstdcallcfunction(L, get_renderQueue);
		LuaDLL.lua_setfield(L, -2, "get_renderQueue");
		LuaDLL.lua_pushstdcallcfunction(L, Find);
		LuaDLL.lua_setfield(L, -2, "Find");
		LuaDLL.lua_pushstdcallcfunction(L, EnableKeyword);
		LuaDLL.lua_setfield(L, -2, "EnableKeyword");
		LuaDLL.lua_pushstdcallcfunction(L, DisableKeyword);
		LuaDLL.lua_setfield(L, -2, "DisableKeyword");
		LuaDLL.lua_pushstdcallcfunction(L, SetGlobalColor);
		LuaDLL.lua_setfield(L, -2, "SetGlobalColor");
		LuaDLL.lua_pushstdcallcfunction(L, SetGlobalColor_2);
		LuaDLL.lua_setfield(L, -2, "SetGlobalColor_2");
		LuaDLL.lua_pushstdcallcfunction(L, SetGlobalVector);
		LuaDLL.lua_setfield(L, -2, "SetGlobalVector");
		LuaDLL.lua_pushstdcallcfunction(L, SetGlobalVector_2);
		LuaDLL.lua_setfield(L, -2, "SetGlobalVector_2");
		LuaDLL.lua_pushstdcallcfunction(L, SetGlobalFloat);
		LuaDLL.lua_setfield(L, -2, "SetGlobalFloat");
		LuaDLL.lua_pushstdcallcfunction(L, SetGlobalFloat_2);
		LuaDLL.lua_setfield(L, -2, "SetGlobalFloat_2");
		LuaDLL.lua_pushstdcallcfunction(L, SetGlobalInt);
		LuaDLL.lua_setfield(L, -2, "SetGlobalInt");
		LuaDLL.lua_pushstdcallcfunction(L, SetGlobalInt_2);
		LuaDLL.lua_setfield(L, -2, "SetGlobalInt_2");
		LuaDLL.lua_pushstdcallcfunction(L, SetGlobalTexture);
		LuaDLL.lua_setfield(L, -2, "SetGlobalTexture");
		LuaDLL.lua_pushstdcallcfunction(L, SetGlobalTexture_2);
		LuaDLL.lua_setfield(L, -2, "SetGlobalTexture_2");
		LuaDLL.lua_pushstdcallcfunction(L, SetGlobalMatrix);
		LuaDLL.lua_setfield(L, -2, "SetGlobalMatrix");
		LuaDLL.lua_pushstdcallcfunction(L, SetGlobalMatrix_2);
		LuaDLL.lua_setfield(L, -2, "SetGlobalMatrix_2");
		LuaDLL.lua_pushstdcallcfunction(L, SetGlobalTexGenMode);
		LuaDLL.lua_setfield(L, -2, "SetGlobalTexGenMode");
		LuaDLL.lua_pushstdcallcfunction(L, SetGlobalTextureMatrixName);
		LuaDLL.lua_setfield(L, -2, "SetGlobalTextureMatrixName");
		LuaDLL.lua_pushstdcallcfunction(L, SetGlobalBuffer);
		LuaDLL.lua_setfield(L, -2, "SetGlobalBuffer");
		LuaDLL.lua_pushstdcallcfunction(L, PropertyToID);
		LuaDLL.lua_setfield(L, -2, "PropertyToID");
		LuaDLL.lua_pushstdcallcfunction(L, WarmupAllShaders);
		LuaDLL.lua_setfield(L, -2, "WarmupAllShaders");
		LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
		LuaDLL.lua_setfield(L, -2, "get_isnil");
		// unbind maps to LuaStatic.removeGameObjectFrameCache rather than to a Shader member.
		LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
		LuaDLL.lua_setfield(L, -2, "unbind");
		// Duplicates the table so setglobal consumes the copy and the original stays available for
		// the __index wrapper below.
		LuaDLL.lua_pushvalue(L, -1);
		LuaDLL.lua_setglobal(L, "mtShader");
		// mtpShader is a fresh table whose __index is mtShader, so lookups through mtpShader fall
		// back to these callbacks.
		LuaDLL.lua_newtable(L);
		LuaDLL.lua_pushvalue(L, -2);
		LuaDLL.lua_setfield(L, -2, "__index");
		LuaDLL.lua_setglobal(L, "mtpShader");
		// Pops the remaining method table, leaving the stack as it was on entry.
		LuaDLL.lua_pop(L, 1);
	}

	static public void SetMtLink(IntPtr L)
	{
		// mtpObject becomes the metatable of mtShader, so names not found in mtShader are looked
		// up through mtpObject.
		LuaDLL.lua_getglobal(L, "mtShader");
		LuaDLL.lua_getglobal(L, "mtpObject");
		LuaDLL.lua_setmetatable(L, -2);


		// Second table, which carries the type name and a __gc handler; it is the value that ends
		// up in the global Shader.
		LuaDLL.lua_newtable(L);
		LuaDLL.lua_pushstring(L, "Shader");
		LuaDLL.lua_setfield(L, -2, "name");
		LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
		LuaDLL.lua_setfield(L, -2, "__gc");


		// Third table, passed to createcstable. With the stack at mtShader, name table, new table
		// and function, each pushvalue(L, -4) reaches past the copies already pushed, so the call
		// receives mtShader, the name table and the new table in that order, and returns nothing.
		LuaDLL.lua_newtable(L);
		LuaDLL.lua_getglobal(L, "createcstable");
		LuaDLL.lua_pushvalue(L, -4);
		LuaDLL.lua_pushvalue(L, -4);
		LuaDLL.lua_pushvalue(L, -4);
		LuaDLL.lua_pcall(L, 3, 0, 0);
		// The stack is back to mtShader, name table, new table; the new table becomes the
		// metatable of the name table, and setglobal then stores the name table as Shader.
		LuaDLL.lua_setmetatable(L, -2);
		LuaDLL.lua_setglobal(L, "Shader");

		// Pops mtShader, the last value left from the first getglobal.
		LuaDLL.lua_pop(L, 1);
	}

}

}
