/*
 * Exposes the fields and methods of UIRect.AnchorPoint to Lua as static callbacks. Each callback
 * resolves the anchor at stack position 1, reads any further arguments, and then either forwards
 * to AnchorPoint or pushes a field back through LuaStatic. Object fields are wrapped under fixed
 * type names, and numbers are narrowed from Lua doubles to float. Register publishes the callbacks
 * as mtAnchorPoint and mtpAnchorPoint. SetMtLink reads mtAnchorPoint afterwards to build the
 * global AnchorPoint table, so it must run second.
 */
using System;
using LuaInterface;

namespace LuaInterface
{
public class LuaAnchorPoint
{
    /// <summary>
    /// The same dictionary instance as LuaStatic.objs.
    /// </summary>
    public static readonly System.Collections.Generic.Dictionary<long, object> objs = LuaStatic.objs;

    /// <summary>
    /// Every accessor first resolves the anchor with `as`, so an unknown handle or a wrong type
    /// becomes null and raises 'nullobj call'. A null target is passed on with an empty type name;
    /// otherwise it is wrapped as "Transform".
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_target(IntPtr L)
	{
		UIRect.AnchorPoint o = Funcs.GetObj(L, 1) as UIRect.AnchorPoint;
		if (o == null) {
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}

        if (o.target == null)
        {
            LuaStatic.addGameObject2Lua(L, null, string.Empty);
        }
        else
            LuaStatic.addGameObject2Lua(L, o.target, "Transform");
        return 1;
    }

    /// <summary>
    /// The value comes from position 2. Nil clears the target, and any other object must cast to
    /// Transform or the cast throws.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_target(IntPtr L)
	{
		UIRect.AnchorPoint o = Funcs.GetObj(L, 1) as UIRect.AnchorPoint;
		if (o == null) {
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}

        if (LuaDLL.lua_isnil(L, 2) == false)
			o.target = (UnityEngine.Transform)Funcs.GetObj(L, 2);
        else
            o.target = null;

        return 0;
    }

