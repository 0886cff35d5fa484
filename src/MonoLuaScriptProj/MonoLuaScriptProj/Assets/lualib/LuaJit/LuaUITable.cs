/*
 * Exposes a UITable component to Lua: static callbacks read the component from stack slot 1, then
 * push one field value, store the value found in slot 2, or call Reposition. Register collects
 * these callbacks into the global table mtUITable and wraps it in mtpUITable through __index.
 * SetMtLink later chains mtUITable to mtpUILayout and builds the global UITable, so it depends on
 * Register having run for this class and on mtpUILayout already being defined. The objs field
 * shares LuaStatic's object dictionary, which get_isnil consults by userdata address. get_children
 * is the one callback that builds a Lua table, turning the children collection into a 1-based
 * array.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LuaInterface;

namespace LuaInterface
{
    public class LuaUITable
    {
        public LuaUITable()
        {}

        /// <summary>
        /// Same Dictionary instance as LuaStatic.objs, not a copy; get_isnil reads it by userdata
        /// address.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        /// <summary>
        /// Each callback returns the number of results it leaves on the Lua stack: 0 for setters
        /// and Reposition, 1 for getters and get_isnil.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_repositionNow(System.IntPtr L)
        {
            // The as cast turns both a missing object and an object of another type into null;
            // that case raises a Lua error with a traceback before any field is touched.
            UITable _this = Funcs.GetObj(L, 1) as UITable;
            if (_this == null){
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;}

            // Register exposes only a setter for repositionNow, so Lua can write the flag but
            // cannot read it back here. Under Lua truthiness only nil and false give false.
            _this.repositionNow = LuaDLL.lua_toboolean(L, 2);

            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_children(System.IntPtr L)
        {
            UITable _this = Funcs.GetObj(L, 1) as UITable;
            if (_this == null){
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;}

            int i = 0;
            // The result table is created first and stays beneath each element while that element
            // is stored, so it is the single value returned.
            LuaDLL.lua_newtable(L);
            // For children A, B, C: i becomes 1 and the stack is table, A, 1; lua_insert(-2)
            // reorders it to table, 1, A; lua_settable(-3) stores table[1] = A and pops both, and
            // so on up to key 3. An empty children collection yields an empty table.
            foreach(UnityEngine.Transform var in _this.children){
                // Null entries still go through addGameObject2Lua with an empty type name and
                // still consume an index, so later children keep their positions.
                if (var == null) {
                    LuaStatic.addGameObject2Lua(L, null, string.Empty);
                } else {
                    LuaStatic.addGameObject2Lua(L, var, "Transform");}
                // The key is incremented before it is pushed, so numbering starts at 1 as Lua
                // arrays expect.
                i++;
                LuaDLL.lua_pushnumber(L, i);
                LuaDLL.lua_insert(L, -2);
                LuaDLL.lua_settable(L, -3);}

            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_columns(System.IntPtr L)
        {
            UITable _this = Funcs.GetObj(L, 1) as UITable;
            if (_this == null){
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;}

            LuaDLL.lua_pushinteger(L, _this.columns);

            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_columns(System.IntPtr L)
        {
            UITable _this = Funcs.GetObj(L, 1) as UITable;
            if (_this == null){
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;}

            // lua_tointeger yields 0 for a value that is neither a number nor a numeric string, so
            // a bad argument sets columns to 0 rather than raising an error.
            _this.columns = LuaDLL.lua_tointeger(L, 2);

            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_direction(System.IntPtr L)
        {
            UITable _this = Funcs.GetObj(L, 1) as UITable;
            if (_this == null){
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;}

            // direction and sorting cross to Lua as the integer values of their enums.
            LuaDLL.lua_pushinteger(L, (int)_this.direction);

            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_direction(System.IntPtr L)
        {
            UITable _this = Funcs.GetObj(L, 1) as UITable;
            if (_this == null){
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;}

            // The integer cast to UITable.Direction is unchecked, so a number that matches no
            // member is stored as is.
            _this.direction = (UITable.Direction)LuaDLL.lua_tointeger(L, 2);

            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_sorting(System.IntPtr L)
        {
            UITable _this = Funcs.GetObj(L, 1) as UITable;
            if (_this == null){
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;}

            LuaDLL.lua_pushinteger(L, (int)_this.sorting);

            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_sorting(System.IntPtr L)
        {
            UITable _this = Funcs.GetObj(L, 1) as UITable;
            if (_this == null){
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;}

            // Same unchecked cast as set_direction, here to UITable.Sorting.
            _this.sorting = (UITable.Sorting)LuaDLL.lua_tointeger(L, 2);

            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_hideInactive(System.IntPtr L)
        {
            UITable _this = Funcs.GetObj(L, 1) as UITable;
            if (_this == null){
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;}

            LuaDLL.lua_pushboolean(L, _this.hideInactive);

            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_hideInactive(System.IntPtr L)
        {
            UITable _this = Funcs.GetObj(L, 1) as UITable;
            if (_this == null){
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;}

            // hideInactive, keepWithinPanel, center, RecursiveCalcBounds and mTotalBoundsValid are
            // all set this way: lua_toboolean makes nil and false false, and every other value,
            // including 0, true.
            _this.hideInactive = LuaDLL.lua_toboolean(L, 2);

            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_keepWithinPanel(System.IntPtr L)
        {
            UITable _this = Funcs.GetObj(L, 1) as UITable;
            if (_this == null){
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;}

            LuaDLL.lua_pushboolean(L, _this.keepWithinPanel);

            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_keepWithinPanel(System.IntPtr L)
        {
            UITable _this = Funcs.GetObj(L, 1) as UITable;
            if (_this == null){
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;}

            _this.keepWithinPanel = LuaDLL.lua_toboolean(L, 2);

            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_padding(System.IntPtr L)
        {
            UITable _this = Funcs.GetObj(L, 1) as UITable;
            if (_this == null){
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;}

            // The padding Vector2 is written by LuaStatic.WriteVector2ToLua, and set_padding reads
            // it back with ReadVector2FromLua.
            LuaStatic.WriteVector2ToLua(L, _this.padding);

            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_padding(System.IntPtr L)
        {
            UITable _this = Funcs.GetObj(L, 1) as UITable;
            if (_this == null){
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;}

            Vector2 _padding;
            _padding = new Vector2();
             // Slot 2 is decoded by ReadVector2FromLua, the counterpart of the WriteVector2ToLua
             // call in get_padding.
             _padding = LuaStatic.ReadVector2FromLua(L, 2);
            _this.padding = _padding;

            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_center(System.IntPtr L)
        {
            UITable _this = Funcs.GetObj(L, 1) as UITable;
            if (_this == null){
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;}

            LuaDLL.lua_pushboolean(L, _this.center);

            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_center(System.IntPtr L)
        {
            UITable _this = Funcs.GetObj(L, 1) as UITable;
            if (_this == null){
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;}

            _this.center = LuaDLL.lua_toboolean(L, 2);

            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_RecursiveCalcBounds(System.IntPtr L)
        {
            UITable _this = Funcs.GetObj(L, 1) as UITable;
            if (_this == null){
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;}

            LuaDLL.lua_pushboolean(L, _this.RecursiveCalcBounds);

            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_RecursiveCalcBounds(System.IntPtr L)
        {
            UITable _this = Funcs.GetObj(L, 1) as UITable;
            if (_this == null){
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;}

            _this.RecursiveCalcBounds = LuaDLL.lua_toboolean(L, 2);

            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_mTotalBounds(System.IntPtr L)
        {
            UITable _this = Funcs.GetObj(L, 1) as UITable;
            if (_this == null){
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;}

            // Bounds is a struct, so the call receives a copy of mTotalBounds; a change made to it
            // from Lua reaches the table only through set_mTotalBounds. There is no null branch
            // here, because a struct field cannot be null.
            LuaStatic.addGameObject2Lua(L, _this.mTotalBounds, "Bounds");

            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_mTotalBounds(System.IntPtr L)
        {
            UITable _this = Funcs.GetObj(L, 1) as UITable;
            if (_this == null){
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;}

            // Nil resets the field to a default Bounds with zero center and size. Otherwise slot 2
            // is unboxed with a direct cast, which throws if GetObj returns null or an object that
            // is not a Bounds.
            if(!LuaDLL.lua_isnil(L, 2))
            _this.mTotalBounds = (UnityEngine.Bounds)Funcs.GetObj(L, 2);
            else
                _this.mTotalBounds = new UnityEngine.Bounds();

            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_mTotalBoundsValid(System.IntPtr L)
        {
            UITable _this = Funcs.GetObj(L, 1) as UITable;
            if (_this == null){
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;}

            // mTotalBoundsValid is exposed separately, so setting mTotalBounds from Lua leaves
            // this flag unchanged.
            LuaDLL.lua_pushboolean(L, _this.mTotalBoundsValid);

            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_mTotalBoundsValid(System.IntPtr L)
        {
            UITable _this = Funcs.GetObj(L, 1) as UITable;
            if (_this == null){
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;}

            _this.mTotalBoundsValid = LuaDLL.lua_toboolean(L, 2);

            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int Reposition(System.IntPtr L)
        {
            UITable _this = Funcs.GetObj(L, 1) as UITable;
            if (_this == null){
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;}

            // Calls the component's own Reposition directly and returns no values; by contrast,
            // set_repositionNow only assigns repositionNow.
            _this.Reposition();

            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_isnil(System.IntPtr L)
        {
            // Slot 1's userdata address is the key into objs. An address with no entry reports
            // true, and so does an entry holding a null reference; an entry of another type makes
            // the direct cast throw.
            long p = LuaDLL.lua_touserdata(L,1).ToInt64();
            UITable c = null;
            object o = null;
            if(objs.TryGetValue(p,out o)){
                c = (UITable)o;
                LuaDLL.lua_pushboolean(L, c == null);}
            else{
                LuaDLL.lua_pushboolean(L, true);}
            return 1;
        }

        public static void Register(System.IntPtr L) {
            // Each callback is pushed and then stored under its name in the new table with
            // lua_setfield(-2, ...), which pops the function and leaves only the table on the
            // stack.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, set_repositionNow);
            LuaDLL.lua_setfield(L, -2, "set_repositionNow");
            LuaDLL.lua_pushstdcallcfunction(L, get_children);
            LuaDLL.lua_setfield(L, -2, "get_children");
            LuaDLL.lua_pushstdcallcfunction(L, get_columns);
            LuaDLL.lua_setfield(L, -2, "get_columns");
            LuaDLL.lua_pushstdcallcfunction(L, set_columns);
            LuaDLL.lua_setfield(L, -2, "set_columns");
            LuaDLL.lua_pushstdcallcfunction(L, get_direction);
            LuaDLL.lua_setfield(L, -2, "get_direction");
            LuaDLL.lua_pushstdcallcfunction(L, set_direction);
            LuaDLL.lua_setfield(L, -2, "set_direction");
            LuaDLL.lua_pushstdcallcfunction(L, get_sorting);
            LuaDLL.lua_setfield(L, -2, "get_sorting");
            LuaDLL.lua_pushstdcallcfunction(L, set_sorting);
            LuaDLL.lua_setfield(L, -2, "set_sorting");
            LuaDLL.lua_pushstdcallcfunction(L, get_hideInactive);
            LuaDLL.lua_setfield(L, -2, "get_hideInactive");
            LuaDLL.lua_pushstdcallcfunction(L, set_hideInactive);
            LuaDLL.lua_setfield(L, -2, "set_hideInactive");
            LuaDLL.lua_pushstdcallcfunction(L, get_keepWithinPanel);
            LuaDLL.lua_setfield(L, -2, "get_keepWithinPanel");
            LuaDLL.lua_pushstdcallcfunction(L, set_keepWithinPanel);
            LuaDLL.lua_setfield(L, -2, "set_keepWithinPanel");
            LuaDLL.lua_pushstdcallcfunction(L, get_padding);
            LuaDLL.lua_setfield(L, -2, "get_padding");
            LuaDLL.lua_pushstdcallcfunction(L, set_padding);
            LuaDLL.lua_setfield(L, -2, "set_padding");
            LuaDLL.lua_pushstdcallcfunction(L, get_center);
            LuaDLL.lua_setfield(L, -2, "get_center");
            LuaDLL.lua_pushstdcallcfunction(L, set_center);
            LuaDLL.lua_setfield(L, -2, "set_center");
            LuaDLL.lua_pushstdcallcfunction(L, get_RecursiveCalcBounds);
            LuaDLL.lua_setfield(L, -2, "get_RecursiveCalcBounds");
            LuaDLL.lua_pushstdcallcfunction(L, set_RecursiveCalcBounds);
            LuaDLL.lua_setfield(L, -2, "set_RecursiveCalcBounds");
            LuaDLL.lua_pushstdcallcfunction(L, get_mTotalBounds);
            LuaDLL.lua_setfield(L, -2, "get_mTotalBounds");
            LuaDLL.lua_pushstdcallcfunction(L, set_mTotalBounds);
            LuaDLL.lua_setfield(L, -2, "set_mTotalBounds");
            LuaDLL.lua_pushstdcallcfunction(L, get_mTotalBoundsValid);
            LuaDLL.lua_setfield(L, -2, "get_mTotalBoundsValid");
            LuaDLL.lua_pushstdcallcfunction(L, set_mTotalBoundsValid);
            LuaDLL.lua_setfield(L, -2, "set_mTotalBoundsValid");
            LuaDLL.lua_pushstdcallcfunction(L, Reposition);
            LuaDLL.lua_setfield(L, -2, "Reposition");
            LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            // unbind is the only entry here bound to a LuaStatic helper rather than to a method of
            // this class.
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");
            // Duplicating the table lets mtUITable take one copy while the other stays on the
            // stack and becomes the __index of the new table published as mtpUITable; the final
            // pop leaves the stack as it was on entry.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtUITable");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpUITable");
            LuaDLL.lua_pop(L, 1);
        }

        public static void SetMtLink(System.IntPtr L){
            // Requires mtUITable from Register and an existing mtpUILayout; making mtpUILayout the
            // metatable of mtUITable lets keys absent here resolve through it.
            LuaDLL.lua_getglobal(L, "mtUITable");
            LuaDLL.lua_getglobal(L, "mtpUILayout");
            LuaDLL.lua_setmetatable(L, -2);
            // Table N gets name "UITable" and __gc bound to LuaStatic.GameObjectGC, and an empty
            // table X follows.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "UITable");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            // With the stack at mtUITable, N, X, createcstable, each pushvalue(L, -4) copies the
            // next of those three, because every push shifts indices by one; pcall then calls
            // createcstable(mtUITable, N, X) and asks for no results.
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // X becomes the metatable of N, N is published as the global UITable, and the last pop
            // removes mtUITable.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "UITable");
            LuaDLL.lua_pop(L, 1);}}
}
