/*
 * Exposes ActiveAnimation to Lua as static callbacks that read their arguments from the Lua stack,
 * call into ActiveAnimation and push results back through LuaStatic. Register builds the method
 * table and publishes it as the globals mtActiveAnimation and mtpActiveAnimation. SetMtLink must
 * run after Register, and after mtpMonoBehaviour exists, because it reads those globals to chain
 * lookups to the MonoBehaviour bindings and to create the global ActiveAnimation table. Wrapped
 * objects are found again by their userdata address in the shared objs dictionary.
 */
using System;
using LuaInterface;

namespace LuaInterface
{
public class LuaActiveAnimation
{
	/// <summary>
	/// The same dictionary instance as LuaStatic.objs, with userdata addresses widened to long as
	/// keys.
	/// </summary>
	public static readonly System.Collections.Generic.Dictionary<long, object> objs = LuaStatic.objs;

	/// <summary>
	/// Pushes one result: the static ActiveAnimation.current wrapped as "ActiveAnimation", or null
	/// with an empty type name when nothing is current.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_current(IntPtr L)
	{
		if (ActiveAnimation.current == null)
		{
			LuaStatic.addGameObject2Lua(L, null, string.Empty);
		}
		else
		{
			LuaStatic.addGameObject2Lua(L, ActiveAnimation.current, "ActiveAnimation");
		}

		return 1;
	}

