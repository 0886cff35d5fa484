/*
 * Exposes the ID and PerformList of an ECSubObjSkill to Lua as getter and setter C functions, each
 * expecting the object as argument 1 and raising a Lua error when that argument is not an
 * ECSubObjSkill. Register gathers these functions and an unbind entry into a method table, stored
 * as the global mtECSubObjSkill. SetMtLink reads that global back, so it must run after Register.
 */
using System;
using System.Collections.Generic;
using LuaInterface;
using LuaStatic = LuaInterface.LuaStatic;
using UnityEngine;

namespace LuaInterface {
public class LuaECSubObjSkill
{
	public static readonly Dictionary<long,object> objs=LuaStatic.objs;
	//(index to src transform)get ID
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int get_ID(IntPtr L)
	{
		// The as cast yields null for a missing object or one of another type.
		ECSubObjSkill obj=Funcs.GetObj(L,1) as ECSubObjSkill;
		if(obj==null)
		{
			LuaStatic.traceback(L,"nullobj call");LuaDLL.lua_error(L);return 1;
		}
		
		LuaDLL.lua_pushinteger(L,obj.ID);
		return 1;
	}
	//(index to src transform)set ID
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int set_ID(IntPtr L)
	{
		ECSubObjSkill obj=Funcs.GetObj(L,1) as ECSubObjSkill;
		if(obj==null)
		{
			LuaStatic.traceback(L,"nullobj call");LuaDLL.lua_error(L);return 1;
		}
		
		obj.ID=LuaDLL.lua_tointeger(L,2);
		return 0;
	}
	//(index to src transform)get PerformList
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int get_PerformList(IntPtr L)
	{
		ECSubObjSkill obj=Funcs.GetObj(L,1) as ECSubObjSkill;
		if(obj==null)
		{
			LuaStatic.traceback(L,"nullobj call");LuaDLL.lua_error(L);return 1;
		}
		// len is the 1-based Lua key; three performs are stored under keys 1, 2 and 3.
		int len=0;
		
		LuaDLL.lua_newtable(L);
		foreach(ECPerform obj1 in obj.PerformList)
		{
			if(obj1==null)
			{
				// Null entries are still pushed and counted, so Lua positions match the C# list.
				LuaStatic.addGameObject2Lua(L,null,String.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L,obj1,"ECPerform");
			}
			len++;
			LuaDLL.lua_pushnumber(L,len);
			// Moving the key beneath the value lets settable at -3 store table[len] = value and
			// pop both.
			LuaDLL.lua_insert(L,-2);
			LuaDLL.lua_settable(L,-3);
		}
		return 1;
	}
	//(index to src transform)set PerformList
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int set_PerformList(IntPtr L)
	{
		ECSubObjSkill obj=Funcs.GetObj(L,1) as ECSubObjSkill;
		if(obj==null)
		{
			LuaStatic.traceback(L,"nullobj call");LuaDLL.lua_error(L);return 1;
		}
		
		// The list is replaced, not merged; an empty table leaves an empty list.
		obj.PerformList=new List<ECPerform>();
		Int32 len=LuaDLL.lua_objlen(L,2);
		for(Int32 i=0;i<len;i++)
		{
			ECPerform arg0;
			LuaDLL.lua_pushinteger(L,i+1);
			// The -2 counts from the pushed key, so it reaches the table only while the table is
			// the topmost argument.
			LuaDLL.lua_gettable(L,-2);
			if(!LuaDLL.lua_isnil(L,-1))
			{
				arg0=(ECPerform)Funcs.GetObj(L,-1);
			}
			else
			{
				arg0=null;
			}
			// Popping each value keeps the table at -2 for the next key.
			LuaDLL.lua_pop(L,1);
			obj.PerformList.Add(arg0);
		}
		return 0;
	}
	//Register LuaECSubObjSkill class
	public static void Register(IntPtr L)
	{
		LuaDLL.lua_newtable(L);
		LuaDLL.lua_pushstdcallcfunction(L,new LuaCSFunction(get_ID));
		LuaDLL.lua_setfield(L,-2,"get_ID");
		LuaDLL.lua_pushstdcallcfunction(L,new LuaCSFunction(set_ID));
		LuaDLL.lua_setfield(L,-2,"set_ID");
		LuaDLL.lua_pushstdcallcfunction(L,new LuaCSFunction(get_PerformList));
		LuaDLL.lua_setfield(L,-2,"get_PerformList");
		LuaDLL.lua_pushstdcallcfunction(L,new LuaCSFunction(set_PerformList));
		LuaDLL.lua_setfield(L,-2,"set_PerformList");
		LuaDLL.lua_pushstdcallcfunction(L,new LuaCSFunction(LuaStatic.removeGameObjectFrameCache));
		LuaDLL.lua_setfield(L,-2,"unbind");
		// The copy keeps the method table on the stack after setglobal, so it can become __index.
		LuaDLL.lua_pushvalue(L,-1);
		LuaDLL.lua_setglobal(L,"mtECSubObjSkill");
		LuaDLL.lua_newtable(L);
		LuaDLL.lua_pushvalue(L,-2);
		LuaDLL.lua_setfield(L,-2,"__index");
		LuaDLL.lua_setglobal(L,"mtpECSubObjSkill");
		LuaDLL.lua_pop(L,1);
	}
	public static void SetMtLink(IntPtr L)
	{
		LuaDLL.lua_getglobal(L,"mtECSubObjSkill");
		
		LuaDLL.lua_newtable(L);
		LuaDLL.lua_pushstring(L,"ECSubObjSkill");
		LuaDLL.lua_setfield(L,-2,"name");
		LuaDLL.lua_pushstdcallcfunction(L,new LuaCSFunction(LuaStatic.GameObjectGC));
		LuaDLL.lua_setfield(L,-2,"__gc");
		
		LuaDLL.lua_newtable(L);
		LuaDLL.lua_getglobal(L,"createcstable");
		// Each -4 copy takes the next of the three tables, so createcstable gets the method table,
		// the metatable and the class table, in that order.
		LuaDLL.lua_pushvalue(L,-4);
		LuaDLL.lua_pushvalue(L,-4);
		LuaDLL.lua_pushvalue(L,-4);
		LuaDLL.lua_pcall(L,3,0,0);
		// Pops the metatable onto the class table, which becomes the global ECSubObjSkill; the
		// final pop drops the method table.
		LuaDLL.lua_setmetatable(L,-2);
		LuaDLL.lua_setglobal(L,"ECSubObjSkill");
		LuaDLL.lua_pop(L,1);
	}
}
}
