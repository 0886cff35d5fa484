/*
 * Binds a WokBloom component's fields and its Blend method to Lua. Each instance accessor takes
 * the bound object from stack slot 1 through Funcs.GetObj and raises a Lua error unless it is a
 * live WokBloom. It then either pushes one field as a single result or stores the value from slot
 * 2 and returns none. Register gathers these functions into mtWokBloom and exposes that table as
 * the __index of mtpWokBloom. SetMtLink must run after that registration, and after
 * mtpMonoBehaviour exists, to chain the tables and create the global WokBloom.
 */
namespace LuaInterface
{
	using UnityEngine;
	using System;
	using System.Collections.Generic;
	using LuaInterface;
	using UnityStandardAssets.CinematicEffects;

	public class LuaWokBloom
	{
		/// <summary>
		/// This is the same dictionary instance as LuaStatic.objs, not a copy; get_isnil looks up
		/// Lua handles in it by their userdata address.
		/// </summary>
		public static readonly Dictionary<long, object> objs = LuaStatic.objs;

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_cam(IntPtr L)
		{
			// Every instance accessor starts this way: slot 1 holds the Lua-side object, and the
			// as cast yields null when that object is anything other than a WokBloom.
			object gameObject = Funcs.GetObj(L, 1);
			WokBloom comp = gameObject as WokBloom;
			// Casting to UnityEngine.Object makes == use Unity's overload, so a destroyed
			// component counts as null just as a missing one does.
			if ((UnityEngine.Object)comp == (UnityEngine.Object)null)
			{
				// lua_error raises a Lua error and, per the Lua C API, does not return, so the
				// count returned below is not what Lua receives.
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// An unset or destroyed camera is passed to addGameObject2Lua as null with an empty
			// type name, and the method still reports one result.
			if ((UnityEngine.Object)comp.cam == (UnityEngine.Object)null)
			{
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, comp.cam, "Camera");
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_shader(IntPtr L)
		{
			object gameObject = Funcs.GetObj(L, 1);
			WokBloom comp = gameObject as WokBloom;
			if ((UnityEngine.Object)comp == (UnityEngine.Object)null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Same null-or-wrap pattern as get_cam; Register gives shader, cam and material
			// getters but no setters, so Lua can only read them.
			if ((UnityEngine.Object)comp.shader == (UnityEngine.Object)null)
			{
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, comp.shader, "Shader");
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_material(IntPtr L)
		{
			object gameObject = Funcs.GetObj(L, 1);
			WokBloom comp = gameObject as WokBloom;
			if ((UnityEngine.Object)comp == (UnityEngine.Object)null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// The Unity null test applies to the material too, so a destroyed material goes down
			// the empty branch.
			if ((UnityEngine.Object)comp.material == (UnityEngine.Object)null)
			{
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, comp.material, "Material");
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_currentSettings(IntPtr L)
		{
			object gameObject = Funcs.GetObj(L, 1);
			WokBloom comp = gameObject as WokBloom;
			if ((UnityEngine.Object)comp == (UnityEngine.Object)null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// currentSettings is compared with plain reference equality, without the
			// UnityEngine.Object cast used for the Unity-typed fields.
			if (comp.currentSettings == null)
			{
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			else
			{
				// Settings objects are tagged WokBloomSettings, the same name that settingsA and
				// settingsB use.
				LuaStatic.addGameObject2Lua(L, comp.currentSettings, "WokBloomSettings");
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_currentSettings(IntPtr L)
		{
			object gameObject = Funcs.GetObj(L, 1);
			WokBloom comp = gameObject as WokBloom;
			if ((UnityEngine.Object)comp == (UnityEngine.Object)null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Lua nil clears the field; any other value is fetched from slot 2 and cast directly,
			// so an object of another type makes the cast throw InvalidCastException.
			if (!LuaDLL.lua_isnil(L, 2))
			{
				comp.currentSettings = (WokBloom.WokBloomSettings)Funcs.GetObj(L, 2);
			}
			else
			{
				comp.currentSettings = null;
			}
			return 0;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_settingsA(IntPtr L)
		{
			object gameObject = Funcs.GetObj(L, 1);
			WokBloom comp = gameObject as WokBloom;
			if ((UnityEngine.Object)comp == (UnityEngine.Object)null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// settingsA, like settingsB, is exposed with the same get and set shape as
			// currentSettings.
			if (comp.settingsA == null)
			{
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, comp.settingsA, "WokBloomSettings");
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_settingsA(IntPtr L)
		{
			object gameObject = Funcs.GetObj(L, 1);
			WokBloom comp = gameObject as WokBloom;
			if ((UnityEngine.Object)comp == (UnityEngine.Object)null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			if (!LuaDLL.lua_isnil(L, 2))
			{
				comp.settingsA = (WokBloom.WokBloomSettings)Funcs.GetObj(L, 2);
			}
			else
			{
				comp.settingsA = null;
			}
			return 0;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_settingsB(IntPtr L)
		{
			object gameObject = Funcs.GetObj(L, 1);
			WokBloom comp = gameObject as WokBloom;
			if ((UnityEngine.Object)comp == (UnityEngine.Object)null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			if (comp.settingsB == null)
			{
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, comp.settingsB, "WokBloomSettings");
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_settingsB(IntPtr L)
		{
			object gameObject = Funcs.GetObj(L, 1);
			WokBloom comp = gameObject as WokBloom;
			if ((UnityEngine.Object)comp == (UnityEngine.Object)null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			if (!LuaDLL.lua_isnil(L, 2))
			{
				comp.settingsB = (WokBloom.WokBloomSettings)Funcs.GetObj(L, 2);
			}
			else
			{
				comp.settingsB = null;
			}
			return 0;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_sunLight(IntPtr L)
		{
			object gameObject = Funcs.GetObj(L, 1);
			WokBloom comp = gameObject as WokBloom;
			if ((UnityEngine.Object)comp == (UnityEngine.Object)null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// sunLight, bloomShader and lutTexture2 are Unity objects, so their getters apply the
			// Unity null test to the field value as well.
			if ((UnityEngine.Object)comp.sunLight == (UnityEngine.Object)null)
			{
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, comp.sunLight, "Light");
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_sunLight(IntPtr L)
		{
			object gameObject = Funcs.GetObj(L, 1);
			WokBloom comp = gameObject as WokBloom;
			if ((UnityEngine.Object)comp == (UnityEngine.Object)null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			if (!LuaDLL.lua_isnil(L, 2))
			{
				// The value in slot 2 must be a Light; nil stores null, which the getter then
				// reports through the empty push.
				comp.sunLight = (UnityEngine.Light)Funcs.GetObj(L, 2);
			}
			else
			{
				comp.sunLight = null;
			}
			return 0;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_bloomShader(IntPtr L)
		{
			object gameObject = Funcs.GetObj(L, 1);
			WokBloom comp = gameObject as WokBloom;
			if ((UnityEngine.Object)comp == (UnityEngine.Object)null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			if ((UnityEngine.Object)comp.bloomShader == (UnityEngine.Object)null)
			{
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, comp.bloomShader, "Shader");
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_bloomShader(IntPtr L)
		{
			object gameObject = Funcs.GetObj(L, 1);
			WokBloom comp = gameObject as WokBloom;
			if ((UnityEngine.Object)comp == (UnityEngine.Object)null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			if (!LuaDLL.lua_isnil(L, 2))
			{
				// The cast to Shader accepts only Shader objects; nil leaves bloomShader null.
				comp.bloomShader = (UnityEngine.Shader)Funcs.GetObj(L, 2);
			}
			else
			{
				comp.bloomShader = null;
			}
			return 0;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_lutTexture2(IntPtr L)
		{
			object gameObject = Funcs.GetObj(L, 1);
			WokBloom comp = gameObject as WokBloom;
			if ((UnityEngine.Object)comp == (UnityEngine.Object)null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			if ((UnityEngine.Object)comp.lutTexture2 == (UnityEngine.Object)null)
			{
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, comp.lutTexture2, "Texture2D");
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_lutTexture2(IntPtr L)
		{
			object gameObject = Funcs.GetObj(L, 1);
			WokBloom comp = gameObject as WokBloom;
			if ((UnityEngine.Object)comp == (UnityEngine.Object)null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			if (!LuaDLL.lua_isnil(L, 2))
			{
				// Only a Texture2D passes this cast; another kind of texture from Lua fails it.
				comp.lutTexture2 = (UnityEngine.Texture2D)Funcs.GetObj(L, 2);
			}
			else
			{
				comp.lutTexture2 = null;
			}
			return 0;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_lutBlend(IntPtr L)
		{
			object gameObject = Funcs.GetObj(L, 1);
			WokBloom comp = gameObject as WokBloom;
			if ((UnityEngine.Object)comp == (UnityEngine.Object)null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// A plain float needs no wrapping and is pushed as a Lua number.
			LuaDLL.lua_pushnumber(L, comp.lutBlend);
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_lutBlend(IntPtr L)
		{
			object gameObject = Funcs.GetObj(L, 1);
			WokBloom comp = gameObject as WokBloom;
			if ((UnityEngine.Object)comp == (UnityEngine.Object)null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// lua_tonumber gives 0 for a missing or non-numeric argument, so calling set_lutBlend
			// with no value stores 0. A value such as 0.25 is narrowed from double to float, and
			// no clamping happens here.
			comp.lutBlend = (float)LuaDLL.lua_tonumber(L, 2);
			return 0;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_rtFormat(IntPtr L)
		{
			object gameObject = Funcs.GetObj(L, 1);
			WokBloom comp = gameObject as WokBloom;
			if ((UnityEngine.Object)comp == (UnityEngine.Object)null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// The RenderTextureFormat enum travels as its underlying integer, so Lua works with
			// numeric values, not names.
			LuaDLL.lua_pushinteger(L, (int)comp.rtFormat);
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_rtFormat(IntPtr L)
		{
			object gameObject = Funcs.GetObj(L, 1);
			WokBloom comp = gameObject as WokBloom;
			if ((UnityEngine.Object)comp == (UnityEngine.Object)null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Any integer is cast to the enum without a range check, and a non-number becomes the
			// member whose underlying value is 0.
			comp.rtFormat = (UnityEngine.RenderTextureFormat)LuaDLL.lua_tointeger(L, 2);
			return 0;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_showDebugParameters(IntPtr L)
		{
			object gameObject = Funcs.GetObj(L, 1);
			WokBloom comp = gameObject as WokBloom;
			if ((UnityEngine.Object)comp == (UnityEngine.Object)null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushboolean(L, comp.showDebugParameters);
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_showDebugParameters(IntPtr L)
		{
			object gameObject = Funcs.GetObj(L, 1);
			WokBloom comp = gameObject as WokBloom;
			if ((UnityEngine.Object)comp == (UnityEngine.Object)null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Lua truthiness applies: only nil and false give false, so passing 0 turns the flag
			// on.
			comp.showDebugParameters = LuaDLL.lua_toboolean(L, 2);
			return 0;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_debugPass(IntPtr L)
		{
			object gameObject = Funcs.GetObj(L, 1);
			WokBloom comp = gameObject as WokBloom;
			if ((UnityEngine.Object)comp == (UnityEngine.Object)null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushboolean(L, comp.debugPass);
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_debugPass(IntPtr L)
		{
			object gameObject = Funcs.GetObj(L, 1);
			WokBloom comp = gameObject as WokBloom;
			if ((UnityEngine.Object)comp == (UnityEngine.Object)null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// The same truthiness rule holds here, so a missing argument reads as nil and clears
			// the flag.
			comp.debugPass = LuaDLL.lua_toboolean(L, 2);
			return 0;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_stopIndex(IntPtr L)
		{
			object gameObject = Funcs.GetObj(L, 1);
			WokBloom comp = gameObject as WokBloom;
			if ((UnityEngine.Object)comp == (UnityEngine.Object)null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushinteger(L, comp.stopIndex);
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_stopIndex(IntPtr L)
		{
			object gameObject = Funcs.GetObj(L, 1);
			WokBloom comp = gameObject as WokBloom;
			if ((UnityEngine.Object)comp == (UnityEngine.Object)null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// lua_tointeger returns 0 for a non-number, so a bad argument resets stopIndex to 0
			// instead of raising an error.
			comp.stopIndex = LuaDLL.lua_tointeger(L, 2);
			return 0;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_maxBufferCount(IntPtr L)
		{
			// maxBufferCount is static on WokBloom, so no instance is read and no null check is
			// made, and the value is shared by every WokBloom.
			LuaDLL.lua_pushinteger(L, WokBloom.maxBufferCount);
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_maxBufferCount(IntPtr L)
		{
			// The value is read from slot 1 because there is no self argument. If Lua uses method
			// syntax, slot 1 holds the object instead, and lua_tointeger then yields 0.
			WokBloom.maxBufferCount = LuaDLL.lua_tointeger(L, 1);
			return 0;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int Blend(IntPtr L)
		{
			object obj = Funcs.GetObj(L, 1);
			WokBloom self = obj as WokBloom;
			if ((UnityEngine.Object)self == (UnityEngine.Object)null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// t comes from slot 2 and useScaleTime from slot 3; omitted arguments give 0 and
			// false, so calling Blend with only the object runs self.Blend(0, false).
			float t = (float)0;
			t = (float)LuaDLL.lua_tonumber(L, 2);
			bool useScaleTime = false;
			useScaleTime = LuaDLL.lua_toboolean(L, 3);
			self.Blend(t, useScaleTime);
			return 0;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_isnil(IntPtr L)
		{
			// Unlike the accessors, this skips Funcs.GetObj and uses the raw userdata address in
			// slot 1 as the objs key.
			System.IntPtr pointer = LuaDLL.lua_touserdata(L, 1);

			WokBloom gameObject = null;
			object obj = null;
			// A found entry pushes true only when Unity reports that WokBloom as destroyed; a
			// handle with no entry in objs is also reported as nil.
			if (objs.TryGetValue(pointer.ToInt64(), out obj))
			{
				// The cast throws if the entry under that address holds some other type.
				gameObject = (WokBloom)obj;
				LuaDLL.lua_pushboolean(L, (UnityEngine.Object)gameObject == (UnityEngine.Object)null);
			}
			else
			{
				LuaDLL.lua_pushboolean(L, true);
			}
			return 1;
		}

		public static void Register(System.IntPtr L)
		{
			// Each function is pushed and then stored by setfield into the table at -2, which pops
			// it, so the table stays on top throughout.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaWokBloom.get_cam));
			LuaDLL.lua_setfield(L, -2, "get_cam");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaWokBloom.get_shader));
			LuaDLL.lua_setfield(L, -2, "get_shader");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaWokBloom.get_material));
			LuaDLL.lua_setfield(L, -2, "get_material");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaWokBloom.get_currentSettings));
			LuaDLL.lua_setfield(L, -2, "get_currentSettings");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaWokBloom.set_currentSettings));
			LuaDLL.lua_setfield(L, -2, "set_currentSettings");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaWokBloom.get_settingsA));
			LuaDLL.lua_setfield(L, -2, "get_settingsA");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaWokBloom.set_settingsA));
			LuaDLL.lua_setfield(L, -2, "set_settingsA");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaWokBloom.get_settingsB));
			LuaDLL.lua_setfield(L, -2, "get_settingsB");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaWokBloom.set_settingsB));
			LuaDLL.lua_setfield(L, -2, "set_settingsB");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaWokBloom.get_sunLight));
			LuaDLL.lua_setfield(L, -2, "get_sunLight");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaWokBloom.set_sunLight));
			LuaDLL.lua_setfield(L, -2, "set_sunLight");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaWokBloom.get_bloomShader));
			LuaDLL.lua_setfield(L, -2, "get_bloomShader");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaWokBloom.set_bloomShader));
			LuaDLL.lua_setfield(L, -2, "set_bloomShader");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaWokBloom.get_lutTexture2));
			LuaDLL.lua_setfield(L, -2, "get_lutTexture2");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaWokBloom.set_lutTexture2));
			LuaDLL.lua_setfield(L, -2, "set_lutTexture2");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaWokBloom.get_lutBlend));
			LuaDLL.lua_setfield(L, -2, "get_lutBlend");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaWokBloom.set_lutBlend));
			LuaDLL.lua_setfield(L, -2, "set_lutBlend");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaWokBloom.get_rtFormat));
			LuaDLL.lua_setfield(L, -2, "get_rtFormat");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaWokBloom.set_rtFormat));
			LuaDLL.lua_setfield(L, -2, "set_rtFormat");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaWokBloom.get_showDebugParameters));
			LuaDLL.lua_setfield(L, -2, "get_showDebugParameters");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaWokBloom.set_showDebugParameters));
			LuaDLL.lua_setfield(L, -2, "set_showDebugParameters");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaWokBloom.get_debugPass));
			LuaDLL.lua_setfield(L, -2, "get_debugPass");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaWokBloom.set_debugPass));
			LuaDLL.lua_setfield(L, -2, "set_debugPass");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaWokBloom.get_stopIndex));
			LuaDLL.lua_setfield(L, -2, "get_stopIndex");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaWokBloom.set_stopIndex));
			LuaDLL.lua_setfield(L, -2, "set_stopIndex");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaWokBloom.get_maxBufferCount));
			LuaDLL.lua_setfield(L, -2, "get_maxBufferCount");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaWokBloom.set_maxBufferCount));
			LuaDLL.lua_setfield(L, -2, "set_maxBufferCount");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaWokBloom.Blend));
			LuaDLL.lua_setfield(L, -2, "Blend");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaWokBloom.get_isnil));
			LuaDLL.lua_setfield(L, -2, "get_isnil");
			// unbind maps to LuaStatic.removeGameObjectFrameCache, the same function the WWW table
			// uses.
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.removeGameObjectFrameCache));
			LuaDLL.lua_setfield(L, -2, "unbind");
			// Stack trace from here, with T as the function table: pushvalue gives T and a copy,
			// and setglobal stores the copy as mtWokBloom. newtable adds P, pushvalue copies T
			// above it, and setfield makes P.__index equal T. setglobal then publishes P as
			// mtpWokBloom, and the pop removes T, leaving the stack as it was on entry.
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtWokBloom");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
			LuaDLL.lua_setglobal(L, "mtpWokBloom");
			LuaDLL.lua_pop(L, 1);
		}

		public static void SetMtLink(System.IntPtr L)
		{
			// This reads globals that registration created, so Register must already have run for
			// both WokBloom and MonoBehaviour.
			LuaDLL.lua_getglobal(L, "mtWokBloom");
			LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
			// mtpMonoBehaviour becomes mtWokBloom's metatable, so a key missing from mtWokBloom is
			// looked up through that table's __index.
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L, "WokBloom");
			LuaDLL.lua_setfield(L, -2, "name");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.GameObjectGC));
			LuaDLL.lua_setfield(L, -2, "__gc");
			// createcstable receives mtWokBloom, the class table and this fresh table. Each
			// pushvalue -4 reaches past what has been pushed so far to copy the next of the three,
			// and with no results kept the stack returns to those three tables.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_getglobal(L, "createcstable");
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pcall(L, 3, 0, 0);
			// The fresh table becomes the class table's metatable, the class table with its name
			// and __gc is published as the global WokBloom, and the final pop removes mtWokBloom.
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_setglobal(L, "WokBloom");
			LuaDLL.lua_pop(L, 1);
		}
	}
}
