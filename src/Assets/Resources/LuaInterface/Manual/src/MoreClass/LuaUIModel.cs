/*
 * Exposes UIModel's fields and static settings to Lua as C callbacks, each reading its arguments
 * from the Lua stack and pushing at most one result. Instance accessors take the UIModel at stack
 * index 1 and a setter's new value at index 2, while cameraDepth, root2attachCamera and uiCamera
 * are static, so their setters read the value from index 1. Register must run first: it builds the
 * method table, publishes it as mtUIModel and wraps it as the __index of mtpUIModel. SetMtLink
 * then chains mtUIModel under mtpUIParticle and publishes the global UIModel through
 * createcstable. get_isnil consults the same object map, objs, that LuaStatic keeps.
 */
namespace LuaInterface
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// Holds only static callbacks; each returns how many values it leaves for Lua: 1 for getters
    /// and get_isnil, and 0 for setters that succeed.
    /// </summary>
    public class LuaUIModel
    {
        /// <summary>
        /// Same dictionary instance as LuaStatic.objs, keyed by a userdata address converted to
        /// long, so lookups here see the objects LuaStatic registers.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_IsLayerChanglable(IntPtr L)
        {
            // Funcs.GetObj's result is cast with as, so an argument that is not a UIModel falls
            // into the same null branch as a missing one.
            UIModel obj = Funcs.GetObj(L, 1) as UIModel;
            if (obj == null)
            {
                // traceback reports the message and lua_error then raises a Lua error; under the
                // Lua C API lua_error does not return normally, so the return 1 after it only
                // gives the method a return value.
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, obj.IsLayerChanglable);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_cameraDepth(IntPtr L)
        {
            // Static property: any arguments are ignored and no instance is needed.
            LuaDLL.lua_pushinteger(L, UIModel.cameraDepth);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_cameraDepth(IntPtr L)
        {
            // Reads index 1 rather than 2 because there is no instance argument; under standard
            // lua_tointeger rules a value that is not a number gives 0, so set_cameraDepth('x')
            // stores 0.
            UIModel.cameraDepth = LuaDLL.lua_tointeger(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_root2attachCamera(IntPtr L)
        {
            // A null reference is still handed to addGameObject2Lua, with an empty type name, so
            // Lua receives exactly one result in both branches.
            if (UIModel.root2attachCamera == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, UIModel.root2attachCamera, "GameObject");
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_texture(IntPtr L)
        {
            UIModel obj = Funcs.GetObj(L, 1) as UIModel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The null check comes first so the "RenderTexture" type name is only passed together
            // with a real object.
            if (obj.texture == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, obj.texture, "RenderTexture");
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_mOffsetY(IntPtr L)
        {
            UIModel obj = Funcs.GetObj(L, 1) as UIModel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The float field is widened to double for the Lua number, so no precision is lost
            // going out.
            LuaDLL.lua_pushnumber(L, obj.mOffsetY);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_mOffsetY(IntPtr L)
        {
            UIModel obj = Funcs.GetObj(L, 1) as UIModel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // lua_tonumber yields a double that is narrowed to float here, so 0.1 from Lua is
            // stored as about 0.100000001; an argument that is not a number stores 0.
            obj.mOffsetY = (float) LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_mOffsetX(IntPtr L)
        {
            UIModel obj = Funcs.GetObj(L, 1) as UIModel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, obj.mOffsetX);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_mOffsetX(IntPtr L)
        {
            UIModel obj = Funcs.GetObj(L, 1) as UIModel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Same narrowing as set_mOffsetY: a Lua integer such as 3 is stored as 3f exactly, but
            // fractions may round.
            obj.mOffsetX = (float) LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_mOffsetZ(IntPtr L)
        {
            UIModel obj = Funcs.GetObj(L, 1) as UIModel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, obj.mOffsetZ);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_mOffsetZ(IntPtr L)
        {
            UIModel obj = Funcs.GetObj(L, 1) as UIModel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Index 2 holds the value because index 1 is the target UIModel; calling with the
            // value alone would read it as the object and fail the null check.
            obj.mOffsetZ = (float) LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_mFov(IntPtr L)
        {
            UIModel obj = Funcs.GetObj(L, 1) as UIModel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, obj.mFov);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_mFov(IntPtr L)
        {
            UIModel obj = Funcs.GetObj(L, 1) as UIModel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Stores the value unchecked; any range rule for the field of view has to be enforced
            // by UIModel itself.
            obj.mFov = (float) LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_mFarClipPlane(IntPtr L)
        {
            UIModel obj = Funcs.GetObj(L, 1) as UIModel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, obj.mFarClipPlane);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_mFarClipPlane(IntPtr L)
        {
            UIModel obj = Funcs.GetObj(L, 1) as UIModel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Narrowing to float turns a Lua number beyond float range, such as 1e300, into
            // positive infinity.
            obj.mFarClipPlane = (float) LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_mOrthographic(IntPtr L)
        {
            UIModel obj = Funcs.GetObj(L, 1) as UIModel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, obj.mOrthographic);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_mOrthographic(IntPtr L)
        {
            UIModel obj = Funcs.GetObj(L, 1) as UIModel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // lua_toboolean treats only nil and false as false, so set_mOrthographic(obj, 0) turns
            // the flag on.
            obj.mOrthographic = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_fx(IntPtr L)
        {
            UIModel obj = Funcs.GetObj(L, 1) as UIModel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Same null-then-push pattern as get_texture, labelled "GameObject" when present.
            if (obj.fx == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, obj.fx, "GameObject");
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_fx(IntPtr L)
        {
            UIModel obj = Funcs.GetObj(L, 1) as UIModel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Nil at index 2 clears the field; any other value goes through Funcs.GetObj and a
            // direct cast, so an object of another type makes the cast throw InvalidCastException.
            if (!LuaDLL.lua_isnil(L, 2))
            {
                obj.fx = (GameObject) Funcs.GetObj(L, 2);
            }
            else
            {
                obj.fx = null;
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_modelCamera(IntPtr L)
        {
            UIModel obj = Funcs.GetObj(L, 1) as UIModel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (obj.modelCamera == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, obj.modelCamera, "Camera");
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_modelCamera(IntPtr L)
        {
            UIModel obj = Funcs.GetObj(L, 1) as UIModel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Same rule as set_fx, with a Camera as the required type.
            if (!LuaDLL.lua_isnil(L, 2))
            {
                obj.modelCamera = (Camera) Funcs.GetObj(L, 2);
            }
            else
            {
                obj.modelCamera = null;
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_uiCamera(IntPtr L)
        {
            // Static field, so no instance argument is read; a null camera still pushes one
            // result.
            if (UIModel.uiCamera == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, UIModel.uiCamera, "Camera");
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_uiCamera(IntPtr L)
        {
            // Static setter: the value sits at index 1, and nil there clears UIModel.uiCamera.
            if (!LuaDLL.lua_isnil(L, 1))
            {
                UIModel.uiCamera = (Camera) Funcs.GetObj(L, 1);
            }
            else
            {
                UIModel.uiCamera = null;
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_isnil(IntPtr L)
        {
            // The userdata's address is the lookup key; when index 1 is not userdata,
            // lua_touserdata returns NULL, which is looked up as key 0.
            IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
            UIModel target = null;
            object obj2 = null;
            // An address not found in objs reports true, so Lua treats unregistered or released
            // wrappers as nil.
            if (objs.TryGetValue(ptr.ToInt64(), out obj2))
            {
                // The direct cast throws if the entry is not a UIModel; the null test then covers
                // an entry stored as null and whatever equality UIModel defines.
                target = (UIModel) obj2;
                LuaDLL.lua_pushboolean(L, target == null);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }

        public static void Register(IntPtr L)
        {
            // The new method table sits on top; each push-then-setfield(-2) pair stores one
            // callback in it under the same name Lua will look up, leaving the table on top again.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUIModel.get_IsLayerChanglable));
            LuaDLL.lua_setfield(L, -2, "get_IsLayerChanglable");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUIModel.get_cameraDepth));
            LuaDLL.lua_setfield(L, -2, "get_cameraDepth");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUIModel.set_cameraDepth));
            LuaDLL.lua_setfield(L, -2, "set_cameraDepth");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUIModel.get_root2attachCamera));
            LuaDLL.lua_setfield(L, -2, "get_root2attachCamera");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUIModel.get_texture));
            LuaDLL.lua_setfield(L, -2, "get_texture");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUIModel.get_mOffsetY));
            LuaDLL.lua_setfield(L, -2, "get_mOffsetY");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUIModel.set_mOffsetY));
            LuaDLL.lua_setfield(L, -2, "set_mOffsetY");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUIModel.get_mOffsetX));
            LuaDLL.lua_setfield(L, -2, "get_mOffsetX");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUIModel.set_mOffsetX));
            LuaDLL.lua_setfield(L, -2, "set_mOffsetX");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUIModel.get_mOffsetZ));
            LuaDLL.lua_setfield(L, -2, "get_mOffsetZ");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUIModel.set_mOffsetZ));
            LuaDLL.lua_setfield(L, -2, "set_mOffsetZ");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUIModel.get_mFov));
            LuaDLL.lua_setfield(L, -2, "get_mFov");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUIModel.set_mFov));
            LuaDLL.lua_setfield(L, -2, "set_mFov");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUIModel.get_mFarClipPlane));
            LuaDLL.lua_setfield(L, -2, "get_mFarClipPlane");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUIModel.set_mFarClipPlane));
            LuaDLL.lua_setfield(L, -2, "set_mFarClipPlane");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUIModel.get_mOrthographic));
            LuaDLL.lua_setfield(L, -2, "get_mOrthographic");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUIModel.set_mOrthographic));
            LuaDLL.lua_setfield(L, -2, "set_mOrthographic");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUIModel.get_fx));
            LuaDLL.lua_setfield(L, -2, "get_fx");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUIModel.set_fx));
            LuaDLL.lua_setfield(L, -2, "set_fx");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUIModel.get_modelCamera));
            LuaDLL.lua_setfield(L, -2, "get_modelCamera");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUIModel.set_modelCamera));
            LuaDLL.lua_setfield(L, -2, "set_modelCamera");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUIModel.get_uiCamera));
            LuaDLL.lua_setfield(L, -2, "get_uiCamera");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUIModel.set_uiCamera));
            LuaDLL.lua_setfield(L, -2, "set_uiCamera");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUIModel.get_isnil));
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            // unbind is LuaStatic.removeGameObjectFrameCache, registered here under a different
            // Lua name.
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
            // pushvalue duplicates the method table so setglobal can consume the copy while the
            // original stays for the __index step.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtUIModel");
            // A second table is created and pushvalue(-2) fetches the method table, so the new
            // table's __index is mtUIModel; setglobal pops it as mtpUIModel and the final pop
            // removes the method table, restoring the starting stack depth.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpUIModel");
            LuaDLL.lua_pop(L, 1);
        }

        public static void SetMtLink(IntPtr L)
        {
            // Stack becomes mtUIModel then mtpUIParticle; setmetatable pops the latter and makes
            // it mtUIModel's metatable, so keys missing from mtUIModel are resolved through
            // mtpUIParticle's metamethods. Register for both types must already have run.
            LuaDLL.lua_getglobal(L, "mtUIModel");
            LuaDLL.lua_getglobal(L, "mtpUIParticle");
            LuaDLL.lua_setmetatable(L, -2);
            // This table carries the type name and LuaStatic.GameObjectGC under __gc.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "UIModel");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            // Stack is mtUIModel, name table, empty table, createcstable; because each push raises
            // the top by one, the three pushvalue(-4) calls copy mtUIModel, the name table and the
            // empty table in that order, and pcall calls createcstable with those three arguments
            // and keeps no results.
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // setmetatable pops the table built by createcstable and makes it the metatable of the
            // name table, setglobal publishes the name table as UIModel, and the pop drops
            // mtUIModel so the stack ends where it began.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "UIModel");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