	/// <summary>
	/// Nil at position 1 clears current. Anything else goes through an explicit cast, so an object
	/// of another type throws InvalidCastException. The setter returns 0 results.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_current(IntPtr L)
	{
		if (LuaDLL.lua_isnil(L, 1) == false)
			ActiveAnimation.current = (ActiveAnimation)Funcs.GetObj(L, 1);
		else
			ActiveAnimation.current = null;

		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_isPlaying(IntPtr L)
	{
		// `as` turns both an unknown handle and an object of another type into null, and both
		// cases raise 'nullobj call'. The return after lua_error only gives the method its
		// required value. Finish and Reset use the same check.
		ActiveAnimation o = Funcs.GetObj(L, 1) as ActiveAnimation;
		if (o == null) {
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}

		LuaDLL.lua_pushboolean(L, o.isPlaying);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int Finish(IntPtr L)
	{
		ActiveAnimation o = Funcs.GetObj(L, 1) as ActiveAnimation;
		if (o == null) {
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}

		o.Finish();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int Reset(IntPtr L)
	{
		ActiveAnimation o = Funcs.GetObj(L, 1) as ActiveAnimation;
		if (o == null) {
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}

		o.Reset();
		return 0;
	}

	/// <summary>
	/// Lua Play2(animation or nil, clipName, direction, enableCondition, disableCondition [,
	/// typeName]) is forwarded to the five-argument ActiveAnimation.Play for a legacy Animation.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int Play2(IntPtr L)
	{
		UnityEngine.Animation _anim = null;
		if (LuaDLL.lua_isnil(L, 1) == false)
		{
			_anim = (UnityEngine.Animation)Funcs.GetObj(L, 1);
		}
		else
			_anim = null;

		string _clipName = null;
		_clipName = LuaDLL.lua_tostring(L, 2);
		AnimationOrTween.Direction _playDirection = AnimationOrTween.Direction.Toggle;
		// lua_tointeger yields 0 for a missing or non-numeric argument, so the enum then takes
		// whichever member has the value 0.
		_playDirection = (AnimationOrTween.Direction)LuaDLL.lua_tointeger(L, 3);
		AnimationOrTween.EnableCondition _enableCondition = AnimationOrTween.EnableCondition.DoNothing;
		_enableCondition = (AnimationOrTween.EnableCondition)LuaDLL.lua_tointeger(L, 4);
		AnimationOrTween.DisableCondition _disableCondition = AnimationOrTween.DisableCondition.DoNotDisable;
		_disableCondition = (AnimationOrTween.DisableCondition)LuaDLL.lua_tointeger(L, 5);

		ActiveAnimation ret = ActiveAnimation.Play(_anim, _clipName, _playDirection, _enableCondition, _disableCondition);
		string t_ret = (ret != null) ? ret.GetType().Name : string.Empty;
		// The optional last argument replaces the runtime type name that the wrapper is registered
		// under. lua_isstring also accepts numbers, so passing 3 registers the name "3". A null
		// result is wrapped with an empty name either way.
		if(LuaDLL.lua_isstring(L, 6))
		{
			t_ret = LuaDLL.lua_tostring(L, 6);
		}
		if (ret == null)
		{
			LuaStatic.addGameObject2Lua(L, null, string.Empty);
		}
		else
			LuaStatic.addGameObject2Lua(L, ret, t_ret);
		return 1;
	}

	/// <summary>
	/// Shorter overload that takes the animation, clip name and direction, with the optional type
	/// name at position 4.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int Play(IntPtr L)
	{
		UnityEngine.Animation _anim = null;
		if (LuaDLL.lua_isnil(L, 1) == false)
		{
			_anim = (UnityEngine.Animation)Funcs.GetObj(L, 1);
		}
		else
			_anim = null;

		string _clipName = null;
		_clipName = LuaDLL.lua_tostring(L, 2);
		AnimationOrTween.Direction _playDirection = AnimationOrTween.Direction.Toggle;
		_playDirection = (AnimationOrTween.Direction)LuaDLL.lua_tointeger(L, 3);

		ActiveAnimation ret = ActiveAnimation.Play(_anim, _clipName, _playDirection);
		string t_ret = (ret != null) ? ret.GetType().Name : string.Empty;
		if(LuaDLL.lua_isstring(L, 4))
		{
			t_ret = LuaDLL.lua_tostring(L, 4);
		}
		if (ret == null)
		{
			LuaStatic.addGameObject2Lua(L, null, string.Empty);
		}
		else
			LuaStatic.addGameObject2Lua(L, ret, t_ret);
		return 1;
	}

	/// <summary>
	/// Takes only the animation and direction, with no clip name; the optional type name is at
	/// position 3.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int Play3(IntPtr L)
	{
		UnityEngine.Animation _anim = null;
		if (LuaDLL.lua_isnil(L, 1) == false)
		{
			_anim = (UnityEngine.Animation)Funcs.GetObj(L, 1);
		}
		else
			_anim = null;

		AnimationOrTween.Direction _playDirection = AnimationOrTween.Direction.Toggle;
		_playDirection = (AnimationOrTween.Direction)LuaDLL.lua_tointeger(L, 2);

		ActiveAnimation ret = ActiveAnimation.Play(_anim, _playDirection);
		string t_ret = (ret != null) ? ret.GetType().Name : string.Empty;
		if(LuaDLL.lua_isstring(L, 3))
		{
			t_ret = LuaDLL.lua_tostring(L, 3);
		}
		if (ret == null)
		{
			LuaStatic.addGameObject2Lua(L, null, string.Empty);
		}
		else
			LuaStatic.addGameObject2Lua(L, ret, t_ret);
		return 1;
	}

	/// <summary>
	/// Uses the same layout as Play2, but position 1 is cast to Animator, which selects the
	/// Animator overload of ActiveAnimation.Play.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int Play4(IntPtr L)
	{
		UnityEngine.Animator _anim = null;
		if (LuaDLL.lua_isnil(L, 1) == false)
		{
			_anim = (UnityEngine.Animator)Funcs.GetObj(L, 1);
		}
		else
			_anim = null;

		string _clipName = null;
		_clipName = LuaDLL.lua_tostring(L, 2);
		AnimationOrTween.Direction _playDirection = AnimationOrTween.Direction.Toggle;
		_playDirection = (AnimationOrTween.Direction)LuaDLL.lua_tointeger(L, 3);
		AnimationOrTween.EnableCondition _enableCondition = AnimationOrTween.EnableCondition.DoNothing;
		_enableCondition = (AnimationOrTween.EnableCondition)LuaDLL.lua_tointeger(L, 4);
		AnimationOrTween.DisableCondition _disableCondition = AnimationOrTween.DisableCondition.DoNotDisable;
		_disableCondition = (AnimationOrTween.DisableCondition)LuaDLL.lua_tointeger(L, 5);

		ActiveAnimation ret = ActiveAnimation.Play(_anim, _clipName, _playDirection, _enableCondition, _disableCondition);
		string t_ret = (ret != null) ? ret.GetType().Name : string.Empty;
		if(LuaDLL.lua_isstring(L, 6))
		{
			t_ret = LuaDLL.lua_tostring(L, 6);
		}
		if (ret == null)
		{
			LuaStatic.addGameObject2Lua(L, null, string.Empty);
		}
		else
			LuaStatic.addGameObject2Lua(L, ret, t_ret);
		return 1;
	}
	/// <summary>
	/// Returns true when the userdata at position 1 has no entry in objs. Otherwise it returns
	/// whether the stored object, typed as ActiveAnimation, compares equal to null, so any
	/// inherited == overload takes part. A stored object of another type makes the cast throw.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_isnil(IntPtr L)
	{
		IntPtr ptr = LuaDLL.lua_touserdata(L, 1);

		ActiveAnimation obj = null;
		object o = null;
		if (objs.TryGetValue(ptr.ToInt64(), out o)) {
			obj = (ActiveAnimation)o;
			LuaDLL.lua_pushboolean(L, obj == null);
		}
		else
			LuaDLL.lua_pushboolean(L, true);
		return 1;
	}

	/// <summary>
	/// Leaves the stack as it found it. The callbacks, plus unbind mapped to
	/// LuaStatic.removeGameObjectFrameCache, go into mtActiveAnimation, and mtpActiveAnimation gets
	/// a new table whose __index is that method table.
	/// </summary>
	public static void Register(IntPtr L)
	{
		LuaDLL.lua_newtable(L);
		LuaDLL.lua_pushstdcallcfunction(L, get_current);
		LuaDLL.lua_setfield(L, -2, "get_current");
		LuaDLL.lua_pushstdcallcfunction(L, set_current);
		LuaDLL.lua_setfield(L, -2, "set_current");
		LuaDLL.lua_pushstdcallcfunction(L, get_isPlaying);
		LuaDLL.lua_setfield(L, -2, "get_isPlaying");
		LuaDLL.lua_pushstdcallcfunction(L, Finish);
		LuaDLL.lua_setfield(L, -2, "Finish");
		LuaDLL.lua_pushstdcallcfunction(L, Reset);
		LuaDLL.lua_setfield(L, -2, "Reset");
		LuaDLL.lua_pushstdcallcfunction(L, Play2);
		LuaDLL.lua_setfield(L, -2, "Play2");
		LuaDLL.lua_pushstdcallcfunction(L, Play);
		LuaDLL.lua_setfield(L, -2, "Play");
		LuaDLL.lua_pushstdcallcfunction(L, Play3);
		LuaDLL.lua_setfield(L, -2, "Play3");
		LuaDLL.lua_pushstdcallcfunction(L, Play4);
		LuaDLL.lua_setfield(L, -2, "Play4");
		LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
		LuaDLL.lua_setfield(L, -2, "get_isnil");
		LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
		LuaDLL.lua_setfield(L, -2, "unbind");
		LuaDLL.lua_pushvalue(L, -1);
		LuaDLL.lua_setglobal(L, "mtActiveAnimation");
		LuaDLL.lua_newtable(L);
		LuaDLL.lua_pushvalue(L, -2);
		LuaDLL.lua_setfield(L, -2, "__index");
		LuaDLL.lua_setglobal(L, "mtpActiveAnimation");
		LuaDLL.lua_pop(L, 1);
	}

	/// <summary>
	/// Sets mtpMonoBehaviour as the metatable of mtActiveAnimation, so missing keys are looked up
	/// through that table's __index.
	/// </summary>
	public static void SetMtLink(IntPtr L)
	{
		LuaDLL.lua_getglobal(L, "mtActiveAnimation");
		LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
		LuaDLL.lua_setmetatable(L, -2);
		// Builds the global ActiveAnimation table holding the name and a __gc handler, plus a
		// second table that becomes its metatable after createcstable has seen it.
		LuaDLL.lua_newtable(L);
		LuaDLL.lua_pushstring(L, "ActiveAnimation");
		LuaDLL.lua_setfield(L, -2, "name");
		LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
		LuaDLL.lua_setfield(L, -2, "__gc");
		LuaDLL.lua_newtable(L);
		LuaDLL.lua_getglobal(L, "createcstable");
		// Each pushvalue -4 reaches the next of the method table, the global table and the
		// metatable, because every push shifts them one slot deeper. The call is therefore
		// createcstable(mt, global, meta).
		LuaDLL.lua_pushvalue(L, -4);
		LuaDLL.lua_pushvalue(L, -4);
		LuaDLL.lua_pushvalue(L, -4);
		LuaDLL.lua_pcall(L, 3, 0, 0);
		LuaDLL.lua_setmetatable(L, -2);
		LuaDLL.lua_setglobal(L, "ActiveAnimation");
		LuaDLL.lua_pop(L, 1);
	}
}
}
