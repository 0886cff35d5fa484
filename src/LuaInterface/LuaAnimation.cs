/*
 * Exposes a Unity Animation component to Lua through static callbacks that all follow one pattern.
 * Each callback resolves the self object from stack slot 1 with Funcs.GetObj, raises a Lua error
 * with a traceback if that is not an Animation, reads the remaining arguments by position, calls
 * the matching Animation member and pushes any result. C# overloads get separate Lua names with
 * _2, _3 and similar suffixes, so the Lua caller picks the overload by name, not by argument
 * types. Register must run first, because it stores the function table as the global mtAnimation.
 * SetMtLink then reads mtAnimation and mtpBehaviour, chains the two tables and creates the global
 * Animation table.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace LuaInterface {
	public class LuaAnimation {
		/// <summary>
		/// Holds the same dictionary instance as LuaStatic.objs, keyed by a userdata pointer
		/// widened to long; get_isnil and State look objects up here directly instead of going
		/// through Funcs.GetObj.
		/// </summary>
		public static readonly Dictionary<long, System.Object> objs = LuaStatic.objs;
		/// <summary>
		/// Getter: pushes the default clip, or LuaStatic's null wrapper when there is none.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_clip(IntPtr L) {
			// The as cast yields null both when slot 1 maps to nothing and when it maps to a
			// non-Animation object, so one check covers both cases before any member is touched.
			Animation o = Funcs.GetObj(L, 1) as Animation;
			if (o == null) {
				// The traceback text is pushed first so that lua_error raises it as the error
				// message; the following return only keeps a null o from being used.
				LuaStatic.traceback (L, "nullobj call");
				LuaDLL.lua_error (L);
				return 1;
			}
			// A missing clip is pushed as addGameObject2Lua(null, "") rather than as a plain nil;
			// every object-returning callback here uses this same null convention.
			if (o.clip != null){
			    LuaStatic.addGameObject2Lua (L, o.clip, "AnimationClip");
			}else{
			    LuaStatic.addGameObject2Lua (L, null, "");
			}
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_clip(IntPtr L) {
			Animation o = Funcs.GetObj(L, 1) as Animation;
			if (o == null) {
				LuaStatic.traceback (L, "nullobj call");
				LuaDLL.lua_error (L);
				return 1;
			}
			// Nil in slot 2 clears the clip. Any other value is cast explicitly, so a wrapped
			// object that is not an AnimationClip throws InvalidCastException instead of being
			// stored.
			if (!LuaDLL.lua_isnil(L, 2)){
				o.clip = (AnimationClip)Funcs.GetObj(L, 2);
			}else{
				o.clip = null;
			}
			return 0;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_playAutomatically(IntPtr L) {
			Animation o = Funcs.GetObj(L, 1) as Animation;
			if (o == null) {
				LuaStatic.traceback (L, "nullobj call");
				LuaDLL.lua_error (L);
				return 1;
			}
			LuaDLL.lua_pushboolean(L, o.playAutomatically);
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_playAutomatically(IntPtr L) {
			Animation o = Funcs.GetObj(L, 1) as Animation;
			if (o == null) {
				LuaStatic.traceback (L, "nullobj call");
				LuaDLL.lua_error (L);
				return 1;
			}
			// lua_toboolean uses Lua truthiness: only nil and false give false, so passing 0 from
			// Lua turns the flag on.
			o.playAutomatically = LuaDLL.lua_toboolean(L, 2);
			return 0;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_wrapMode(IntPtr L) {
			Animation o = Funcs.GetObj(L, 1) as Animation;
			if (o == null) {
				LuaStatic.traceback (L, "nullobj call");
				LuaDLL.lua_error (L);
				return 1;
			}
			// The enum crosses into Lua as its underlying integer, and set_wrapMode casts it back
			// the same way, so Lua scripts must use the same numbering.
			LuaDLL.lua_pushinteger(L, (int)o.wrapMode );
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_wrapMode(IntPtr L) {
			Animation o = Funcs.GetObj(L, 1) as Animation;
			if (o == null) {
				LuaStatic.traceback (L, "nullobj call");
				LuaDLL.lua_error (L);
				return 1;
			}
			// The integer is cast to WrapMode with no range check, so a value outside the defined
			// members is stored as is. A non-numeric argument reads as 0.
			o.wrapMode = (WrapMode) LuaDLL.lua_tointeger(L, 2);
			return 0;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_isPlaying(IntPtr L) {
			Animation o = Funcs.GetObj(L, 1) as Animation;
			if (o == null) {
				LuaStatic.traceback (L, "nullobj call");
				LuaDLL.lua_error (L);
				return 1;
			}
			// Read-only property: Register installs a getter for it but no setter.
			LuaDLL.lua_pushboolean(L, o.isPlaying);
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_animatePhysics(IntPtr L) {
			Animation o = Funcs.GetObj(L, 1) as Animation;
			if (o == null) {
				LuaStatic.traceback (L, "nullobj call");
				LuaDLL.lua_error (L);
				return 1;
			}
			LuaDLL.lua_pushboolean(L, o.animatePhysics);
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_animatePhysics(IntPtr L) {
			Animation o = Funcs.GetObj(L, 1) as Animation;
			if (o == null) {
				LuaStatic.traceback (L, "nullobj call");
				LuaDLL.lua_error (L);
				return 1;
			}
			o.animatePhysics = LuaDLL.lua_toboolean(L, 2);
			return 0;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_animateOnlyIfVisible(IntPtr L) {
			Animation o = Funcs.GetObj(L, 1) as Animation;
			if (o == null) {
				LuaStatic.traceback (L, "nullobj call");
				LuaDLL.lua_error (L);
				return 1;
			}
			LuaDLL.lua_pushboolean(L, o.animateOnlyIfVisible);
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_animateOnlyIfVisible(IntPtr L) {
			Animation o = Funcs.GetObj(L, 1) as Animation;
			if (o == null) {
				LuaStatic.traceback (L, "nullobj call");
				LuaDLL.lua_error (L);
				return 1;
			}
			o.animateOnlyIfVisible = LuaDLL.lua_toboolean(L, 2);
			return 0;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_cullingType(IntPtr L) {
			Animation o = Funcs.GetObj(L, 1) as Animation;
			if (o == null) {
				LuaStatic.traceback (L, "nullobj call");
				LuaDLL.lua_error (L);
				return 1;
			}
			// Pushed as its integer value; set_cullingType below does the reverse cast without any
			// validation.
			LuaDLL.lua_pushinteger(L, (int)o.cullingType );
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_cullingType(IntPtr L) {
			Animation o = Funcs.GetObj(L, 1) as Animation;
			if (o == null) {
				LuaStatic.traceback (L, "nullobj call");
				LuaDLL.lua_error (L);
				return 1;
			}
			o.cullingType = (AnimationCullingType) LuaDLL.lua_tointeger(L, 2);
			return 0;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_localBounds(IntPtr L) {
			Animation o = Funcs.GetObj(L, 1) as Animation;
			if (o == null) {
				LuaStatic.traceback (L, "nullobj call");
				LuaDLL.lua_error (L);
				return 1;
			}
			// Bounds is a struct, so it is boxed into the object wrapper under the type name
			// "Bounds"; changing fields on the Lua side does not write back until set_localBounds
			// is called.
			LuaStatic.addGameObject2Lua (L, o.localBounds, "Bounds");
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_localBounds(IntPtr L) {
			Animation o = Funcs.GetObj(L, 1) as Animation;
			if (o == null) {
				LuaStatic.traceback (L, "nullobj call");
				LuaDLL.lua_error (L);
				return 1;
			}
			if (!LuaDLL.lua_isnil(L, 2)){
				// Unboxes the wrapped value, which must be a boxed Bounds. Nil instead resets to
				// default(Bounds), whose center and size are both zero vectors.
				o.localBounds = (Bounds)Funcs.GetObj(L, 2);
			}else{
				o.localBounds = default(Bounds);
			}
			return 0;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int Stop(IntPtr L) {
			Animation o = Funcs.GetObj(L, 1) as Animation;
			if (o == null) {
				LuaStatic.traceback (L, "nullobj call");
				LuaDLL.lua_error (L);
				return 1;
			}
			 // No-argument form: stops every animation on the component.
			 o.Stop();
			return 0;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int Stop_2(IntPtr L) {
			Animation o = Funcs.GetObj(L, 1) as Animation;
			if (o == null) {
				LuaStatic.traceback (L, "nullobj call");
				LuaDLL.lua_error (L);
				return 1;
			}
			 // Stops only the state with the name in slot 2.
			 String _name = null;_name = LuaDLL.lua_tostring(L, 2);
			 o.Stop(_name);
			return 0;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int Rewind(IntPtr L) {
			Animation o = Funcs.GetObj(L, 1) as Animation;
			if (o == null) {
				LuaStatic.traceback (L, "nullobj call");
				LuaDLL.lua_error (L);
				return 1;
			}
			 // Named form sits under the base name and the no-argument form under Rewind_2, the
			 // reverse of the Stop pair, so callers must not infer arity from the suffix.
			 String _name = null;_name = LuaDLL.lua_tostring(L, 2);
			 o.Rewind(_name);
			return 0;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int Rewind_2(IntPtr L) {
			Animation o = Funcs.GetObj(L, 1) as Animation;
			if (o == null) {
				LuaStatic.traceback (L, "nullobj call");
				LuaDLL.lua_error (L);
				return 1;
			}
			 o.Rewind();
			return 0;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int Sample(IntPtr L) {
			Animation o = Funcs.GetObj(L, 1) as Animation;
			if (o == null) {
				LuaStatic.traceback (L, "nullobj call");
				LuaDLL.lua_error (L);
				return 1;
			}
			 // Evaluates the animation at its current state; it reads no arguments and returns
			 // nothing to Lua.
			 o.Sample();
			return 0;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int IsPlaying(IntPtr L) {
			Animation o = Funcs.GetObj(L, 1) as Animation;
			if (o == null) {
				LuaStatic.traceback (L, "nullobj call");
				LuaDLL.lua_error (L);
				return 1;
			}
			 // Name in slot 2; the boolean result tells whether that one state is playing, unlike
			 // the isPlaying property, which covers the whole component.
			 String _name = null;_name = LuaDLL.lua_tostring(L, 2);
			 System.Boolean ret = o.IsPlaying(_name);
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int Play(IntPtr L) {
			Animation o = Funcs.GetObj(L, 1) as Animation;
			if (o == null) {
				LuaStatic.traceback (L, "nullobj call");
				LuaDLL.lua_error (L);
				return 1;
			}
			 // Plays the default clip and returns Animation.Play's boolean result to Lua.
			 System.Boolean ret = o.Play();
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int Play_2(IntPtr L) {
			Animation o = Funcs.GetObj(L, 1) as Animation;
			if (o == null) {
				LuaStatic.traceback (L, "nullobj call");
				LuaDLL.lua_error (L);
				return 1;
			}
			 // The cast to PlayMode picks the Play(PlayMode) overload at compile time. Play_5
			 // casts the same integer to AnimationPlayMode and so reaches a different overload.
			 PlayMode _mode = default(PlayMode);_mode = (PlayMode)LuaDLL.lua_tointeger(L, 2);
			 System.Boolean ret = o.Play(_mode);
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int Play_3(IntPtr L) {
			Animation o = Funcs.GetObj(L, 1) as Animation;
			if (o == null) {
				LuaStatic.traceback (L, "nullobj call");
				LuaDLL.lua_error (L);
				return 1;
			}
			 // Argument order is name in slot 2, then mode in slot 3; a missing mode reads as 0.
			 String _animation = null;_animation = LuaDLL.lua_tostring(L, 2);
			 PlayMode _mode = default(PlayMode);_mode = (PlayMode)LuaDLL.lua_tointeger(L, 3);
			 System.Boolean ret = o.Play(_animation, _mode);
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int Play_4(IntPtr L) {
			Animation o = Funcs.GetObj(L, 1) as Animation;
			if (o == null) {
				LuaStatic.traceback (L, "nullobj call");
				LuaDLL.lua_error (L);
				return 1;
			}
			 // Plays the named state with the default mode.
			 String _animation = null;_animation = LuaDLL.lua_tostring(L, 2);
			 System.Boolean ret = o.Play(_animation);
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int CrossFade(IntPtr L) {
			Animation o = Funcs.GetObj(L, 1) as Animation;
			if (o == null) {
				LuaStatic.traceback (L, "nullobj call");
				LuaDLL.lua_error (L);
				return 1;
			}
			 String _animation = null;_animation = LuaDLL.lua_tostring(L, 2);
			 // lua_tonumber yields a double that is narrowed to Single, so fade lengths lose
			 // precision beyond float range, for example 0.1 becomes 0.100000001.
			 Single _fadeLength = default(Single);_fadeLength = (Single)LuaDLL.lua_tonumber(L, 3);
			 // Full form: name, fade length and PlayMode in slots 2 to 4.
			 PlayMode _mode = default(PlayMode);_mode = (PlayMode)LuaDLL.lua_tointeger(L, 4);
			 o.CrossFade(_animation, _fadeLength, _mode);
			return 0;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int CrossFade_2(IntPtr L) {
			Animation o = Funcs.GetObj(L, 1) as Animation;
			if (o == null) {
				LuaStatic.traceback (L, "nullobj call");
				LuaDLL.lua_error (L);
				return 1;
			}
			 String _animation = null;_animation = LuaDLL.lua_tostring(L, 2);
			 Single _fadeLength = default(Single);_fadeLength = (Single)LuaDLL.lua_tonumber(L, 3);
			 // Two-argument form; the mode falls back to the Animation API default.
			 o.CrossFade(_animation, _fadeLength);
			return 0;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int CrossFade_3(IntPtr L) {
			Animation o = Funcs.GetObj(L, 1) as Animation;
			if (o == null) {
				LuaStatic.traceback (L, "nullobj call");
				LuaDLL.lua_error (L);
				return 1;
			}
			 String _animation = null;_animation = LuaDLL.lua_tostring(L, 2);
			 // Name only; fade length and mode both come from the Animation API defaults.
			 o.CrossFade(_animation);
			return 0;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int Blend(IntPtr L) {
			Animation o = Funcs.GetObj(L, 1) as Animation;
			if (o == null) {
				LuaStatic.traceback (L, "nullobj call");
				LuaDLL.lua_error (L);
				return 1;
			}
			 String _animation = null;_animation = LuaDLL.lua_tostring(L, 2);
			 // Target weight in slot 3 and fade length in slot 4, both narrowed from double to
			 // float.
			 Single _targetWeight = default(Single);_targetWeight = (Single)LuaDLL.lua_tonumber(L, 3);
			 Single _fadeLength = default(Single);_fadeLength = (Single)LuaDLL.lua_tonumber(L, 4);
			 o.Blend(_animation, _targetWeight, _fadeLength);
			return 0;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int Blend_2(IntPtr L) {
			Animation o = Funcs.GetObj(L, 1) as Animation;
			if (o == null) {
				LuaStatic.traceback (L, "nullobj call");
				LuaDLL.lua_error (L);
				return 1;
			}
			 String _animation = null;_animation = LuaDLL.lua_tostring(L, 2);
			 Single _targetWeight = default(Single);_targetWeight = (Single)LuaDLL.lua_tonumber(L, 3);
			 // Omits the fade length, leaving it to the Animation API default.
			 o.Blend(_animation, _targetWeight);
			return 0;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int Blend_3(IntPtr L) {
			Animation o = Funcs.GetObj(L, 1) as Animation;
			if (o == null) {
				LuaStatic.traceback (L, "nullobj call");
				LuaDLL.lua_error (L);
				return 1;
			}
			 String _animation = null;_animation = LuaDLL.lua_tostring(L, 2);
			 // Name only; weight and fade length use the API defaults.
			 o.Blend(_animation);
			return 0;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int CrossFadeQueued(IntPtr L) {
			Animation o = Funcs.GetObj(L, 1) as Animation;
			if (o == null) {
				LuaStatic.traceback (L, "nullobj call");
				LuaDLL.lua_error (L);
				return 1;
			}
			 String _animation = null;_animation = LuaDLL.lua_tostring(L, 2);
			 Single _fadeLength = default(Single);_fadeLength = (Single)LuaDLL.lua_tonumber(L, 3);
			 // QueueMode and PlayMode are both read as integers and cast without validation, in
			 // slots 4 and 5.
			 QueueMode _queue = default(QueueMode);_queue = (QueueMode)LuaDLL.lua_tointeger(L, 4);
			 PlayMode _mode = default(PlayMode);_mode = (PlayMode)LuaDLL.lua_tointeger(L, 5);
			 AnimationState ret = o.CrossFadeQueued(_animation, _fadeLength, _queue, _mode);
			// The wrapper type name defaults to the runtime type of the returned state, for
			// example "AnimationState"; an empty string is used only when nothing came back.
			String reftypename = ret == null ? "" : ((System.Object)ret).GetType().Name;
			// An optional string one slot past the last real argument overrides the wrapper type
			// name. Here that is slot 6, e.g. CrossFadeQueued(a, "walk", 0.3, q, m,
			// "AnimationState"); lua_isstring also accepts numbers, so a number there is taken as
			// a name.
			if(LuaDLL.lua_isstring(L, 6)){
				reftypename = LuaDLL.lua_tostring(L, 6);
			}
			// A null state is pushed with the shared null wrapper, so the override string is
			// ignored in that case.
			if(ret == null){
				LuaStatic.addGameObject2Lua(L, null, "");
			}else{
				LuaStatic.addGameObject2Lua(L, ret, reftypename);
			}
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int CrossFadeQueued_2(IntPtr L) {
			Animation o = Funcs.GetObj(L, 1) as Animation;
			if (o == null) {
				LuaStatic.traceback (L, "nullobj call");
				LuaDLL.lua_error (L);
				return 1;
			}
			 String _animation = null;_animation = LuaDLL.lua_tostring(L, 2);
			 Single _fadeLength = default(Single);_fadeLength = (Single)LuaDLL.lua_tonumber(L, 3);
			 QueueMode _queue = default(QueueMode);_queue = (QueueMode)LuaDLL.lua_tointeger(L, 4);
			 // Same as CrossFadeQueued without the PlayMode, so the optional type-name override
			 // moves down to slot 5.
			 AnimationState ret = o.CrossFadeQueued(_animation, _fadeLength, _queue);
			String reftypename = ret == null ? "" : ((System.Object)ret).GetType().Name;
			if(LuaDLL.lua_isstring(L, 5)){
				reftypename = LuaDLL.lua_tostring(L, 5);
			}
			if(ret == null){
				LuaStatic.addGameObject2Lua(L, null, "");
			}else{
				LuaStatic.addGameObject2Lua(L, ret, reftypename);
			}
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int CrossFadeQueued_3(IntPtr L) {
			Animation o = Funcs.GetObj(L, 1) as Animation;
			if (o == null) {
				LuaStatic.traceback (L, "nullobj call");
				LuaDLL.lua_error (L);
				return 1;
			}
			 String _animation = null;_animation = LuaDLL.lua_tostring(L, 2);
			 Single _fadeLength = default(Single);_fadeLength = (Single)LuaDLL.lua_tonumber(L, 3);
			 // Name and fade length only; the type-name override is read from slot 4.
			 AnimationState ret = o.CrossFadeQueued(_animation, _fadeLength);
			String reftypename = ret == null ? "" : ((System.Object)ret).GetType().Name;
			if(LuaDLL.lua_isstring(L, 4)){
				reftypename = LuaDLL.lua_tostring(L, 4);
			}
			if(ret == null){
				LuaStatic.addGameObject2Lua(L, null, "");
			}else{
				LuaStatic.addGameObject2Lua(L, ret, reftypename);
			}
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int CrossFadeQueued_4(IntPtr L) {
			Animation o = Funcs.GetObj(L, 1) as Animation;
			if (o == null) {
				LuaStatic.traceback (L, "nullobj call");
				LuaDLL.lua_error (L);
				return 1;
			}
			 String _animation = null;_animation = LuaDLL.lua_tostring(L, 2);
			 // Name only; the type-name override is read from slot 3.
			 AnimationState ret = o.CrossFadeQueued(_animation);
			String reftypename = ret == null ? "" : ((System.Object)ret).GetType().Name;
			if(LuaDLL.lua_isstring(L, 3)){
				reftypename = LuaDLL.lua_tostring(L, 3);
			}
			if(ret == null){
				LuaStatic.addGameObject2Lua(L, null, "");
			}else{
				LuaStatic.addGameObject2Lua(L, ret, reftypename);
			}
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int PlayQueued(IntPtr L) {
			Animation o = Funcs.GetObj(L, 1) as Animation;
			if (o == null) {
				LuaStatic.traceback (L, "nullobj call");
				LuaDLL.lua_error (L);
				return 1;
			}
			 String _animation = null;_animation = LuaDLL.lua_tostring(L, 2);
			 QueueMode _queue = default(QueueMode);_queue = (QueueMode)LuaDLL.lua_tointeger(L, 3);
			 PlayMode _mode = default(PlayMode);_mode = (PlayMode)LuaDLL.lua_tointeger(L, 4);
			 // Queues the named state after the current one; the type-name override follows in
			 // slot 5.
			 AnimationState ret = o.PlayQueued(_animation, _queue, _mode);
			String reftypename = ret == null ? "" : ((System.Object)ret).GetType().Name;
			if(LuaDLL.lua_isstring(L, 5)){
				reftypename = LuaDLL.lua_tostring(L, 5);
			}
			if(ret == null){
				LuaStatic.addGameObject2Lua(L, null, "");
			}else{
				LuaStatic.addGameObject2Lua(L, ret, reftypename);
			}
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int PlayQueued_2(IntPtr L) {
			Animation o = Funcs.GetObj(L, 1) as Animation;
			if (o == null) {
				LuaStatic.traceback (L, "nullobj call");
				LuaDLL.lua_error (L);
				return 1;
			}
			 String _animation = null;_animation = LuaDLL.lua_tostring(L, 2);
			 QueueMode _queue = default(QueueMode);_queue = (QueueMode)LuaDLL.lua_tointeger(L, 3);
			 // Name and QueueMode only, so the override string sits in slot 4.
			 AnimationState ret = o.PlayQueued(_animation, _queue);
			String reftypename = ret == null ? "" : ((System.Object)ret).GetType().Name;
			if(LuaDLL.lua_isstring(L, 4)){
				reftypename = LuaDLL.lua_tostring(L, 4);
			}
			if(ret == null){
				LuaStatic.addGameObject2Lua(L, null, "");
			}else{
				LuaStatic.addGameObject2Lua(L, ret, reftypename);
			}
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int PlayQueued_3(IntPtr L) {
			Animation o = Funcs.GetObj(L, 1) as Animation;
			if (o == null) {
				LuaStatic.traceback (L, "nullobj call");
				LuaDLL.lua_error (L);
				return 1;
			}
			 String _animation = null;_animation = LuaDLL.lua_tostring(L, 2);
			 // Name only; the override string sits in slot 3.
			 AnimationState ret = o.PlayQueued(_animation);
			String reftypename = ret == null ? "" : ((System.Object)ret).GetType().Name;
			if(LuaDLL.lua_isstring(L, 3)){
				reftypename = LuaDLL.lua_tostring(L, 3);
			}
			if(ret == null){
				LuaStatic.addGameObject2Lua(L, null, "");
			}else{
				LuaStatic.addGameObject2Lua(L, ret, reftypename);
			}
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int AddClip(IntPtr L) {
			Animation o = Funcs.GetObj(L, 1) as Animation;
			if (o == null) {
				LuaStatic.traceback (L, "nullobj call");
				LuaDLL.lua_error (L);
				return 1;
			}
			 AnimationClip _clip = null;
			// A nil clip is passed on as null rather than rejected, leaving null handling to
			// Animation.AddClip.
			if (!LuaDLL.lua_isnil(L, 2)){
				_clip = (AnimationClip)Funcs.GetObj(L, 2);
			}else{
				_clip = null;
			}
			 // Slot 3 is the name the clip is registered under on this component, for example
			 // AddClip(a, clip, "run").
			 String _newName = null;_newName = LuaDLL.lua_tostring(L, 3);
			 o.AddClip(_clip, _newName);
			return 0;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int AddClip_2(IntPtr L) {
			Animation o = Funcs.GetObj(L, 1) as Animation;
			if (o == null) {
				LuaStatic.traceback (L, "nullobj call");
				LuaDLL.lua_error (L);
				return 1;
			}
			 AnimationClip _clip = null;
			if (!LuaDLL.lua_isnil(L, 2)){
				_clip = (AnimationClip)Funcs.GetObj(L, 2);
			}else{
				_clip = null;
			}
			 String _newName = null;_newName = LuaDLL.lua_tostring(L, 3);
			 // Frame range in slots 4 and 5 and the loop-frame flag in slot 6. Non-numeric frames
			 // read as 0, and the flag uses Lua truthiness.
			 Int32 _firstFrame = default(Int32);_firstFrame = LuaDLL.lua_tointeger(L, 4);
			 Int32 _lastFrame = default(Int32);_lastFrame = LuaDLL.lua_tointeger(L, 5);
			 System.Boolean _addLoopFrame = default(System.Boolean);_addLoopFrame = LuaDLL.lua_toboolean(L, 6);
			 o.AddClip(_clip, _newName, _firstFrame, _lastFrame, _addLoopFrame);
			return 0;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int AddClip_3(IntPtr L) {
			Animation o = Funcs.GetObj(L, 1) as Animation;
			if (o == null) {
				LuaStatic.traceback (L, "nullobj call");
				LuaDLL.lua_error (L);
				return 1;
			}
			 AnimationClip _clip = null;
			if (!LuaDLL.lua_isnil(L, 2)){
				_clip = (AnimationClip)Funcs.GetObj(L, 2);
			}else{
				_clip = null;
			}
			 String _newName = null;_newName = LuaDLL.lua_tostring(L, 3);
			 Int32 _firstFrame = default(Int32);_firstFrame = LuaDLL.lua_tointeger(L, 4);
			 Int32 _lastFrame = default(Int32);_lastFrame = LuaDLL.lua_tointeger(L, 5);
			 // Same as AddClip_2 without the loop-frame argument, which is left to the API
			 // default.
			 o.AddClip(_clip, _newName, _firstFrame, _lastFrame);
			return 0;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int RemoveClip(IntPtr L) {
			Animation o = Funcs.GetObj(L, 1) as Animation;
			if (o == null) {
				LuaStatic.traceback (L, "nullobj call");
				LuaDLL.lua_error (L);
				return 1;
			}
			 AnimationClip _clip = null;
			if (!LuaDLL.lua_isnil(L, 2)){
				// Removes by clip reference; RemoveClip_2 removes by name instead.
				_clip = (AnimationClip)Funcs.GetObj(L, 2);
			}else{
				_clip = null;
			}
			 o.RemoveClip(_clip);
			return 0;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int RemoveClip_2(IntPtr L) {
			Animation o = Funcs.GetObj(L, 1) as Animation;
			if (o == null) {
				LuaStatic.traceback (L, "nullobj call");
				LuaDLL.lua_error (L);
				return 1;
			}
			 String _clipName = null;_clipName = LuaDLL.lua_tostring(L, 2);
			 // Removes the clip registered under the name given in slot 2.
			 o.RemoveClip(_clipName);
			return 0;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int GetClipCount(IntPtr L) {
			Animation o = Funcs.GetObj(L, 1) as Animation;
			if (o == null) {
				LuaStatic.traceback (L, "nullobj call");
				LuaDLL.lua_error (L);
				return 1;
			}
			 // Pushes the number of clips attached to the component as a Lua integer.
			 System.Int32 ret = o.GetClipCount();
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int Play_5(IntPtr L) {
			Animation o = Funcs.GetObj(L, 1) as Animation;
			if (o == null) {
				LuaStatic.traceback (L, "nullobj call");
				LuaDLL.lua_error (L);
				return 1;
			}
			 // The cast to AnimationPlayMode selects a different C# Play overload than Play_2,
			 // even though both read one integer from slot 2.
			 AnimationPlayMode _mode = default(AnimationPlayMode);_mode = (AnimationPlayMode)LuaDLL.lua_tointeger(L, 2);
			 System.Boolean ret = o.Play(_mode);
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int Play_6(IntPtr L) {
			Animation o = Funcs.GetObj(L, 1) as Animation;
			if (o == null) {
				LuaStatic.traceback (L, "nullobj call");
				LuaDLL.lua_error (L);
				return 1;
			}
			 String _animation = null;_animation = LuaDLL.lua_tostring(L, 2);
			 // Name in slot 2 and AnimationPlayMode in slot 3, mirroring Play_3 but with the other
			 // mode enum.
			 AnimationPlayMode _mode = default(AnimationPlayMode);_mode = (AnimationPlayMode)LuaDLL.lua_tointeger(L, 3);
			 System.Boolean ret = o.Play(_animation, _mode);
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int SyncLayer(IntPtr L) {
			Animation o = Funcs.GetObj(L, 1) as Animation;
			if (o == null) {
				LuaStatic.traceback (L, "nullobj call");
				LuaDLL.lua_error (L);
				return 1;
			}
			 // Layer index comes from slot 2; a non-numeric argument reads as layer 0.
			 Int32 _layer = default(Int32);_layer = LuaDLL.lua_tointeger(L, 2);
			 o.SyncLayer(_layer);
			return 0;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int GetEnumerator(IntPtr L) {
			Animation o = Funcs.GetObj(L, 1) as Animation;
			if (o == null) {
				LuaStatic.traceback (L, "nullobj call");
				LuaDLL.lua_error (L);
				return 1;
			}
			 System.Collections.IEnumerator ret = o.GetEnumerator();
			// The enumerator is wrapped as an opaque object under its runtime type name, unless
			// slot 2 holds a string that overrides it.
			String reftypename = ((System.Object)ret).GetType().Name;
			if(LuaDLL.lua_isstring(L, 2)){
				reftypename = LuaDLL.lua_tostring(L, 2);
			}
			if(ReferenceEquals(ret,null)){
				LuaStatic.addGameObject2Lua(L, null, "");
			}else{
				LuaStatic.addGameObject2Lua(L, ret, reftypename);
			}
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int GetClip(IntPtr L) {
			Animation o = Funcs.GetObj(L, 1) as Animation;
			if (o == null) {
				LuaStatic.traceback (L, "nullobj call");
				LuaDLL.lua_error (L);
				return 1;
			}
			 String _name = null;_name = LuaDLL.lua_tostring(L, 2);
			 // Looks up the clip by the name in slot 2; the optional type-name override is read
			 // from slot 3.
			 AnimationClip ret = o.GetClip(_name);
			String reftypename = ret == null ? "" : ((System.Object)ret).GetType().Name;
			if(LuaDLL.lua_isstring(L, 3)){
				reftypename = LuaDLL.lua_tostring(L, 3);
			}
			if(ret == null){
				LuaStatic.addGameObject2Lua(L, null, "");
			}else{
				LuaStatic.addGameObject2Lua(L, ret, reftypename);
			}
			return 1;
		}
		/// <summary>
		/// Reports whether the wrapped object is gone, reading objs directly so that a stale handle
		/// gives an answer instead of raising the "nullobj call" error.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_isnil(IntPtr L) {
			IntPtr p = LuaDLL.lua_touserdata(L, 1);
			Animation o = null;
			System.Object obj = null;
			if (objs.TryGetValue(p.ToInt64(), out obj)){
				o = (Animation)obj;
				// The comparison uses the static type Animation, so Unity's overloaded == also
				// reports a destroyed component as null. A pointer with no entry in objs pushes
				// true.
				LuaDLL.lua_pushboolean(L, o==null);
			}else{
				LuaDLL.lua_pushboolean(L, true);
			}
			return 1;
		}
		public static void Register(IntPtr L) {
			// Creates the method table T; each push/setfield pair below pops the function and
			// stores it as T[name], leaving T alone on the stack.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstdcallcfunction(L, get_clip);
			LuaDLL.lua_setfield(L, -2, "get_clip");
			LuaDLL.lua_pushstdcallcfunction(L, set_clip);
			LuaDLL.lua_setfield(L, -2, "set_clip");
			LuaDLL.lua_pushstdcallcfunction(L, get_playAutomatically);
			LuaDLL.lua_setfield(L, -2, "get_playAutomatically");
			LuaDLL.lua_pushstdcallcfunction(L, set_playAutomatically);
			LuaDLL.lua_setfield(L, -2, "set_playAutomatically");
			LuaDLL.lua_pushstdcallcfunction(L, get_wrapMode);
			LuaDLL.lua_setfield(L, -2, "get_wrapMode");
			LuaDLL.lua_pushstdcallcfunction(L, set_wrapMode);
			LuaDLL.lua_setfield(L, -2, "set_wrapMode");
			LuaDLL.lua_pushstdcallcfunction(L, get_isPlaying);
			LuaDLL.lua_setfield(L, -2, "get_isPlaying");
			LuaDLL.lua_pushstdcallcfunction(L, get_animatePhysics);
			LuaDLL.lua_setfield(L, -2, "get_animatePhysics");
			LuaDLL.lua_pushstdcallcfunction(L, set_animatePhysics);
			LuaDLL.lua_setfield(L, -2, "set_animatePhysics");
			LuaDLL.lua_pushstdcallcfunction(L, get_animateOnlyIfVisible);
			LuaDLL.lua_setfield(L, -2, "get_animateOnlyIfVisible");
			LuaDLL.lua_pushstdcallcfunction(L, set_animateOnlyIfVisible);
			LuaDLL.lua_setfield(L, -2, "set_animateOnlyIfVisible");
			LuaDLL.lua_pushstdcallcfunction(L, get_cullingType);
			LuaDLL.lua_setfield(L, -2, "get_cullingType");
			LuaDLL.lua_pushstdcallcfunction(L, set_cullingType);
			LuaDLL.lua_setfield(L, -2, "set_cullingType");
			LuaDLL.lua_pushstdcallcfunction(L, get_localBounds);
			LuaDLL.lua_setfield(L, -2, "get_localBounds");
			LuaDLL.lua_pushstdcallcfunction(L, set_localBounds);
			LuaDLL.lua_setfield(L, -2, "set_localBounds");
			LuaDLL.lua_pushstdcallcfunction(L, Stop);
			LuaDLL.lua_setfield(L, -2, "Stop");
			LuaDLL.lua_pushstdcallcfunction(L, Stop_2);
			LuaDLL.lua_setfield(L, -2, "Stop_2");
			LuaDLL.lua_pushstdcallcfunction(L, Rewind);
			LuaDLL.lua_setfield(L, -2, "Rewind");
			LuaDLL.lua_pushstdcallcfunction(L, Rewind_2);
			LuaDLL.lua_setfield(L, -2, "Rewind_2");
			LuaDLL.lua_pushstdcallcfunction(L, Sample);
			LuaDLL.lua_setfield(L, -2, "Sample");
			LuaDLL.lua_pushstdcallcfunction(L, IsPlaying);
			LuaDLL.lua_setfield(L, -2, "IsPlaying");
			LuaDLL.lua_pushstdcallcfunction(L, Play);
			LuaDLL.lua_setfield(L, -2, "Play");
			LuaDLL.lua_pushstdcallcfunction(L, Play_2);
			LuaDLL.lua_setfield(L, -2, "Play_2");
			LuaDLL.lua_pushstdcallcfunction(L, Play_3);
			LuaDLL.lua_setfield(L, -2, "Play_3");
			LuaDLL.lua_pushstdcallcfunction(L, Play_4);
			LuaDLL.lua_setfield(L, -2, "Play_4");
			LuaDLL.lua_pushstdcallcfunction(L, CrossFade);
			LuaDLL.lua_setfield(L, -2, "CrossFade");
			LuaDLL.lua_pushstdcallcfunction(L, CrossFade_2);
			LuaDLL.lua_setfield(L, -2, "CrossFade_2");
			LuaDLL.lua_pushstdcallcfunction(L, CrossFade_3);
			LuaDLL.lua_setfield(L, -2, "CrossFade_3");
			LuaDLL.lua_pushstdcallcfunction(L, Blend);
			LuaDLL.lua_setfield(L, -2, "Blend");
			LuaDLL.lua_pushstdcallcfunction(L, Blend_2);
			LuaDLL.lua_setfield(L, -2, "Blend_2");
			LuaDLL.lua_pushstdcallcfunction(L, Blend_3);
			LuaDLL.lua_setfield(L, -2, "Blend_3");
			LuaDLL.lua_pushstdcallcfunction(L, CrossFadeQueued);
			LuaDLL.lua_setfield(L, -2, "CrossFadeQueued");
			LuaDLL.lua_pushstdcallcfunction(L, CrossFadeQueued_2);
			LuaDLL.lua_setfield(L, -2, "CrossFadeQueued_2");
			LuaDLL.lua_pushstdcallcfunction(L, CrossFadeQueued_3);
			LuaDLL.lua_setfield(L, -2, "CrossFadeQueued_3");
			LuaDLL.lua_pushstdcallcfunction(L, CrossFadeQueued_4);
			LuaDLL.lua_setfield(L, -2, "CrossFadeQueued_4");
			LuaDLL.lua_pushstdcallcfunction(L, PlayQueued);
			LuaDLL.lua_setfield(L, -2, "PlayQueued");
			LuaDLL.lua_pushstdcallcfunction(L, PlayQueued_2);
			LuaDLL.lua_setfield(L, -2, "PlayQueued_2");
			LuaDLL.lua_pushstdcallcfunction(L, PlayQueued_3);
			LuaDLL.lua_setfield(L, -2, "PlayQueued_3");
			LuaDLL.lua_pushstdcallcfunction(L, AddClip);
			LuaDLL.lua_setfield(L, -2, "AddClip");
			LuaDLL.lua_pushstdcallcfunction(L, AddClip_2);
			LuaDLL.lua_setfield(L, -2, "AddClip_2");
			LuaDLL.lua_pushstdcallcfunction(L, AddClip_3);
			LuaDLL.lua_setfield(L, -2, "AddClip_3");
			LuaDLL.lua_pushstdcallcfunction(L, RemoveClip);
			LuaDLL.lua_setfield(L, -2, "RemoveClip");
			LuaDLL.lua_pushstdcallcfunction(L, RemoveClip_2);
			LuaDLL.lua_setfield(L, -2, "RemoveClip_2");
			LuaDLL.lua_pushstdcallcfunction(L, GetClipCount);
			LuaDLL.lua_setfield(L, -2, "GetClipCount");
			LuaDLL.lua_pushstdcallcfunction(L, Play_5);
			LuaDLL.lua_setfield(L, -2, "Play_5");
			LuaDLL.lua_pushstdcallcfunction(L, Play_6);
			LuaDLL.lua_setfield(L, -2, "Play_6");
			LuaDLL.lua_pushstdcallcfunction(L, SyncLayer);
			LuaDLL.lua_setfield(L, -2, "SyncLayer");
			LuaDLL.lua_pushstdcallcfunction(L, GetEnumerator);
			LuaDLL.lua_setfield(L, -2, "GetEnumerator");
			LuaDLL.lua_pushstdcallcfunction(L, GetClip);
			LuaDLL.lua_setfield(L, -2, "GetClip");
			LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
			LuaDLL.lua_setfield(L, -2, "get_isnil");
			// unbind maps to LuaStatic.removeGameObjectFrameCache and State to the indexer wrapper
			// defined at the end of this class.
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
			LuaDLL.lua_setfield(L, -2, "unbind");
			LuaDLL.lua_pushstdcallcfunction(L, State);
			LuaDLL.lua_setfield(L, -2, "State");
			// Copies T so that setglobal can consume the copy; T itself stays on the stack for the
			// __index link.
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtAnimation");
			// Builds a second table whose __index is T and publishes it as mtpAnimation; the final
			// pop removes T, so the stack ends as it started.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
			LuaDLL.lua_setglobal(L, "mtpAnimation");
			LuaDLL.lua_pop(L, 1);
		}
		/// <summary>
		/// Must run after Register (mtAnimation) and after the Behaviour binding has published
		/// mtpBehaviour; otherwise getglobal pushes nil.
		/// </summary>
		public static void SetMtLink(IntPtr L){
			LuaDLL.lua_getglobal(L, "mtAnimation");
			LuaDLL.lua_getglobal(L, "mtpBehaviour");
			// Gives T the metatable mtpBehaviour, whose __index lets lookups missing on T fall
			// through to the Behaviour methods.
			LuaDLL.lua_setmetatable(L, -2);
			// Builds table M with name "Animation" and a __gc handler, then an empty table C; the
			// stack is now T, M, C.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L, "Animation");
			LuaDLL.lua_setfield(L, -2, "name");
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
			LuaDLL.lua_setfield(L, -2, "__gc");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_getglobal(L, "createcstable");
			// After createcstable is pushed, each pushvalue(-4) copies the next of T, M and C,
			// because every push shifts the relative indices by one. The pcall therefore calls
			// createcstable(T, M, C) and discards its results.
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pcall(L, 3, 0, 0);
			// Pops C and makes it M's metatable; M is then published as the global Animation and
			// the last pop removes T.
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_setglobal(L, "Animation");
			LuaDLL.lua_pop(L, 1);
		}

		/// <summary>
		/// Implements Lua's State(self, name) as access to the Animation indexer, returning the
		/// named AnimationState or nil.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int State(IntPtr L) {
		    try {
		        IntPtr p0 = LuaDLL.lua_touserdata(L, 1);
		        System.Object obj = null;
		        Animation selfAnimation = null;
		        if (objs.TryGetValue(p0.ToInt64(), out obj)) {
		            // The as cast yields null when the stored object is not an Animation; the
		            // indexer call below then throws, and that exception is handled by the catch.
		            selfAnimation = objs[p0.ToInt64()] as Animation;
		        } else {
		            LuaStatic.traceback (L, "Lua traceback:");
		            LuaDLL.lua_error (L);
		            return 1;
		        }
		        // Slot 2 is the state name, for example State(anim, "walk").
		        string name = LuaDLL.lua_tostring(L, 2);
		        AnimationState v = selfAnimation[name];
		        // Unlike the other getters, a missing state is pushed as a real nil rather than as
		        // the null wrapper.
		        if(v == null){
		            LuaDLL.lua_pushnil(L);
		        }else{
		            LuaStatic.addGameObject2Lua(L, v, "AnimationState");
		        }
		        return 1;
		    } catch (Exception e) {
		        // A C# exception is turned into a traceback message, and the lua_error after the
		        // catch raises it to the Lua caller.
		        LuaStatic.traceback(L,e.ToString());
		    }
		    LuaDLL.lua_error (L);
		    return 1;
		}
	}
}
