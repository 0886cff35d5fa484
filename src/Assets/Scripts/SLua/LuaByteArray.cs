/*
 * Exposes a byte-buffer wrapper to Lua. createByteArray builds a ByteArray from an Octets userdata
 * or a Lua string and hands it to LuaStatic.addGameObject2Lua. get_bytes returns the contents as a
 * 1-based table of integers, and get_string returns them as one Lua string. SetMtLink reads the
 * global mtByteArray, so Register must run first; unlike the Bounds binding, the method table gets
 * no metatable here.
 */
using System;
using System.Collections.Generic;
namespace LuaInterface
{
    public class LuaByteArray
    {
        public static readonly System.Collections.Generic.Dictionary<long, object> objs = LuaStatic.objs;
        public LuaByteArray()
        {
        }
        /// <summary>
        /// Uses the same layout as the other bindings: mtByteArray holds the callbacks, and
        /// mtpByteArray's __index points at it.
        /// </summary>
        public static void Register(IntPtr L)
        {
LuaDLL.lua_newtable(L);
LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
LuaDLL.lua_setfield(L, -2, "unbind");
LuaDLL.lua_pushstdcallcfunction(L, get_bytes);
LuaDLL.lua_setfield(L, -2, "get_bytes");
LuaDLL.lua_pushstdcallcfunction(L, get_string);
LuaDLL.lua_setfield(L, -2, "get_string");
LuaDLL.lua_pushstdcallcfunction(L, createByteArray);
LuaDLL.lua_setfield(L, -2, "createByteArray");
LuaDLL.lua_pushvalue(L, -1);
LuaDLL.lua_setglobal(L, "mtByteArray");
LuaDLL.lua_newtable(L);
LuaDLL.lua_pushvalue(L, -2);
LuaDLL.lua_setfield(L, -2, "__index");
LuaDLL.lua_setglobal(L, "mtpByteArray");
LuaDLL.lua_pop(L, 1);
        }
        public static void SetMtLink(IntPtr L)
        {
LuaDLL.lua_getglobal(L, "mtByteArray");
LuaDLL.lua_newtable(L);
LuaDLL.lua_pushstring(L, "ByteArray");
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
LuaDLL.lua_setglobal(L, "ByteArray");
LuaDLL.lua_pop(L, 1);
        }
        /// <summary>
        /// A receiver that is missing or not a ByteArray raises a Lua error with a traceback.
        /// Exceptions are turned into a string inside the catch and raised after it.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_bytes(IntPtr L)
        {
            string str;
            try
            {
                ByteArray self = Funcs.GetObj(L, 1) as ByteArray;
                if(self == null)
                {
                    LuaStatic.traceback(L,"nullobj call");
                    LuaDLL.lua_error(L);
                    return 1;
                }
                int i = 0;
                LuaDLL.lua_newtable(L);
                // A null bytes field makes this foreach throw, which ends in the Lua error below.
                foreach(var t in self.bytes){
                LuaDLL.lua_pushinteger(L, t);
                i++;
                // The byte goes on the stack first, then its 1-based index, and lua_insert moves
                // the index below the value so settable sees key then value; bytes {7, 9} become
                // {[1]=7, [2]=9}.
                LuaDLL.lua_pushnumber(L, i);
                LuaDLL.lua_insert(L, -2);
                LuaDLL.lua_settable(L, -3);
                }
                return 1;
            }
            catch (Exception e)
            {
                str = e.ToString();
            }
            LuaStatic.traceback(L,str);
            LuaDLL.lua_error(L);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_string(IntPtr L)
        {
            string str;
            try
            {
                ByteArray self = Funcs.GetObj(L, 1) as ByteArray;
                if(self == null)
                {
                    LuaStatic.traceback(L,"nullobj call");
                    LuaDLL.lua_error(L);
                    return 1;
                }
                // lua_pushlstring takes an explicit length, so zero bytes inside the array are
                // kept in the Lua string.
                LuaDLL.lua_pushlstring(L, self.bytes, self.bytes.Length);
                return 1;
            }
            catch (Exception e)
            {
                str = e.ToString();
            }
            LuaStatic.traceback(L,str);
            LuaDLL.lua_error(L);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int createByteArray(IntPtr L)
        {
            string str;
            try
            {
                byte[] bytes=null;
                // Userdata that is not Octets, and arguments of other types, leave bytes null.
                // lua_isstring also accepts numbers, which lua_tolstring converts to their string
                // form.
                if(   LuaDLL.lua_isuserdata(L,1)){
                    var octets = Funcs.GetObj(L, 1) as LANRAREL.Common.Octets;
                    if ( octets != null){
                        bytes = octets.getBytes();
                    }
                }
                else if(LuaDLL.lua_isstring(L,1)){
                    bytes = LuaDLL.lua_tolstring(L,1);
                }
                // A ByteArray wrapping null is still created; get_bytes and get_string on it
                // throw, and that surfaces as a Lua error.
                var bt = new ByteArray(bytes);
                LuaStatic.addGameObject2Lua(L,bt,"ByteArray");
                return 1;
            }
            catch (Exception e)
            {
                str = e.ToString();
            }
            LuaStatic.traceback(L,str);
            LuaDLL.lua_error(L);
            return 1;
        }
    }
}
/// <summary>
/// Keeps the array reference it is given without copying it, so later changes to the caller's array
/// show through bytes.
/// </summary>
public class ByteArray
{
    public byte[] bytes;
    public ByteArray(byte[] bs)
    {
        this.bytes = bs;
    }
}
