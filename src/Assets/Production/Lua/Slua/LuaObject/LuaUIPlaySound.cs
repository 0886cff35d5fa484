using System;
using System.Collections.Generic;

namespace LuaInterface
{
#if UNITY_EDITOR
	#if !SLUA_STANDALONE
	using UnityEngine;
	#endif
#endif
    public class LuaUIPlaySound
    {

        public LuaUIPlaySound() { }
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_audioClip(System.IntPtr L)
        {
            UIPlaySound self = Funcs.GetObj(L, 1) as UIPlaySound;
            if (!(self as UnityEngine.Object) )
                {LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;}
            if (self.audioClip as UnityEngine.Object == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, self.audioClip, "AudioClip");
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_audioClip(System.IntPtr L)
        {
            UIPlaySound self = Funcs.GetObj(L, 1) as UIPlaySound;
            if (!(self as UnityEngine.Object) )
                {LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;}
            if(!LuaDLL.lua_isnil(L,2))
            {
                self.audioClip = (UnityEngine.AudioClip)Funcs.GetObj(L, 2);
            }
            else
            {
                self.audioClip = null;
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_trigger(System.IntPtr L)
        {
            UIPlaySound self = Funcs.GetObj(L, 1) as UIPlaySound;
            if (!(self as UnityEngine.Object) )
                {LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;}
            LuaDLL.lua_pushinteger(L, (int)self.trigger);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_trigger(System.IntPtr L)
        {
            UIPlaySound self = Funcs.GetObj(L, 1) as UIPlaySound;
            if (!(self as UnityEngine.Object) )
                {LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;}
            self.trigger = (global::UIPlaySound.Trigger)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_volume(System.IntPtr L)
        {
            UIPlaySound self = Funcs.GetObj(L, 1) as UIPlaySound;
            if (!(self as UnityEngine.Object) )
                {LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;}
            LuaDLL.lua_pushnumber(L, self.volume);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_volume(System.IntPtr L)
        {
            UIPlaySound self = Funcs.GetObj(L, 1) as UIPlaySound;
            if (!(self as UnityEngine.Object) )
                {LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;}
            self.volume = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_pitch(System.IntPtr L)
        {
            UIPlaySound self = Funcs.GetObj(L, 1) as UIPlaySound;
            if (!(self as UnityEngine.Object) )
                {LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;}
            LuaDLL.lua_pushnumber(L, self.pitch);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_pitch(System.IntPtr L)
        {
            UIPlaySound self = Funcs.GetObj(L, 1) as UIPlaySound;
            if (!(self as UnityEngine.Object) )
                {LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;}
            self.pitch = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int Play(System.IntPtr L)
        {
            UIPlaySound self = Funcs.GetObj(L, 1) as UIPlaySound;
            if (!(self as UnityEngine.Object) )
                {LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;}
            self.Play();
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_isnil(System.IntPtr L)
        {
            IntPtr LL = LuaDLL.lua_touserdata(L, 1);
            UIPlaySound obj=null;
            object o = null;
            if(objs.TryGetValue(LL.ToInt64(),out o))
            {
                obj=(UIPlaySound)o;
                LuaDLL.lua_pushboolean(L,(UnityEngine.Object)obj==null);
            }
            else
            {
                LuaDLL.lua_pushboolean(L,true);
            }
            return 1;
        }

        public static void Register(System.IntPtr L)
        {
            LuaDLL.lua_newtable(L);
            
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_audioClip));
            LuaDLL.lua_setfield(L, -2, "get_audioClip");
            
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_audioClip));
            LuaDLL.lua_setfield(L, -2, "set_audioClip");
            
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_trigger));
            LuaDLL.lua_setfield(L, -2, "get_trigger");
            
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_trigger));
            LuaDLL.lua_setfield(L, -2, "set_trigger");
            
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_volume));
            LuaDLL.lua_setfield(L, -2, "get_volume");
            
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_volume));
            LuaDLL.lua_setfield(L, -2, "set_volume");
            
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_pitch));
            LuaDLL.lua_setfield(L, -2, "get_pitch");
            
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_pitch));
            LuaDLL.lua_setfield(L, -2, "set_pitch");
            
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(Play));
            LuaDLL.lua_setfield(L, -2, "Play");

            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_isnil));
            LuaDLL.lua_setfield(L, -2, "get_isnil");

            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");

            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtUIPlaySound");
            
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpUIPlaySound");
            LuaDLL.lua_pop(L, 1);
        }

        public static void SetMtLink(System.IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtUIPlaySound");
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "UIPlaySound");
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
            LuaDLL.lua_setglobal(L, "UIPlaySound");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
