using System;
using UnityEngine;

namespace LuaInterface
{
    // GVoice for Lua: the global table GVoice with its functions and return codes;
    // the join/quit handlers are Lua functions, called from GVoice.Update
    public class LuaGVoice
    {
        static IntPtr s_L;
        static int s_joinRef = LUAREF.LUA_NOREF;
        static int s_quitRef = LUAREF.LUA_NOREF;

        static int SetRef(IntPtr L, int oldRef)
        {
            LuaDLL.luaL_unref(L, LuaIndexes.LUA_REGISTRYINDEX, oldRef);
            if (!LuaDLL.lua_isfunction(L, 1))
            {
                return LUAREF.LUA_NOREF;
            }
            LuaDLL.lua_pushvalue(L, 1);
            return LuaDLL.luaL_ref(L, LuaIndexes.LUA_REGISTRYINDEX);
        }

        static void CallHandler(int funcRef, int code, string roomName, int memberId)
        {
            int top = LuaDLL.lua_gettop(s_L);
            LuaStatic.doFunction(s_L, funcRef, () =>
            {
                LuaDLL.lua_pushinteger(s_L, code);
                LuaDLL.lua_pushstring(s_L, roomName);
                LuaDLL.lua_pushinteger(s_L, memberId);
                return 3;
            });
            LuaDLL.lua_settop(s_L, top);
        }

        static void OnJoinRoom(int code, string roomName, int memberId)
        {
            CallHandler(s_joinRef, code, roomName, memberId);
        }

