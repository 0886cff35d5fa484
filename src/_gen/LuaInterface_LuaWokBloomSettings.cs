/*
 * Gives Lua scripts read and write access to the fields of a WokBloomSettings object, and read
 * access to its static defaultSettings value. Each field has a pair of static callbacks. They take
 * the target object from Lua stack slot 1, convert between Lua and C# values, and return the
 * number of results they pushed: 1 for getters, 0 for setters. Register builds one table from
 * these callbacks plus an "unbind" entry and publishes it as the global mtWokBloomSettings. It
 * also publishes mtpWokBloomSettings, a table whose __index points back at that table. SetMtLink
 * reads mtWokBloomSettings, so it has to run after Register. It passes that table, a table holding
 * a name and a __gc hook, and a fresh table to the Lua function createcstable. It then sets the
 * fresh table as the metatable of the named table and publishes the named table as the global
 * WokBloomSettings.
 */
namespace LuaInterface
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	/// <summary>
	/// Holds only static members. Each field callback takes the raw Lua state pointer, reads its
	/// arguments from fixed stack positions, and returns how many values it left on the stack for
	/// the Lua caller.
	/// </summary>
	public class LuaWokBloomSettings
	{
		/// <summary>
		/// Captured once, when the type is initialised, so it refers to the dictionary instance
		/// LuaStatic.objs held at that moment; if LuaStatic.objs were later assigned a new
		/// dictionary, this field would still point at the old one.
		/// </summary>
		public static readonly Dictionary<long, object> objs = LuaStatic.objs;

		////////////////////////////////////////字段包装方法///////////////////////////////////////
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_defaultSettings(IntPtr L)
		{
			// Reads no Lua arguments, because defaultSettings is a static member of
			// WokBloomSettings. The non-null branch passes the type name "WokBloomSettings", the
			// same string SetMtLink stores under "name".
			if (UnityStandardAssets.CinematicEffects.WokBloom.WokBloomSettings.defaultSettings == null)
			{
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, UnityStandardAssets.CinematicEffects.WokBloom.WokBloomSettings.defaultSettings, "WokBloomSettings");
			}
			
			// Returning 1 tells Lua to take the top stack value as the single result, so whichever
			// branch ran has to leave exactly one new value there.
			return 1;
		}

		////////////////////////////////////////字段包装方法///////////////////////////////////////
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_enableColorCC(IntPtr L)
		{
			// Slot 1 is the first Lua argument, the instance to read from. The as cast turns both
			// an unresolved argument and an object of another type into null, and the check below
			// catches both cases.
			object middleFlag = Funcs.GetObj(L, 1);
			UnityStandardAssets.CinematicEffects.WokBloom.WokBloomSettings obj = middleFlag as UnityStandardAssets.CinematicEffects.WokBloom.WokBloomSettings;
			// A null receiver writes a traceback tagged "nullobj call" and raises a Lua error,
			// instead of letting the field access below throw a C# NullReferenceException.
			if (obj == null)
			{
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                // This return only takes effect if control comes back from lua_error; the 1 is
                // then the result count Lua reads.
                return 1;
			}

			// A C# bool becomes a Lua boolean rather than the numbers 0 or 1, so Lua code can test
			// the result directly in an if statement.
			LuaDLL.lua_pushboolean(L, obj.enableColorCC);
			
			return 1;
		}

		////////////////////////////////////////字段包装方法///////////////////////////////////////
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_enableColorCC(IntPtr L)
		{
			// Setters take the receiver in slot 1 and the new value in slot 2, as in
			// set_enableColorCC(obj, value).
			object middleFlag = Funcs.GetObj(L, 1);
			UnityStandardAssets.CinematicEffects.WokBloom.WokBloomSettings obj = middleFlag as UnityStandardAssets.CinematicEffects.WokBloom.WokBloomSettings;
			if (obj == null)
			{
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
			}
			// lua_toboolean follows Lua truthiness: nil, false, or a missing slot 2 give false,
			// while any other value, including the number 0, gives true.
			obj.enableColorCC = LuaDLL.lua_toboolean(L, 2);
			
			// Returning 0 means the setter leaves no result for the Lua caller.
			return 0;
		}

		////////////////////////////////////////字段包装方法///////////////////////////////////////
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_enableBloom(IntPtr L)
		{
			object middleFlag = Funcs.GetObj(L, 1);
			UnityStandardAssets.CinematicEffects.WokBloom.WokBloomSettings obj = middleFlag as UnityStandardAssets.CinematicEffects.WokBloom.WokBloomSettings;
			if (obj == null)
			{
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
			}

			// Reads the field at call time, so a change made from C# between two Lua calls shows
			// up on the next read.
			LuaDLL.lua_pushboolean(L, obj.enableBloom);
			
			return 1;
		}

		////////////////////////////////////////字段包装方法///////////////////////////////////////
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_enableBloom(IntPtr L)
		{
			object middleFlag = Funcs.GetObj(L, 1);
			UnityStandardAssets.CinematicEffects.WokBloom.WokBloomSettings obj = middleFlag as UnityStandardAssets.CinematicEffects.WokBloom.WokBloomSettings;
			if (obj == null)
			{
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
			}
			// Calling set_enableBloom(obj) with no second argument turns the flag off, because an
			// absent slot reads as false.
			obj.enableBloom = LuaDLL.lua_toboolean(L, 2);
			
			return 0;
		}

		////////////////////////////////////////字段包装方法///////////////////////////////////////
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_lutTexture(IntPtr L)
		{
			object middleFlag = Funcs.GetObj(L, 1);
			UnityStandardAssets.CinematicEffects.WokBloom.WokBloomSettings obj = middleFlag as UnityStandardAssets.CinematicEffects.WokBloom.WokBloomSettings;
			if (obj == null)
			{
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
			}

			// Object-typed fields go through addGameObject2Lua rather than a plain push. The
			// non-null branch tags the value as "Texture2D", the type the setter casts back to.
			if (obj.lutTexture == null)
			{
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, obj.lutTexture, "Texture2D");
			}
			
			// Both branches end here with one result reported, whether the field held a texture or
			// null.
			return 1;
		}

		////////////////////////////////////////字段包装方法///////////////////////////////////////
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_lutTexture(IntPtr L)
		{
			object middleFlag = Funcs.GetObj(L, 1);
			UnityStandardAssets.CinematicEffects.WokBloom.WokBloomSettings obj = middleFlag as UnityStandardAssets.CinematicEffects.WokBloom.WokBloomSettings;
			if (obj == null)
			{
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
			}
			// A nil slot 2 clears the field. Any other value is resolved with Funcs.GetObj and
			// cast hard: unlike the as test on slot 1, an object of another type throws
			// InvalidCastException in C# rather than raising a Lua error, while a null result from
			// GetObj passes the cast and stores null.
			if(!LuaDLL.lua_isnil(L,2))
				obj.lutTexture = (Texture2D)Funcs.GetObj(L, 2);
			else
				obj.lutTexture = null;
			
			return 0;
		}

		////////////////////////////////////////字段包装方法///////////////////////////////////////
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_lutAmount(IntPtr L)
		{
			object middleFlag = Funcs.GetObj(L, 1);
			UnityStandardAssets.CinematicEffects.WokBloom.WokBloomSettings obj = middleFlag as UnityStandardAssets.CinematicEffects.WokBloom.WokBloomSettings;
			if (obj == null)
			{
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
			}

			// lua_pushnumber takes a double, so the float is widened exactly: a stored 0.1f shows
			// up in Lua as 0.10000000149011612, not 0.1.
			LuaDLL.lua_pushnumber(L, obj.lutAmount);
			
			return 1;
		}

		////////////////////////////////////////字段包装方法///////////////////////////////////////
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_lutAmount(IntPtr L)
		{
			object middleFlag = Funcs.GetObj(L, 1);
			UnityStandardAssets.CinematicEffects.WokBloom.WokBloomSettings obj = middleFlag as UnityStandardAssets.CinematicEffects.WokBloom.WokBloomSettings;
			if (obj == null)
			{
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
			}
			// lua_tonumber yields a double, which the cast narrows to float, so 0.1 becomes
			// 0.100000001490116 and 16777217 becomes 16777216. A numeric string such as "2.5"
			// converts to 2.5, and a value Lua cannot convert gives 0, so the field is set to 0
			// rather than the call being rejected.
			obj.lutAmount = (float)LuaDLL.lua_tonumber(L, 2);
			
			return 0;
		}

		////////////////////////////////////////字段包装方法///////////////////////////////////////
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_sunRate(IntPtr L)
		{
			object middleFlag = Funcs.GetObj(L, 1);
			UnityStandardAssets.CinematicEffects.WokBloom.WokBloomSettings obj = middleFlag as UnityStandardAssets.CinematicEffects.WokBloom.WokBloomSettings;
			if (obj == null)
			{
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
			}

			// Reading right after set_sunRate returns the float-rounded value: writing 0.3 reads
			// back as 0.30000001192092896.
			LuaDLL.lua_pushnumber(L, obj.sunRate);
			
			return 1;
		}

		////////////////////////////////////////字段包装方法///////////////////////////////////////
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_sunRate(IntPtr L)
		{
			object middleFlag = Funcs.GetObj(L, 1);
			UnityStandardAssets.CinematicEffects.WokBloom.WokBloomSettings obj = middleFlag as UnityStandardAssets.CinematicEffects.WokBloom.WokBloomSettings;
			if (obj == null)
			{
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
			}
			// No range check is made. Negative values are stored as given, and a double beyond
			// float range, such as 1e39, becomes positive infinity after the cast.
			obj.sunRate = (float)LuaDLL.lua_tonumber(L, 2);
			
			return 0;
		}

		////////////////////////////////////////字段包装方法///////////////////////////////////////
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_sunIntensity(IntPtr L)
		{
			object middleFlag = Funcs.GetObj(L, 1);
			UnityStandardAssets.CinematicEffects.WokBloom.WokBloomSettings obj = middleFlag as UnityStandardAssets.CinematicEffects.WokBloom.WokBloomSettings;
			if (obj == null)
			{
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
			}

			// One number is pushed whatever the field's value; the getter does no clamping or
			// conversion beyond float-to-double widening.
			LuaDLL.lua_pushnumber(L, obj.sunIntensity);
			
			return 1;
		}

		////////////////////////////////////////字段包装方法///////////////////////////////////////
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_sunIntensity(IntPtr L)
		{
			object middleFlag = Funcs.GetObj(L, 1);
			UnityStandardAssets.CinematicEffects.WokBloom.WokBloomSettings obj = middleFlag as UnityStandardAssets.CinematicEffects.WokBloom.WokBloomSettings;
			if (obj == null)
			{
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
			}
			// Because as only works on reference types, obj is the object GetObj returned, so this
			// write is visible to every other holder of that same reference. An integer argument
			// such as 3 arrives as 3.0 and is stored as 3f.
			obj.sunIntensity = (float)LuaDLL.lua_tonumber(L, 2);
			
			return 0;
		}

		////////////////////////////////////////字段包装方法///////////////////////////////////////
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_sunThresholdLinear(IntPtr L)
		{
			object middleFlag = Funcs.GetObj(L, 1);
			UnityStandardAssets.CinematicEffects.WokBloom.WokBloomSettings obj = middleFlag as UnityStandardAssets.CinematicEffects.WokBloom.WokBloomSettings;
			if (obj == null)
			{
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
			}

			// The result is always a Lua number, so Lua integer-versus-float checks on it see a
			// float value.
			LuaDLL.lua_pushnumber(L, obj.sunThresholdLinear);
			
			return 1;
		}

		////////////////////////////////////////字段包装方法///////////////////////////////////////
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_sunThresholdLinear(IntPtr L)
		{
			object middleFlag = Funcs.GetObj(L, 1);
			UnityStandardAssets.CinematicEffects.WokBloom.WokBloomSettings obj = middleFlag as UnityStandardAssets.CinematicEffects.WokBloom.WokBloomSettings;
			if (obj == null)
			{
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
			}
			// NaN passes through: a Lua 0/0 arrives as a double NaN and stays NaN after the cast
			// to float.
			obj.sunThresholdLinear = (float)LuaDLL.lua_tonumber(L, 2);
			
			return 0;
		}

		////////////////////////////////////////字段包装方法///////////////////////////////////////
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_sunSoftKnee(IntPtr L)
		{
			object middleFlag = Funcs.GetObj(L, 1);
			UnityStandardAssets.CinematicEffects.WokBloom.WokBloomSettings obj = middleFlag as UnityStandardAssets.CinematicEffects.WokBloom.WokBloomSettings;
			if (obj == null)
			{
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
			}

			// Mirrors the threshold getter above it: one widened number, one result.
			LuaDLL.lua_pushnumber(L, obj.sunSoftKnee);
			
			return 1;
		}

		////////////////////////////////////////字段包装方法///////////////////////////////////////
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_sunSoftKnee(IntPtr L)
		{
			object middleFlag = Funcs.GetObj(L, 1);
			UnityStandardAssets.CinematicEffects.WokBloom.WokBloomSettings obj = middleFlag as UnityStandardAssets.CinematicEffects.WokBloom.WokBloomSettings;
			if (obj == null)
			{
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
			}
			// Precision beyond float is lost here, so 0.123456789 is stored as about 0.12345679.
			obj.sunSoftKnee = (float)LuaDLL.lua_tonumber(L, 2);
			
			return 0;
		}

		////////////////////////////////////////字段包装方法///////////////////////////////////////
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_sunRangeThresholdLow(IntPtr L)
		{
			object middleFlag = Funcs.GetObj(L, 1);
			UnityStandardAssets.CinematicEffects.WokBloom.WokBloomSettings obj = middleFlag as UnityStandardAssets.CinematicEffects.WokBloom.WokBloomSettings;
			if (obj == null)
			{
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
			}

			// Reads only the low bound; the high bound has its own getter further down.
			LuaDLL.lua_pushnumber(L, obj.sunRangeThresholdLow);
			
			return 1;
		}

		////////////////////////////////////////字段包装方法///////////////////////////////////////
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_sunRangeThresholdLow(IntPtr L)
		{
			object middleFlag = Funcs.GetObj(L, 1);
			UnityStandardAssets.CinematicEffects.WokBloom.WokBloomSettings obj = middleFlag as UnityStandardAssets.CinematicEffects.WokBloom.WokBloomSettings;
			if (obj == null)
			{
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
			}
			// The Low and Hi setters are independent calls, so the order of the pair is whatever
			// the caller writes; setting Low to 0.8 and Hi to 0.2 is accepted as it stands.
			obj.sunRangeThresholdLow = (float)LuaDLL.lua_tonumber(L, 2);
			
			return 0;
		}

		////////////////////////////////////////字段包装方法///////////////////////////////////////
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_sunRangeThresholdHi(IntPtr L)
		{
			object middleFlag = Funcs.GetObj(L, 1);
			UnityStandardAssets.CinematicEffects.WokBloom.WokBloomSettings obj = middleFlag as UnityStandardAssets.CinematicEffects.WokBloom.WokBloomSettings;
			if (obj == null)
			{
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
			}

			// Returns only the high bound; reading both bounds takes two separate Lua calls.
			LuaDLL.lua_pushnumber(L, obj.sunRangeThresholdHi);
			
			return 1;
		}

		////////////////////////////////////////字段包装方法///////////////////////////////////////
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_sunRangeThresholdHi(IntPtr L)
		{
			object middleFlag = Funcs.GetObj(L, 1);
			UnityStandardAssets.CinematicEffects.WokBloom.WokBloomSettings obj = middleFlag as UnityStandardAssets.CinematicEffects.WokBloom.WokBloomSettings;
			if (obj == null)
			{
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
			}
			// Writes only the high bound and leaves sunRangeThresholdLow untouched.
			obj.sunRangeThresholdHi = (float)LuaDLL.lua_tonumber(L, 2);
			
			return 0;
		}

		////////////////////////////////////////字段包装方法///////////////////////////////////////
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_bloomIntensity(IntPtr L)
		{
			object middleFlag = Funcs.GetObj(L, 1);
			UnityStandardAssets.CinematicEffects.WokBloom.WokBloomSettings obj = middleFlag as UnityStandardAssets.CinematicEffects.WokBloom.WokBloomSettings;
			if (obj == null)
			{
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
			}

			// Same receiver check and push pattern as the sun getters, applied to the bloom group
			// of fields.
			LuaDLL.lua_pushnumber(L, obj.bloomIntensity);
			
			return 1;
		}

		////////////////////////////////////////字段包装方法///////////////////////////////////////
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_bloomIntensity(IntPtr L)
		{
			object middleFlag = Funcs.GetObj(L, 1);
			UnityStandardAssets.CinematicEffects.WokBloom.WokBloomSettings obj = middleFlag as UnityStandardAssets.CinematicEffects.WokBloom.WokBloomSettings;
			if (obj == null)
			{
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
			}
			// Large integers lose precision on the float cast: 123456789 is stored as 123456792.
			obj.bloomIntensity = (float)LuaDLL.lua_tonumber(L, 2);
			
			return 0;
		}

		////////////////////////////////////////字段包装方法///////////////////////////////////////
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_bloomThresholdLinear(IntPtr L)
		{
			object middleFlag = Funcs.GetObj(L, 1);
			UnityStandardAssets.CinematicEffects.WokBloom.WokBloomSettings obj = middleFlag as UnityStandardAssets.CinematicEffects.WokBloom.WokBloomSettings;
			if (obj == null)
			{
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
			}

			// Pushes the current value on each call; Lua never holds a live link to the C# field.
			LuaDLL.lua_pushnumber(L, obj.bloomThresholdLinear);
			
			return 1;
		}

		////////////////////////////////////////字段包装方法///////////////////////////////////////
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_bloomThresholdLinear(IntPtr L)
		{
			object middleFlag = Funcs.GetObj(L, 1);
			UnityStandardAssets.CinematicEffects.WokBloom.WokBloomSettings obj = middleFlag as UnityStandardAssets.CinematicEffects.WokBloom.WokBloomSettings;
			if (obj == null)
			{
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
			}
			// The value is copied into the field, so changing the Lua variable afterwards has no
			// effect until this setter is called again.
			obj.bloomThresholdLinear = (float)LuaDLL.lua_tonumber(L, 2);
			
			return 0;
		}

		////////////////////////////////////////字段包装方法///////////////////////////////////////
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_bloomSoftKnee(IntPtr L)
		{
			object middleFlag = Funcs.GetObj(L, 1);
			UnityStandardAssets.CinematicEffects.WokBloom.WokBloomSettings obj = middleFlag as UnityStandardAssets.CinematicEffects.WokBloom.WokBloomSettings;
			if (obj == null)
			{
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
			}

			// Widening is exact, so the number Lua sees equals the stored float.
			LuaDLL.lua_pushnumber(L, obj.bloomSoftKnee);
			
			return 1;
		}

		////////////////////////////////////////字段包装方法///////////////////////////////////////
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_bloomSoftKnee(IntPtr L)
		{
			object middleFlag = Funcs.GetObj(L, 1);
			UnityStandardAssets.CinematicEffects.WokBloom.WokBloomSettings obj = middleFlag as UnityStandardAssets.CinematicEffects.WokBloom.WokBloomSettings;
			if (obj == null)
			{
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
			}
			// A missing slot 2 reads as 0 under lua_tonumber, so set_bloomSoftKnee(obj) stores 0.
			obj.bloomSoftKnee = (float)LuaDLL.lua_tonumber(L, 2);
			
			return 0;
		}

		////////////////////////////////////////字段包装方法///////////////////////////////////////
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_blurPixel(IntPtr L)
		{
			object middleFlag = Funcs.GetObj(L, 1);
			UnityStandardAssets.CinematicEffects.WokBloom.WokBloomSettings obj = middleFlag as UnityStandardAssets.CinematicEffects.WokBloom.WokBloomSettings;
			if (obj == null)
			{
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
			}

			// The field is a float, so a fractional value such as 1.5 comes back as 1.5, not
			// rounded to a whole pixel count.
			LuaDLL.lua_pushnumber(L, obj.blurPixel);
			
			return 1;
		}

		////////////////////////////////////////字段包装方法///////////////////////////////////////
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_blurPixel(IntPtr L)
		{
			object middleFlag = Funcs.GetObj(L, 1);
			UnityStandardAssets.CinematicEffects.WokBloom.WokBloomSettings obj = middleFlag as UnityStandardAssets.CinematicEffects.WokBloom.WokBloomSettings;
			if (obj == null)
			{
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
			}
			// Fractions are kept after the float cast, so passing 2.25 stores exactly 2.25.
			obj.blurPixel = (float)LuaDLL.lua_tonumber(L, 2);
			
			return 0;
		}

		////////////////////////////////////////字段包装方法///////////////////////////////////////
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_edgeFadeWidth(IntPtr L)
		{
			object middleFlag = Funcs.GetObj(L, 1);
			UnityStandardAssets.CinematicEffects.WokBloom.WokBloomSettings obj = middleFlag as UnityStandardAssets.CinematicEffects.WokBloom.WokBloomSettings;
			if (obj == null)
			{
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
			}

			// Pushes a single number for edgeFadeWidth; the return of 1 matches that one push.
			LuaDLL.lua_pushnumber(L, obj.edgeFadeWidth);
			
			return 1;
		}

		////////////////////////////////////////字段包装方法///////////////////////////////////////
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_edgeFadeWidth(IntPtr L)
		{
			object middleFlag = Funcs.GetObj(L, 1);
			UnityStandardAssets.CinematicEffects.WokBloom.WokBloomSettings obj = middleFlag as UnityStandardAssets.CinematicEffects.WokBloom.WokBloomSettings;
			if (obj == null)
			{
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
			}
			// Stores the narrowed value directly, with no clamping to a width range.
			obj.edgeFadeWidth = (float)LuaDLL.lua_tonumber(L, 2);
			
			return 0;
		}

		////////////////////////////////////////字段包装方法///////////////////////////////////////
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_blurStepA(IntPtr L)
		{
			object middleFlag = Funcs.GetObj(L, 1);
			UnityStandardAssets.CinematicEffects.WokBloom.WokBloomSettings obj = middleFlag as UnityStandardAssets.CinematicEffects.WokBloom.WokBloomSettings;
			if (obj == null)
			{
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
			}

			// The A and B step values are read and written through separate callbacks; neither
			// touches the other.
			LuaDLL.lua_pushnumber(L, obj.blurStepA);
			
			return 1;
		}

		////////////////////////////////////////字段包装方法///////////////////////////////////////
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_blurStepA(IntPtr L)
		{
			object middleFlag = Funcs.GetObj(L, 1);
			UnityStandardAssets.CinematicEffects.WokBloom.WokBloomSettings obj = middleFlag as UnityStandardAssets.CinematicEffects.WokBloom.WokBloomSettings;
			if (obj == null)
			{
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
			}
			// Writing blurStepA does not change blurStepB.
			obj.blurStepA = (float)LuaDLL.lua_tonumber(L, 2);
			
			return 0;
		}

		////////////////////////////////////////字段包装方法///////////////////////////////////////
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_blurStepB(IntPtr L)
		{
			object middleFlag = Funcs.GetObj(L, 1);
			UnityStandardAssets.CinematicEffects.WokBloom.WokBloomSettings obj = middleFlag as UnityStandardAssets.CinematicEffects.WokBloom.WokBloomSettings;
			if (obj == null)
			{
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
			}

			// Last getter in the set; the same null-receiver error path applies here.
			LuaDLL.lua_pushnumber(L, obj.blurStepB);
			
			return 1;
		}

		////////////////////////////////////////字段包装方法///////////////////////////////////////
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_blurStepB(IntPtr L)
		{
			object middleFlag = Funcs.GetObj(L, 1);
			UnityStandardAssets.CinematicEffects.WokBloom.WokBloomSettings obj = middleFlag as UnityStandardAssets.CinematicEffects.WokBloom.WokBloomSettings;
			if (obj == null)
			{
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
			}
			// Last setter in the set; like the others it returns 0, and the Lua caller gets no
			// value back.
			obj.blurStepB = (float)LuaDLL.lua_tonumber(L, 2);
			
			return 0;
		}


		//注册成table的一部分
		public static void Register(IntPtr L)
		{
			// This new table is the method table. Each pair below pushes a C function and calls
			// lua_setfield(L, -2, name). The index is -2 because the function sits at -1 and the
			// table just under it; the call pops the function, which puts the table back on top
			// for the next pair.
			LuaDLL.lua_newtable(L);
			
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_defaultSettings));
			LuaDLL.lua_setfield(L, -2, "get_defaultSettings");
			
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_enableColorCC));
            LuaDLL.lua_setfield(L, -2, "get_enableColorCC");

            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_enableColorCC));
            LuaDLL.lua_setfield(L, -2, "set_enableColorCC");

            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_enableBloom));
            LuaDLL.lua_setfield(L, -2, "get_enableBloom");

            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_enableBloom));
            LuaDLL.lua_setfield(L, -2, "set_enableBloom");

            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_lutTexture));
            LuaDLL.lua_setfield(L, -2, "get_lutTexture");

            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_lutTexture));
            LuaDLL.lua_setfield(L, -2, "set_lutTexture");

            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_lutAmount));
            LuaDLL.lua_setfield(L, -2, "get_lutAmount");

            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_lutAmount));
            LuaDLL.lua_setfield(L, -2, "set_lutAmount");

            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_sunRate));
            LuaDLL.lua_setfield(L, -2, "get_sunRate");

            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_sunRate));
            LuaDLL.lua_setfield(L, -2, "set_sunRate");

            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_sunIntensity));
            LuaDLL.lua_setfield(L, -2, "get_sunIntensity");

            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_sunIntensity));
            LuaDLL.lua_setfield(L, -2, "set_sunIntensity");

            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_sunThresholdLinear));
            LuaDLL.lua_setfield(L, -2, "get_sunThresholdLinear");

            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_sunThresholdLinear));
            LuaDLL.lua_setfield(L, -2, "set_sunThresholdLinear");

            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_sunSoftKnee));
            LuaDLL.lua_setfield(L, -2, "get_sunSoftKnee");

            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_sunSoftKnee));
            LuaDLL.lua_setfield(L, -2, "set_sunSoftKnee");

            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_sunRangeThresholdLow));
            LuaDLL.lua_setfield(L, -2, "get_sunRangeThresholdLow");

            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_sunRangeThresholdLow));
            LuaDLL.lua_setfield(L, -2, "set_sunRangeThresholdLow");

            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_sunRangeThresholdHi));
            LuaDLL.lua_setfield(L, -2, "get_sunRangeThresholdHi");

            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_sunRangeThresholdHi));
            LuaDLL.lua_setfield(L, -2, "set_sunRangeThresholdHi");

            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_bloomIntensity));
            LuaDLL.lua_setfield(L, -2, "get_bloomIntensity");

            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_bloomIntensity));
            LuaDLL.lua_setfield(L, -2, "set_bloomIntensity");

            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_bloomThresholdLinear));
            LuaDLL.lua_setfield(L, -2, "get_bloomThresholdLinear");

            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_bloomThresholdLinear));
            LuaDLL.lua_setfield(L, -2, "set_bloomThresholdLinear");

            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_bloomSoftKnee));
            LuaDLL.lua_setfield(L, -2, "get_bloomSoftKnee");

            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_bloomSoftKnee));
            LuaDLL.lua_setfield(L, -2, "set_bloomSoftKnee");

            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_blurPixel));
            LuaDLL.lua_setfield(L, -2, "get_blurPixel");

            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_blurPixel));
            LuaDLL.lua_setfield(L, -2, "set_blurPixel");

            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_edgeFadeWidth));
            LuaDLL.lua_setfield(L, -2, "get_edgeFadeWidth");

            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_edgeFadeWidth));
            LuaDLL.lua_setfield(L, -2, "set_edgeFadeWidth");

            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_blurStepA));
            LuaDLL.lua_setfield(L, -2, "get_blurStepA");

            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_blurStepA));
            LuaDLL.lua_setfield(L, -2, "set_blurStepA");

            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_blurStepB));
            LuaDLL.lua_setfield(L, -2, "get_blurStepB");

            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_blurStepB));
            LuaDLL.lua_setfield(L, -2, "set_blurStepB");

            // unbind is the only entry here whose function comes from LuaStatic rather than this
            // class; it routes to LuaStatic.removeGameObjectFrameCache.
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");

            // lua_setglobal pops the value it stores, so the table is duplicated first; the
            // original stays on the stack for the __index step below.
            LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtWokBloomSettings");


			// The stack becomes [methods, new table]. The pushvalue copies the method table into
			// the new table's __index, and setglobal then pops the new table as
			// mtpWokBloomSettings. A missing-key lookup on any table using it as a metatable falls
			// back to the method table.
			LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpWokBloomSettings");
			
			// Pops the method table, leaving the stack as it was before Register ran.
			LuaDLL.lua_pop(L, 1);
		}

		/// <summary>
		/// Expects Register to have run already, because it reads the global Register created;
		/// without it, lua_getglobal pushes nil and createcstable gets nil as its first argument.
		/// </summary>
		public static void SetMtLink(IntPtr L)
		{
			// Stack: [methods].
			LuaDLL.lua_getglobal(L, "mtWokBloomSettings");
			
			// Stack: [methods, A]. A receives the name and __gc entries below and is what finally
			// becomes the global WokBloomSettings.
			LuaDLL.lua_newtable(L);
			
			LuaDLL.lua_pushstring(L, "WokBloomSettings");
			LuaDLL.lua_setfield(L, -2, "name");
			
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.GameObjectGC));
			LuaDLL.lua_setfield(L, -2, "__gc");
			
			// Stack after the next two calls: [methods, A, B, createcstable]. Each pushvalue -4
			// reaches one slot further up, because the previous push grew the stack by one: the
			// first copies methods, the second A, and the third B.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_getglobal(L, "createcstable");
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			
			// Calls createcstable(methods, A, B) and asks for no results; on success, pcall
			// removes the function and its three arguments, leaving [methods, A, B].
			LuaDLL.lua_pcall(L, 3, 0, 0);
			
			// Pops B and installs it as A's metatable, leaving [methods, A].
			LuaDLL.lua_setmetatable(L, -2);
			
			// Pops A into the global WokBloomSettings, the same string already stored under
			// A.name.
			LuaDLL.lua_setglobal(L, "WokBloomSettings");
			
			// Pops the method table fetched at the start, so the stack ends where it began.
			LuaDLL.lua_pop(L, 1);
		}
	}
}
