/*
 * Exposes UnityEngine.Animator to Lua the same way. Static callbacks read the Animator from Lua
 * stack slot 1, raise a Lua error with a traceback when it is absent or of another type, take
 * parameter names and values from the later slots, and return the number of results pushed.
 * Register publishes the callbacks as mtAnimator with a proxy mtpAnimator. SetMtLink, run after
 * Register and after mtpBehaviour exists, chains them to the Behaviour callbacks and creates the
 * global Animator through createcstable. get_isnil alone skips Funcs.GetObj and looks up the
 * userdata address in objs, the same dictionary as LuaStatic.objs.
 */
using System.Collections.Generic;using System;namespace LuaInterface{public class LuaAnimator{public static readonly Dictionary<long,object> objs=LuaStatic.objs;	[MonoPInvokeCallbackAttribute( typeof(LuaCSFunction) )]
	public static int SetBool(IntPtr L)
	{
		UnityEngine.Animator obj = Funcs.GetObj(L,1) as UnityEngine.Animator;
		if(obj==null)
		{
			LuaStatic.traceback(L,"nullobj call");
            LuaDLL.lua_error(L);
			return 1;
		}
		string arg0=null;
		// Slot 2 is the parameter name and slot 3 its value, read by truthiness, so a missing
		// value sets the bool to false.
		arg0=LuaDLL.lua_tostring(L,2);
		bool arg1=false;
		arg1=LuaDLL.lua_toboolean(L,3);
			obj.SetBool(arg0,arg1);
			return 0;
	}
	[MonoPInvokeCallbackAttribute( typeof(LuaCSFunction) )]
	public static int SetFloat(IntPtr L)
	{
		UnityEngine.Animator obj = Funcs.GetObj(L,1) as UnityEngine.Animator;
		if(obj==null)
		{
			LuaStatic.traceback(L,"nullobj call");
            LuaDLL.lua_error(L);
			return 1;
		}
		string arg0=null;
		arg0=LuaDLL.lua_tostring(L,2);
		float arg1=0;
		// The Lua number is narrowed to float; a value that cannot be converted reads as 0.
		arg1=(float)LuaDLL.lua_tonumber(L,3);
			obj.SetFloat(arg0,arg1);
			return 0;
	}
	[MonoPInvokeCallbackAttribute( typeof(LuaCSFunction) )]
	public static int SetInteger(IntPtr L)
	{
		UnityEngine.Animator obj = Funcs.GetObj(L,1) as UnityEngine.Animator;
		if(obj==null)
		{
			LuaStatic.traceback(L,"nullobj call");
            LuaDLL.lua_error(L);
			return 1;
		}
		string arg0=null;
		arg0=LuaDLL.lua_tostring(L,2);
		int arg1=0;
		arg1=LuaDLL.lua_tointeger(L,3);
			obj.SetInteger(arg0,arg1);
			return 0;
	}
	[MonoPInvokeCallbackAttribute( typeof(LuaCSFunction) )]
	public static int SetTrigger(IntPtr L)
	{
		UnityEngine.Animator obj = Funcs.GetObj(L,1) as UnityEngine.Animator;
		if(obj==null)
		{
			LuaStatic.traceback(L,"nullobj call");
            LuaDLL.lua_error(L);
			return 1;
		}
		string arg0=null;
		arg0=LuaDLL.lua_tostring(L,2);
			// A trigger needs only its name, so slot 3 is not read.
			obj.SetTrigger(arg0);
			return 0;
	}
	[MonoPInvokeCallbackAttribute( typeof(LuaCSFunction) )]
	public static int GetBool(IntPtr L)
	{
		UnityEngine.Animator obj = Funcs.GetObj(L,1) as UnityEngine.Animator;
		if(obj==null)
		{
			LuaStatic.traceback(L,"nullobj call");
            LuaDLL.lua_error(L);
			return 1;
		}
		string arg0=null;
		arg0=LuaDLL.lua_tostring(L,2);
		// The result is pushed back, and the callback returns 1 so Lua receives it as the single
		// return value.
		bool o= obj.GetBool(arg0);
			LuaDLL.lua_pushboolean(L,o);
			return 1;
	}
	[MonoPInvokeCallbackAttribute( typeof(LuaCSFunction) )]
	public static int GetFloat(IntPtr L)
	{
		UnityEngine.Animator obj = Funcs.GetObj(L,1) as UnityEngine.Animator;
		if(obj==null)
		{
			LuaStatic.traceback(L,"nullobj call");
            LuaDLL.lua_error(L);
			return 1;
		}
		string arg0=null;
		arg0=LuaDLL.lua_tostring(L,2);
		float o= obj.GetFloat(arg0);
			LuaDLL.lua_pushnumber(L,o);
			return 1;
	}
	[MonoPInvokeCallbackAttribute( typeof(LuaCSFunction) )]
	public static int GetInteger(IntPtr L)
	{
		UnityEngine.Animator obj = Funcs.GetObj(L,1) as UnityEngine.Animator;
		if(obj==null)
		{
			LuaStatic.traceback(L,"nullobj call");
            LuaDLL.lua_error(L);
			return 1;
		}
		string arg0=null;
		arg0=LuaDLL.lua_tostring(L,2);
		int o= obj.GetInteger(arg0);
			LuaDLL.lua_pushinteger(L,o);
			return 1;
	}
	[MonoPInvokeCallbackAttribute( typeof(LuaCSFunction) )]
	public static int Play(IntPtr L)
	{
		UnityEngine.Animator obj = Funcs.GetObj(L,1) as UnityEngine.Animator;
		if(obj==null)
		{
			LuaStatic.traceback(L,"nullobj call");
            LuaDLL.lua_error(L);
			return 1;
		}
		string arg0=null;
		// Missing arguments read as 0, so Play("Run") passes layer 0 and normalizedTime 0 rather
		// than leaving them to Animator.Play's own defaults.
		arg0=LuaDLL.lua_tostring(L,2);
		int arg1=0;
		arg1=LuaDLL.lua_tointeger(L,3);
		float arg2=0;
		arg2=(float)LuaDLL.lua_tonumber(L,4);
			obj.Play(arg0,arg1,arg2);
			return 0;
	}
	[MonoPInvokeCallbackAttribute( typeof(LuaCSFunction) )]
	public static int get_isnil(IntPtr L)
	{
	 	// The key is the address of the userdata in slot 1, converted to long to match the keys of
	 	// objs.
	 	IntPtr fp = LuaDLL.lua_touserdata(L, 1);
		UnityEngine.Animator obj = null;
		object o=null;
		if(objs.TryGetValue(fp.ToInt64(),out o))
		{
			obj = (UnityEngine.Animator)o;
			// obj==null uses UnityEngine.Object equality, which is also true for a destroyed
			// Animator, so Lua can detect one whose native object is gone. A stored value of
			// another type makes the cast throw.
			LuaDLL.lua_pushboolean(L,(obj==null));
		}
		else
		{
			// An address not found in objs counts as nil.
			LuaDLL.lua_pushboolean(L,true);
		}
		return 1;
	}
		public static void Register(IntPtr L) {
		// This follows the same registration sequence as the AnimationState wrapper. The callbacks
		// and unbind go into a method table saved as mtAnimator, and a proxy whose __index points
		// to it is saved as mtpAnimator. The stack is left balanced.
		LuaDLL.lua_newtable(L);
		LuaDLL.lua_pushstdcallcfunction(L, SetBool);
		LuaDLL.lua_setfield(L, -2, "SetBool");

		LuaDLL.lua_pushstdcallcfunction(L, SetFloat);
		LuaDLL.lua_setfield(L, -2, "SetFloat");

		LuaDLL.lua_pushstdcallcfunction(L, SetInteger);
		LuaDLL.lua_setfield(L, -2, "SetInteger");

		LuaDLL.lua_pushstdcallcfunction(L, SetTrigger);
		LuaDLL.lua_setfield(L, -2, "SetTrigger");

		LuaDLL.lua_pushstdcallcfunction(L, GetBool);
		LuaDLL.lua_setfield(L, -2, "GetBool");

		LuaDLL.lua_pushstdcallcfunction(L, GetFloat);
		LuaDLL.lua_setfield(L, -2, "GetFloat");

		LuaDLL.lua_pushstdcallcfunction(L, GetInteger);
		LuaDLL.lua_setfield(L, -2, "GetInteger");

		LuaDLL.lua_pushstdcallcfunction(L, Play);
		LuaDLL.lua_setfield(L, -2, "Play");

		LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
		LuaDLL.lua_setfield(L, -2, "get_isnil");

         LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
         LuaDLL.lua_setfield(L, -2, "unbind");

		LuaDLL.lua_pushvalue(L,-1);
		LuaDLL.lua_setglobal(L, "mtAnimator");

		LuaDLL.lua_newtable(L);
		LuaDLL.lua_pushvalue(L, -2);
		LuaDLL.lua_setfield(L, -2, "__index");
         LuaDLL.lua_setglobal(L, "mtpAnimator");

		LuaDLL.lua_pop(L, 1);
	}
		public static void SetMtLink(IntPtr L) {
			// mtAnimator gets mtpBehaviour as its metatable, so names missing here are looked up
			// in the Behaviour method table; that global must already exist.
			LuaDLL.lua_getglobal(L, "mtAnimator");
			LuaDLL.lua_getglobal(L, "mtpBehaviour");
			LuaDLL.lua_setmetatable(L, -2);

			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L, "Animator");
			LuaDLL.lua_setfield(L, -2, "name");

			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
			LuaDLL.lua_setfield(L, -2, "__gc");

			// As in the AnimationState wrapper, createcstable receives mtAnimator, the name/__gc
			// table and a new table. That new table then becomes the metatable of the table stored
			// as the global Animator.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_getglobal(L, "createcstable");
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pcall(L, 3, 0, 0);
			LuaDLL.lua_setmetatable(L, -2);

			LuaDLL.lua_setglobal(L, "Animator");

			LuaDLL.lua_pop(L, 1);
		}
		}
}
