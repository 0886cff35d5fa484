using System;
using System.Collections.Generic;
using System.IO;

namespace LuaInterface
{
    public class LuaOctets
    {
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int Octets(IntPtr L)
        {
            LuaStatic.addGameObject2Lua(L, new LANRAREL.Common.Octets(), "Octets");
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int Octets2(IntPtr L)
        {
            if (!LuaDLL.lua_isstring(L, 1))
            {
                LuaStatic.traceback(L, "string expected");
                LuaDLL.lua_error(L);
                return 1;
            }
            byte[] arg0 = LuaDLL.lua_tolstring(L, 1);
            LuaStatic.addGameObject2Lua(L, new LANRAREL.Common.Octets(arg0), "Octets");
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int Create(IntPtr L)
        {
            BinaryWriter arg0 = Funcs.GetObj(L, 1) as BinaryWriter;
            if (arg0 == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            arg0.Flush();
            MemoryStream stream = (MemoryStream)arg0.BaseStream;
            LuaStatic.addGameObject2Lua(L, new LANRAREL.Common.Octets(stream.GetBuffer(), 0, (int)stream.Length), "Octets");
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int size(IntPtr L)
        {
            LANRAREL.Common.Octets self = Funcs.GetObj(L, 1) as LANRAREL.Common.Octets;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, self.size());
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int getBytes(IntPtr L)
        {
            LANRAREL.Common.Octets self = Funcs.GetObj(L, 1) as LANRAREL.Common.Octets;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            byte[] result = self.getBytes();
            LuaDLL.lua_pushlstring(L, result, result.Length);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int Clone(IntPtr L)
        {
            LANRAREL.Common.Octets self = Funcs.GetObj(L, 1) as LANRAREL.Common.Octets;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaStatic.addGameObject2Lua(L, self.Clone(), "Octets");
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_isnil(IntPtr L)
        {
            IntPtr userData = LuaDLL.lua_touserdata(L, 1);
            object ob = null;
            if (objs.TryGetValue(userData.ToInt64(), out ob))
            {
                LuaDLL.lua_pushboolean(L, (ob as LANRAREL.Common.Octets) == null);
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
            LuaDLL.lua_pushstdcallcfunction(L, Octets);
            LuaDLL.lua_setfield(L, -2, "Octets");
            LuaDLL.lua_pushstdcallcfunction(L, Octets2);
            LuaDLL.lua_setfield(L, -2, "Octets2");
            LuaDLL.lua_pushstdcallcfunction(L, Create);
            LuaDLL.lua_setfield(L, -2, "Create");
            LuaDLL.lua_pushstdcallcfunction(L, size);
            LuaDLL.lua_setfield(L, -2, "size");
            LuaDLL.lua_pushstdcallcfunction(L, getBytes);
            LuaDLL.lua_setfield(L, -2, "getBytes");
            LuaDLL.lua_pushstdcallcfunction(L, Clone);
            LuaDLL.lua_setfield(L, -2, "Clone");
            LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtOctets");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpOctets");
            LuaDLL.lua_pop(L, 1);
        }
        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtOctets");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "Octets");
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
            LuaDLL.lua_setglobal(L, "Octets");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
