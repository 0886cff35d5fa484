/*
 * Exposes UnityEngine.Collider to Lua as static callbacks that take the target collider as
 * argument 1 on the Lua stack, read or write one property or call one method, and return how many
 * results they leave on the stack. Register builds a method table from these callbacks and
 * publishes it as the global mtCollider, plus a second global, mtpCollider, whose __index points
 * back at it. SetMtLink must run after Register and after the Component binding has defined
 * mtpComponent, because it chains mtCollider to that table and then creates the global Collider.
 * Values keyed by userdata address live in objs, shared with LuaStatic.
 */
using UnityEngine;
using LuaInterface;

namespace LuaInterface
{
    public class LuaCollider {

        /// <summary>
        /// Refers to the same dictionary instance as LuaStatic.objs, not a copy, so entries added
        /// elsewhere under a userdata address are visible here.
        /// </summary>
        public static readonly System.Collections.Generic.Dictionary<long, object> objs = LuaStatic.objs;


        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_enabled(System.IntPtr L)
        {
            // The as cast yields null when GetObj resolves nothing and also when the object is not
            // a Collider, and Unity's == on a Collider also treats a destroyed collider as null,
            // so all three cases end in the error branch.
            UnityEngine.Collider so2 = Funcs.GetObj(L, 1) as UnityEngine.Collider;
            if (so2 == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                // Under the Lua C API lua_error raises the error that traceback prepared and does
                // not return, so the return 1 only completes the C# signature; every callback in
                // this class repeats this guard.
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, so2.enabled);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_enabled(System.IntPtr L)
        {
            UnityEngine.Collider so2 = Funcs.GetObj(L, 1) as UnityEngine.Collider;
            if (so2 == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // lua_toboolean follows Lua truthiness: nil, false or a missing argument 2 disable the
            // collider, while any other value, including 0 or an empty table, enables it.
            so2.enabled = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_attachedRigidbody(System.IntPtr L)
        {
            UnityEngine.Collider so2 = Funcs.GetObj(L, 1) as UnityEngine.Collider;
            if (so2 == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Unity's null comparison also sends a destroyed Rigidbody down this branch, which
            // hands addGameObject2Lua a null object with an empty type name instead of a wrapped
            // rigidbody.
            if (so2.attachedRigidbody == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                // The string is the Lua-side type name the rigidbody is wrapped under.
                LuaStatic.addGameObject2Lua(L, so2.attachedRigidbody, "Rigidbody");
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_isTrigger(System.IntPtr L)
        {
            UnityEngine.Collider so2 = Funcs.GetObj(L, 1) as UnityEngine.Collider;
            if (so2 == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, so2.isTrigger);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_isTrigger(System.IntPtr L)
        {
            UnityEngine.Collider so2 = Funcs.GetObj(L, 1) as UnityEngine.Collider;
            if (so2 == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Same truthiness rule as set_enabled: only nil and false turn the trigger flag off.
            so2.isTrigger = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_material(System.IntPtr L)
        {
            UnityEngine.Collider so2 = Funcs.GetObj(L, 1) as UnityEngine.Collider;
            if (so2 == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Unity's material getter returns this collider's own material instance, while
            // sharedMaterial below exposes the asset that colliders share.
            if (so2.material == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, so2.material, "PhysicMaterial");
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_material(System.IntPtr L)
        {
            UnityEngine.Collider so2 = Funcs.GetObj(L, 1) as UnityEngine.Collider;
            if (so2 == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // A nil argument 2 clears the material; any other value is cast straight to
            // PhysicMaterial, so argument 2 must resolve to one or the cast throws.
            if (!LuaDLL.lua_isnil(L, 2))
            {
                so2.material = (UnityEngine.PhysicMaterial)Funcs.GetObj(L, 2);
            }
            else
            {
                so2.material = null;
            }
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_sharedMaterial(System.IntPtr L)
        {
            UnityEngine.Collider so2 = Funcs.GetObj(L, 1) as UnityEngine.Collider;
            if (so2 == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (so2.sharedMaterial == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, so2.sharedMaterial, "PhysicMaterial");
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_sharedMaterial(System.IntPtr L)
        {
            UnityEngine.Collider so2 = Funcs.GetObj(L, 1) as UnityEngine.Collider;
            if (so2 == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Same nil-clears rule as set_material, applied to the shared material reference
            // instead of the per-collider instance.
            if (!LuaDLL.lua_isnil(L, 2))
            {
                so2.sharedMaterial = (UnityEngine.PhysicMaterial)Funcs.GetObj(L, 2);
            }
            else
            {
                so2.sharedMaterial = null;
            }
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_bounds(System.IntPtr L)
        {
            UnityEngine.Collider so2 = Funcs.GetObj(L, 1) as UnityEngine.Collider;
            if (so2 == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Bounds is a struct, so what is handed over is a snapshot taken now; later movement
            // of the collider does not change the value Lua holds.
            LuaStatic.addGameObject2Lua(L, so2.bounds, "Bounds");
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int ClosestPointOnBounds(System.IntPtr L)
        {
            UnityEngine.Collider so2 = Funcs.GetObj(L, 1) as UnityEngine.Collider;
            if (so2 == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Both locals are overwritten before use: the query point comes from
            // ReadVector3FromLua at stack index 2, and the result goes back through
            // WriteVector3ToLua as the single return value.
            UnityEngine.Vector3 arg0 = new UnityEngine.Vector3();
            UnityEngine.Vector3 val2 = new UnityEngine.Vector3();
            val2 = LuaStatic.ReadVector3FromLua(L, 2);
            arg0 = val2;
            UnityEngine.Vector3 rsv = so2.ClosestPointOnBounds(arg0);
            LuaStatic.WriteVector3ToLua(L, rsv);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_isnil(System.IntPtr L)
        {
            // get_isnil reads argument 1 as raw userdata instead of going through Funcs.GetObj, so
            // it can still answer for a wrapper whose collider has been destroyed.
            System.IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
            UnityEngine.Collider ret = null;
            object o = null;
            // An address missing from objs reports true; when present, Unity's == null reports
            // true for a destroyed collider even though objs still holds the managed reference.
            if (objs.TryGetValue(ptr.ToInt64(), out o))
            {
                ret = (UnityEngine.Collider)o;
                LuaDLL.lua_pushboolean(L, ret == null);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }

        public static void Register(System.IntPtr L)
        {
            // Builds the method table at the top of the stack; each push followed by
            // lua_setfield(L, -2, name) stores the function under that name and pops it, so only
            // the table remains.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, get_enabled);
            LuaDLL.lua_setfield(L, -2, "get_enabled");
            LuaDLL.lua_pushstdcallcfunction(L, set_enabled);
            LuaDLL.lua_setfield(L, -2, "set_enabled");
            LuaDLL.lua_pushstdcallcfunction(L, get_attachedRigidbody);
            LuaDLL.lua_setfield(L, -2, "get_attachedRigidbody");
            LuaDLL.lua_pushstdcallcfunction(L, get_isTrigger);
            LuaDLL.lua_setfield(L, -2, "get_isTrigger");
            LuaDLL.lua_pushstdcallcfunction(L, set_isTrigger);
            LuaDLL.lua_setfield(L, -2, "set_isTrigger");
            LuaDLL.lua_pushstdcallcfunction(L, get_material);
            LuaDLL.lua_setfield(L, -2, "get_material");
            LuaDLL.lua_pushstdcallcfunction(L, set_material);
            LuaDLL.lua_setfield(L, -2, "set_material");
            LuaDLL.lua_pushstdcallcfunction(L, get_sharedMaterial);
            LuaDLL.lua_setfield(L, -2, "get_sharedMaterial");
            LuaDLL.lua_pushstdcallcfunction(L, set_sharedMaterial);
            LuaDLL.lua_setfield(L, -2, "set_sharedMaterial");
            LuaDLL.lua_pushstdcallcfunction(L, get_bounds);
            LuaDLL.lua_setfield(L, -2, "get_bounds");
            LuaDLL.lua_pushstdcallcfunction(L, ClosestPointOnBounds);
            LuaDLL.lua_setfield(L, -2, "ClosestPointOnBounds");
            LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            // unbind maps to the shared LuaStatic.removeGameObjectFrameCache rather than to a
            // Collider-specific callback.
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");
            // The duplicate is consumed by setglobal, so mtCollider names the table while the
            // original stays on the stack for the next step.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtCollider");
            // A second, empty table gets __index set to the method table and is published as
            // mtpCollider; the final pop removes the method table so the stack ends as it began.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpCollider");
            LuaDLL.lua_pop(L, 1);// remove mt
        }

        public static void SetMtLink(System.IntPtr L)
        {
            // Sets mtpComponent as the metatable of mtCollider, so a name missing from the
            // Collider table is looked up through mtpComponent's __index; if mtpComponent is not
            // defined yet, lua_getglobal pushes nil and lua_setmetatable removes mtCollider's
            // metatable instead.
            LuaDLL.lua_getglobal(L, "mtCollider");
            LuaDLL.lua_getglobal(L, "mtpComponent");
            LuaDLL.lua_setmetatable(L, -2);
            // The stack is now mtCollider and a new table that receives name = "Collider" and __gc
            // = LuaStatic.GameObjectGC.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "Collider");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            // With mtCollider, the named table, a third new table and createcstable on the stack,
            // each lua_pushvalue(L, -4) reaches one slot lower, so createcstable receives
            // mtCollider, the named table and the third table in that order.
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            // lua_pcall pops the function and its three arguments and requests no results, so on
            // success the stack is back to mtCollider, the named table and the third table.
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // The third table becomes the metatable of the named table, which is published as the
            // global Collider; the last pop drops mtCollider and leaves the stack as it was on
            // entry.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "Collider");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
