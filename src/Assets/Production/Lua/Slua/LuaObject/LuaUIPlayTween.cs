using System;
using System.Collections.Generic;

namespace LuaInterface
{
#if UNITY_EDITOR
	#if !SLUA_STANDALONE
	using UnityEngine;
	#endif
#endif
    public class LuaUIPlayTween
    {

        public LuaUIPlayTween() { }
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_current(System.IntPtr L)
        {
            if (UIPlayTween.current as UnityEngine.Object == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, UIPlayTween.current, "UIPlayTween");
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_current(System.IntPtr L)
        {
            if(!LuaDLL.lua_isnil(L,1))
            {
                UIPlayTween.current = (UIPlayTween)Funcs.GetObj(L, 1);
            }
            else
            {
                UIPlayTween.current = null;
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_tweenTarget(System.IntPtr L)
        {
            UIPlayTween self = Funcs.GetObj(L, 1) as UIPlayTween;
            if (!(self as UnityEngine.Object) )
                {LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;}
            if (self.tweenTarget as UnityEngine.Object == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, self.tweenTarget, "GameObject");
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_tweenTarget(System.IntPtr L)
        {
            UIPlayTween self = Funcs.GetObj(L, 1) as UIPlayTween;
            if (!(self as UnityEngine.Object) )
                {LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;}
            if(!LuaDLL.lua_isnil(L,2))
            {
                self.tweenTarget = (UnityEngine.GameObject)Funcs.GetObj(L, 2);
            }
            else
            {
                self.tweenTarget = null;
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_tweenGroup(System.IntPtr L)
        {
            UIPlayTween self = Funcs.GetObj(L, 1) as UIPlayTween;
            if (!(self as UnityEngine.Object) )
                {LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;}
            LuaDLL.lua_pushinteger(L, self.tweenGroup);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_tweenGroup(System.IntPtr L)
        {
            UIPlayTween self = Funcs.GetObj(L, 1) as UIPlayTween;
            if (!(self as UnityEngine.Object) )
                {LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;}
            self.tweenGroup = (int)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_trigger(System.IntPtr L)
        {
            UIPlayTween self = Funcs.GetObj(L, 1) as UIPlayTween;
            if (!(self as UnityEngine.Object) )
                {LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;}
            LuaDLL.lua_pushinteger(L, (int)self.trigger);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_trigger(System.IntPtr L)
        {
            UIPlayTween self = Funcs.GetObj(L, 1) as UIPlayTween;
            if (!(self as UnityEngine.Object) )
                {LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;}
            self.trigger = (global::AnimationOrTween.Trigger)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_playDirection(System.IntPtr L)
        {
            UIPlayTween self = Funcs.GetObj(L, 1) as UIPlayTween;
            if (!(self as UnityEngine.Object) )
                {LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;}
            LuaDLL.lua_pushinteger(L, (int)self.playDirection);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_playDirection(System.IntPtr L)
        {
            UIPlayTween self = Funcs.GetObj(L, 1) as UIPlayTween;
            if (!(self as UnityEngine.Object) )
                {LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;}
            self.playDirection = (global::AnimationOrTween.Direction)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_resetOnPlay(System.IntPtr L)
        {
            UIPlayTween self = Funcs.GetObj(L, 1) as UIPlayTween;
            if (!(self as UnityEngine.Object) )
                {LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;}
            LuaDLL.lua_pushboolean(L, self.resetOnPlay);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_resetOnPlay(System.IntPtr L)
        {
            UIPlayTween self = Funcs.GetObj(L, 1) as UIPlayTween;
            if (!(self as UnityEngine.Object) )
                {LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;}
            self.resetOnPlay = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_resetIfDisabled(System.IntPtr L)
        {
            UIPlayTween self = Funcs.GetObj(L, 1) as UIPlayTween;
            if (!(self as UnityEngine.Object) )
                {LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;}
            LuaDLL.lua_pushboolean(L, self.resetIfDisabled);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_resetIfDisabled(System.IntPtr L)
        {
            UIPlayTween self = Funcs.GetObj(L, 1) as UIPlayTween;
            if (!(self as UnityEngine.Object) )
                {LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;}
            self.resetIfDisabled = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_ifDisabledOnPlay(System.IntPtr L)
        {
            UIPlayTween self = Funcs.GetObj(L, 1) as UIPlayTween;
            if (!(self as UnityEngine.Object) )
                {LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;}
            LuaDLL.lua_pushinteger(L, (int)self.ifDisabledOnPlay);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_ifDisabledOnPlay(System.IntPtr L)
        {
            UIPlayTween self = Funcs.GetObj(L, 1) as UIPlayTween;
            if (!(self as UnityEngine.Object) )
                {LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;}
            self.ifDisabledOnPlay = (global::AnimationOrTween.EnableCondition)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_disableWhenFinished(System.IntPtr L)
        {
            UIPlayTween self = Funcs.GetObj(L, 1) as UIPlayTween;
            if (!(self as UnityEngine.Object) )
                {LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;}
            LuaDLL.lua_pushinteger(L, (int)self.disableWhenFinished);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_disableWhenFinished(System.IntPtr L)
        {
            UIPlayTween self = Funcs.GetObj(L, 1) as UIPlayTween;
            if (!(self as UnityEngine.Object) )
                {LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;}
            self.disableWhenFinished = (global::AnimationOrTween.DisableCondition)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_includeChildren(System.IntPtr L)
        {
            UIPlayTween self = Funcs.GetObj(L, 1) as UIPlayTween;
            if (!(self as UnityEngine.Object) )
                {LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;}
            LuaDLL.lua_pushboolean(L, self.includeChildren);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_includeChildren(System.IntPtr L)
        {
            UIPlayTween self = Funcs.GetObj(L, 1) as UIPlayTween;
            if (!(self as UnityEngine.Object) )
                {LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;}
            self.includeChildren = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_onFinished(System.IntPtr L)
        {
            UIPlayTween self = Funcs.GetObj(L, 1) as UIPlayTween;
            if (!(self as UnityEngine.Object) )
                {LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;}
            
			int i=0;
			LuaDLL.lua_newtable(L);
			foreach(global::EventDelegate item in self.onFinished)
			{
				if(item==null)
				{
					LuaStatic.addGameObject2Lua(L, null, string.Empty);
				}
        		else
				{	
					LuaStatic.addGameObject2Lua(L, item, "EventDelegate");
				}
				i++;
				LuaDLL.lua_pushnumber(L, i);
					LuaDLL.lua_insert(L,-2);
				LuaDLL.lua_settable(L, -3);
			}
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_onFinished(System.IntPtr L)
        {
            UIPlayTween self = Funcs.GetObj(L, 1) as UIPlayTween;
            if (!(self as UnityEngine.Object) )
                {LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;}
            self.onFinished=new System.Collections.Generic.List<global::EventDelegate>();
			int l= LuaDLL.lua_objlen(L, 2);
			for (int i=0; i<l; i++)
			{
				global::EventDelegate item=null;
				LuaDLL.lua_pushinteger(L, i+1);
				LuaDLL.lua_gettable(L, -2);
				if(!LuaDLL.lua_isnil(L, -1))
				{
					item=(global::EventDelegate)Funcs.GetObj(L,-1);
				}
				else
				{
					item = null;
				}
				LuaDLL.lua_pop(L, 1);
				self.onFinished.Add(item);
			}
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int Play(System.IntPtr L)
        {
            UIPlayTween self = Funcs.GetObj(L, 1) as UIPlayTween;
            if (!(self as UnityEngine.Object) )
                {LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;}
            bool __play=false;
            __play= LuaDLL.lua_toboolean(L, 2);
            
            self.Play(__play);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_isnil(System.IntPtr L)
        {
            IntPtr LL = LuaDLL.lua_touserdata(L, 1);
            UIPlayTween obj=null;
            object o = null;
            if(objs.TryGetValue(LL.ToInt64(),out o))
            {
                obj=(UIPlayTween)o;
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
            
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_current));
            LuaDLL.lua_setfield(L, -2, "get_current");
            
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_current));
            LuaDLL.lua_setfield(L, -2, "set_current");
            
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_tweenTarget));
            LuaDLL.lua_setfield(L, -2, "get_tweenTarget");
            
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_tweenTarget));
            LuaDLL.lua_setfield(L, -2, "set_tweenTarget");
            
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_tweenGroup));
            LuaDLL.lua_setfield(L, -2, "get_tweenGroup");
            
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_tweenGroup));
            LuaDLL.lua_setfield(L, -2, "set_tweenGroup");
            
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_trigger));
            LuaDLL.lua_setfield(L, -2, "get_trigger");
            
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_trigger));
            LuaDLL.lua_setfield(L, -2, "set_trigger");
            
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_playDirection));
            LuaDLL.lua_setfield(L, -2, "get_playDirection");
            
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_playDirection));
            LuaDLL.lua_setfield(L, -2, "set_playDirection");
            
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_resetOnPlay));
            LuaDLL.lua_setfield(L, -2, "get_resetOnPlay");
            
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_resetOnPlay));
            LuaDLL.lua_setfield(L, -2, "set_resetOnPlay");
            
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_resetIfDisabled));
            LuaDLL.lua_setfield(L, -2, "get_resetIfDisabled");
            
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_resetIfDisabled));
            LuaDLL.lua_setfield(L, -2, "set_resetIfDisabled");
            
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_ifDisabledOnPlay));
            LuaDLL.lua_setfield(L, -2, "get_ifDisabledOnPlay");
            
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_ifDisabledOnPlay));
            LuaDLL.lua_setfield(L, -2, "set_ifDisabledOnPlay");
            
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_disableWhenFinished));
            LuaDLL.lua_setfield(L, -2, "get_disableWhenFinished");
            
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_disableWhenFinished));
            LuaDLL.lua_setfield(L, -2, "set_disableWhenFinished");
            
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_includeChildren));
            LuaDLL.lua_setfield(L, -2, "get_includeChildren");
            
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_includeChildren));
            LuaDLL.lua_setfield(L, -2, "set_includeChildren");
            
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_onFinished));
            LuaDLL.lua_setfield(L, -2, "get_onFinished");
            
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_onFinished));
            LuaDLL.lua_setfield(L, -2, "set_onFinished");
            
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(Play));
            LuaDLL.lua_setfield(L, -2, "Play");

            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_isnil));
            LuaDLL.lua_setfield(L, -2, "get_isnil");

            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");

            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtUIPlayTween");
            
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpUIPlayTween");
            LuaDLL.lua_pop(L, 1);
        }

        public static void SetMtLink(System.IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtUIPlayTween");
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "UIPlayTween");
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
            LuaDLL.lua_setglobal(L, "UIPlayTween");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
