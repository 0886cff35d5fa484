using System;
using System.Collections.Generic;
using System.IO;

namespace LuaInterface
{
    public class LuaBinaryWriter
    {
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int Create(IntPtr L)
        {
            LuaStatic.addGameObject2Lua(L, new BinaryWriter(new MemoryStream()), "BinaryWriter");
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int WriteBoolean(IntPtr L)
        {
            BinaryWriter self = Funcs.GetObj(L, 1) as BinaryWriter;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            self.Write(LuaDLL.lua_toboolean(L, 2));
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int WriteByte(IntPtr L)
        {
            BinaryWriter self = Funcs.GetObj(L, 1) as BinaryWriter;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            self.Write((byte)LuaDLL.lua_tonumber(L, 2));
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int WriteDouble(IntPtr L)
        {
            BinaryWriter self = Funcs.GetObj(L, 1) as BinaryWriter;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            self.Write(LuaDLL.lua_tonumber(L, 2));
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int WriteInt16(IntPtr L)
        {
            BinaryWriter self = Funcs.GetObj(L, 1) as BinaryWriter;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            self.Write((short)LuaDLL.lua_tonumber(L, 2));
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int WriteInt32(IntPtr L)
        {
            BinaryWriter self = Funcs.GetObj(L, 1) as BinaryWriter;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            self.Write((int)LuaDLL.lua_tonumber(L, 2));
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int WriteSByte(IntPtr L)
        {
            BinaryWriter self = Funcs.GetObj(L, 1) as BinaryWriter;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            self.Write((sbyte)LuaDLL.lua_tonumber(L, 2));
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int WriteSingle(IntPtr L)
        {
            BinaryWriter self = Funcs.GetObj(L, 1) as BinaryWriter;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            self.Write((float)LuaDLL.lua_tonumber(L, 2));
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int WriteUInt16(IntPtr L)
        {
            BinaryWriter self = Funcs.GetObj(L, 1) as BinaryWriter;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            self.Write((ushort)LuaDLL.lua_tonumber(L, 2));
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int WriteUInt32(IntPtr L)
        {
            BinaryWriter self = Funcs.GetObj(L, 1) as BinaryWriter;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            self.Write((uint)LuaDLL.lua_tonumber(L, 2));
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int WriteBytes(IntPtr L)
        {
            BinaryWriter self = Funcs.GetObj(L, 1) as BinaryWriter;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (!LuaDLL.lua_isstring(L, 2))
            {
                LuaStatic.traceback(L, "string expected");
                LuaDLL.lua_error(L);
                return 1;
            }
            self.Write(LuaDLL.lua_tolstring(L, 2));
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int WriteUnicodeString(IntPtr L)
        {
            BinaryWriter self = Funcs.GetObj(L, 1) as BinaryWriter;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (!LuaDLL.lua_isstring(L, 2))
            {
                LuaStatic.traceback(L, "string expected");
                LuaDLL.lua_error(L);
                return 1;
            }
            self.Write(System.Text.Encoding.Unicode.GetBytes(LuaDLL.lua_tostring(L, 2)));
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int WriteUInt64(IntPtr L)
        {
            BinaryWriter self = Funcs.GetObj(L, 1) as BinaryWriter;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (!LuaDLL.lua_isstring(L, 2))
            {
                LuaStatic.traceback(L, "string expected");
                LuaDLL.lua_error(L);
                return 1;
            }
            self.Write(LuaUInt64.BytesToUInt64(LuaDLL.lua_tolstring(L, 2)));
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int WriteInt64(IntPtr L)
        {
            return WriteUInt64(L);
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_position(IntPtr L)
        {
            BinaryWriter self = Funcs.GetObj(L, 1) as BinaryWriter;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, self.BaseStream.Position);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_length(IntPtr L)
        {
            BinaryWriter self = Funcs.GetObj(L, 1) as BinaryWriter;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, self.BaseStream.Length);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_isnil(IntPtr L)
        {
            IntPtr userData = LuaDLL.lua_touserdata(L, 1);
            object ob = null;
            if (objs.TryGetValue(userData.ToInt64(), out ob))
            {
                LuaDLL.lua_pushboolean(L, (ob as BinaryWriter) == null);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }
        public static void Register(IntPtr L)
        {
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, Create);
            LuaDLL.lua_setfield(L, -2, "Create");
            LuaDLL.lua_pushstdcallcfunction(L, WriteBoolean);
            LuaDLL.lua_setfield(L, -2, "WriteBoolean");
            LuaDLL.lua_pushstdcallcfunction(L, WriteByte);
            LuaDLL.lua_setfield(L, -2, "WriteByte");
            LuaDLL.lua_pushstdcallcfunction(L, WriteDouble);
            LuaDLL.lua_setfield(L, -2, "WriteDouble");
            LuaDLL.lua_pushstdcallcfunction(L, WriteInt16);
            LuaDLL.lua_setfield(L, -2, "WriteInt16");
            LuaDLL.lua_pushstdcallcfunction(L, WriteInt32);
            LuaDLL.lua_setfield(L, -2, "WriteInt32");
            LuaDLL.lua_pushstdcallcfunction(L, WriteSByte);
            LuaDLL.lua_setfield(L, -2, "WriteSByte");
            LuaDLL.lua_pushstdcallcfunction(L, WriteSingle);
            LuaDLL.lua_setfield(L, -2, "WriteSingle");
            LuaDLL.lua_pushstdcallcfunction(L, WriteUInt16);
            LuaDLL.lua_setfield(L, -2, "WriteUInt16");
            LuaDLL.lua_pushstdcallcfunction(L, WriteUInt32);
            LuaDLL.lua_setfield(L, -2, "WriteUInt32");
            LuaDLL.lua_pushstdcallcfunction(L, WriteBytes);
            LuaDLL.lua_setfield(L, -2, "WriteBytes");
            LuaDLL.lua_pushstdcallcfunction(L, WriteUnicodeString);
            LuaDLL.lua_setfield(L, -2, "WriteUnicodeString");
            LuaDLL.lua_pushstdcallcfunction(L, WriteUInt64);
            LuaDLL.lua_setfield(L, -2, "WriteUInt64");
            LuaDLL.lua_pushstdcallcfunction(L, WriteInt64);
            LuaDLL.lua_setfield(L, -2, "WriteInt64");
            LuaDLL.lua_pushstdcallcfunction(L, get_position);
            LuaDLL.lua_setfield(L, -2, "get_position");
            LuaDLL.lua_pushstdcallcfunction(L, get_length);
            LuaDLL.lua_setfield(L, -2, "get_length");
            LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtBinaryWriter");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpBinaryWriter");
            LuaDLL.lua_pop(L, 1);
        }
        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtBinaryWriter");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "BinaryWriter");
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
            LuaDLL.lua_setglobal(L, "BinaryWriter");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
