/*
 * Exposes a Unity AudioSource to Lua as a set of static C callbacks, each of which reads its
 * arguments from the Lua stack and pushes its results back. Nearly every callback first resolves
 * stack slot 1 to an AudioSource through Funcs.GetObj and raises a Lua error with a traceback if
 * that fails; it then converts the remaining slots into C# values, calls the component and pushes
 * any result. Register puts all callbacks into one table, publishes it as the global
 * mtAudioSource, and publishes a second table, mtpAudioSource, whose __index points at the first.
 * SetMtLink needs Register to have run first, because it reads mtAudioSource back. It chains that
 * table to mtpBehaviour and builds the global AudioSource table through the Lua function
 * createcstable. get_isnil answers from the objs dictionary that is shared with LuaStatic.
 */
namespace LuaInterface
{
    using UnityEngine;
    using System;
    using System.Collections.Generic;
    /// <summary>
    /// Has no instance state: every member is static, and each callback's int return value is the
    /// number of values it leaves on the Lua stack for the caller.
    /// </summary>
    public class LuaAudioSource
    {
        /// <summary>
        /// Holds the same dictionary reference as LuaStatic.objs, so entries that LuaStatic adds or
        /// removes are seen here; keys are userdata addresses widened to long, and get_isnil is the
        /// only reader in this class.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;
/// <summary>
/// Getter pattern shared by every get_ callback: slot 1 is the Lua-side object, the property value
/// is pushed, and 1 is returned so Lua receives exactly one result.
/// </summary>
[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_bypassEffects(IntPtr L)
		{
			// The as-cast turns both an unknown object and an object of another component type
			// into null, so both cases take the same error path below.
			UnityEngine.AudioSource obj = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
			if (obj == null) {
			    // The traceback is produced before lua_error so the reported error carries the Lua
			    // call stack that reached this getter.
			    LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Unity's bool maps directly onto a Lua boolean, so Lua code receives true or false
			// rather than 1 or 0.
			LuaDLL.lua_pushboolean(L, obj.bypassEffects);
			return 1;
		}
/// <summary>
/// Setter pattern shared by every set_ callback: slot 1 is the object, slot 2 is the new value, and
/// 0 is returned because nothing is pushed.
/// </summary>
[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_bypassEffects(IntPtr L)
		{
			UnityEngine.AudioSource obj = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
			if (obj == null) {
			    LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// lua_toboolean follows Lua truthiness: only nil and false give false, so passing the
			// number 0 turns the effects bypass on.
			obj.bypassEffects = LuaDLL.lua_toboolean(L, 2);
			return 0;
		}
[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_clip(IntPtr L)
		{
			UnityEngine.AudioSource obj = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
			if (obj == null) {
			    LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
            // A missing clip is still handed to addGameObject2Lua, with null and an empty type
            // name, so exactly one value is pushed on both branches and the return count of 1
            // stays correct.
            if(obj.clip == null)
            {
                LuaStatic.addGameObject2Lua(L,null,String.Empty);
            }
            else
            {
                // The type name "AudioClip" tells addGameObject2Lua which Lua-side wrapper to
                // attach to the pushed clip.
                LuaStatic.addGameObject2Lua(L,obj.clip, "AudioClip");
            }
			return 1;
		}
[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_clip(IntPtr L)
		{
			UnityEngine.AudioSource obj = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
			if (obj == null) {
			    LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// A nil argument clears the clip; any other value goes through a direct cast, which
			// throws InvalidCastException when slot 2 resolves to an object that is not an
			// AudioClip.
			if(!LuaDLL.lua_isnil(L, 2))
			{
				obj.clip = (UnityEngine.AudioClip)Funcs.GetObj(L, 2);
			}
			else
				obj.clip = null;
			return 0;
		}
[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_dopplerLevel(IntPtr L)
		{
			UnityEngine.AudioSource obj = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
			if (obj == null) {
			    LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// The float property is widened to a Lua number (double), so the pushed value holds
			// float precision; for example 0.1f reaches Lua as about 0.100000001.
			LuaDLL.lua_pushnumber(L, obj.dopplerLevel);
			return 1;
		}
[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_dopplerLevel(IntPtr L)
		{
			UnityEngine.AudioSource obj = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
			if (obj == null) {
			    LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// lua_tonumber yields a double, and a non-numeric argument converts to 0; the cast
			// narrows it to float, so 1.5 arrives as 1.5f.
			obj.dopplerLevel = (float)LuaDLL.lua_tonumber(L, 2);
			return 0;
		}
[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_ignoreListenerPause(IntPtr L)
		{
			UnityEngine.AudioSource obj = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
			if (obj == null) {
			    LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Read-only in pattern as well as meaning here: the getter has no side effects and can
			// be called any number of times.
			LuaDLL.lua_pushboolean(L, obj.ignoreListenerPause);
			return 1;
		}
[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_ignoreListenerPause(IntPtr L)
		{
			UnityEngine.AudioSource obj = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
			if (obj == null) {
			    LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Same truthiness rule as the other boolean setters: any value except nil or false
			// sets the flag.
			obj.ignoreListenerPause = LuaDLL.lua_toboolean(L, 2);
			return 0;
		}
[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_ignoreListenerVolume(IntPtr L)
		{
			UnityEngine.AudioSource obj = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
			if (obj == null) {
			    LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Pushes the component's current flag as a Lua boolean.
			LuaDLL.lua_pushboolean(L, obj.ignoreListenerVolume);
			return 1;
		}
[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_ignoreListenerVolume(IntPtr L)
		{
			UnityEngine.AudioSource obj = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
			if (obj == null) {
			    LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// A missing second argument is treated as nil, so calling the setter with only the
			// object clears the flag.
			obj.ignoreListenerVolume = LuaDLL.lua_toboolean(L, 2);
			return 0;
		}
/// <summary>
/// Only a getter is defined for isPlaying, and Register adds no set_isPlaying, so Lua can query
/// playback state but must use Play, Pause or Stop to change it.
/// </summary>
[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_isPlaying(IntPtr L)
		{
			UnityEngine.AudioSource obj = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
			if (obj == null) {
			    LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushboolean(L, obj.isPlaying);
			return 1;
		}
[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_loop(IntPtr L)
		{
			UnityEngine.AudioSource obj = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
			if (obj == null) {
			    LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Pushes the loop flag unchanged as a Lua boolean.
			LuaDLL.lua_pushboolean(L, obj.loop);
			return 1;
		}
[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_loop(IntPtr L)
		{
			UnityEngine.AudioSource obj = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
			if (obj == null) {
			    LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Sets looping on the component; the clip that plays next takes the new value.
			obj.loop = LuaDLL.lua_toboolean(L, 2);
			return 0;
		}
[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_maxDistance(IntPtr L)
		{
			UnityEngine.AudioSource obj = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
			if (obj == null) {
			    LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Distances cross the boundary as plain numbers, with no unit conversion in either
			// direction.
			LuaDLL.lua_pushnumber(L, obj.maxDistance);
			return 1;
		}
[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_maxDistance(IntPtr L)
		{
			UnityEngine.AudioSource obj = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
			if (obj == null) {
			    LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// The value is passed to Unity as given, after narrowing to float; this callback
			// applies no range or ordering check against minDistance.
			obj.maxDistance = (float)LuaDLL.lua_tonumber(L, 2);
			return 0;
		}
[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_minDistance(IntPtr L)
		{
			UnityEngine.AudioSource obj = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
			if (obj == null) {
			    LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Returns the stored minimum distance widened to double.
			LuaDLL.lua_pushnumber(L, obj.minDistance);
			return 1;
		}
[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_minDistance(IntPtr L)
		{
			UnityEngine.AudioSource obj = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
			if (obj == null) {
			    LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Like set_maxDistance, this only narrows to float and assigns; it does not compare
			// the value with the current maximum.
			obj.minDistance = (float)LuaDLL.lua_tonumber(L, 2);
			return 0;
		}
[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_mute(IntPtr L)
		{
			UnityEngine.AudioSource obj = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
			if (obj == null) {
			    LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Pushes the mute flag as a Lua boolean.
			LuaDLL.lua_pushboolean(L, obj.mute);
			return 1;
		}
[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_mute(IntPtr L)
		{
			UnityEngine.AudioSource obj = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
			if (obj == null) {
			    LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Truthiness rule again: set_mute(obj, 0) mutes, because 0 is truthy in Lua.
			obj.mute = LuaDLL.lua_toboolean(L, 2);
			return 0;
		}
[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_pan(IntPtr L)
		{
			UnityEngine.AudioSource obj = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
			if (obj == null) {
			    LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Reads the component's pan property and widens it to a Lua number.
			LuaDLL.lua_pushnumber(L, obj.pan);
			return 1;
		}
[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_pan(IntPtr L)
		{
			UnityEngine.AudioSource obj = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
			if (obj == null) {
			    LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// The Lua number is narrowed to float and written to pan unchanged.
			obj.pan = (float)LuaDLL.lua_tonumber(L, 2);
			return 0;
		}
[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_panLevel(IntPtr L)
		{
			UnityEngine.AudioSource obj = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
			if (obj == null) {
			    LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Reads panLevel, a property separate from pan, and widens it to a Lua number.
			LuaDLL.lua_pushnumber(L, obj.panLevel);
			return 1;
		}
[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_panLevel(IntPtr L)
		{
			UnityEngine.AudioSource obj = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
			if (obj == null) {
			    LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// The Lua number is narrowed to float and written to panLevel unchanged.
			obj.panLevel = (float)LuaDLL.lua_tonumber(L, 2);
			return 0;
		}
[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_pitch(IntPtr L)
		{
			UnityEngine.AudioSource obj = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
			if (obj == null) {
			    LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Pushes pitch as a Lua number.
			LuaDLL.lua_pushnumber(L, obj.pitch);
			return 1;
		}
[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_pitch(IntPtr L)
		{
			UnityEngine.AudioSource obj = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
			if (obj == null) {
			    LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Non-numeric input becomes 0 before it reaches the pitch property.
			obj.pitch = (float)LuaDLL.lua_tonumber(L, 2);
			return 0;
		}
[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_playOnAwake(IntPtr L)
		{
			UnityEngine.AudioSource obj = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
			if (obj == null) {
			    LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Pushes the playOnAwake flag as a Lua boolean.
			LuaDLL.lua_pushboolean(L, obj.playOnAwake);
			return 1;
		}
[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_playOnAwake(IntPtr L)
		{
			UnityEngine.AudioSource obj = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
			if (obj == null) {
			    LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Truthiness rule again: only nil or false turns playOnAwake off.
			obj.playOnAwake = LuaDLL.lua_toboolean(L, 2);
			return 0;
		}
[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_priority(IntPtr L)
		{
			UnityEngine.AudioSource obj = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
			if (obj == null) {
			    LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// priority is an int, so it is pushed as an integer instead of going through the float
			// path that the other numeric getters use.
			LuaDLL.lua_pushinteger(L, obj.priority);
			return 1;
		}
[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_priority(IntPtr L)
		{
			UnityEngine.AudioSource obj = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
			if (obj == null) {
			    LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// lua_tointeger converts the Lua number to an integer and writes it straight to
			// priority; no clamping happens here.
			obj.priority = LuaDLL.lua_tointeger(L, 2);
			return 0;
		}
[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_rolloffMode(IntPtr L)
		{
			UnityEngine.AudioSource obj = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
			if (obj == null) {
			    LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// The enum is pushed as its underlying integer, so Lua code works with numeric mode
			// codes, not names.
			LuaDLL.lua_pushinteger(L, (int)obj.rolloffMode);
			return 1;
		}
[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_rolloffMode(IntPtr L)
		{
			UnityEngine.AudioSource obj = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
			if (obj == null) {
			    LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// The integer is cast to AudioRolloffMode without checking that it names a defined
			// member; C# allows any int in an enum cast.
			obj.rolloffMode = (UnityEngine.AudioRolloffMode)LuaDLL.lua_tointeger(L, 2);
			return 0;
		}
[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_spread(IntPtr L)
		{
			UnityEngine.AudioSource obj = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
			if (obj == null) {
			    LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Pushes spread as a Lua number.
			LuaDLL.lua_pushnumber(L, obj.spread);
			return 1;
		}
[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_spread(IntPtr L)
		{
			UnityEngine.AudioSource obj = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
			if (obj == null) {
			    LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// The Lua number is narrowed to float and written to spread unchanged.
			obj.spread = (float)LuaDLL.lua_tonumber(L, 2);
			return 0;
		}
[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_time(IntPtr L)
		{
			UnityEngine.AudioSource obj = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
			if (obj == null) {
			    LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// time is the playback position in seconds as a float, widened for Lua.
			LuaDLL.lua_pushnumber(L, obj.time);
			return 1;
		}
[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_time(IntPtr L)
		{
			UnityEngine.AudioSource obj = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
			if (obj == null) {
			    LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Writes the playback position in seconds after narrowing to float.
			obj.time = (float)LuaDLL.lua_tonumber(L, 2);
			return 0;
		}
[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_timeSamples(IntPtr L)
		{
			UnityEngine.AudioSource obj = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
			if (obj == null) {
			    LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// timeSamples is the playback position counted in samples, so it uses the integer push
			// rather than the float path used by get_time.
			LuaDLL.lua_pushinteger(L, obj.timeSamples);
			return 1;
		}
[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_timeSamples(IntPtr L)
		{
			UnityEngine.AudioSource obj = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
			if (obj == null) {
			    LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Writes the sample position as an integer; a fractional Lua number is converted by
			// lua_tointeger.
			obj.timeSamples = LuaDLL.lua_tointeger(L, 2);
			return 0;
		}
[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_velocityUpdateMode(IntPtr L)
		{
			UnityEngine.AudioSource obj = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
			if (obj == null) {
			    LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Pushes the enum's underlying integer, as get_rolloffMode does.
			LuaDLL.lua_pushinteger(L, (int)obj.velocityUpdateMode);
			return 1;
		}
[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_velocityUpdateMode(IntPtr L)
		{
			UnityEngine.AudioSource obj = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
			if (obj == null) {
			    LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// The integer is cast to AudioVelocityUpdateMode without any check of its range.
			obj.velocityUpdateMode = (UnityEngine.AudioVelocityUpdateMode)LuaDLL.lua_tointeger(L, 2);
			return 0;
		}
[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_volume(IntPtr L)
		{
			UnityEngine.AudioSource obj = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
			if (obj == null) {
			    LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Pushes volume as a Lua number.
			LuaDLL.lua_pushnumber(L, obj.volume);
			return 1;
		}
[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_volume(IntPtr L)
		{
			UnityEngine.AudioSource obj = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
			if (obj == null) {
			    LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// The Lua number is narrowed to float and assigned to volume without clamping in this
			// callback.
			obj.volume = (float)LuaDLL.lua_tonumber(L, 2);
			return 0;
		}
/// <summary>
/// Uses the Lua table in slot 2 as an in-out buffer. The table is copied into a float array whose
/// length is the table's length, Unity fills the array, and the values are written back into the
/// same table. It returns 0 because the caller reads its own table afterwards.
/// </summary>
[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int GetOutputData(IntPtr L)
		{
			UnityEngine.AudioSource obj = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
			if (obj == null) {
			    LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			float[] arg0=null;
			  List<float> ls0 = new List<float>();
                    // lua_objlen gives the table's border length, so a table of 256 zeros yields a
                    // 256-element buffer, and an empty table yields a zero-length array.
                    int len0 = LuaDLL.lua_objlen(L,2);
                    for(int i=0;i<len0;i++)
                    {
                        float item=0;
                           // Lua arrays are 1-based, so C# index i reads key i+1; gettable
                           // replaces the key with the value, and the pop afterwards returns the
                           // stack to its starting height for the next iteration.
                           LuaDLL.lua_pushinteger(L,i+1);
                        LuaDLL.lua_gettable(L,2);
					    item= (float)LuaDLL.lua_tonumber(L,-1);
                        LuaDLL.lua_pop(L,1);
                        ls0.Add(item);
                    }
                    arg0 = ls0.ToArray();
			
			int arg1=0;
			// Slot 3 is the channel index passed as the second argument to Unity's GetOutputData.
			arg1=LuaDLL.lua_tointeger(L,3);
			obj.GetOutputData(arg0,arg1);
			// Writes every sample back in place, with key i+1 taking arg0[i]; for a 4-entry table,
			// keys 1 to 4 are overwritten with the filled values.
			for(int i=0;i<arg0.Length;i++)
			{
				LuaDLL.lua_pushinteger(L,i+1);
				LuaDLL.lua_pushnumber(L,arg0[i]);
				LuaDLL.lua_settable(L,2);
			}
			return 0;
		}
/// <summary>
/// Uses the same in-out table protocol as GetOutputData, with slot 3 as the channel and slot 4 as
/// the FFT window.
/// </summary>
[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int GetSpectrumData(IntPtr L)
		{
			UnityEngine.AudioSource obj = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
			if (obj == null) {
			    LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			float[] arg0=null;
			  List<float> ls0 = new List<float>();
                    // The buffer size comes entirely from the caller's table, so the Lua side
                    // chooses the size of the spectrum it receives.
                    int len0 = LuaDLL.lua_objlen(L,2);
                    for(int i=0;i<len0;i++)
                    {
                        float item=0;
                           LuaDLL.lua_pushinteger(L,i+1);
                        LuaDLL.lua_gettable(L,2);
					    item= (float)LuaDLL.lua_tonumber(L,-1);
                        LuaDLL.lua_pop(L,1);
                        ls0.Add(item);
                    }
                    arg0 = ls0.ToArray();
			
			int arg1=0;
			arg1=LuaDLL.lua_tointeger(L,3);
			UnityEngine.FFTWindow arg2=(UnityEngine.FFTWindow)0;
			// The window type arrives as an integer and is cast to FFTWindow without a range
			// check.
			arg2=(UnityEngine.FFTWindow)LuaDLL.lua_tointeger(L,4);
			obj.GetSpectrumData(arg0,arg1,arg2);
			// Overwrites the caller's table entries in order with the computed spectrum values.
			for(int i=0;i<arg0.Length;i++)
			{
				LuaDLL.lua_pushinteger(L,i+1);
				LuaDLL.lua_pushnumber(L,arg0[i]);
				LuaDLL.lua_settable(L,2);
			}
			return 0;
		}
[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int Pause(IntPtr L)
		{
			UnityEngine.AudioSource obj = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
			if (obj == null) {
			    LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Takes no arguments beyond the object and returns nothing to Lua.
			obj.Pause();
			return 0;
		}
[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int Play(IntPtr L)
		{
			UnityEngine.AudioSource obj = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
			if (obj == null) {
			    LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Starts playback of the currently assigned clip; Lua supplies no further arguments.
			obj.Play();
			return 0;
		}
[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int PlayDelayed(IntPtr L)
		{
			UnityEngine.AudioSource obj = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
			if (obj == null) {
			    LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			float arg0=0.0f;
			// Slot 2 is the delay in seconds, narrowed to float; a missing argument becomes 0.
			arg0=(float)LuaDLL.lua_tonumber(L,2);
			obj.PlayDelayed(arg0);
			return 0;
		}
[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int PlayOneShot(IntPtr L)
		{
			UnityEngine.AudioSource obj = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
			if (obj == null) {
			    LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// A nil slot 2 passes a null clip on to Unity; any other value must resolve to an
			// AudioClip or the cast throws.
			UnityEngine.AudioClip arg0=null;
			if(!LuaDLL.lua_isnil(L,2))
				arg0=(UnityEngine.AudioClip)Funcs.GetObj(L,2);
			else
				arg0=null;
			
			float arg1=0.0f;
			// Slot 3 is the volume scale, and an omitted argument converts to 0, so leaving it out
			// plays the one-shot at zero scale.
			arg1=(float)LuaDLL.lua_tonumber(L,3);
			obj.PlayOneShot(arg0,arg1);
			return 0;
		}
[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int PlayScheduled(IntPtr L)
		{
			UnityEngine.AudioSource obj = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
			if (obj == null) {
			    LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			double arg0=0;
			// Scheduled times stay double, matching the double parameter of PlayScheduled, so no
			// precision is lost to float here.
			arg0=LuaDLL.lua_tonumber(L,2);
			obj.PlayScheduled(arg0);
			return 0;
		}
[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int SetScheduledEndTime(IntPtr L)
		{
			UnityEngine.AudioSource obj = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
			if (obj == null) {
			    LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			double arg0=0;
			// Keeps the end time as a double, as PlayScheduled does.
			arg0=LuaDLL.lua_tonumber(L,2);
			obj.SetScheduledEndTime(arg0);
			return 0;
		}
[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int SetScheduledStartTime(IntPtr L)
		{
			UnityEngine.AudioSource obj = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
			if (obj == null) {
			    LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			double arg0=0;
			// Keeps the start time as a double, as PlayScheduled does.
			arg0=LuaDLL.lua_tonumber(L,2);
			obj.SetScheduledStartTime(arg0);
			return 0;
		}
[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int Stop(IntPtr L)
		{
			UnityEngine.AudioSource obj = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
			if (obj == null) {
			    LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Calls Stop on the component; nothing is pushed, so 0 is returned.
			obj.Stop();
			return 0;
		}
/// <summary>
/// Static call: there is no self object, so slot 1 is the clip, slot 2 the position and slot 3 the
/// volume, and no nullobj check runs.
/// </summary>
[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int PlayClipAtPoint(IntPtr L)
		{
			UnityEngine.AudioClip arg0=null;
			if(!LuaDLL.lua_isnil(L,1))
				arg0=(UnityEngine.AudioClip)Funcs.GetObj(L,1);
			else
				arg0=null;
			
			UnityEngine.Vector3 arg1=UnityEngine.Vector3.zero,temp1;
			// ReadVector3FromLua decodes slot 2 into the Vector3 used as the play position; the
			// zero initial value is always replaced.
			temp1=LuaStatic.ReadVector3FromLua(L,2);
			arg1=temp1;
			float arg2=0.0f;
			// Slot 3 is the volume; an omitted argument becomes 0.
			arg2=(float)LuaDLL.lua_tonumber(L,3);
			UnityEngine.AudioSource.PlayClipAtPoint(arg0,arg1,arg2);
			return 0;
		}
/// <summary>
/// Reports whether the Lua-side handle no longer refers to a live AudioSource, without going
/// through Funcs.GetObj and its error path.
/// </summary>
[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_isnil(IntPtr L)
		{
			IntPtr a = LuaDLL.lua_touserdata(L, 1);
			UnityEngine.AudioSource arg0 = null;
			object tmp;
			// An address that is not in objs counts as nil, so handles removed from the shared
			// dictionary report true.
			if (objs.TryGetValue(a.ToInt64(), out tmp))
			{
				arg0 = (UnityEngine.AudioSource)tmp;
				// Comparing a typed AudioSource with == uses Unity's overloaded Object equality,
				// so a destroyed component still in the dictionary also reports true.
				LuaDLL.lua_pushboolean(L, arg0 == null);
			}
			else
			{
				LuaDLL.lua_pushboolean(L, true);
			}
			return 1;
		}
		// register class functions,metatable,global var
		public static void Register(IntPtr L)
		{
			// The new table stays at the top of the stack while each callback is pushed above it;
			// that is why every setfield uses index -2.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstdcallcfunction(L, get_bypassEffects);
			LuaDLL.lua_setfield(L, -2, "get_bypassEffects");
			LuaDLL.lua_pushstdcallcfunction(L, set_bypassEffects);
			LuaDLL.lua_setfield(L, -2, "set_bypassEffects");
			LuaDLL.lua_pushstdcallcfunction(L, get_clip);
			LuaDLL.lua_setfield(L, -2, "get_clip");
			LuaDLL.lua_pushstdcallcfunction(L, set_clip);
			LuaDLL.lua_setfield(L, -2, "set_clip");
			LuaDLL.lua_pushstdcallcfunction(L, get_dopplerLevel);
			LuaDLL.lua_setfield(L, -2, "get_dopplerLevel");
			LuaDLL.lua_pushstdcallcfunction(L, set_dopplerLevel);
			LuaDLL.lua_setfield(L, -2, "set_dopplerLevel");
			LuaDLL.lua_pushstdcallcfunction(L, get_ignoreListenerPause);
			LuaDLL.lua_setfield(L, -2, "get_ignoreListenerPause");
			LuaDLL.lua_pushstdcallcfunction(L, set_ignoreListenerPause);
			LuaDLL.lua_setfield(L, -2, "set_ignoreListenerPause");
			LuaDLL.lua_pushstdcallcfunction(L, get_ignoreListenerVolume);
			LuaDLL.lua_setfield(L, -2, "get_ignoreListenerVolume");
			LuaDLL.lua_pushstdcallcfunction(L, set_ignoreListenerVolume);
			LuaDLL.lua_setfield(L, -2, "set_ignoreListenerVolume");
			LuaDLL.lua_pushstdcallcfunction(L, get_isPlaying);
			LuaDLL.lua_setfield(L, -2, "get_isPlaying");
			LuaDLL.lua_pushstdcallcfunction(L, get_loop);
			LuaDLL.lua_setfield(L, -2, "get_loop");
			LuaDLL.lua_pushstdcallcfunction(L, set_loop);
			LuaDLL.lua_setfield(L, -2, "set_loop");
			LuaDLL.lua_pushstdcallcfunction(L, get_maxDistance);
			LuaDLL.lua_setfield(L, -2, "get_maxDistance");
			LuaDLL.lua_pushstdcallcfunction(L, set_maxDistance);
			LuaDLL.lua_setfield(L, -2, "set_maxDistance");
			LuaDLL.lua_pushstdcallcfunction(L, get_minDistance);
			LuaDLL.lua_setfield(L, -2, "get_minDistance");
			LuaDLL.lua_pushstdcallcfunction(L, set_minDistance);
			LuaDLL.lua_setfield(L, -2, "set_minDistance");
			LuaDLL.lua_pushstdcallcfunction(L, get_mute);
			LuaDLL.lua_setfield(L, -2, "get_mute");
			LuaDLL.lua_pushstdcallcfunction(L, set_mute);
			LuaDLL.lua_setfield(L, -2, "set_mute");
			LuaDLL.lua_pushstdcallcfunction(L, get_pan);
			LuaDLL.lua_setfield(L, -2, "get_pan");
			LuaDLL.lua_pushstdcallcfunction(L, set_pan);
			LuaDLL.lua_setfield(L, -2, "set_pan");
			LuaDLL.lua_pushstdcallcfunction(L, get_panLevel);
			LuaDLL.lua_setfield(L, -2, "get_panLevel");
			LuaDLL.lua_pushstdcallcfunction(L, set_panLevel);
			LuaDLL.lua_setfield(L, -2, "set_panLevel");
			LuaDLL.lua_pushstdcallcfunction(L, get_pitch);
			LuaDLL.lua_setfield(L, -2, "get_pitch");
			LuaDLL.lua_pushstdcallcfunction(L, set_pitch);
			LuaDLL.lua_setfield(L, -2, "set_pitch");
			LuaDLL.lua_pushstdcallcfunction(L, get_playOnAwake);
			LuaDLL.lua_setfield(L, -2, "get_playOnAwake");
			LuaDLL.lua_pushstdcallcfunction(L, set_playOnAwake);
			LuaDLL.lua_setfield(L, -2, "set_playOnAwake");
			LuaDLL.lua_pushstdcallcfunction(L, get_priority);
			LuaDLL.lua_setfield(L, -2, "get_priority");
			LuaDLL.lua_pushstdcallcfunction(L, set_priority);
			LuaDLL.lua_setfield(L, -2, "set_priority");
			LuaDLL.lua_pushstdcallcfunction(L, get_rolloffMode);
			LuaDLL.lua_setfield(L, -2, "get_rolloffMode");
			LuaDLL.lua_pushstdcallcfunction(L, set_rolloffMode);
			LuaDLL.lua_setfield(L, -2, "set_rolloffMode");
			LuaDLL.lua_pushstdcallcfunction(L, get_spread);
			LuaDLL.lua_setfield(L, -2, "get_spread");
			LuaDLL.lua_pushstdcallcfunction(L, set_spread);
			LuaDLL.lua_setfield(L, -2, "set_spread");
			LuaDLL.lua_pushstdcallcfunction(L, get_time);
			LuaDLL.lua_setfield(L, -2, "get_time");
			LuaDLL.lua_pushstdcallcfunction(L, set_time);
			LuaDLL.lua_setfield(L, -2, "set_time");
			LuaDLL.lua_pushstdcallcfunction(L, get_timeSamples);
			LuaDLL.lua_setfield(L, -2, "get_timeSamples");
			LuaDLL.lua_pushstdcallcfunction(L, set_timeSamples);
			LuaDLL.lua_setfield(L, -2, "set_timeSamples");
			LuaDLL.lua_pushstdcallcfunction(L, get_velocityUpdateMode);
			LuaDLL.lua_setfield(L, -2, "get_velocityUpdateMode");
			LuaDLL.lua_pushstdcallcfunction(L, set_velocityUpdateMode);
			LuaDLL.lua_setfield(L, -2, "set_velocityUpdateMode");
			LuaDLL.lua_pushstdcallcfunction(L, get_volume);
			LuaDLL.lua_setfield(L, -2, "get_volume");
			LuaDLL.lua_pushstdcallcfunction(L, set_volume);
			LuaDLL.lua_setfield(L, -2, "set_volume");
			LuaDLL.lua_pushstdcallcfunction(L, GetOutputData);
			LuaDLL.lua_setfield(L, -2, "GetOutputData");
			LuaDLL.lua_pushstdcallcfunction(L, GetSpectrumData);
			LuaDLL.lua_setfield(L, -2, "GetSpectrumData");
			LuaDLL.lua_pushstdcallcfunction(L, Pause);
			LuaDLL.lua_setfield(L, -2, "Pause");
			LuaDLL.lua_pushstdcallcfunction(L, Play);
			LuaDLL.lua_setfield(L, -2, "Play");
			LuaDLL.lua_pushstdcallcfunction(L, PlayDelayed);
			LuaDLL.lua_setfield(L, -2, "PlayDelayed");
			LuaDLL.lua_pushstdcallcfunction(L, PlayOneShot);
			LuaDLL.lua_setfield(L, -2, "PlayOneShot");
			LuaDLL.lua_pushstdcallcfunction(L, PlayScheduled);
			LuaDLL.lua_setfield(L, -2, "PlayScheduled");
			LuaDLL.lua_pushstdcallcfunction(L, SetScheduledEndTime);
			LuaDLL.lua_setfield(L, -2, "SetScheduledEndTime");
			LuaDLL.lua_pushstdcallcfunction(L, SetScheduledStartTime);
			LuaDLL.lua_setfield(L, -2, "SetScheduledStartTime");
			LuaDLL.lua_pushstdcallcfunction(L, Stop);
			LuaDLL.lua_setfield(L, -2, "Stop");
			LuaDLL.lua_pushstdcallcfunction(L, PlayClipAtPoint);
			LuaDLL.lua_setfield(L, -2, "PlayClipAtPoint");
			LuaDLL.lua_pushstdcallcfunction(L,get_isnil);
			LuaDLL.lua_setfield(L, -2, "get_isnil");
			// unbind is bound to LuaStatic.removeGameObjectFrameCache rather than to a callback in
			// this class.
			LuaDLL.lua_pushstdcallcfunction(L,LuaStatic.removeGameObjectFrameCache);
			LuaDLL.lua_setfield(L, -2,"unbind");
			// The table is duplicated so that setglobal consumes the copy and the method table
			// stays on the stack for the __index step.
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtAudioSource");
			LuaDLL.lua_newtable(L);
			// Stack is now method table, proxy table, method-table copy; setfield moves the copy
			// into the proxy's __index.
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
			// setglobal pops the proxy, and the final pop removes the method table, so Register
			// leaves the stack as it found it.
			LuaDLL.lua_setglobal(L, "mtpAudioSource");
			LuaDLL.lua_pop(L, 1);
		}
		// set metabale and global
		public static void SetMtLink(IntPtr L)
		{
			// mtAudioSource comes from Register, so Register must already have run on this state.
			LuaDLL.lua_getglobal(L,"mtAudioSource");
			LuaDLL.lua_getglobal(L,"mtpBehaviour");
			// Pops mtpBehaviour and makes it the metatable of mtAudioSource, so lookups that miss
			// in the AudioSource methods continue through mtpBehaviour.
			LuaDLL.lua_setmetatable(L,-2);
			// Starts the class table that becomes the global AudioSource, with a name field and a
			// __gc handler.
			LuaDLL.lua_newtable(L);			
			LuaDLL.lua_pushstring(L,"AudioSource");
			LuaDLL.lua_setfield(L,-2,"name");
			LuaDLL.lua_pushstdcallcfunction(L,LuaStatic.GameObjectGC);
			LuaDLL.lua_setfield(L,-2,"__gc");
			// Stack is now method table, class table, empty metatable; createcstable is pushed
			// next.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_getglobal(L,"createcstable");
			// Each pushvalue(-4) reaches one slot further up as the stack grows, so the three
			// calls copy the method table, the class table and the empty metatable, in that order.
			LuaDLL.lua_pushvalue(L,-4);
			LuaDLL.lua_pushvalue(L,-4);
			LuaDLL.lua_pushvalue(L,-4);
			// Calls createcstable with those three arguments and no results; after the call the
			// stack holds the method table, the class table and the metatable again.
			LuaDLL.lua_pcall(L,3,0,0);
			// Pops the metatable that createcstable received and attaches it to the class table.
			LuaDLL.lua_setmetatable(L,-2);
			// Publishes the class table as the global AudioSource, and the final pop removes
			// mtAudioSource so the stack ends as it began.
			LuaDLL.lua_setglobal(L,"AudioSource");
			LuaDLL.lua_pop(L, 1);
		}
	}
}
