namespace LuaInterface
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class LuaECSkillManager
    {
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int Create(IntPtr L)
        {
            ECSkillManager obj = new ECSkillManager();
            LuaStatic.addGameObject2Lua(L, obj, "ECSkillManager");
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int GetPerform(IntPtr L)
        {
            ECSkillManager objLua = Funcs.GetObj(L, 1) as ECSkillManager;
            if (objLua == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            int iId = 0;
            iId = LuaDLL.lua_tointeger(L, 2);
            ECPerform o = objLua.GetPerform(iId);
            string typeName = (o == null) ? string.Empty : o.GetType().Name;
            if (LuaDLL.lua_isstring(L, 3))
            {
                typeName = LuaDLL.lua_tostring(L, 3);
            }
            if (o == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
                return 1;
            }
            LuaStatic.addGameObject2Lua(L, o, typeName);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int GetSkill(IntPtr L)
        {
            ECSkillManager objLua = Funcs.GetObj(L, 1) as ECSkillManager;
            if (objLua == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            int iId = 0;
            iId = LuaDLL.lua_tointeger(L, 2);
            ECSkill o = objLua.GetSkill(iId);
            string typeName = (o == null) ? string.Empty : o.GetType().Name;
            if (LuaDLL.lua_isstring(L, 3))
            {
                typeName = LuaDLL.lua_tostring(L, 3);
            }
            if (o == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
                return 1;
            }
            LuaStatic.addGameObject2Lua(L, o, typeName);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int GetSkillGfx(IntPtr L)
        {
            ECSkillManager objLua = Funcs.GetObj(L, 1) as ECSkillManager;
            if (objLua == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            int iId = 0;
            iId = LuaDLL.lua_tointeger(L, 2);
            ECSkillGfx o = objLua.GetSkillGfx(iId);
            string typeName = (o == null) ? string.Empty : o.GetType().Name;
            if (LuaDLL.lua_isstring(L, 3))
            {
                typeName = LuaDLL.lua_tostring(L, 3);
            }
            if (o == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
                return 1;
            }
            LuaStatic.addGameObject2Lua(L, o, typeName);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int GetSubObjectPerform(IntPtr L)
        {
            ECSkillManager objLua = Funcs.GetObj(L, 1) as ECSkillManager;
            if (objLua == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            int iSkillId = 0;
            iSkillId = LuaDLL.lua_tointeger(L, 2);
            ECPerform o = objLua.GetSubObjectPerform(iSkillId);
            string typeName = (o == null) ? string.Empty : o.GetType().Name;
            if (LuaDLL.lua_isstring(L, 3))
            {
                typeName = LuaDLL.lua_tostring(L, 3);
            }
            if (o == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
                return 1;
            }
            LuaStatic.addGameObject2Lua(L, o, typeName);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int GetSubObjectSkill(IntPtr L)
        {
            ECSkillManager objLua = Funcs.GetObj(L, 1) as ECSkillManager;
            if (objLua == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            int iSkillId = 0;
            iSkillId = LuaDLL.lua_tointeger(L, 2);
            ECSubObjSkill o = objLua.GetSubObjectSkill(iSkillId);
            string typeName = (o == null) ? string.Empty : o.GetType().Name;
            if (LuaDLL.lua_isstring(L, 3))
            {
                typeName = LuaDLL.lua_tostring(L, 3);
            }
            if (o == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
                return 1;
            }
            LuaStatic.addGameObject2Lua(L, o, typeName);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int HasSkillGfx(IntPtr L)
        {
            ECSkillManager objLua = Funcs.GetObj(L, 1) as ECSkillManager;
            if (objLua == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            int iId = 0;
            iId = LuaDLL.lua_tointeger(L, 2);
            bool o = objLua.HasSkillGfx(iId);
            LuaDLL.lua_pushboolean(L, o);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int Init(IntPtr L)
        {
            try
            {
                IntPtr p = LuaDLL.lua_touserdata(L, 1);
                ECSkillManager self = (ECSkillManager)objs[p.ToInt64()];
                bool o = self.Init();
                LuaDLL.lua_pushboolean(L, o);
                return 1;
            }
            catch (Exception e)
            {
                LuaStatic.traceback(L, e.Message);
                LuaDLL.lua_error(L);
                return 1;
            }
        }

        public static void Register(IntPtr L)
        {
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECSkillManager.GetSkill));
            LuaDLL.lua_setfield(L, -2, "GetSkill");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECSkillManager.GetPerform));
            LuaDLL.lua_setfield(L, -2, "GetPerform");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECSkillManager.GetSubObjectSkill));
            LuaDLL.lua_setfield(L, -2, "GetSubObjectSkill");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECSkillManager.GetSubObjectPerform));
            LuaDLL.lua_setfield(L, -2, "GetSubObjectPerform");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECSkillManager.GetSkillGfx));
            LuaDLL.lua_setfield(L, -2, "GetSkillGfx");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECSkillManager.HasSkillGfx));
            LuaDLL.lua_setfield(L, -2, "HasSkillGfx");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECSkillManager.Init));
            LuaDLL.lua_setfield(L, -2, "Init");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaECSkillManager.Create));
            LuaDLL.lua_setfield(L, -2, "Create");
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtECSkillManager");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpECSkillManager");
            LuaDLL.lua_pop(L, 1);
        }

        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtECSkillManager");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "ECSkillManager");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "ECSkillManager");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
