/*
 * Exposes a UI symbol object's fields and two of its methods to Lua as static callbacks that share
 * one calling pattern. Each callback looks up the C# object from the Lua value at stack slot 1 and
 * raises a Lua error with a traceback when that yields null. Otherwise a getter pushes the field
 * and returns one result, and a setter reads slot 2 and returns none. Register must run first: it
 * gathers the callbacks into a method table published as global mtBMSymbol, plus a wrapper
 * mtpBMSymbol whose __index points at it. SetMtLink then reads mtBMSymbol back to build the global
 * BMSymbol class table.
 */
using System.Collections.Generic;

namespace LuaInterface
{
    public  class LuaBMSymbol
    {

        public LuaBMSymbol()
        {

        }
        /// <summary>
        /// Refers to the same dictionary instance as LuaStatic.objs, not a copy, so entries added
        /// or removed there are seen here.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs; 
        /// <summary>
        /// Lua getter for sequence: the object is argument 1 and its string is the single return
        /// value.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_sequence(System.IntPtr L)
        {
            // Funcs.GetObj resolves slot 1 to a C# object, and the as-cast turns both a missing
            // object and one of another type into null, so both take the error path below.
            BMSymbol t_Lua = Funcs.GetObj(L, 1) as BMSymbol;
            if (t_Lua == null)
            {
                // The traceback tagged "nullobj call" is added before lua_error so the raised Lua
                // error shows where the call on a dead or wrong object came from.
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushstring(L, t_Lua.sequence);
            return 1;
        }
        /// <summary>
        /// Lua setter: argument 1 is the object and argument 2 the new string; it returns 0 because
        /// nothing is pushed back.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_sequence(System.IntPtr L)
        {
            
            BMSymbol t_Lua = Funcs.GetObj(L, 1) as BMSymbol;
            if (t_Lua == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Only slot 2 is read, so any further arguments from Lua are ignored.
            t_Lua.sequence = LuaDLL.lua_tostring(L, 2);
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_spriteName(System.IntPtr L)
        {
            BMSymbol t_Lua = Funcs.GetObj(L, 1) as BMSymbol;
            if (t_Lua == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushstring(L, t_Lua.spriteName);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_spriteName(System.IntPtr L)
        {
            
            BMSymbol t_Lua = Funcs.GetObj(L, 1) as BMSymbol;
            if (t_Lua == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            t_Lua.spriteName = LuaDLL.lua_tostring(L, 2);
            return 0;
        }
        
        /// <summary>
        /// length, offsetX, offsetY, width, height and advance have only getters in this table, so
        /// Lua can read but not assign them through it; each is pushed as a Lua integer.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_length(System.IntPtr L)
        {
            BMSymbol t_Lua = Funcs.GetObj(L, 1) as BMSymbol;
            if (t_Lua == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, t_Lua.length);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_offsetX(System.IntPtr L)
        {
            BMSymbol t_Lua = Funcs.GetObj(L, 1) as BMSymbol;
            if (t_Lua == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, t_Lua.offsetX);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_offsetY(System.IntPtr L)
        {
            BMSymbol t_Lua = Funcs.GetObj(L, 1) as BMSymbol;
            if (t_Lua == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, t_Lua.offsetY);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_width(System.IntPtr L)
        {
            BMSymbol t_Lua = Funcs.GetObj(L, 1) as BMSymbol;
            if (t_Lua == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, t_Lua.width);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_height(System.IntPtr L)
        {
            BMSymbol t_Lua = Funcs.GetObj(L, 1) as BMSymbol;
            if (t_Lua == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, t_Lua.height);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_advance(System.IntPtr L)
        {
            
            BMSymbol t_Lua = Funcs.GetObj(L, 1) as BMSymbol;
            if (t_Lua == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, t_Lua.advance);
            return 1;
        }
        /// <summary>
        /// The rect goes back through LuaStatic.WriteRectToLua, and the return of 1 hands Lua
        /// whatever single value that call leaves on top of the stack.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_uvRect(System.IntPtr L)
        {
            BMSymbol t_Lua = Funcs.GetObj(L, 1) as BMSymbol;
            if (t_Lua == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaStatic.WriteRectToLua(L, t_Lua.uvRect);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int MarkAsChanged(System.IntPtr L)
        {
            BMSymbol t_Lua = Funcs.GetObj(L, 1) as BMSymbol;
            if (t_Lua == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            t_Lua.MarkAsChanged();
            return 0;
        }
        
        /// <summary>
        /// Lua call Validate(obj, atlas): a nil atlas passes null to the C# method, and its boolean
        /// result is pushed as the one return value.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int Validate(System.IntPtr L)
        {
            BMSymbol t_Lua = Funcs.GetObj(L, 1) as BMSymbol;
            if (t_Lua == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            UIAtlas arg0 = null;
            if (!LuaDLL.lua_isnil(L, 2))
            {
                
                // This is a direct cast rather than as, so a non-nil argument that is not a
                // UIAtlas throws InvalidCastException instead of becoming null.
                arg0 = (UIAtlas)Funcs.GetObj(L, 2);
            }
            else
            {
                arg0 = null;
            }
            bool result = t_Lua.Validate(arg0);
            LuaDLL.lua_pushboolean(L, result);
            return 1;
        }

        /// <summary>
        /// Each callback is pushed to slot -1, so setfield at -2 stores it into the new table under
        /// its Lua name; "unbind" maps to LuaStatic.removeGameObjectFrameCache.
        /// </summary>
        public static void Register(System.IntPtr L)
        { 
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_sequence));
            LuaDLL.lua_setfield(L, -2, "get_sequence");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_sequence));
            LuaDLL.lua_setfield(L, -2, "set_sequence");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_spriteName));
            LuaDLL.lua_setfield(L, -2, "get_spriteName");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_spriteName));
            LuaDLL.lua_setfield(L, -2, "set_spriteName");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_length));
            LuaDLL.lua_setfield(L, -2, "get_length");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_offsetX));
            LuaDLL.lua_setfield(L, -2, "get_offsetX");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_offsetY));
            LuaDLL.lua_setfield(L, -2, "get_offsetY");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_width));
            LuaDLL.lua_setfield(L, -2, "get_width");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_height));
            LuaDLL.lua_setfield(L, -2, "get_height");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_advance));
            LuaDLL.lua_setfield(L, -2, "get_advance");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_uvRect));
            LuaDLL.lua_setfield(L, -2, "get_uvRect");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(MarkAsChanged));
            LuaDLL.lua_setfield(L, -2, "MarkAsChanged");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(Validate));
            LuaDLL.lua_setfield(L, -2, "Validate");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
            // The copy lets setglobal consume one reference while the other stays on the stack for
            // the __index link below.
            LuaDLL.lua_pushvalue(L, -1);//dumplicate table
            LuaDLL.lua_setglobal(L, "mtBMSymbol");
            // mtpBMSymbol is a fresh table whose __index is the method table, so lookups through
            // it fall back to these callbacks; the final pop drops the method table and leaves the
            // stack as it was on entry.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpBMSymbol");
            LuaDLL.lua_pop(L, 1);
        }
        /// <summary>
        /// Reads global mtBMSymbol, so Register must have run first. A class table C is created
        /// with name "BMSymbol" and __gc set to LuaStatic.GameObjectGC, then an empty table M is
        /// pushed.
        /// </summary>
        public static void SetMtLink(System.IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtBMSymbol");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "BMSymbol");
            
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            // With mt, C, M and createcstable on the stack, each pushvalue(-4) picks mt, then C,
            // then M, because every push shifts them one slot deeper; createcstable is called with
            // those three and its results are discarded.
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // M becomes the metatable of C and is popped; C is published as global BMSymbol and
            // the last pop removes mt, balancing the stack.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "BMSymbol");
            LuaDLL.lua_pop(L, 1);
        }
    } 
} 
