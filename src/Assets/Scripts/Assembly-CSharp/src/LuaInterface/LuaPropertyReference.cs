/*
 * Exposes PropertyReference to Lua through static callbacks that each take their object from Lua
 * stack slot 1 with Funcs.GetObj, act on it and push any result. Every instance callback raises a
 * Lua error with a "nullobj call" traceback when slot 1 does not hold a PropertyReference; Convert
 * and Convert_2 take no instance. Register gathers the callbacks into a method table published as
 * the global mtPropertyReference, and SetMtLink reads that global back, so it must run after
 * Register. Each callback returns the number of values it pushed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LuaInterface
{
    public class LuaPropertyReference
    {
        /// <summary>
        /// Holds the same dictionary instance as LuaStatic.objs, not a copy.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_target(IntPtr L)
        {
            // The "as" cast yields null both for a missing object and for an object of another
            // type, so both take the error path.
            PropertyReference self = Funcs.GetObj(L, 1) as PropertyReference;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            
            // A null target is passed on with an empty type name, and a live one with "Component"
            // rather than its concrete class name.
            if(self.target==null)
            {
LuaStatic.addGameObject2Lua(L,null,string.Empty);
            }else{
LuaStatic.addGameObject2Lua(L,self.target,"Component");
            }
			

            return 1;

        }
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_target(IntPtr L)
        {
            PropertyReference self = Funcs.GetObj(L, 1) as PropertyReference;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
			
		// Nil in slot 2 clears the target; any other value is cast to Component, which throws
		// InvalidCastException for a non-Component object.
		if (!LuaDLL.lua_isnil(L,2)) {
			self.target=(UnityEngine.Component)Funcs.GetObj(L, 2);
			}else{
			self.target=null;
			}
			

            // Setters push nothing, so they report zero results.
            return 0;

        }
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_name(IntPtr L)
        {
            PropertyReference self = Funcs.GetObj(L, 1) as PropertyReference;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
			

LuaDLL.lua_pushstring(L, self.name);
            return 1;

        }
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_name(IntPtr L)
        {
            PropertyReference self = Funcs.GetObj(L, 1) as PropertyReference;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
			

self.name=LuaDLL.lua_tostring(L, 2);
            return 0;

        }
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_isValid(IntPtr L)
        {
            PropertyReference self = Funcs.GetObj(L, 1) as PropertyReference;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
			

// Pushes whatever isValid computes at call time, so Lua sees the current value rather than a
// cached one.
LuaDLL.lua_pushboolean(L, self.isValid);
            return 1;

        }
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_isEnabled(IntPtr L)
        {
            PropertyReference self = Funcs.GetObj(L, 1) as PropertyReference;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
			

LuaDLL.lua_pushboolean(L, self.isEnabled);
            return 1;

        }
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int GetPropertyType(IntPtr L)
        {
            PropertyReference self = Funcs.GetObj(L, 1) as PropertyReference;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
			Type re=self.GetPropertyType();
			// The type name used for wrapping defaults to the runtime class name of the returned
			// object, or empty when it is null.
			string retType=re==null?string.Empty:re.GetType().Name;
			// An optional string in slot 2 overrides that name; Lua also counts numbers as strings
			// here, so a number in slot 2 is converted and used.
			if (LuaDLL.lua_isstring(L,2)){
				retType=LuaDLL.lua_tostring(L, 2);
				}
			if(re==null)
			{
LuaStatic.addGameObject2Lua(L,null,string.Empty);
			}else{
LuaStatic.addGameObject2Lua(L,re,retType);
			}
			

            return 1;

        }
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int Set(IntPtr L)
        {
            PropertyReference self = Funcs.GetObj(L, 1) as PropertyReference;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
			UnityEngine.Component arg0=null;
			// Nil in slot 2 becomes a null component; any other value must be a Component or the
			// cast throws.
			if (!LuaDLL.lua_isnil(L,2)) {
			arg0=(UnityEngine.Component)Funcs.GetObj(L, 2);
			}else{
			arg0=null;
			}
			
			string arg1=null;
			
			arg1=LuaDLL.lua_tostring(L, 3);
			
			// Calls the two-argument Set with the component and the name string from slot 3;
			// nothing is pushed back.
			self.Set(arg0,arg1);
			
			return 0;

        }
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int Clear(IntPtr L)
        {
            PropertyReference self = Funcs.GetObj(L, 1) as PropertyReference;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }



            self.Clear();
            return 0;
        }
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int Reset(IntPtr L)
        {
            PropertyReference self = Funcs.GetObj(L, 1) as PropertyReference;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }



            self.Reset();
            return 0;
        }
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int Get(IntPtr L)
        {
            PropertyReference self = Funcs.GetObj(L, 1) as PropertyReference;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
			object re=self.Get();
			// For a boxed float this yields "Single", unless slot 2 supplies a name such as
			// "Vector3", which is then used instead.
			string retType=re==null?string.Empty:re.GetType().Name;
			if (LuaDLL.lua_isstring(L,2)){
				retType=LuaDLL.lua_tostring(L, 2);
				}
			if(re==null)
			{
LuaStatic.addGameObject2Lua(L,null,string.Empty);
			}else{
LuaStatic.addGameObject2Lua(L,re,retType);
			}
			

            return 1;

        }
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int Set_2(IntPtr L)
        {
            PropertyReference self = Funcs.GetObj(L, 1) as PropertyReference;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
			object arg0=null;
			if (!LuaDLL.lua_isnil(L,2)) {
			arg0=Funcs.GetObj(L, 2);
			}else{
			arg0=null;
			}
			
			bool re=self.Set(arg0);
			
			LuaDLL.lua_pushboolean(L, re);
			return 1;

        }
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int Convert(IntPtr L)
        {
			// Static wrapper with no self: slots 1 and 2 are both read as Type, and nil becomes
			// null.
			Type arg0=null;
			if (!LuaDLL.lua_isnil(L,1)) {
			arg0=(Type)Funcs.GetObj(L, 1);
			}else{
			arg0=null;
			}
			
			Type arg1=null;
			if (!LuaDLL.lua_isnil(L,2)) {
			arg1=(Type)Funcs.GetObj(L, 2);
			}else{
			arg1=null;
			}
			
			bool re=PropertyReference.Convert(arg0,arg1);
			
			LuaDLL.lua_pushboolean(L, re);
			return 1;

        }
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int Convert_2(IntPtr L)
        {
			// Overload of Convert whose first argument is any object instead of a Type.
			object arg0=null;
			if (!LuaDLL.lua_isnil(L,1)) {
			arg0=Funcs.GetObj(L, 1);
			}else{
			arg0=null;
			}
			
			Type arg1=null;
			if (!LuaDLL.lua_isnil(L,2)) {
			arg1=(Type)Funcs.GetObj(L, 2);
			}else{
			arg1=null;
			}
			
			bool re=PropertyReference.Convert(arg0,arg1);
			
			LuaDLL.lua_pushboolean(L, re);
			return 1;

        }
		public static void Register(IntPtr L)
		{
			// The new method table stays at index -1; each push followed by setfield(-2) stores
			// one function under its key and pops it, which keeps the table on top.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_target));
			LuaDLL.lua_setfield(L, -2, "get_target");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_target));
			LuaDLL.lua_setfield(L, -2, "set_target");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_name));
			LuaDLL.lua_setfield(L, -2, "get_name");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_name));
			LuaDLL.lua_setfield(L, -2, "set_name");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_isValid));
			LuaDLL.lua_setfield(L, -2, "get_isValid");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_isEnabled));
			LuaDLL.lua_setfield(L, -2, "get_isEnabled");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(GetPropertyType));
			LuaDLL.lua_setfield(L, -2, "GetPropertyType");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(Set));
			LuaDLL.lua_setfield(L, -2, "Set");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(Clear));
			LuaDLL.lua_setfield(L, -2, "Clear");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(Reset));
			LuaDLL.lua_setfield(L, -2, "Reset");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(Get));
			LuaDLL.lua_setfield(L, -2, "Get");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(Set_2));
			LuaDLL.lua_setfield(L, -2, "Set_2");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(Convert));
			LuaDLL.lua_setfield(L, -2, "Convert");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(Convert_2));
			LuaDLL.lua_setfield(L, -2, "Convert_2");
            // "unbind" maps to LuaStatic.removeGameObjectFrameCache rather than to a
            // PropertyReference method.
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
			// The table is duplicated because setglobal pops its value, and the original must stay
			// on the stack to serve as __index next.
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtPropertyReference");
            // A second table takes the method table as its __index and is published as
            // mtpPropertyReference.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpPropertyReference");

            // Pops the method table, so the stack ends as it began.
            LuaDLL.lua_pop(L, 1);
		}

        public static void SetMtLink(IntPtr L)
        {

            LuaDLL.lua_getglobal(L, "mtPropertyReference");

            // Builds a table with a name field and a __gc hook that goes to
            // LuaStatic.GameObjectGC.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "PropertyReference");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");

            // On the stack are now the method table, the named table and this new empty table.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            // Each pushvalue(-4) reaches back past the values just pushed, so the three calls push
            // the method table, the named table and the empty table in that order as the arguments
            // of createcstable.
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            // On success, pcall pops the function and its three arguments and, with zero results
            // requested, leaves the three tables on the stack.
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // Sets the empty table, now filled by createcstable, as the metatable of the named
            // table and pops it; the named table then becomes the global PropertyReference.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "PropertyReference");

            // Pops the method table that lua_getglobal pushed at the start.
            LuaDLL.lua_pop(L, 1);
        }
    }
}
