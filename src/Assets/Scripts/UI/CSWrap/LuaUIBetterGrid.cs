/*
 * Exposes a UIBetterGrid component to Lua through static callbacks that read arguments from the
 * Lua stack, call the matching grid member and push any result back. Each callback takes the grid
 * from stack slot 1, raises a Lua error if it is missing or of another type, and returns how many
 * values it left for Lua. Register builds a table of these callbacks, stores it as global
 * mtUIBetterGrid and wraps it as the __index of global mtpUIBetterGrid. SetMtLink needs Register
 * to have run first; it chains that table to mtpMonoBehaviour and publishes a global UIBetterGrid
 * class table.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LuaInterface
{
    public class LuaUIBetterGrid
    {

	    /// <summary>
	    /// Refers to the same dictionary instance as LuaStatic.objs, keyed by a userdata's address
	    /// as a long; get_isnil looks objects up in it.
	    /// </summary>
	    public static readonly Dictionary<long, object> objs = LuaStatic.objs;
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_cullContent(IntPtr L)
        {
            // The as cast turns both a missing object and an object of another type into null, so
            // both take the error path below.
            UIBetterGrid obj = Funcs.GetObj(L, 1) as UIBetterGrid;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                // The failure is raised as a Lua error rather than a C# exception; every callback
                // in this class repeats this same guard.
                LuaDLL.lua_error(L);
                return 1;
            }
           // Getters push exactly one value and return 1 so Lua receives it as the call's result.
           LuaDLL.lua_pushboolean(L, obj.cullContent);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_cullContent(IntPtr L)
        {
            UIBetterGrid obj = Funcs.GetObj(L, 1) as UIBetterGrid;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // lua_toboolean treats only nil and false as false, so a missing argument clears
            // cullContent while any number or string, including 0, sets it. Returning 0 gives Lua
            // no results.
            obj.cullContent = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int Remove(IntPtr L)
        {
            UIBetterGrid obj = Funcs.GetObj(L, 1) as UIBetterGrid;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
			UnityEngine.Transform go = null;
			// Nil maps to null; any other value is cast directly to Transform, so a wrapped object
			// of another type throws InvalidCastException instead of raising a Lua error.
			if (!LuaDLL.lua_isnil(L, 2))
			{
				go = (UnityEngine.Transform)Funcs.GetObj(L, 2);
			}else{
				go = null;
			}
            obj.Remove(go);
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int RemoveAt(IntPtr L)
        {
            UIBetterGrid obj = Funcs.GetObj(L, 1) as UIBetterGrid;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
			System.Int32 index = 0;
			// lua_tointeger yields 0 for a value that is neither a number nor a numeric string, so
			// a missing index acts as 0. The index is passed on unchanged, with no shift from
			// Lua's 1-based convention.
			index = LuaDLL.lua_tointeger(L, 2);
            obj.RemoveAt(index);
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int RemoveAll(IntPtr L)
        {
            UIBetterGrid obj = Funcs.GetObj(L, 1) as UIBetterGrid;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.RemoveAll();
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int AddChild(IntPtr L)
        {
            UIBetterGrid obj = Funcs.GetObj(L, 1) as UIBetterGrid;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
			UnityEngine.Transform go = null;
			if (!LuaDLL.lua_isnil(L, 2))
			{
				go = (UnityEngine.Transform)Funcs.GetObj(L, 2);
			}else{
				go = null;
			}
			System.Boolean autoFill;
			// An omitted third argument reads as false, so AddChild(t) behaves like AddChild(t,
			// false).
			autoFill = LuaDLL.lua_toboolean(L, 3);
            obj.AddChild(go, autoFill);
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int InsertChild(IntPtr L)
        {
            UIBetterGrid obj = Funcs.GetObj(L, 1) as UIBetterGrid;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
			UnityEngine.Transform go = null;
			if (!LuaDLL.lua_isnil(L, 2))
			{
				go = (UnityEngine.Transform)Funcs.GetObj(L, 2);
			}else{
				go = null;
			}
			System.Int32 index = 0;
			// The index comes from slot 3, after the child, and converts like RemoveAt's index.
			index = LuaDLL.lua_tointeger(L, 3);
            obj.InsertChild(go, index);
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int AddChildList(IntPtr L)
        {
            UIBetterGrid obj = Funcs.GetObj(L, 1) as UIBetterGrid;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
			UnityEngine.Transform[] go = null;
            var list = new List<Transform>();
            // Slot 2 must hold the list and also be the stack top, because the loop reaches the
            // table as -2 right after pushing each key; an extra argument after the list would
            // make -2 point elsewhere.
            var count = LuaDLL.lua_objlen(L, 2);
            for (var i = 0; i < count; i++)
            {
                UnityEngine.Transform t = null;
                // Lua arrays are 1-based, so C# position i reads key i + 1: a table of three
                // transforms gives keys 1, 2, 3 and array slots 0, 1, 2.
                LuaDLL.lua_pushinteger(L, i + 1);
                LuaDLL.lua_gettable(L, -2);
                // A nil entry becomes a null slot rather than being skipped, keeping positions
                // aligned with the Lua table.
                if (!LuaDLL.lua_isnil(L, -1))
                {
                    t = (UnityEngine.Transform)Funcs.GetObj(L, -1);
                }
                else {
                    t = null;
                }
                // Popping the fetched value restores the stack so -2 names the table again on the
                // next pass.
                LuaDLL.lua_pop(L, 1);
                list.Add(t);
            }
            go = list.ToArray();
            obj.AddChildList(go);
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int GetChild(IntPtr L)
        {
            UIBetterGrid obj = Funcs.GetObj(L, 1) as UIBetterGrid;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
			System.Int32 index = 0;
			index = LuaDLL.lua_tointeger(L, 2);
			UnityEngine.Transform ret = obj.GetChild(index);
			// The wrapper's type name defaults to the child's runtime type name, or empty when
			// there is no child.
			string table_name = ret == null ? "" : ret.GetType().Name;
			// An optional string in slot 3 overrides that name; lua_isstring is also true for
			// numbers, so a number there is taken as its string form.
			if(LuaDLL.lua_isstring(L, 3))
			{
				table_name = LuaDLL.lua_tostring(L, 3);
			}
            // A null child still pushes one value through addGameObject2Lua, so Lua always gets a
            // result.
            if (ret == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, ret, table_name);
            }
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int GetChildListCount(IntPtr L)
        {
            UIBetterGrid obj = Funcs.GetObj(L, 1) as UIBetterGrid;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
			System.Int32 ret = obj.GetChildListCount();
            LuaDLL.lua_pushinteger(L, ret);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int GetIndex(IntPtr L)
        {
            UIBetterGrid obj = Funcs.GetObj(L, 1) as UIBetterGrid;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
			UnityEngine.Transform child = null;
			if (!LuaDLL.lua_isnil(L, 2))
			{
				child = (UnityEngine.Transform)Funcs.GetObj(L, 2);
			}else{
				child = null;
			}
			System.Int32 ret = obj.GetIndex(child);
            LuaDLL.lua_pushinteger(L, ret);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int GetChildList(IntPtr L)
        {
            UIBetterGrid obj = Funcs.GetObj(L, 1) as UIBetterGrid;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
			BetterList<UnityEngine.Transform> ret = obj.GetChildList();
            var count = 0;
            // Builds a fresh Lua array; each child is pushed, then its key is slid beneath it so
            // settable can store table[count] = child.
            LuaDLL.lua_newtable(L);
            foreach (var transform in ret)
            {
                // Null entries still advance count, so later children keep their positions.
                if (transform == null)
                {
                    LuaStatic.addGameObject2Lua(L, null, string.Empty);
                }
                else
                {
                    // Children are wrapped under the name Transform, unlike GetChild, which uses
                    // the runtime type name.
                    LuaStatic.addGameObject2Lua(L, transform, "Transform");
                }
                count++;
                LuaDLL.lua_pushnumber(L, count);
                // For the first child the stack ends in table, child, 1; insert gives table, 1,
                // child; settable at -3 sets table[1] and pops both, leaving the table on top for
                // the next child.
                LuaDLL.lua_insert(L, -2);
                LuaDLL.lua_settable(L, -3);
                
            }
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int DragToMakeVisible(IntPtr L)
        {
            UIBetterGrid obj = Funcs.GetObj(L, 1) as UIBetterGrid;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
			System.Int32 childIndex = 0;
			childIndex = LuaDLL.lua_tointeger(L, 2);
			System.Single strength = 0;
			// Lua numbers arrive as double and are narrowed to float; a missing strength reads as
			// 0.
			strength = (System.Single)LuaDLL.lua_tonumber(L, 3);
            obj.DragToMakeVisible(childIndex, strength);
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int Reposition(IntPtr L)
        {
            UIBetterGrid obj = Funcs.GetObj(L, 1) as UIBetterGrid;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.Reposition();
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int AutoScrollDown(IntPtr L)
        {
            UIBetterGrid obj = Funcs.GetObj(L, 1) as UIBetterGrid;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.AutoScrollDown();
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_isnil(IntPtr L)
        {
            // Reads the userdata address in slot 1 without Funcs.GetObj, so an address absent from
            // objs yields true instead of a Lua error.
            var intPtr = LuaDLL.lua_touserdata(L, 1);
            UIBetterGrid obj = null;
            object data = null;
            if (objs.TryGetValue(intPtr.ToInt64(), out data))
            {
                // A direct cast, so an entry of another type throws InvalidCastException; a found
                // entry reports true only when it compares equal to null.
                obj = (UIBetterGrid)data;
                LuaDLL.lua_pushboolean(L, obj == null);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }
        /// <summary>
        /// Leaves the stack as it found it: the method table is created, published twice and popped
        /// at the end.
        /// </summary>
        public static void Register(IntPtr L)
        {
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L,new LuaCSFunction(get_cullContent));
            LuaDLL.lua_setfield(L, -2,"get_cullContent");
            LuaDLL.lua_pushstdcallcfunction(L,new LuaCSFunction(set_cullContent));
            LuaDLL.lua_setfield(L, -2,"set_cullContent");
            LuaDLL.lua_pushstdcallcfunction(L,new LuaCSFunction(Remove));
            LuaDLL.lua_setfield(L, -2, "Remove");
            LuaDLL.lua_pushstdcallcfunction(L,new LuaCSFunction(RemoveAt));
            LuaDLL.lua_setfield(L, -2, "RemoveAt");
            LuaDLL.lua_pushstdcallcfunction(L,new LuaCSFunction(RemoveAll));
            LuaDLL.lua_setfield(L, -2, "RemoveAll");
            LuaDLL.lua_pushstdcallcfunction(L,new LuaCSFunction(AddChild));
            LuaDLL.lua_setfield(L, -2, "AddChild");
            LuaDLL.lua_pushstdcallcfunction(L,new LuaCSFunction(InsertChild));
            LuaDLL.lua_setfield(L, -2, "InsertChild");
            LuaDLL.lua_pushstdcallcfunction(L,new LuaCSFunction(AddChildList));
            LuaDLL.lua_setfield(L, -2, "AddChildList");
            LuaDLL.lua_pushstdcallcfunction(L,new LuaCSFunction(GetChild));
            LuaDLL.lua_setfield(L, -2, "GetChild");
            LuaDLL.lua_pushstdcallcfunction(L,new LuaCSFunction(GetChildListCount));
            LuaDLL.lua_setfield(L, -2, "GetChildListCount");
            LuaDLL.lua_pushstdcallcfunction(L,new LuaCSFunction(GetIndex));
            LuaDLL.lua_setfield(L, -2, "GetIndex");
            LuaDLL.lua_pushstdcallcfunction(L,new LuaCSFunction(GetChildList));
            LuaDLL.lua_setfield(L, -2, "GetChildList");
            LuaDLL.lua_pushstdcallcfunction(L,new LuaCSFunction(DragToMakeVisible));
            LuaDLL.lua_setfield(L, -2, "DragToMakeVisible");
            LuaDLL.lua_pushstdcallcfunction(L,new LuaCSFunction(Reposition));
            LuaDLL.lua_setfield(L, -2, "Reposition");
            LuaDLL.lua_pushstdcallcfunction(L,new LuaCSFunction(AutoScrollDown));
            LuaDLL.lua_setfield(L, -2, "AutoScrollDown");
            LuaDLL.lua_pushstdcallcfunction(L,new LuaCSFunction(get_isnil));
            LuaDLL.lua_setfield(L, -2,"get_isnil");
            // unbind is routed to LuaStatic.removeGameObjectFrameCache rather than to a
            // UIBetterGrid member.
            LuaDLL.lua_pushstdcallcfunction(L,new LuaCSFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2,"unbind");
	        // setglobal consumes the copy, so the method table itself stays on the stack for the
	        // next step.
	        LuaDLL.lua_pushvalue(L, -1);
	        LuaDLL.lua_setglobal(L, "mtUIBetterGrid");
	        // The new table gets the method table as __index, so used as a metatable it resolves
	        // missing keys to these callbacks; it is published as mtpUIBetterGrid, and the pop
	        // then removes the method table.
	        LuaDLL.lua_newtable(L);
	        LuaDLL.lua_pushvalue(L, -2);
	        LuaDLL.lua_setfield(L, -2, "__index");
	        LuaDLL.lua_setglobal(L, "mtpUIBetterGrid");
	        LuaDLL.lua_pop(L, 1);
        }
        /// <summary>
        /// Reads globals mtUIBetterGrid and mtpMonoBehaviour, so Register for this class must run
        /// first and mtpMonoBehaviour must already exist.
        /// </summary>
        public static void SetMtLink(IntPtr L)
        {
	        LuaDLL.lua_getglobal(L, "mtUIBetterGrid");
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
	        // Keys missing from mtUIBetterGrid now fall through to mtpMonoBehaviour's __index;
	        // setmetatable pops it, leaving the method table on top.
	        LuaDLL.lua_setmetatable(L, -2);
            // Class table carrying the type name and a __gc handler bound to
            // LuaStatic.GameObjectGC.
            LuaDLL.lua_newtable(L);
	        LuaDLL.lua_pushstring(L, "UIBetterGrid");
	        LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.GameObjectGC));
	        LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
	        LuaDLL.lua_getglobal(L, "createcstable");
	        // With method table, class table, new table and createcstable on the stack, each -4
	        // reaches the next of the three tables, so createcstable receives them in that order.
	        LuaDLL.lua_pushvalue(L, -4);
	        LuaDLL.lua_pushvalue(L, -4);
	        LuaDLL.lua_pushvalue(L, -4);
	        // Called in protected mode with no results kept; the new table then becomes the class
	        // table's metatable and the class table becomes global UIBetterGrid.
	        LuaDLL.lua_pcall(L, 3, 0, 0);
	        LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "UIBetterGrid");
	        // Pops the method table fetched at the start.
	        LuaDLL.lua_pop(L, 1);
        }
    }
}
