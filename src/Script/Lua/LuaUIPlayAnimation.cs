/*
 * Exposes UIPlayAnimation to Lua through static C callbacks. Instance accessors take the object
 * from stack slot 1: getters push one value and return 1, and setters write slot 2 into a field
 * and return 0. Register collects the callbacks into a method table, stores it as the global
 * mtUIPlayAnimation, and creates mtpUIPlayAnimation, whose __index is that table. SetMtLink must
 * run after Register and after mtpMonoBehaviour exists; it chains the method table to that global
 * and builds the UIPlayAnimation global through the Lua function createcstable. Objects reach Lua
 * through LuaStatic.addGameObject2Lua, and get_isnil checks them against the shared objs map.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace LuaInterface
{
public class LuaUIPlayAnimation
	{ 
	public LuaUIPlayAnimation()
	{
	}
	/// <summary>
	/// This holds the same dictionary object as LuaStatic.objs, not a copy, so entries added or
	/// removed through LuaStatic are what get_isnil sees here.
	/// </summary>
	public static readonly Dictionary<Int64, System.Object > objs = LuaStatic.objs;
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_current (IntPtr L)
    {
        // current is static, so no stack argument is read. A null value is still routed through
        // addGameObject2Lua with an empty type name, so Lua receives whatever that helper pushes
        // for null.
        if (UIPlayAnimation.current == null) LuaStatic.addGameObject2Lua(L, null, string.Empty);
        else LuaStatic.addGameObject2Lua(L, UIPlayAnimation.current, "UIPlayAnimation");
        return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_current (IntPtr L)
	{
		// The static setter has no instance argument, so the new value sits in slot 1. A non-nil
		// value that is not a UIPlayAnimation makes the direct cast throw.
		if (!LuaDLL.lua_isnil(L,1)) UIPlayAnimation.current =  (UIPlayAnimation)Funcs.GetObj(L, 1);
		else UIPlayAnimation.current = null;
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_target (IntPtr L)
    {
        // Every instance accessor below opens with this guard. The "as" cast yields null for a
        // missing or wrong-typed object, and in that case a traceback is recorded and a Lua error
        // is raised instead of touching a field.
        UIPlayAnimation obj = Funcs.GetObj(L, 1) as UIPlayAnimation;
		if (obj == null)
		{
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
        // A null target goes through addGameObject2Lua with an empty type name rather than
        // lua_pushnil, matching how every other object-valued getter here handles null.
        if (obj.target == null) LuaStatic.addGameObject2Lua(L, null, string.Empty);
        else LuaStatic.addGameObject2Lua(L, obj.target, "Animation");
        return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_target (IntPtr L)
	{
        UIPlayAnimation obj = Funcs.GetObj(L, 1) as UIPlayAnimation;
		if (obj == null)
		{
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		// Nil clears the field. Any other value is cast directly, so passing a non-Animation
		// object throws rather than storing null.
		if (!LuaDLL.lua_isnil(L,2)) obj.target =  (UnityEngine.Animation)Funcs.GetObj(L,	 2);
		else obj.target = null;
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_animator (IntPtr L)
    {
        UIPlayAnimation obj = Funcs.GetObj(L, 1) as UIPlayAnimation;
		if (obj == null)
		{
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
        if (obj.animator == null) LuaStatic.addGameObject2Lua(L, null, string.Empty);
        else LuaStatic.addGameObject2Lua(L, obj.animator, "Animator");
        return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_animator (IntPtr L)
	{
        UIPlayAnimation obj = Funcs.GetObj(L, 1) as UIPlayAnimation;
		if (obj == null)
		{
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		if (!LuaDLL.lua_isnil(L,2)) obj.animator =  (UnityEngine.Animator)Funcs.GetObj(L,	 2);
		else obj.animator = null;
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_clipName (IntPtr L)
    {
        UIPlayAnimation obj = Funcs.GetObj(L, 1) as UIPlayAnimation;
		if (obj == null)
		{
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
        // The clip name is pushed as a Lua string with no null check on this side.
        LuaDLL.lua_pushstring(L, obj.clipName);
        return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_clipName (IntPtr L)
	{
        UIPlayAnimation obj = Funcs.GetObj(L, 1) as UIPlayAnimation;
		if (obj == null)
		{
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		obj.clipName = LuaDLL.lua_tostring(L, 2);
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_trigger (IntPtr L)
    {
        UIPlayAnimation obj = Funcs.GetObj(L, 1) as UIPlayAnimation;
		if (obj == null)
		{
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
        // Enums cross to Lua as their integer values. The matching setter casts back without a
        // range check, so Lua must use the same numbering as the C# enum.
        LuaDLL.lua_pushinteger(L, (int)obj.trigger);
        return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_trigger (IntPtr L)
	{
        UIPlayAnimation obj = Funcs.GetObj(L, 1) as UIPlayAnimation;
		if (obj == null)
		{
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		// Any integer is accepted. For example, 99 is stored as Trigger 99 even if no member has
		// that value.
		obj.trigger = (AnimationOrTween.Trigger)LuaDLL.lua_tointeger(L, 2);
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_playDirection (IntPtr L)
    {
        UIPlayAnimation obj = Funcs.GetObj(L, 1) as UIPlayAnimation;
		if (obj == null)
		{
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
        LuaDLL.lua_pushinteger(L, (int)obj.playDirection);
        return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_playDirection (IntPtr L)
	{
        UIPlayAnimation obj = Funcs.GetObj(L, 1) as UIPlayAnimation;
		if (obj == null)
		{
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		obj.playDirection = (AnimationOrTween.Direction)LuaDLL.lua_tointeger(L, 2);
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_resetOnPlay (IntPtr L)
    {
        UIPlayAnimation obj = Funcs.GetObj(L, 1) as UIPlayAnimation;
		if (obj == null)
		{
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
        // The boolean is pushed as a Lua boolean, not as 0 or 1.
        LuaDLL.lua_pushboolean(L, obj.resetOnPlay);
        return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_resetOnPlay (IntPtr L)
	{
        UIPlayAnimation obj = Funcs.GetObj(L, 1) as UIPlayAnimation;
		if (obj == null)
		{
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		// lua_toboolean follows Lua truthiness: only nil and false give false. Passing the number
		// 0 from Lua therefore sets this field to true.
		obj.resetOnPlay = LuaDLL.lua_toboolean(L, 2);
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_clearSelection (IntPtr L)
    {
        UIPlayAnimation obj = Funcs.GetObj(L, 1) as UIPlayAnimation;
		if (obj == null)
		{
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
        LuaDLL.lua_pushboolean(L, obj.clearSelection);
        return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_clearSelection (IntPtr L)
	{
        UIPlayAnimation obj = Funcs.GetObj(L, 1) as UIPlayAnimation;
		if (obj == null)
		{
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		obj.clearSelection = LuaDLL.lua_toboolean(L, 2);
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_ifDisabledOnPlay (IntPtr L)
    {
        UIPlayAnimation obj = Funcs.GetObj(L, 1) as UIPlayAnimation;
		if (obj == null)
		{
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
        LuaDLL.lua_pushinteger(L, (int)obj.ifDisabledOnPlay);
        return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_ifDisabledOnPlay (IntPtr L)
	{
        UIPlayAnimation obj = Funcs.GetObj(L, 1) as UIPlayAnimation;
		if (obj == null)
		{
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		// This uses the same unchecked integer-to-enum cast as set_trigger.
		obj.ifDisabledOnPlay = (AnimationOrTween.EnableCondition)LuaDLL.lua_tointeger(L, 2);
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_disableWhenFinished (IntPtr L)
    {
        UIPlayAnimation obj = Funcs.GetObj(L, 1) as UIPlayAnimation;
		if (obj == null)
		{
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
        LuaDLL.lua_pushinteger(L, (int)obj.disableWhenFinished);
        return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_disableWhenFinished (IntPtr L)
	{
        UIPlayAnimation obj = Funcs.GetObj(L, 1) as UIPlayAnimation;
		if (obj == null)
		{
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		obj.disableWhenFinished = (AnimationOrTween.DisableCondition)LuaDLL.lua_tointeger(L, 2);
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_onFinished (IntPtr L)
    {
        UIPlayAnimation obj = Funcs.GetObj(L, 1) as UIPlayAnimation;
		if (obj == null)
		{
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
        Int32 i = 0;
        // The result is a 1-based Lua array. For each delegate, the element is pushed first and
        // then its index. lua_insert moves the index below the element, so settable at -3 performs
        // table[i] = element and pops both, leaving the table on top. For example, two delegates a
        // and b yield {[1]=a, [2]=b}.
        LuaDLL.lua_newtable(L); 
		foreach (EventDelegate item in obj.onFinished) 
		{
            // Null entries still occupy an index, so positions match the C# list.
            if (item == null) LuaStatic.addGameObject2Lua(L, null, string.Empty);
            else LuaStatic.addGameObject2Lua(L, item, "EventDelegate");
			i=i+1;
			LuaDLL.lua_pushnumber(L, i);
			LuaDLL.lua_insert(L, -2);
			LuaDLL.lua_settable(L, -3);
		} 
        return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_onFinished (IntPtr L)
	{
        UIPlayAnimation obj = Funcs.GetObj(L, 1) as UIPlayAnimation;
		if (obj == null)
		{
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		// The field receives a new list rather than having its old list cleared, so any code
		// holding the previous list keeps its old contents.
		obj.onFinished = new List<EventDelegate>();
		// lua_objlen gives the array length of the table in slot 2. Elements are read from index 1
		// up to that length.
		int n = LuaDLL.lua_objlen(L, 2);
		for (int i = 0; i < n; i++)
        {
            EventDelegate vv = null;
            LuaDLL.lua_pushinteger(L,i + 1);
            // At this point index -2 is the table only if the call received exactly two arguments:
            // slot 1 holds the object, slot 2 the table, and the pushed key sits on top.
            LuaDLL.lua_gettable(L, -2);
            if (!LuaDLL.lua_isnil(L, -1))  vv = (EventDelegate)Funcs.GetObj(L, -1);
            else vv = null;
            // Popping the fetched value keeps the stack at two entries, so -2 still refers to the
            // table on the next pass.
            LuaDLL.lua_pop(L, 1);
		obj.onFinished.Add(vv);
		}
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int Play (IntPtr L)
	{
        UIPlayAnimation obj = Funcs.GetObj(L, 1) as UIPlayAnimation;
		if (obj == null)
		{
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
        Boolean forward = false;
		// A missing second argument reads as false, so Play() from Lua plays backward.
		forward = LuaDLL.lua_toboolean(L, 2);
		obj.Play(forward);
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int Play_2 (IntPtr L)
	{
        UIPlayAnimation obj = Funcs.GetObj(L, 1) as UIPlayAnimation;
		if (obj == null)
		{
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
        Boolean forward = false;
		forward = LuaDLL.lua_toboolean(L, 2);
        Boolean byUser = false;
		byUser = LuaDLL.lua_toboolean(L, 3);
		obj.Play(forward, byUser);
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_isnil(IntPtr L)
	{
		// The userdata address in slot 1 is the lookup key into objs. An address with no entry
		// reports true. An entry reports the result of comparing the stored object to null, and an
		// entry of another type makes the cast throw.
		IntPtr p = LuaDLL.lua_touserdata(L, 1);
		UIPlayAnimation uip=null;
		object obj=null;
		if (objs.TryGetValue(p.ToInt64(), out obj))
		{
			uip = (UIPlayAnimation)obj;
			LuaDLL.lua_pushboolean(L, uip==null);
		}
		else
		{
			LuaDLL.lua_pushboolean(L, true);
		}
		return 1;
	}
	public static void Register(IntPtr L)
	{
		// Each push/setfield pair stores one callback in the new table on top of the stack. Lua
		// scripts call these by the names given here, so renaming a key breaks those scripts.
		LuaDLL.lua_newtable(L);
		LuaDLL.lua_pushstdcallcfunction(L, get_current);
		LuaDLL.lua_setfield(L, -2, "get_current");
		LuaDLL.lua_pushstdcallcfunction(L, set_current);
		LuaDLL.lua_setfield(L, -2, "set_current");
		LuaDLL.lua_pushstdcallcfunction(L, get_target);
		LuaDLL.lua_setfield(L, -2, "get_target");
		LuaDLL.lua_pushstdcallcfunction(L, set_target);
		LuaDLL.lua_setfield(L, -2, "set_target");
		LuaDLL.lua_pushstdcallcfunction(L, get_animator);
		LuaDLL.lua_setfield(L, -2, "get_animator");
		LuaDLL.lua_pushstdcallcfunction(L, set_animator);
		LuaDLL.lua_setfield(L, -2, "set_animator");
		LuaDLL.lua_pushstdcallcfunction(L, get_clipName);
		LuaDLL.lua_setfield(L, -2, "get_clipName");
		LuaDLL.lua_pushstdcallcfunction(L, set_clipName);
		LuaDLL.lua_setfield(L, -2, "set_clipName");
		LuaDLL.lua_pushstdcallcfunction(L, get_trigger);
		LuaDLL.lua_setfield(L, -2, "get_trigger");
		LuaDLL.lua_pushstdcallcfunction(L, set_trigger);
		LuaDLL.lua_setfield(L, -2, "set_trigger");
		LuaDLL.lua_pushstdcallcfunction(L, get_playDirection);
		LuaDLL.lua_setfield(L, -2, "get_playDirection");
		LuaDLL.lua_pushstdcallcfunction(L, set_playDirection);
		LuaDLL.lua_setfield(L, -2, "set_playDirection");
		LuaDLL.lua_pushstdcallcfunction(L, get_resetOnPlay);
		LuaDLL.lua_setfield(L, -2, "get_resetOnPlay");
		LuaDLL.lua_pushstdcallcfunction(L, set_resetOnPlay);
		LuaDLL.lua_setfield(L, -2, "set_resetOnPlay");
		LuaDLL.lua_pushstdcallcfunction(L, get_clearSelection);
		LuaDLL.lua_setfield(L, -2, "get_clearSelection");
		LuaDLL.lua_pushstdcallcfunction(L, set_clearSelection);
		LuaDLL.lua_setfield(L, -2, "set_clearSelection");
		LuaDLL.lua_pushstdcallcfunction(L, get_ifDisabledOnPlay);
		LuaDLL.lua_setfield(L, -2, "get_ifDisabledOnPlay");
		LuaDLL.lua_pushstdcallcfunction(L, set_ifDisabledOnPlay);
		LuaDLL.lua_setfield(L, -2, "set_ifDisabledOnPlay");
		LuaDLL.lua_pushstdcallcfunction(L, get_disableWhenFinished);
		LuaDLL.lua_setfield(L, -2, "get_disableWhenFinished");
		LuaDLL.lua_pushstdcallcfunction(L, set_disableWhenFinished);
		LuaDLL.lua_setfield(L, -2, "set_disableWhenFinished");
		LuaDLL.lua_pushstdcallcfunction(L, get_onFinished);
		LuaDLL.lua_setfield(L, -2, "get_onFinished");
		LuaDLL.lua_pushstdcallcfunction(L, set_onFinished);
		LuaDLL.lua_setfield(L, -2, "set_onFinished");
		LuaDLL.lua_pushstdcallcfunction(L, Play);
		LuaDLL.lua_setfield(L, -2, "Play");
		LuaDLL.lua_pushstdcallcfunction(L, Play_2);
		LuaDLL.lua_setfield(L, -2, "Play_2");
		LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
		LuaDLL.lua_setfield(L, -2, "get_isnil");
		// unbind is mapped to a shared LuaStatic helper rather than a function from this class.
		LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
		LuaDLL.lua_setfield(L, -2, "unbind");
		// The table is duplicated so that setglobal consumes the copy and the method table stays
		// on the stack.
		LuaDLL.lua_pushvalue(L, -1);
		LuaDLL.lua_setglobal(L, "mtUIPlayAnimation");
		// This builds a second table whose __index is the method table and stores it as
		// mtpUIPlayAnimation. The final pop removes the method table, leaving the stack as it was
		// on entry.
		LuaDLL.lua_newtable(L);
		LuaDLL.lua_pushvalue(L, -2);
		LuaDLL.lua_setfield(L, -2, "__index");
		LuaDLL.lua_setglobal(L, "mtpUIPlayAnimation");
		LuaDLL.lua_pop(L, 1);
	}
	public static void SetMtLink(IntPtr L)
	{
		// mtpMonoBehaviour becomes the metatable of the method table. Names not found in
		// mtUIPlayAnimation are then looked up through that table's __index.
		LuaDLL.lua_getglobal(L, "mtUIPlayAnimation");
		LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
		LuaDLL.lua_setmetatable(L,-2);
		// This table carries the type name and the __gc hook that LuaStatic.GameObjectGC handles.
		LuaDLL.lua_newtable(L);
		LuaDLL.lua_pushstring(L, "UIPlayAnimation");
		LuaDLL.lua_setfield(L, -2, "name");
		LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
		LuaDLL.lua_setfield(L, -2, "__gc");
		LuaDLL.lua_newtable(L);
		// With the stack as [methods, meta, cls, createcstable], each pushvalue at -4 copies the
		// next of the first three. createcstable is therefore called with (methods, meta, cls),
		// and its results are discarded.
		LuaDLL.lua_getglobal(L, "createcstable");
		LuaDLL.lua_pushvalue(L, -4);
		LuaDLL.lua_pushvalue(L, -4);
		LuaDLL.lua_pushvalue(L, -4);
		LuaDLL.lua_pcall(L, 3, 0, 0);
		// This pops cls and makes it the metatable of meta. setglobal then stores meta as
		// UIPlayAnimation, and the final pop removes the method table.
		LuaDLL.lua_setmetatable(L, -2);
		LuaDLL.lua_setglobal(L,"UIPlayAnimation");
		LuaDLL.lua_pop(L, 1);
	}
}
}