        static void OnQuitRoom(int code, string roomName, int memberId)
        {
            CallHandler(s_quitRef, code, roomName, memberId);
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int SetOpenId(IntPtr L)
        {
            LuaDLL.lua_pushinteger(L, GVoice.SetOpenId(LuaDLL.lua_tostring(L, 1), LuaDLL.lua_tostring(L, 2), LuaDLL.lua_tostring(L, 3)));
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int JoinTeamRoom(IntPtr L)
        {
            LuaDLL.lua_pushinteger(L, GVoice.JoinTeamRoom(LuaDLL.lua_tostring(L, 1)));
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int AnchorJoinRoom(IntPtr L)
        {
            LuaDLL.lua_pushinteger(L, GVoice.AnchorJoinRoom(LuaDLL.lua_tostring(L, 1)));
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int AudienceJoinRoom(IntPtr L)
        {
            LuaDLL.lua_pushinteger(L, GVoice.AudienceJoinRoom(LuaDLL.lua_tostring(L, 1)));
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int QuitRoom(IntPtr L)
        {
            LuaDLL.lua_pushinteger(L, GVoice.QuitRoom());
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int CloseMic(IntPtr L)
        {
            LuaDLL.lua_pushinteger(L, GVoice.CloseMic());
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int OpenMic(IntPtr L)
        {
            LuaDLL.lua_pushinteger(L, GVoice.OpenMic());
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int SetImproveMic(IntPtr L)
        {
            LuaDLL.lua_pushinteger(L, GVoice.SetImproveMic());
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int ImproveMic(IntPtr L)
        {
            LuaDLL.lua_pushinteger(L, GVoice.ImproveMic());
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int CloseSpeaker(IntPtr L)
        {
            LuaDLL.lua_pushinteger(L, GVoice.CloseSpeaker());
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int OpenSpeaker(IntPtr L)
        {
            LuaDLL.lua_pushinteger(L, GVoice.OpenSpeaker());
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int SetForeignNode(IntPtr L)
        {
            try
            {
                LuaDLL.lua_pushinteger(L, GVoice.SetForeignNode(LuaDLL.lua_tostring(L, 1)));
                return 1;
            }
            catch (Exception e)
            {
                LuaStatic.traceback(L, e.Message);
                LuaDLL.lua_error(L);
                return 1;
            }
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int SetForeignNodeAddress(IntPtr L)
        {
            try
            {
                LuaDLL.lua_pushinteger(L, GVoice.SetForeignNodeAddress(LuaDLL.lua_tostring(L, 1)));
                return 1;
            }
            catch (Exception e)
            {
                LuaStatic.traceback(L, e.Message);
                LuaDLL.lua_error(L);
                return 1;
            }
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int Update(IntPtr L)
        {
            s_L = L;
            GVoice.Update();
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int SetJoinRoomHandler(IntPtr L)
        {
            s_joinRef = SetRef(L, s_joinRef);
            GVoice.SetJoinRoomHandler(s_joinRef < 0 ? null : new GVoice.JoinRoomHandler(OnJoinRoom));
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int SetQuitRoomHandler(IntPtr L)
        {
            s_quitRef = SetRef(L, s_quitRef);
            GVoice.SetQuitRoomHandler(s_quitRef < 0 ? null : new GVoice.QuitRoomHandler(OnQuitRoom));
            return 0;
        }

        public static void Register(IntPtr L)
        {
            s_L = L;
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, SetOpenId);
            LuaDLL.lua_setfield(L, -2, "SetOpenId");
            LuaDLL.lua_pushstdcallcfunction(L, JoinTeamRoom);
            LuaDLL.lua_setfield(L, -2, "JoinTeamRoom");
            LuaDLL.lua_pushstdcallcfunction(L, AnchorJoinRoom);
            LuaDLL.lua_setfield(L, -2, "AnchorJoinRoom");
            LuaDLL.lua_pushstdcallcfunction(L, AudienceJoinRoom);
            LuaDLL.lua_setfield(L, -2, "AudienceJoinRoom");
            LuaDLL.lua_pushstdcallcfunction(L, QuitRoom);
            LuaDLL.lua_setfield(L, -2, "QuitRoom");
            LuaDLL.lua_pushstdcallcfunction(L, CloseMic);
            LuaDLL.lua_setfield(L, -2, "CloseMic");
            LuaDLL.lua_pushstdcallcfunction(L, OpenMic);
            LuaDLL.lua_setfield(L, -2, "OpenMic");
            LuaDLL.lua_pushstdcallcfunction(L, SetImproveMic);
            LuaDLL.lua_setfield(L, -2, "SetImproveMic");
            LuaDLL.lua_pushstdcallcfunction(L, ImproveMic);
            LuaDLL.lua_setfield(L, -2, "ImproveMic");
            LuaDLL.lua_pushstdcallcfunction(L, CloseSpeaker);
            LuaDLL.lua_setfield(L, -2, "CloseSpeaker");
            LuaDLL.lua_pushstdcallcfunction(L, OpenSpeaker);
            LuaDLL.lua_setfield(L, -2, "OpenSpeaker");
            LuaDLL.lua_pushstdcallcfunction(L, SetForeignNode);
            LuaDLL.lua_setfield(L, -2, "SetForeignNode");
            LuaDLL.lua_pushstdcallcfunction(L, SetForeignNodeAddress);
            LuaDLL.lua_setfield(L, -2, "SetForeignNodeAddress");
            LuaDLL.lua_pushstdcallcfunction(L, Update);
            LuaDLL.lua_setfield(L, -2, "Update");
            LuaDLL.lua_pushstdcallcfunction(L, SetJoinRoomHandler);
            LuaDLL.lua_setfield(L, -2, "SetJoinRoomHandler");
            LuaDLL.lua_pushstdcallcfunction(L, SetQuitRoomHandler);
            LuaDLL.lua_setfield(L, -2, "SetQuitRoomHandler");
            LuaDLL.lua_pushinteger(L, GVoice.GVOICE_RETURN_SUCC);
            LuaDLL.lua_setfield(L, -2, "GVOICE_RETURN_SUCC");
            LuaDLL.lua_pushinteger(L, GVoice.JOIN_ROOM_SUCCESS);
            LuaDLL.lua_setfield(L, -2, "JOIN_ROOM_SUCCESS");
            LuaDLL.lua_pushinteger(L, GVoice.JOIN_ROOM_TIMEOUT);
            LuaDLL.lua_setfield(L, -2, "JOIN_ROOM_TIMEOUT");
            LuaDLL.lua_pushinteger(L, GVoice.JOIN_ROOM_NAMEERR);
            LuaDLL.lua_setfield(L, -2, "JOIN_ROOM_NAMEERR");
            LuaDLL.lua_pushinteger(L, GVoice.JOIN_ROOM_FAILED);
            LuaDLL.lua_setfield(L, -2, "JOIN_ROOM_FAILED");
            LuaDLL.lua_pushinteger(L, GVoice.GVOICE_NET_ERR);
            LuaDLL.lua_setfield(L, -2, "GVOICE_NET_ERR");
            LuaDLL.lua_pushinteger(L, GVoice.QUIT_ROOM_SUCCESS);
            LuaDLL.lua_setfield(L, -2, "QUIT_ROOM_SUCCESS");
            LuaDLL.lua_pushinteger(L, GVoice.GVOICE_NOT_INIT);
            LuaDLL.lua_setfield(L, -2, "GVOICE_NOT_INIT");
            LuaDLL.lua_pushinteger(L, GVoice.OPENMIC_NOT_ANCHOR);
            LuaDLL.lua_setfield(L, -2, "OPENMIC_NOT_ANCHOR");
            LuaDLL.lua_pushinteger(L, GVoice.OPENMIC_FAILED);
            LuaDLL.lua_setfield(L, -2, "OPENMIC_FAILED");
            LuaDLL.lua_pushinteger(L, GVoice.OPENSPEAKER_FAILED);
            LuaDLL.lua_setfield(L, -2, "OPENSPEAKER_FAILED");
            LuaDLL.lua_pushinteger(L, GVoice.JOIN_ROOM_ALREADY_IN);
            LuaDLL.lua_setfield(L, -2, "JOIN_ROOM_ALREADY_IN");
            LuaDLL.lua_pushinteger(L, GVoice.JOIN_ROOM_WAIT_QUIT);
            LuaDLL.lua_setfield(L, -2, "JOIN_ROOM_WAIT_QUIT");
            LuaDLL.lua_pushinteger(L, GVoice.QUIT_ROOM_NOT_IN_ROOM);
            LuaDLL.lua_setfield(L, -2, "QUIT_ROOM_NOT_IN_ROOM");
            LuaDLL.lua_pushinteger(L, GVoice.QUIT_ROOM_JOING_DELAY_QUIT);
            LuaDLL.lua_setfield(L, -2, "QUIT_ROOM_JOING_DELAY_QUIT");
            LuaDLL.lua_pushinteger(L, GVoice.GVOICE_UNKNOW_ERR);
            LuaDLL.lua_setfield(L, -2, "GVOICE_UNKNOW_ERR");
            LuaDLL.lua_setglobal(L, "GVoice");
        }
    }
}
