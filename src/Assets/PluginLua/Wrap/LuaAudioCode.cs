/*
 * Exposes AudioCode.opus_Compress_PCM to Lua. The PCM argument can be a ByteArray userdata or a
 * Lua string, and the compressed bytes come back wrapped in a new ByteArray. Register and
 * SetMtLink build the same table layout as the other wrappers: mtAudioCode holds the function,
 * mtpAudioCode indexes it, and the global AudioCode is the named table whose metatable is the cs
 * table.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LuaInterface;

namespace LuaInterface
{
    public class LuaAudioCode
    {
		public LuaAudioCode()
		{
		}
		public static readonly Dictionary<long, object> objs = LuaStatic.objs;
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int opus_Compress_PCM(IntPtr L)
        {
            System.Byte[] pData;
            ByteArray bytes_param0 = null;
            // Userdata is cast to ByteArray. A Lua string is converted directly, and numbers also
            // pass lua_isstring. Any other type passes null through to the compressor.
            if (LuaDLL.lua_isuserdata(L, 1))
            {
                bytes_param0 = (ByteArray)Funcs.GetObj(L, 1);
                pData = bytes_param0.bytes;
            }
            else if (LuaDLL.lua_isstring(L, 1))
            {
                pData = LuaDLL.lua_tolstring(L, 1);
            }
            else
            {
                pData = null;
            }
            System.Int32 nSamples = 0;
            // lua_tointeger gives 0 for a non-numeric argument, so a missing sample or channel
            // count reaches the compressor as 0.
            nSamples = LuaDLL.lua_tointeger(L, 2);
            System.Int32 nChannels = 0;
            nChannels = LuaDLL.lua_tointeger(L, 3);
            System.Byte[] luaret_temp = AudioCode.opus_Compress_PCM(pData, nSamples, nChannels);
            if (luaret_temp != null)
            {
                ByteArray luaret_temp_gen_ret = new ByteArray(luaret_temp);
                LuaStatic.addGameObject2Lua(L, luaret_temp_gen_ret, "ByteArray");
            }
            else
            {
                // A null result still pushes one value, so Lua always receives exactly one result.
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            return 1;
        }
        public static void Register(IntPtr L)
        {
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, opus_Compress_PCM);
            LuaDLL.lua_setfield(L, -2, "opus_Compress_PCM");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtAudioCode");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpAudioCode");
            LuaDLL.lua_pop(L, 1);
        }

        public static void SetMtLink(IntPtr L)
        {
            // mtAudioCode is not chained to mtpObject here, unlike the AudioClip wrapper.
            LuaDLL.lua_getglobal(L, "mtAudioCode");
            LuaDLL.lua_newtable(L); /* mt */
            LuaDLL.lua_pushstring(L, "AudioCode");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L); /* cs */
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "AudioCode");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
