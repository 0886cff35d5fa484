/*
 * Exposes a TweenOrthoSize component to Lua through static callbacks. Each callback takes the
 * wrapped object from stack slot 1 through Funcs.GetObj, checks that it is live, and then reads or
 * writes one field or calls one method. Register builds a method table, publishes it as the global
 * mtTweenOrthoSize, and adds a global mtpTweenOrthoSize whose __index points at that table.
 * SetMtLink reads mtTweenOrthoSize back, so it has to run after Register. It chains that table to
 * mtpUITweener and publishes the global TweenOrthoSize table.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;
using Object = UnityEngine.Object;

namespace LuaInterface
{
    public class LuaTweenOrthoSize
    {
        /// <summary>
        /// Same dictionary as LuaStatic.objs, keyed by the userdata address. get_isnil uses it to
        /// tell whether a Lua handle still maps to an object.
        /// </summary>
        public static readonly Dictionary<Int64, System.Object> objs = LuaStatic.objs;

        #region base property

        [MonoPInvokeCallbackAttribute( typeof( LuaCSFunction ) )]
        public static int get_cachedCamera( IntPtr L )
        {
            // Both a failed cast and an object reporting Equals(null) count as null. Either case
            // raises a Lua error with a traceback instead of touching the object.
            var casted_obj = Funcs.GetObj( L, 1 ) as TweenOrthoSize;
            if ( casted_obj == null || casted_obj.Equals( null ) )
            {
                LuaStatic.traceback( L, "nullobj call" );
                LuaDLL.lua_error( L ); return 1;
            }
            // A missing camera is still pushed, with an empty type name, so the getter always
            // hands Lua exactly one value.
            if ( casted_obj.cachedCamera == null || casted_obj.cachedCamera.Equals( null ) )
            {
                LuaStatic.addGameObject2Lua( L, null, string.Empty );
            }
            else
            {
                LuaStatic.addGameObject2Lua( L, casted_obj.cachedCamera, "Camera" );
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute( typeof( LuaCSFunction ) )]
        public static int get_orthoSize( IntPtr L )
        {
            var casted_obj = Funcs.GetObj( L, 1 ) as TweenOrthoSize;
            if ( casted_obj == null || casted_obj.Equals( null ) )
            {
                LuaStatic.traceback( L, "nullobj call" );
                LuaDLL.lua_error( L ); return 1;
            }
            // The return value is the number of results left on the Lua stack: one number here.
            LuaDLL.lua_pushnumber( L, casted_obj.orthoSize ); return 1;
        }

        [MonoPInvokeCallbackAttribute( typeof( LuaCSFunction ) )]
        public static int set_orthoSize( IntPtr L )
        {
            var casted_obj = Funcs.GetObj( L, 1 ) as TweenOrthoSize;
            if ( casted_obj == null || casted_obj.Equals( null ) )
            {
                LuaStatic.traceback( L, "nullobj call" );
                LuaDLL.lua_error( L ); return 1;
            }
            // lua_tonumber yields 0 for an argument that is neither a number nor a numeric string,
            // so such a call sets orthoSize to 0. Returning 0 means Lua gets no results.
            casted_obj.orthoSize = (float)LuaDLL.lua_tonumber( L, 2 ); return 0;
        }

        [MonoPInvokeCallbackAttribute( typeof( LuaCSFunction ) )]
        public static int get_value( IntPtr L )
        {
            var casted_obj = Funcs.GetObj( L, 1 ) as TweenOrthoSize;
            if ( casted_obj == null || casted_obj.Equals( null ) )
            {
                LuaStatic.traceback( L, "nullobj call" );
                LuaDLL.lua_error( L ); return 1;
            }
            LuaDLL.lua_pushnumber( L, casted_obj.value ); return 1;
        }

        [MonoPInvokeCallbackAttribute( typeof( LuaCSFunction ) )]
        public static int set_value( IntPtr L )
        {
            var casted_obj = Funcs.GetObj( L, 1 ) as TweenOrthoSize;
            if ( casted_obj == null || casted_obj.Equals( null ) )
            {
                LuaStatic.traceback( L, "nullobj call" );
                LuaDLL.lua_error( L ); return 1;
            }
            casted_obj.value = (float)LuaDLL.lua_tonumber( L, 2 ); return 0;
        }

        [MonoPInvokeCallbackAttribute( typeof( LuaCSFunction ) )]
        public static int get_from( IntPtr L )
        {
            var casted_obj = Funcs.GetObj( L, 1 ) as TweenOrthoSize;
            if ( casted_obj == null || casted_obj.Equals( null ) )
            {
                LuaStatic.traceback( L, "nullobj call" );
                LuaDLL.lua_error( L ); return 1;
            }
            LuaDLL.lua_pushnumber( L, casted_obj.from ); return 1;
        }

        [MonoPInvokeCallbackAttribute( typeof( LuaCSFunction ) )]
        public static int set_from( IntPtr L )
        {
            var casted_obj = Funcs.GetObj( L, 1 ) as TweenOrthoSize;
            if ( casted_obj == null || casted_obj.Equals( null ) )
            {
                LuaStatic.traceback( L, "nullobj call" );
                LuaDLL.lua_error( L ); return 1;
            }
            casted_obj.from = (float)LuaDLL.lua_tonumber( L, 2 ); return 0;
        }

        [MonoPInvokeCallbackAttribute( typeof( LuaCSFunction ) )]
        public static int get_to( IntPtr L )
        {
            var casted_obj = Funcs.GetObj( L, 1 ) as TweenOrthoSize;
            if ( casted_obj == null || casted_obj.Equals( null ) )
            {
                LuaStatic.traceback( L, "nullobj call" );
                LuaDLL.lua_error( L ); return 1;
            }
            LuaDLL.lua_pushnumber( L, casted_obj.to ); return 1;
        }

        [MonoPInvokeCallbackAttribute( typeof( LuaCSFunction ) )]
        public static int set_to( IntPtr L )
        {
            var casted_obj = Funcs.GetObj( L, 1 ) as TweenOrthoSize;
            if ( casted_obj == null || casted_obj.Equals( null ) )
            {
                LuaStatic.traceback( L, "nullobj call" );
                LuaDLL.lua_error( L ); return 1;
            }
            casted_obj.to = (float)LuaDLL.lua_tonumber( L, 2 ); return 0;
        }

        #endregion

        /// <summary>
        /// Lua arguments are: 1, a GameObject or nil; 2, the duration; 3, the target ortho size; 4,
        /// an optional tween id.
        /// </summary>
        [MonoPInvokeCallbackAttribute( typeof( LuaCSFunction ) )]
        public static int Begin( IntPtr L )
        {
            GameObject go = null;
            if ( !LuaDLL.lua_isnil( L, 1 ) )
            {
                // The explicit cast throws if slot 1 holds a non-nil value that is not a
                // GameObject.
                go = (UnityEngine.GameObject)Funcs.GetObj( L, 1 );
            }
            else
            {
                go = null;
            }

            float duration = 0.0f;

            duration = (float)LuaDLL.lua_tonumber( L, 2 );

            float targetOrthoSize = 0.0f;

            targetOrthoSize = (float)LuaDLL.lua_tonumber( L, 3 );
            var var_result = TweenOrthoSize.Begin( go, duration, targetOrthoSize );
            // The default id is the runtime type name of the returned tween. An exact
            // TweenOrthoSize instance gives "TweenOrthoSize".
            string tweenid = var_result == null ? string.Empty : var_result.GetType().Name;

            // lua_isstring is also true for numbers, so passing 5 as argument 4 sets the id to
            // "5".
            if ( LuaDLL.lua_isstring( L, 4 ) )
            {
                tweenid = LuaDLL.lua_tostring( L, 4 );
            }


            if ( var_result == null || var_result.Equals( null ) )
            {
                LuaStatic.addGameObject2Lua( L, null, string.Empty );
            }
            else
            {
                // The id fills the same type-name slot that get_cachedCamera fills with "Camera".
                LuaStatic.addGameObject2Lua( L, var_result, tweenid );
            }

            return 1;
        }

        [MonoPInvokeCallbackAttribute( typeof( LuaCSFunction ) )]
        public static int SetStartToCurrentValue( IntPtr L )
        {
            var casted_obj = Funcs.GetObj( L, 1 ) as TweenOrthoSize;
            if ( casted_obj == null || casted_obj.Equals( null ) )
            {
                LuaStatic.traceback( L, "nullobj call" );
                LuaDLL.lua_error( L ); return 1;
            }
            // The call runs on the component itself and pushes nothing back, so the callback
            // returns 0 results.
            casted_obj.SetStartToCurrentValue();
            return 0;
        }

        [MonoPInvokeCallbackAttribute( typeof( LuaCSFunction ) )]
        public static int SetEndToCurrentValue( IntPtr L )
        {
            var casted_obj = Funcs.GetObj( L, 1 ) as TweenOrthoSize;
            if ( casted_obj == null || casted_obj.Equals( null ) )
            {
                LuaStatic.traceback( L, "nullobj call" );
                LuaDLL.lua_error( L ); return 1;
            }
            casted_obj.SetEndToCurrentValue();
            return 0;
        }

        /// <summary>
        /// Works from the raw userdata address instead of Funcs.GetObj, so it does not raise an
        /// error on a dead handle. Instead it returns true.
        /// </summary>
        [MonoPInvokeCallbackAttribute( typeof( LuaCSFunction ) )]
        public static int get_isnil( IntPtr L )
        {
            var ptr = LuaDLL.lua_touserdata( L, 1 );
            TweenOrthoSize unity_obj = null;
            System.Object obj = null;

            // An address that is not in objs also yields true, the same as a destroyed or null
            // object.
            if ( objs.TryGetValue( ptr.ToInt64(), out obj ) )
            {
                unity_obj = (TweenOrthoSize)obj;
                LuaDLL.lua_pushboolean( L, unity_obj == null || unity_obj.Equals( null ) );
            }
            else
            {
                LuaDLL.lua_pushboolean( L, true );
            }
            return 1;
        }

        public static void Register( IntPtr L )
        {
            // The new table stays at the stack top. Each push-and-setfield pair below stores one
            // callback in it under the name Lua will call.
            LuaDLL.lua_newtable( L );
            LuaDLL.lua_pushstdcallcfunction( L, get_cachedCamera );
            LuaDLL.lua_setfield( L, -2, "get_cachedCamera" );

            LuaDLL.lua_pushstdcallcfunction( L, get_orthoSize );
            LuaDLL.lua_setfield( L, -2, "get_orthoSize" );

            LuaDLL.lua_pushstdcallcfunction( L, set_orthoSize );
            LuaDLL.lua_setfield( L, -2, "set_orthoSize" );

            LuaDLL.lua_pushstdcallcfunction( L, get_value );
            LuaDLL.lua_setfield( L, -2, "get_value" );

            LuaDLL.lua_pushstdcallcfunction( L, set_value );
            LuaDLL.lua_setfield( L, -2, "set_value" );

            LuaDLL.lua_pushstdcallcfunction( L, get_from );
            LuaDLL.lua_setfield( L, -2, "get_from" );

            LuaDLL.lua_pushstdcallcfunction( L, set_from );
            LuaDLL.lua_setfield( L, -2, "set_from" );

            LuaDLL.lua_pushstdcallcfunction( L, get_to );
            LuaDLL.lua_setfield( L, -2, "get_to" );

            LuaDLL.lua_pushstdcallcfunction( L, set_to );
            LuaDLL.lua_setfield( L, -2, "set_to" );

            LuaDLL.lua_pushstdcallcfunction( L, Begin );
            LuaDLL.lua_setfield( L, -2, "Begin" );

            LuaDLL.lua_pushstdcallcfunction( L, SetStartToCurrentValue );
            LuaDLL.lua_setfield( L, -2, "SetStartToCurrentValue" );

            LuaDLL.lua_pushstdcallcfunction( L, SetEndToCurrentValue );
            LuaDLL.lua_setfield( L, -2, "SetEndToCurrentValue" );

            LuaDLL.lua_pushstdcallcfunction( L, get_isnil );
            LuaDLL.lua_setfield( L, -2, "get_isnil" );

            // unbind goes to LuaStatic.removeGameObjectFrameCache instead of a callback in this
            // class.
            LuaDLL.lua_pushstdcallcfunction( L, LuaStatic.removeGameObjectFrameCache );
            LuaDLL.lua_setfield( L, -2, "unbind" );

            // The copy is consumed by setglobal, which keeps the method table on the stack for the
            // proxy step below.
            LuaDLL.lua_pushvalue( L, -1 );
            LuaDLL.lua_setglobal( L, "mtTweenOrthoSize" );

            // The proxy table is on top with the method table just below it. Setting __index from
            // slot -2 makes lookups on mtpTweenOrthoSize fall through to the methods.
            LuaDLL.lua_newtable( L );
            LuaDLL.lua_pushvalue( L, -2 );
            LuaDLL.lua_setfield( L, -2, "__index" );
            LuaDLL.lua_setglobal( L, "mtpTweenOrthoSize" );

            // Drops the method table, leaving the stack as it was on entry.
            LuaDLL.lua_pop( L, 1 );
        }

        public static void SetMtLink( IntPtr L )
        {
            LuaDLL.lua_getglobal( L, "mtTweenOrthoSize" );
            // Making mtpUITweener the metatable of the method table sends any name not found here
            // on to the UITweener bindings.
            LuaDLL.lua_getglobal( L, "mtpUITweener" );
            LuaDLL.lua_setmetatable( L, -2 );
            // Holds the type name and the __gc hook that LuaStatic.GameObjectGC runs when a
            // wrapped object is collected.
            LuaDLL.lua_newtable( L );
            LuaDLL.lua_pushstring( L, "TweenOrthoSize" );
            LuaDLL.lua_setfield( L, -2, "name" );

            LuaDLL.lua_pushstdcallcfunction( L, LuaStatic.GameObjectGC );
            LuaDLL.lua_setfield( L, -2, "__gc" );

            LuaDLL.lua_newtable( L );
            // Each pushvalue of -4 reaches one slot deeper as the stack grows. createcstable
            // therefore receives the method table, the name/__gc table and the fresh empty table,
            // in that order.
            LuaDLL.lua_getglobal( L, "createcstable" );
            LuaDLL.lua_pushvalue( L, -4 );
            LuaDLL.lua_pushvalue( L, -4 );
            LuaDLL.lua_pushvalue( L, -4 );
            LuaDLL.lua_pcall( L, 3, 0, 0 );
            // Sets the empty table from the top as the metatable of the name/__gc table, which
            // setglobal then publishes as TweenOrthoSize.
            LuaDLL.lua_setmetatable( L, -2 );
            LuaDLL.lua_setglobal( L, "TweenOrthoSize" );

            // Pops mtTweenOrthoSize, the last value this method pushed.
            LuaDLL.lua_pop( L, 1 );
        }
    }
}
