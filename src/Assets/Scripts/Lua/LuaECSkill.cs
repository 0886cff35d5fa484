using System;
using System.Collections.Generic;

namespace LuaInterface
{
    public class LuaECSkill
    {
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_Type(IntPtr L)
        {
            ECSkill self = Funcs.GetObj(L, 1) as ECSkill;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, (int)self.Type);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_ID(IntPtr L)
        {
            ECSkill self = Funcs.GetObj(L, 1) as ECSkill;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, self.ID);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_Name(IntPtr L)
        {
            ECSkill self = Funcs.GetObj(L, 1) as ECSkill;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushstring(L, self.Name);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_Rank(IntPtr L)
        {
            ECSkill self = Funcs.GetObj(L, 1) as ECSkill;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, self.Rank);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_CtrlRank(IntPtr L)
        {
            ECSkill self = Funcs.GetObj(L, 1) as ECSkill;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, self.CtrlRank);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_CastInCtrl(IntPtr L)
        {
            ECSkill self = Funcs.GetObj(L, 1) as ECSkill;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, self.CastInCtrl);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_CanPushMove(IntPtr L)
        {
            ECSkill self = Funcs.GetObj(L, 1) as ECSkill;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, self.CanPushMove);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_PerformCount(IntPtr L)
        {
            ECSkill self = Funcs.GetObj(L, 1) as ECSkill;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, self.PerformCount);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_ChangeSelfPos(IntPtr L)
        {
            ECSkill self = Funcs.GetObj(L, 1) as ECSkill;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, self.ChangeSelfPos);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_ChangeSelfPosPerformIdx(IntPtr L)
        {
            ECSkill self = Funcs.GetObj(L, 1) as ECSkill;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, self.ChangeSelfPosPerformIdx);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_ChangeSelfPosType(IntPtr L)
        {
            ECSkill self = Funcs.GetObj(L, 1) as ECSkill;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, (int)self.ChangeSelfPosType);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_DistToDestRatio(IntPtr L)
        {
            ECSkill self = Funcs.GetObj(L, 1) as ECSkill;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, self.DistToDestRatio);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_MinDisplace(IntPtr L)
        {
            ECSkill self = Funcs.GetObj(L, 1) as ECSkill;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, self.MinDisplace);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_MaxDisplace(IntPtr L)
        {
            ECSkill self = Funcs.GetObj(L, 1) as ECSkill;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, self.MaxDisplace);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_TTL(IntPtr L)
        {
            ECSkill self = Funcs.GetObj(L, 1) as ECSkill;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, self.TTL);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_Passable(IntPtr L)
        {
            ECSkill self = Funcs.GetObj(L, 1) as ECSkill;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, self.Passable);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_CooldownID(IntPtr L)
        {
            ECSkill self = Funcs.GetObj(L, 1) as ECSkill;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, self.CooldownID);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_CooldownID(IntPtr L)
        {
            ECSkill self = Funcs.GetObj(L, 1) as ECSkill;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            self.CooldownID = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_CooldownTime(IntPtr L)
        {
            ECSkill self = Funcs.GetObj(L, 1) as ECSkill;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, self.CooldownTime);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_CooldownTime(IntPtr L)
        {
            ECSkill self = Funcs.GetObj(L, 1) as ECSkill;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            self.CooldownTime = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_ServerMove(IntPtr L)
        {
            ECSkill self = Funcs.GetObj(L, 1) as ECSkill;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, self.ServerMove);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_MultiMove(IntPtr L)
        {
            ECSkill self = Funcs.GetObj(L, 1) as ECSkill;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, self.MultiMove);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_StartByClient(IntPtr L)
        {
            ECSkill self = Funcs.GetObj(L, 1) as ECSkill;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, self.StartByClient);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_UpdateByClient(IntPtr L)
        {
            ECSkill self = Funcs.GetObj(L, 1) as ECSkill;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, self.UpdateByClient);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_StopByClient(IntPtr L)
        {
            ECSkill self = Funcs.GetObj(L, 1) as ECSkill;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, self.StopByClient);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_ForceParams(IntPtr L)
        {
            ECSkill self = Funcs.GetObj(L, 1) as ECSkill;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_newtable(L);
            for (int i = 0; i < self.ForceParams.Count; i++)
            {
                LuaDLL.lua_pushstring(L, self.ForceParams[i]);
                LuaDLL.lua_rawseti(L, -2, i + 1);
            }
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int GetLifeTime(IntPtr L)
        {
            ECSkill self = Funcs.GetObj(L, 1) as ECSkill;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, self.GetLifeTime());
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int GetPerform(IntPtr L)
        {
            ECSkill self = Funcs.GetObj(L, 1) as ECSkill;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            ECPerform result = self.GetPerform(LuaDLL.lua_tointeger(L, 2));
            LuaStatic.addGameObject2Lua(L, result, "ECPerform");
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int HasMoveJumpInfo(IntPtr L)
        {
            ECSkill self = Funcs.GetObj(L, 1) as ECSkill;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            int arg0 = LuaDLL.lua_isnumber(L, 2) ? LuaDLL.lua_tointeger(L, 2) : -1;
            e_SkillMoveJumpInfo_Type arg1 = LuaDLL.lua_isnumber(L, 3) ? (e_SkillMoveJumpInfo_Type)LuaDLL.lua_tointeger(L, 3) : e_SkillMoveJumpInfo_Type.Any;
            LuaDLL.lua_pushboolean(L, self.HasMoveJumpInfo(arg0, arg1));
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int GetMoveJumpInfo(IntPtr L)
        {
            ECSkill self = Funcs.GetObj(L, 1) as ECSkill;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            ECSkillMoveJumpInfo result = self.GetMoveJumpInfo((float)LuaDLL.lua_tonumber(L, 2), LuaDLL.lua_toboolean(L, 3));
            LuaStatic.addGameObject2Lua(L, result, "ECSkillMoveJumpInfo");
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_isnil(IntPtr L)
        {
            IntPtr userData = LuaDLL.lua_touserdata(L, 1);
            object ob = null;
            if (objs.TryGetValue(userData.ToInt64(), out ob))
            {
                LuaDLL.lua_pushboolean(L, (ob as ECSkill) == null);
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
            LuaDLL.lua_pushstdcallcfunction(L, get_Type);
            LuaDLL.lua_setfield(L, -2, "get_Type");
            LuaDLL.lua_pushstdcallcfunction(L, get_ID);
            LuaDLL.lua_setfield(L, -2, "get_ID");
            LuaDLL.lua_pushstdcallcfunction(L, get_Name);
            LuaDLL.lua_setfield(L, -2, "get_Name");
            LuaDLL.lua_pushstdcallcfunction(L, get_Rank);
            LuaDLL.lua_setfield(L, -2, "get_Rank");
            LuaDLL.lua_pushstdcallcfunction(L, get_CtrlRank);
            LuaDLL.lua_setfield(L, -2, "get_CtrlRank");
            LuaDLL.lua_pushstdcallcfunction(L, get_CastInCtrl);
            LuaDLL.lua_setfield(L, -2, "get_CastInCtrl");
            LuaDLL.lua_pushstdcallcfunction(L, get_CanPushMove);
            LuaDLL.lua_setfield(L, -2, "get_CanPushMove");
            LuaDLL.lua_pushstdcallcfunction(L, get_PerformCount);
            LuaDLL.lua_setfield(L, -2, "get_PerformCount");
            LuaDLL.lua_pushstdcallcfunction(L, get_ChangeSelfPos);
            LuaDLL.lua_setfield(L, -2, "get_ChangeSelfPos");
            LuaDLL.lua_pushstdcallcfunction(L, get_ChangeSelfPosPerformIdx);
            LuaDLL.lua_setfield(L, -2, "get_ChangeSelfPosPerformIdx");
            LuaDLL.lua_pushstdcallcfunction(L, get_ChangeSelfPosType);
            LuaDLL.lua_setfield(L, -2, "get_ChangeSelfPosType");
            LuaDLL.lua_pushstdcallcfunction(L, get_DistToDestRatio);
            LuaDLL.lua_setfield(L, -2, "get_DistToDestRatio");
            LuaDLL.lua_pushstdcallcfunction(L, get_MinDisplace);
            LuaDLL.lua_setfield(L, -2, "get_MinDisplace");
            LuaDLL.lua_pushstdcallcfunction(L, get_MaxDisplace);
            LuaDLL.lua_setfield(L, -2, "get_MaxDisplace");
            LuaDLL.lua_pushstdcallcfunction(L, get_TTL);
            LuaDLL.lua_setfield(L, -2, "get_TTL");
            LuaDLL.lua_pushstdcallcfunction(L, get_Passable);
            LuaDLL.lua_setfield(L, -2, "get_Passable");
            LuaDLL.lua_pushstdcallcfunction(L, get_CooldownID);
            LuaDLL.lua_setfield(L, -2, "get_CooldownID");
            LuaDLL.lua_pushstdcallcfunction(L, set_CooldownID);
            LuaDLL.lua_setfield(L, -2, "set_CooldownID");
            LuaDLL.lua_pushstdcallcfunction(L, get_CooldownTime);
            LuaDLL.lua_setfield(L, -2, "get_CooldownTime");
            LuaDLL.lua_pushstdcallcfunction(L, set_CooldownTime);
            LuaDLL.lua_setfield(L, -2, "set_CooldownTime");
            LuaDLL.lua_pushstdcallcfunction(L, get_ServerMove);
            LuaDLL.lua_setfield(L, -2, "get_ServerMove");
            LuaDLL.lua_pushstdcallcfunction(L, get_MultiMove);
            LuaDLL.lua_setfield(L, -2, "get_MultiMove");
            LuaDLL.lua_pushstdcallcfunction(L, get_StartByClient);
            LuaDLL.lua_setfield(L, -2, "get_StartByClient");
            LuaDLL.lua_pushstdcallcfunction(L, get_UpdateByClient);
            LuaDLL.lua_setfield(L, -2, "get_UpdateByClient");
            LuaDLL.lua_pushstdcallcfunction(L, get_StopByClient);
            LuaDLL.lua_setfield(L, -2, "get_StopByClient");
            LuaDLL.lua_pushstdcallcfunction(L, get_ForceParams);
            LuaDLL.lua_setfield(L, -2, "get_ForceParams");
            LuaDLL.lua_pushstdcallcfunction(L, GetLifeTime);
            LuaDLL.lua_setfield(L, -2, "GetLifeTime");
            LuaDLL.lua_pushstdcallcfunction(L, GetPerform);
            LuaDLL.lua_setfield(L, -2, "GetPerform");
            LuaDLL.lua_pushstdcallcfunction(L, HasMoveJumpInfo);
            LuaDLL.lua_setfield(L, -2, "HasMoveJumpInfo");
            LuaDLL.lua_pushstdcallcfunction(L, GetMoveJumpInfo);
            LuaDLL.lua_setfield(L, -2, "GetMoveJumpInfo");
            LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtECSkill");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpECSkill");
            LuaDLL.lua_pop(L, 1);
        }
        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtECSkill");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "ECSkill");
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
            LuaDLL.lua_setglobal(L, "ECSkill");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