    /// <summary>
    /// relative is pushed with pushnumber and absolute with pushinteger, so Lua receives a float
    /// for one and an integer for the other.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_relative(IntPtr L)
	{
		UIRect.AnchorPoint o = Funcs.GetObj(L, 1) as UIRect.AnchorPoint;
		if (o == null) {
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}

		LuaDLL.lua_pushnumber(L, o.relative);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_relative(IntPtr L)
	{
		UIRect.AnchorPoint o = Funcs.GetObj(L, 1) as UIRect.AnchorPoint;
		if (o == null) {
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}

		// lua_tonumber gives 0 for a non-numeric value, so set_relative(anchor, "x") stores 0. The
		// double is then narrowed to float.
		o.relative = (float)LuaDLL.lua_tonumber(L, 2);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_absolute(IntPtr L)
	{
		UIRect.AnchorPoint o = Funcs.GetObj(L, 1) as UIRect.AnchorPoint;
		if (o == null) {
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}

		LuaDLL.lua_pushinteger(L, o.absolute);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_absolute(IntPtr L)
	{
		UIRect.AnchorPoint o = Funcs.GetObj(L, 1) as UIRect.AnchorPoint;
		if (o == null) {
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}

		o.absolute = LuaDLL.lua_tointeger(L, 2);
		return 0;
	}

	/// <summary>
	/// The rect is always wrapped under the literal name "UIRect", whatever its runtime subtype is,
	/// unlike the Play bindings, which use GetType().Name.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_rect(IntPtr L)
	{
		UIRect.AnchorPoint o = Funcs.GetObj(L, 1) as UIRect.AnchorPoint;
		if (o == null) {
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}

        if (o.rect == null)
        {
            LuaStatic.addGameObject2Lua(L, null, string.Empty);
        }
        else
            LuaStatic.addGameObject2Lua(L, o.rect, "UIRect");
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_rect(IntPtr L)
	{
		UIRect.AnchorPoint o = Funcs.GetObj(L, 1) as UIRect.AnchorPoint;
		if (o == null) {
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}

        if (LuaDLL.lua_isnil(L, 2) == false)
			o.rect = (UIRect)Funcs.GetObj(L, 2);
        else
            o.rect = null;

        return 0;
    }

    /// <summary>
    /// Wrapped under the name "Camera"; a null camera is passed on with an empty type name.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_targetCam(IntPtr L)
	{
		UIRect.AnchorPoint o = Funcs.GetObj(L, 1) as UIRect.AnchorPoint;
		if (o == null) {
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}

        if (o.targetCam == null)
        {
            LuaStatic.addGameObject2Lua(L, null, string.Empty);
        }
        else
            LuaStatic.addGameObject2Lua(L, o.targetCam, "Camera");
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_targetCam(IntPtr L)
	{
		UIRect.AnchorPoint o = Funcs.GetObj(L, 1) as UIRect.AnchorPoint;
		if (o == null) {
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}

        if (LuaDLL.lua_isnil(L, 2) == false)
			o.targetCam = (UnityEngine.Camera)Funcs.GetObj(L, 2);
        else
            o.targetCam = null;

        return 0;
    }

    /// <summary>
    /// Lua Set(anchor, relative, absolute) reads both numbers as doubles and narrows them to float,
    /// and a missing one becomes 0. For example, Set(a, 0.5) calls o.Set(0.5f, 0f).
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int Set(IntPtr L)
	{
		UIRect.AnchorPoint o = Funcs.GetObj(L, 1) as UIRect.AnchorPoint;
		if (o == null) {
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}

		float _relative = 0f;
		_relative = (float)LuaDLL.lua_tonumber(L, 2);
		float _absolute = 0f;
		_absolute = (float)LuaDLL.lua_tonumber(L, 3);
		o.Set(_relative, _absolute);
		return 0;
	}

	/// <summary>
	/// Lua Set_2(anchor, transform or nil, relative, absolute) forwards to the AnchorPoint.Set
	/// overload that takes a target first.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int Set_2(IntPtr L)
	{
		UIRect.AnchorPoint o = Funcs.GetObj(L, 1) as UIRect.AnchorPoint;
		if (o == null) {
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}

		UnityEngine.Transform _targetTrans = null;
		if (LuaDLL.lua_isnil(L, 2) == false)
		{
			_targetTrans = (UnityEngine.Transform)Funcs.GetObj(L, 2);
		}
		else
			_targetTrans = null;

		float _relative = 0f;
		_relative = (float)LuaDLL.lua_tonumber(L, 3);
		float _absolute = 0f;
		_absolute = (float)LuaDLL.lua_tonumber(L, 4);
		o.Set(_targetTrans, _relative, _absolute);
		return 0;
	}

	/// <summary>
	/// Positions 2 to 4 supply the three absolute values. SetToNearest_2 instead takes three
	/// relative values at positions 2 to 4, followed by three absolute values at positions 5 to 7.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int SetToNearest(IntPtr L)
	{
		UIRect.AnchorPoint o = Funcs.GetObj(L, 1) as UIRect.AnchorPoint;
		if (o == null) {
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}

		float _abs0 = 0f;
		_abs0 = (float)LuaDLL.lua_tonumber(L, 2);
		float _abs1 = 0f;
		_abs1 = (float)LuaDLL.lua_tonumber(L, 3);
		float _abs2 = 0f;
		_abs2 = (float)LuaDLL.lua_tonumber(L, 4);
		o.SetToNearest(_abs0, _abs1, _abs2);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int SetToNearest_2(IntPtr L)
	{
		UIRect.AnchorPoint o = Funcs.GetObj(L, 1) as UIRect.AnchorPoint;
		if (o == null) {
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}

		float _rel0 = 0f;
		_rel0 = (float)LuaDLL.lua_tonumber(L, 2);
		float _rel1 = 0f;
		_rel1 = (float)LuaDLL.lua_tonumber(L, 3);
		float _rel2 = 0f;
		_rel2 = (float)LuaDLL.lua_tonumber(L, 4);
		float _abs0 = 0f;
		_abs0 = (float)LuaDLL.lua_tonumber(L, 5);
		float _abs1 = 0f;
		_abs1 = (float)LuaDLL.lua_tonumber(L, 6);
		float _abs2 = 0f;
		_abs2 = (float)LuaDLL.lua_tonumber(L, 7);
		o.SetToNearest(_rel0, _rel1, _rel2, _abs0, _abs1, _abs2);
		return 0;
	}

	/// <summary>
	/// SetHorizontal and SetVertical each read a Transform or nil and one coordinate. They differ
	/// only in which AnchorPoint method receives them.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int SetHorizontal(IntPtr L)
	{
		UIRect.AnchorPoint o = Funcs.GetObj(L, 1) as UIRect.AnchorPoint;
		if (o == null) {
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}

		UnityEngine.Transform _targetTrans = null;
		if (LuaDLL.lua_isnil(L, 2) == false)
		{
			_targetTrans = (UnityEngine.Transform)Funcs.GetObj(L, 2);
		}
		else
			_targetTrans = null;

		float _localPosX = 0f;
		_localPosX = (float)LuaDLL.lua_tonumber(L, 3);
		o.SetHorizontal(_targetTrans, _localPosX);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int SetVertical(IntPtr L)
	{
		UIRect.AnchorPoint o = Funcs.GetObj(L, 1) as UIRect.AnchorPoint;
		if (o == null) {
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}

		UnityEngine.Transform _targetTrans = null;
		if (LuaDLL.lua_isnil(L, 2) == false)
		{
			_targetTrans = (UnityEngine.Transform)Funcs.GetObj(L, 2);
		}
		else
			_targetTrans = null;

		float _localPosY = 0f;
		_localPosY = (float)LuaDLL.lua_tonumber(L, 3);
		o.SetVertical(_targetTrans, _localPosY);
		return 0;
	}

	/// <summary>
	/// Converts the returned Vector3 array into a 1-based Lua array, which is the single result.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int GetSides(IntPtr L)
	{
		UIRect.AnchorPoint o = Funcs.GetObj(L, 1) as UIRect.AnchorPoint;
		if (o == null) {
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}

		UnityEngine.Transform _relativeTo = null;
		if (LuaDLL.lua_isnil(L, 2) == false)
		{
			_relativeTo = (UnityEngine.Transform)Funcs.GetObj(L, 2);
		}
		else
			_relativeTo = null;
		UnityEngine.Vector3[] ret = o.GetSides(_relativeTo);
		int count = 0;
		LuaDLL.lua_newtable(L);
		foreach (var arg in ret)
		{
			// For each element the stack holds the table, the vector and the index. lua_insert
			// moves the index under the vector, so settable(-3) stores table[index] = vector. With
			// three sides the table ends as {[1]=v0, [2]=v1, [3]=v2}.
			LuaStatic.WriteVector3ToLua(L, arg);
			count++;
			LuaDLL.lua_pushnumber(L, count);
			LuaDLL.lua_insert(L, -2);
			LuaDLL.lua_settable(L, -3);
		}

		return 1;
	}

	/// <summary>
	/// Uses the same layout as the other bindings. mtAnchorPoint holds the callbacks, including
	/// unbind mapped to LuaStatic.removeGameObjectFrameCache, and mtpAnchorPoint is a new table
	/// whose __index points at it. The stack is left unchanged.
	/// </summary>
	public static void Register(IntPtr L)
	{
		LuaDLL.lua_newtable(L);
		LuaDLL.lua_pushstdcallcfunction(L, get_target);
		LuaDLL.lua_setfield(L, -2, "get_target");
		LuaDLL.lua_pushstdcallcfunction(L, set_target);
		LuaDLL.lua_setfield(L, -2, "set_target");
		LuaDLL.lua_pushstdcallcfunction(L, get_relative);
		LuaDLL.lua_setfield(L, -2, "get_relative");
		LuaDLL.lua_pushstdcallcfunction(L, set_relative);
		LuaDLL.lua_setfield(L, -2, "set_relative");
		LuaDLL.lua_pushstdcallcfunction(L, get_absolute);
		LuaDLL.lua_setfield(L, -2, "get_absolute");
		LuaDLL.lua_pushstdcallcfunction(L, set_absolute);
		LuaDLL.lua_setfield(L, -2, "set_absolute");
		LuaDLL.lua_pushstdcallcfunction(L, get_rect);
		LuaDLL.lua_setfield(L, -2, "get_rect");
		LuaDLL.lua_pushstdcallcfunction(L, set_rect);
		LuaDLL.lua_setfield(L, -2, "set_rect");
		LuaDLL.lua_pushstdcallcfunction(L, get_targetCam);
		LuaDLL.lua_setfield(L, -2, "get_targetCam");
		LuaDLL.lua_pushstdcallcfunction(L, set_targetCam);
		LuaDLL.lua_setfield(L, -2, "set_targetCam");
		LuaDLL.lua_pushstdcallcfunction(L, Set);
		LuaDLL.lua_setfield(L, -2, "Set");
		LuaDLL.lua_pushstdcallcfunction(L, Set_2);
		LuaDLL.lua_setfield(L, -2, "Set_2");
		LuaDLL.lua_pushstdcallcfunction(L, SetToNearest);
		LuaDLL.lua_setfield(L, -2, "SetToNearest");
		LuaDLL.lua_pushstdcallcfunction(L, SetToNearest_2);
		LuaDLL.lua_setfield(L, -2, "SetToNearest_2");
		LuaDLL.lua_pushstdcallcfunction(L, SetHorizontal);
		LuaDLL.lua_setfield(L, -2, "SetHorizontal");
		LuaDLL.lua_pushstdcallcfunction(L, SetVertical);
		LuaDLL.lua_setfield(L, -2, "SetVertical");
		LuaDLL.lua_pushstdcallcfunction(L, GetSides);
		LuaDLL.lua_setfield(L, -2, "GetSides");
		LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
		LuaDLL.lua_setfield(L, -2, "unbind");
		LuaDLL.lua_pushvalue(L, -1);
		LuaDLL.lua_setglobal(L, "mtAnchorPoint");
		LuaDLL.lua_newtable(L);
		LuaDLL.lua_pushvalue(L, -2);
		LuaDLL.lua_setfield(L, -2, "__index");
		LuaDLL.lua_setglobal(L, "mtpAnchorPoint");
		LuaDLL.lua_pop(L, 1);
	}

	/// <summary>
	/// No metatable is set on mtAnchorPoint here. The remaining steps build the global AnchorPoint
	/// table with a name and a __gc handler, then call createcstable(mt, global, meta) before meta
	/// becomes the global's metatable.
	/// </summary>
	public static void SetMtLink(IntPtr L)
	{
		LuaDLL.lua_getglobal(L, "mtAnchorPoint");
		LuaDLL.lua_newtable(L);
		LuaDLL.lua_pushstring(L, "AnchorPoint");
		LuaDLL.lua_setfield(L, -2, "name");
		LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
		LuaDLL.lua_setfield(L, -2, "__gc");
		LuaDLL.lua_newtable(L);
		LuaDLL.lua_getglobal(L, "createcstable");
		LuaDLL.lua_pushvalue(L, -4);
		LuaDLL.lua_pushvalue(L, -4);
		LuaDLL.lua_pushvalue(L, -4);
		LuaDLL.lua_pcall(L, 3, 0, 0);
		LuaDLL.lua_setmetatable(L, -2);
		LuaDLL.lua_setglobal(L, "AnchorPoint");
		LuaDLL.lua_pop(L, 1);
	}
}
}
