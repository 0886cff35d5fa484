/*
 * Exposes ECPerform objects to Lua as static callbacks that follow the Lua C API convention: each
 * one reads its arguments from the Lua stack, pushes its results and returns how many it pushed.
 * Register builds one table of these callbacks and publishes it as the global mtECPerform, along
 * with a global mtpECPerform whose __index points at it. SetMtLink reads mtECPerform back, so it
 * must run after Register; it then builds the global ECPerform through the Lua function
 * createcstable. The get_/set_ pairs resolve the object through Funcs.GetObj and raise a Lua error
 * when that gives no ECPerform, while the lowercase readers index objs directly by userdata
 * address.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LuaInterface
{
public class LuaECPerform
{
	/// <summary>
	/// Holds the same dictionary instance as LuaStatic.objs, so entries added or removed there are
	/// seen here; readonly fixes only the reference, not the contents.
	/// </summary>
	public static readonly Dictionary<long, object> objs = LuaStatic.objs;

	/// <summary>
	/// Reads a static value, so it needs no object argument and skips the null check that every
	/// instance accessor below performs.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int get_FxIDNum(IntPtr L)
	{
		LuaDLL.lua_pushinteger(L, ECPerform.FxIDNum);
		return 1;
	}

	/// <summary>
	/// Instance getter pattern repeated below: argument 1 is the object, it is resolved with
	/// Funcs.GetObj, and the enum is pushed as a plain integer.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int get_Type(IntPtr L)
	{
		ECPerform self = Funcs.GetObj(L, 1) as ECPerform;
		// Anything that is not an ECPerform, including another wrapped type, takes this path;
		// lua_error does not return normally, so the return after it only satisfies the C#
		// compiler.
		if (self == null) {
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}

		LuaDLL.lua_pushinteger(L, (int)self.Type);
		return 1;
	}

	/// <summary>
	/// Setter pattern repeated below: argument 1 is the object, argument 2 the new value, and
	/// nothing is pushed, hence the return of 0.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int set_Type(IntPtr L)
	{
		ECPerform self = Funcs.GetObj(L, 1) as ECPerform;
		if (self == null) {
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}

		// The integer is cast to the enum with no range check, so any number is stored; a
		// non-numeric argument reads as 0 under Lua's lua_tointeger rules.
		self.Type = (e_Perform_Type)LuaDLL.lua_tointeger(L, 2);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int get_Type2(IntPtr L)
	{
		ECPerform self = Funcs.GetObj(L, 1) as ECPerform;
		if (self == null) {
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}

		LuaDLL.lua_pushinteger(L, (int)self.Type2);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int set_Type2(IntPtr L)
	{
		ECPerform self = Funcs.GetObj(L, 1) as ECPerform;
		if (self == null) {
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}

		self.Type2 = (e_Perform_Type2)LuaDLL.lua_tointeger(L, 2);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int get_ID(IntPtr L)
	{
		ECPerform self = Funcs.GetObj(L, 1) as ECPerform;
		if (self == null) {
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}

		LuaDLL.lua_pushinteger(L, self.ID);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int set_ID(IntPtr L)
	{
		ECPerform self = Funcs.GetObj(L, 1) as ECPerform;
		if (self == null) {
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}

		self.ID = LuaDLL.lua_tointeger(L, 2);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int get_TTL(IntPtr L)
	{
		ECPerform self = Funcs.GetObj(L, 1) as ECPerform;
		if (self == null) {
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}

		// Pushed as a Lua number so the fractional part of the float survives.
		LuaDLL.lua_pushnumber(L, self.TTL);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int set_TTL(IntPtr L)
	{
		ECPerform self = Funcs.GetObj(L, 1) as ECPerform;
		if (self == null) {
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}

		// Lua numbers are doubles; narrowing to float can drop precision, for example 0.1 is
		// stored as the nearest float.
		self.TTL = (float)LuaDLL.lua_tonumber(L, 2);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int get_AnmName(IntPtr L)
	{
		ECPerform self = Funcs.GetObj(L, 1) as ECPerform;
		if (self == null) {
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}

		LuaDLL.lua_pushstring(L, self.AnmName);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int set_AnmName(IntPtr L)
	{
		ECPerform self = Funcs.GetObj(L, 1) as ECPerform;
		if (self == null) {
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}

		// The string is taken as returned by the LuaDLL wrapper, with no check on the argument's
		// Lua type.
		self.AnmName = LuaDLL.lua_tostring(L, 2);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int get_CtrlType(IntPtr L)
	{
		ECPerform self = Funcs.GetObj(L, 1) as ECPerform;
		if (self == null) {
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}

		LuaDLL.lua_pushinteger(L, (int)self.CtrlType);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int set_CtrlType(IntPtr L)
	{
		ECPerform self = Funcs.GetObj(L, 1) as ECPerform;
		if (self == null) {
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}

		self.CtrlType = (e_Ctrl_Type)LuaDLL.lua_tointeger(L, 2);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int get_CtrlArg(IntPtr L)
	{
		ECPerform self = Funcs.GetObj(L, 1) as ECPerform;
		if (self == null) {
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}

		LuaDLL.lua_pushinteger(L, (int)self.CtrlArg);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int set_CtrlArg(IntPtr L)
	{
		ECPerform self = Funcs.GetObj(L, 1) as ECPerform;
		if (self == null) {
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}

		self.CtrlArg = (e_Ctrl_Arg)LuaDLL.lua_tointeger(L, 2);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int get_Grab(IntPtr L)
	{
		ECPerform self = Funcs.GetObj(L, 1) as ECPerform;
		if (self == null) {
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}

		// The bool maps straight onto a Lua boolean.
		LuaDLL.lua_pushboolean(L, self.Grab);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int set_Grab(IntPtr L)
	{
		ECPerform self = Funcs.GetObj(L, 1) as ECPerform;
		if (self == null) {
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}

		// Uses Lua truthiness: only nil and false give false, so 0 or an empty string set Grab to
		// true.
		self.Grab = LuaDLL.lua_toboolean(L, 2);
		return 0;
	}

	/// <summary>
	/// Returns a fresh Lua array table holding a copy of the ints, so changes to the table in Lua
	/// do not reach the C# array; set_SkillGfxIDs is the way back.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int get_SkillGfxIDs(IntPtr L)
	{
		ECPerform self = Funcs.GetObj(L, 1) as ECPerform;
		if (self == null) {
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}

		int len = 0;
		// The new table stays at the top of the stack and is the single returned value; an empty
		// array gives an empty table.
		LuaDLL.lua_newtable(L);
		foreach(int item in self.SkillGfxIDs) {
			LuaDLL.lua_pushinteger(L, item);
			++len;
			LuaDLL.lua_pushnumber(L, len);
			// Moves the key below the value so settable(-3) stores t[len] = item; for an array {7,
			// 9} the table becomes {[1]=7, [2]=9}.
			LuaDLL.lua_insert(L, -2);
			LuaDLL.lua_settable(L, -3);
		}
		return 1;
	}

	/// <summary>
	/// Replaces the whole SkillGfxIDs array with one built from the Lua array passed as argument 2,
	/// so its length can change.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int set_SkillGfxIDs(IntPtr L)
	{
		ECPerform self = Funcs.GetObj(L, 1) as ECPerform;
		if (self == null) {
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}

		List<int> objList = new List<int>();
		// Only the sequence part 1..n counts; keys past the first gap or non-integer keys are
		// ignored.
		int tableLen = LuaDLL.lua_objlen(L, 2);

		for(int i = 0; i < tableLen; i++) {
			int temp = 0;
			LuaDLL.lua_pushinteger(L, i+1);
			// Index -2 is the table only while it sits at the top of the stack, so the caller must
			// pass exactly the object and the table.
			LuaDLL.lua_gettable(L, -2);
			// Entries that are not numbers convert to 0, so {4, "x", 6} becomes [4, 0, 6].
			temp = LuaDLL.lua_tointeger(L, -1);
			LuaDLL.lua_pop(L, 1);
			objList.Add(temp);
		}
		// The new array is assigned only after the loop, so SkillGfxIDs is never left partly
		// filled.
		self.SkillGfxIDs = objList.ToArray();
		return 0;
	}

	/// <summary>
	/// Same table copy as get_SkillGfxIDs, applied to SkillSfxIDs.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int get_SkillSfxIDs(IntPtr L)
	{
		ECPerform self = Funcs.GetObj(L, 1) as ECPerform;
		if (self == null) {
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}

		int len = 0;
		LuaDLL.lua_newtable(L);
		foreach(int item in self.SkillSfxIDs) {
			LuaDLL.lua_pushinteger(L, item);
			++len;
			LuaDLL.lua_pushnumber(L, len);
			LuaDLL.lua_insert(L, -2);
			LuaDLL.lua_settable(L, -3);
		}
		return 1;
	}

	/// <summary>
	/// Same rebuild as set_SkillGfxIDs, including the rule that the table must be the last
	/// argument.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int set_SkillSfxIDs(IntPtr L)
	{
		ECPerform self = Funcs.GetObj(L, 1) as ECPerform;
		if (self == null) {
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}

		List<int> objList = new List<int>();
		int tableLen = LuaDLL.lua_objlen(L, 2);

		for(int i = 0; i < tableLen; i++) {
			int temp = 0;
			LuaDLL.lua_pushinteger(L, i+1);
			LuaDLL.lua_gettable(L, -2);
			temp = LuaDLL.lua_tointeger(L, -1);
			LuaDLL.lua_pop(L, 1);
			objList.Add(temp);
		}
		self.SkillSfxIDs = objList.ToArray();
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int get_Weak(IntPtr L)
	{
		ECPerform self = Funcs.GetObj(L, 1) as ECPerform;
		if (self == null) {
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}

		LuaDLL.lua_pushboolean(L, self.Weak);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int set_Weak(IntPtr L)
	{
		ECPerform self = Funcs.GetObj(L, 1) as ECPerform;
		if (self == null) {
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}

		// Lua truthiness applies here as in set_Grab.
		self.Weak = LuaDLL.lua_toboolean(L, 2);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int get_AttackType(IntPtr L)
	{
		ECPerform self = Funcs.GetObj(L, 1) as ECPerform;
		if (self == null) {
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}

		LuaDLL.lua_pushinteger(L, (int)self.AttackType);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int set_AttackType(IntPtr L)
	{
		ECPerform self = Funcs.GetObj(L, 1) as ECPerform;
		if (self == null) {
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}

		// Unchecked cast to the enum, as in set_Type.
		self.AttackType = (EXP_ATTACK_TYPE)LuaDLL.lua_tointeger(L, 2);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int get_Att(IntPtr L)
	{
		ECPerform self = Funcs.GetObj(L, 1) as ECPerform;
		if (self == null) {
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}

		LuaDLL.lua_pushinteger(L, self.Att);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int set_Att(IntPtr L)
	{
		ECPerform self = Funcs.GetObj(L, 1) as ECPerform;
		if (self == null) {
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}

		self.Att = LuaDLL.lua_tointeger(L, 2);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int get_HitGfxID(IntPtr L)
	{
		ECPerform self = Funcs.GetObj(L, 1) as ECPerform;
		if (self == null) {
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}

		LuaDLL.lua_pushinteger(L, self.HitGfxID);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int set_HitGfxID(IntPtr L)
	{
		ECPerform self = Funcs.GetObj(L, 1) as ECPerform;
		if (self == null) {
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}

		self.HitGfxID = LuaDLL.lua_tointeger(L, 2);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int get_HitSfxID(IntPtr L)
	{
		ECPerform self = Funcs.GetObj(L, 1) as ECPerform;
		if (self == null) {
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}

		LuaDLL.lua_pushinteger(L, self.HitSfxID);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int set_HitSfxID(IntPtr L)
	{
		ECPerform self = Funcs.GetObj(L, 1) as ECPerform;
		if (self == null) {
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}

		self.HitSfxID = LuaDLL.lua_tointeger(L, 2);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int get_ShoutOdds(IntPtr L)
	{
		ECPerform self = Funcs.GetObj(L, 1) as ECPerform;
		if (self == null) {
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}

		// Pushed as a Lua number so the float keeps its fractional part.
		LuaDLL.lua_pushnumber(L, self.ShoutOdds);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int set_ShoutOdds(IntPtr L)
	{
		ECPerform self = Funcs.GetObj(L, 1) as ECPerform;
		if (self == null) {
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}

		// Narrowed from double to float, as in set_TTL.
		self.ShoutOdds = (float)LuaDLL.lua_tonumber(L, 2);
		return 0;
	}

	/// <summary>
	/// Leaves the Lua stack as it found it: the method table is pushed, filled, published twice and
	/// then popped.
	/// </summary>
	public static void Register(IntPtr L)
	{
		LuaDLL.lua_newtable(L);

		LuaDLL.lua_pushstdcallcfunction(L, get_FxIDNum);
		// Each setfield pops the function just pushed, so the table stays at index -2 for the next
		// pair.
		LuaDLL.lua_setfield(L, -2, "get_FxIDNum");
		LuaDLL.lua_pushstdcallcfunction(L, get_Type);
		LuaDLL.lua_setfield(L, -2, "get_Type");
		LuaDLL.lua_pushstdcallcfunction(L, set_Type);
		LuaDLL.lua_setfield(L, -2, "set_Type");
		LuaDLL.lua_pushstdcallcfunction(L, get_Type2);
		LuaDLL.lua_setfield(L, -2, "get_Type2");
		LuaDLL.lua_pushstdcallcfunction(L, set_Type2);
		LuaDLL.lua_setfield(L, -2, "set_Type2");
		LuaDLL.lua_pushstdcallcfunction(L, get_ID);
		LuaDLL.lua_setfield(L, -2, "get_ID");
		LuaDLL.lua_pushstdcallcfunction(L, set_ID);
		LuaDLL.lua_setfield(L, -2, "set_ID");
		LuaDLL.lua_pushstdcallcfunction(L, get_TTL);
		LuaDLL.lua_setfield(L, -2, "get_TTL");
		LuaDLL.lua_pushstdcallcfunction(L, set_TTL);
		LuaDLL.lua_setfield(L, -2, "set_TTL");
		LuaDLL.lua_pushstdcallcfunction(L, get_AnmName);
		LuaDLL.lua_setfield(L, -2, "get_AnmName");
		LuaDLL.lua_pushstdcallcfunction(L, set_AnmName);
		LuaDLL.lua_setfield(L, -2, "set_AnmName");
		LuaDLL.lua_pushstdcallcfunction(L, get_CtrlType);
		LuaDLL.lua_setfield(L, -2, "get_CtrlType");
		LuaDLL.lua_pushstdcallcfunction(L, set_CtrlType);
		LuaDLL.lua_setfield(L, -2, "set_CtrlType");
		LuaDLL.lua_pushstdcallcfunction(L, get_CtrlArg);
		LuaDLL.lua_setfield(L, -2, "get_CtrlArg");
		LuaDLL.lua_pushstdcallcfunction(L, set_CtrlArg);
		LuaDLL.lua_setfield(L, -2, "set_CtrlArg");
		LuaDLL.lua_pushstdcallcfunction(L, get_Grab);
		LuaDLL.lua_setfield(L, -2, "get_Grab");
		LuaDLL.lua_pushstdcallcfunction(L, set_Grab);
		LuaDLL.lua_setfield(L, -2, "set_Grab");
		LuaDLL.lua_pushstdcallcfunction(L, get_SkillGfxIDs);
		LuaDLL.lua_setfield(L, -2, "get_SkillGfxIDs");
		LuaDLL.lua_pushstdcallcfunction(L, set_SkillGfxIDs);
		LuaDLL.lua_setfield(L, -2, "set_SkillGfxIDs");
		LuaDLL.lua_pushstdcallcfunction(L, get_SkillSfxIDs);
		LuaDLL.lua_setfield(L, -2, "get_SkillSfxIDs");
		LuaDLL.lua_pushstdcallcfunction(L, set_SkillSfxIDs);
		LuaDLL.lua_setfield(L, -2, "set_SkillSfxIDs");
		LuaDLL.lua_pushstdcallcfunction(L, get_Weak);
		LuaDLL.lua_setfield(L, -2, "get_Weak");
		LuaDLL.lua_pushstdcallcfunction(L, set_Weak);
		LuaDLL.lua_setfield(L, -2, "set_Weak");
		LuaDLL.lua_pushstdcallcfunction(L, get_AttackType);
		LuaDLL.lua_setfield(L, -2, "get_AttackType");
		LuaDLL.lua_pushstdcallcfunction(L, set_AttackType);
		LuaDLL.lua_setfield(L, -2, "set_AttackType");
		LuaDLL.lua_pushstdcallcfunction(L, get_Att);
		LuaDLL.lua_setfield(L, -2, "get_Att");
		LuaDLL.lua_pushstdcallcfunction(L, set_Att);
		LuaDLL.lua_setfield(L, -2, "set_Att");
		LuaDLL.lua_pushstdcallcfunction(L, get_HitGfxID);
		LuaDLL.lua_setfield(L, -2, "get_HitGfxID");
		LuaDLL.lua_pushstdcallcfunction(L, set_HitGfxID);
		LuaDLL.lua_setfield(L, -2, "set_HitGfxID");
		LuaDLL.lua_pushstdcallcfunction(L, get_HitSfxID);
		LuaDLL.lua_setfield(L, -2, "get_HitSfxID");
		LuaDLL.lua_pushstdcallcfunction(L, set_HitSfxID);
		LuaDLL.lua_setfield(L, -2, "set_HitSfxID");
		LuaDLL.lua_pushstdcallcfunction(L, get_ShoutOdds);
		LuaDLL.lua_setfield(L, -2, "get_ShoutOdds");
		LuaDLL.lua_pushstdcallcfunction(L, set_ShoutOdds);
		LuaDLL.lua_setfield(L, -2, "set_ShoutOdds");
		LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
		// The name unbind is bound to a shared LuaStatic callback rather than to a method of this
		// class.
		LuaDLL.lua_setfield(L, -2, "unbind");
		LuaDLL.lua_pushstdcallcfunction(L, GetHitGfxID);
		LuaDLL.lua_setfield(L, -2, "GetHitGfxID");
		LuaDLL.lua_pushstdcallcfunction(L, get_type);
		LuaDLL.lua_setfield(L, -2, "get_type");
		LuaDLL.lua_pushstdcallcfunction(L, get_id);
		LuaDLL.lua_setfield(L, -2, "get_id");
		LuaDLL.lua_pushstdcallcfunction(L, get_ttl);
		LuaDLL.lua_setfield(L, -2, "get_ttl");
		LuaDLL.lua_pushstdcallcfunction(L, get_anm_name);
		LuaDLL.lua_setfield(L, -2, "get_anm_name");
		LuaDLL.lua_pushstdcallcfunction(L, get_skill_gfx_ids);
		LuaDLL.lua_setfield(L, -2, "get_skill_gfx_ids");
		LuaDLL.lua_pushstdcallcfunction(L, GetAttID);
		LuaDLL.lua_setfield(L, -2, "GetAttID");
		// Copies the table before setglobal pops one reference, keeping the table on the stack for
		// the __index step.
		LuaDLL.lua_pushvalue(L, -1);
		LuaDLL.lua_setglobal(L, "mtECPerform");

		// Stack trace: new table P above method table M; pushvalue copies M, setfield sets
		// P.__index = M and pops the copy, and setglobal pops P, leaving only M.
		LuaDLL.lua_newtable(L);
		LuaDLL.lua_pushvalue(L, -2);
		LuaDLL.lua_setfield(L, -2, "__index");
		LuaDLL.lua_setglobal(L, "mtpECPerform");

		// Removes the method table, returning the stack to its depth on entry.
		LuaDLL.lua_pop(L, 1);
	}

	/// <summary>
	/// Depends on Register having set mtECPerform; the resulting global ECPerform is a table
	/// carrying name and __gc, whose metatable is the third table passed to createcstable.
	/// </summary>
	public static void SetMtLink(IntPtr L) {
		LuaDLL.lua_getglobal(L, "mtECPerform");

		// Becomes the global ECPerform; its name field is "ECPerform" and its __gc is the shared
		// LuaStatic.GameObjectGC callback.
		LuaDLL.lua_newtable(L);

		LuaDLL.lua_pushstring(L, "ECPerform");
		LuaDLL.lua_setfield(L, -2, "name");

		LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
		LuaDLL.lua_setfield(L, -2, "__gc");

		LuaDLL.lua_newtable(L);
		LuaDLL.lua_getglobal(L, "createcstable");
		// Each pushvalue(-4) reaches one deeper because the stack grows by one, so the three
		// pushes copy mtECPerform, the named table and the empty table, in that order.
		LuaDLL.lua_pushvalue(L, -4);
		LuaDLL.lua_pushvalue(L, -4);
		LuaDLL.lua_pushvalue(L, -4);
		// Passes three arguments and takes no results, so after the call the stack is back to
		// method table, named table and empty table.
		LuaDLL.lua_pcall(L, 3, 0, 0);
		// Pops the empty table, which createcstable has just received, and makes it the metatable
		// of the named table below it.
		LuaDLL.lua_setmetatable(L, -2);
		LuaDLL.lua_setglobal(L, "ECPerform");

		// Pops mtECPerform, which was pushed first and is the last value left.
		LuaDLL.lua_pop(L, 1);
	}

	/// <summary>
	/// Reader for an ECPerform wrapped as userdata: argument 1's address is the key into objs, so a
	/// missing key or a different stored type throws in C# instead of raising a Lua error.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int GetHitGfxID(IntPtr L)
	{
		ECPerform cs_self = (ECPerform)objs[LuaDLL.lua_touserdata(L, 1).ToInt64()];
		LuaDLL.lua_pushinteger(L, cs_self.HitGfxID);
		return 1;
	}

	/// <summary>
	/// Returns two values in one call, Type then Type2, both as integers.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int get_type(IntPtr L)
	{
		ECPerform cs_self = (ECPerform)objs[LuaDLL.lua_touserdata(L, 1).ToInt64()];
		LuaDLL.lua_pushinteger(L, (int)cs_self.Type);
		LuaDLL.lua_pushinteger(L, (int)cs_self.Type2);
		return 2;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int get_id(IntPtr L)
	{
		ECPerform cs_self = (ECPerform)objs[LuaDLL.lua_touserdata(L, 1).ToInt64()];
		LuaDLL.lua_pushinteger(L, cs_self.ID);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int get_ttl(IntPtr L)
	{
		// Pushed as a Lua number to keep the float's fractional part.
		ECPerform cs_self = (ECPerform)objs[LuaDLL.lua_touserdata(L, 1).ToInt64()];
		LuaDLL.lua_pushnumber(L, cs_self.TTL);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int get_anm_name(IntPtr L)
	{
		ECPerform cs_self = (ECPerform)objs[LuaDLL.lua_touserdata(L, 1).ToInt64()];
		LuaDLL.lua_pushstring(L, cs_self.AnmName);
		return 1;
	}

	/// <summary>
	/// Returns the first FxIDNum entries as separate return values rather than as a table;
	/// SkillGfxIDs must have at least FxIDNum entries, so with FxIDNum 3 and array {7, 9, 11} Lua
	/// receives 7, 9, 11.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int get_skill_gfx_ids(IntPtr L)
	{
		ECPerform cs_self = (ECPerform)objs[LuaDLL.lua_touserdata(L, 1).ToInt64()];
		int num = 0;
		for(int i = 0; i < ECPerform.FxIDNum; i++) {
			LuaDLL.lua_pushinteger(L, cs_self.SkillGfxIDs[i]);
			num++;
		}
		// The count equals FxIDNum when the loop finishes, and is 0 if FxIDNum is 0 or less.
		return num;
	}

	/// <summary>
	/// Same value as get_Att, reached through the objs lookup and not Funcs.GetObj.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int GetAttID(IntPtr L)
	{
		ECPerform cs_self = (ECPerform)objs[LuaDLL.lua_touserdata(L, 1).ToInt64()];
		LuaDLL.lua_pushinteger(L, cs_self.Att);
		return 1;
	}

}
}
