/*
 * Exposes the fields and two methods of a UIDragObject component to Lua as C callbacks. Each
 * callback takes the component from stack slot 1. A getter pushes one value; a setter stores the
 * value found in slot 2. Register gathers the callbacks into a method table published as the
 * global mtUIDragObject, plus a proxy mtpUIDragObject whose __index points at that table.
 * SetMtLink needs Register and the MonoBehaviour globals to exist first: it chains the table to
 * mtpMonoBehaviour and builds the global UIDragObject class table through the Lua function
 * createcstable.
 */
using System;
using LuaInterface;   
using System.Collections.Generic; 

namespace LuaInterface
{
    public class LuaUIDragObject
    {
        /// <summary>
        /// Refers to the same dictionary instance as LuaStatic.objs rather than a copy, keyed by a
        /// userdata address as a 64-bit integer; get_isnil reads it to tell whether a Lua handle
        /// still maps to an object.
        /// </summary>
        public static readonly Dictionary<Int64, object> objs = LuaStatic.objs;

        /// <summary>
        /// The attribute lets ahead-of-time compiled builds call this static method from native Lua
        /// code; every callback here returns how many values it left for Lua, so getters return 1
        /// and setters 0.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_dragMovement(IntPtr L)
        {
            // Slot 1 is the Lua self argument; the as-cast turns a missing object or one of
            // another type into null, which is handled just below.
            UIDragObject self = Funcs.GetObj(L, 1) as UIDragObject;
            if (self == null)
            {
                // Builds a traceback labelled "nullobj call" and raises it as a Lua error, so the
                // member access below is never reached with a null reference.
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Vector3 is a struct, so Lua receives the current value, not a live link; changing it
            // in Lua does not move the component until set_dragMovement is called.
            LuaStatic.WriteVector3ToLua(L, self.dragMovement);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_dragMovement(IntPtr L)
        {
            UIDragObject self = Funcs.GetObj(L, 1) as UIDragObject;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            UnityEngine.Vector3 val = new UnityEngine.Vector3();
            // Slot 2 is the value argument of the (self, value) setter call.
            val = LuaStatic.ReadVector3FromLua(L, 2);

            // The whole struct is assigned, so all three components are replaced at once.
            self.dragMovement = val;
            return 0;
        }


        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_target(IntPtr L)
        {
            UIDragObject self = Funcs.GetObj(L, 1) as UIDragObject;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // A null target is still pushed through the same helper, with an empty type name, so
            // Lua always gets exactly one result; a real target is tagged "Transform".
            if (self.target == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else LuaStatic.addGameObject2Lua(L, self.target, "Transform");
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_target(IntPtr L)
        {
            UIDragObject self = Funcs.GetObj(L, 1) as UIDragObject;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // Nil clears the reference; any other value goes through Funcs.GetObj and a direct
            // cast, which throws InvalidCastException if slot 2 resolves to an object that is not
            // a Transform.
            if (!LuaDLL.lua_isnil(L, 2))
            {

                self.target = (UnityEngine.Transform)Funcs.GetObj(L, 2);


            }
            else
            {
                self.target = null;
            }
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_scrollMomentum(IntPtr L)
        {
            UIDragObject self = Funcs.GetObj(L, 1) as UIDragObject;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Same value-copy behaviour as get_dragMovement.
            LuaStatic.WriteVector3ToLua(L, self.scrollMomentum);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_scrollMomentum(IntPtr L)
        {
            UIDragObject self = Funcs.GetObj(L, 1) as UIDragObject;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            UnityEngine.Vector3 val = new UnityEngine.Vector3();
            val = LuaStatic.ReadVector3FromLua(L, 2);

            // Replaces the whole momentum vector; Lua cannot change one axis without reading and
            // writing all three.
            self.scrollMomentum = val;
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_restrictWithinPanel(IntPtr L)
        {
            UIDragObject self = Funcs.GetObj(L, 1) as UIDragObject;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // Pushed as a real Lua boolean, so Lua code can test it directly.
            LuaDLL.lua_pushboolean(L, self.restrictWithinPanel);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_restrictWithinPanel(IntPtr L)
        {
            UIDragObject self = Funcs.GetObj(L, 1) as UIDragObject;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // lua_toboolean follows Lua truth rules: only nil and false give false, so 0 or an
            // empty string from Lua turns the flag on, and a missing argument turns it off.
            self.restrictWithinPanel = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_contentRect(IntPtr L)
        {
            UIDragObject self = Funcs.GetObj(L, 1) as UIDragObject;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // Same pattern as get_target, but a present rect is tagged "UIRect".
            if (self.contentRect == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else LuaStatic.addGameObject2Lua(L, self.contentRect, "UIRect");
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_contentRect(IntPtr L)
        {
            UIDragObject self = Funcs.GetObj(L, 1) as UIDragObject;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            if (!LuaDLL.lua_isnil(L, 2))
            {

                // The direct cast throws InvalidCastException if slot 2 resolves to something that
                // is not a UIRect.
                self.contentRect = (UIRect)Funcs.GetObj(L, 2);


            }
            else
            {
                self.contentRect = null;
            }
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_dragEffect(IntPtr L)
        {
            UIDragObject self = Funcs.GetObj(L, 1) as UIDragObject;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The enum travels as its underlying integer, so Lua code must compare against the
            // numeric values of UIDragObject.DragEffect.
            LuaDLL.lua_pushinteger(L, (int)self.dragEffect);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_dragEffect(IntPtr L)
        {
            UIDragObject self = Funcs.GetObj(L, 1) as UIDragObject;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Any integer is cast without a range check, so a number that matches no enum member
            // is stored as is; under the standard Lua API a value that is neither a number nor a
            // numeric string reads as 0.
            self.dragEffect = (UIDragObject.DragEffect)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_momentumAmount(IntPtr L)
        {
            UIDragObject self = Funcs.GetObj(L, 1) as UIDragObject;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Pushed as a Lua number, which is a double.
            LuaDLL.lua_pushnumber(L, self.momentumAmount);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_momentumAmount(IntPtr L)
        {
            UIDragObject self = Funcs.GetObj(L, 1) as UIDragObject;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The double from Lua is narrowed to Single, so e.g. 0.1 is stored as the nearest
            // float and reads back as 0.100000001490116.
            self.momentumAmount = (Single)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int CancelMovement(IntPtr L)
        {
            UIDragObject self = Funcs.GetObj(L, 1) as UIDragObject;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // Forwards to the component's own method; nothing but self is read and nothing is
            // returned to Lua.
            self.CancelMovement();
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int CancelSpring(IntPtr L)
        {
            UIDragObject self = Funcs.GetObj(L, 1) as UIDragObject;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // Same shape as CancelMovement: self only, no results.
            self.CancelSpring();
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_isnil(IntPtr L)
        {
            // Uses the raw userdata address instead of Funcs.GetObj, so asking whether a handle is
            // nil never raises the "nullobj call" error.
            IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
            UIDragObject self = null;
            object o = null;
            // An address that is not in objs yields true; a found entry yields whether the typed
            // reference compares equal to null, so any == overload on UIDragObject applies.
            if (objs.TryGetValue(ptr.ToInt64(), out o))
            {
                self = (UIDragObject)o;
                LuaDLL.lua_pushboolean(L, self == null);
            }
            else LuaDLL.lua_pushboolean(L, true);
            return 1;
        }

        public static void Register(IntPtr L)
        {
            // The new method table sits at -1; each pushstdcallcfunction/setfield pair adds one
            // entry and pops the function, so the table stays at -1 throughout.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, get_dragMovement);
            LuaDLL.lua_setfield(L, -2, "get_dragMovement");
            LuaDLL.lua_pushstdcallcfunction(L, set_dragMovement);
            LuaDLL.lua_setfield(L, -2, "set_dragMovement");
            LuaDLL.lua_pushstdcallcfunction(L, get_target);
            LuaDLL.lua_setfield(L, -2, "get_target");
            LuaDLL.lua_pushstdcallcfunction(L, set_target);
            LuaDLL.lua_setfield(L, -2, "set_target");
            LuaDLL.lua_pushstdcallcfunction(L, get_scrollMomentum);
            LuaDLL.lua_setfield(L, -2, "get_scrollMomentum");
            LuaDLL.lua_pushstdcallcfunction(L, set_scrollMomentum);
            LuaDLL.lua_setfield(L, -2, "set_scrollMomentum");
            LuaDLL.lua_pushstdcallcfunction(L, get_restrictWithinPanel);
            LuaDLL.lua_setfield(L, -2, "get_restrictWithinPanel");
            LuaDLL.lua_pushstdcallcfunction(L, set_restrictWithinPanel);
            LuaDLL.lua_setfield(L, -2, "set_restrictWithinPanel");
            LuaDLL.lua_pushstdcallcfunction(L, get_contentRect);
            LuaDLL.lua_setfield(L, -2, "get_contentRect");
            LuaDLL.lua_pushstdcallcfunction(L, set_contentRect);
            LuaDLL.lua_setfield(L, -2, "set_contentRect");
            LuaDLL.lua_pushstdcallcfunction(L, get_dragEffect);
            LuaDLL.lua_setfield(L, -2, "get_dragEffect");
            LuaDLL.lua_pushstdcallcfunction(L, set_dragEffect);
            LuaDLL.lua_setfield(L, -2, "set_dragEffect");
            LuaDLL.lua_pushstdcallcfunction(L, get_momentumAmount);
            LuaDLL.lua_setfield(L, -2, "get_momentumAmount");
            LuaDLL.lua_pushstdcallcfunction(L, set_momentumAmount);
            LuaDLL.lua_setfield(L, -2, "set_momentumAmount");
            LuaDLL.lua_pushstdcallcfunction(L, CancelMovement);
            LuaDLL.lua_setfield(L, -2, "CancelMovement");
            LuaDLL.lua_pushstdcallcfunction(L, CancelSpring);
            LuaDLL.lua_setfield(L, -2, "CancelSpring");
            LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            // "unbind" is served by a LuaStatic callback rather than one of this class.
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");
            // The copy is consumed by setglobal, leaving the original on the stack for the proxy's
            // __index below.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtUIDragObject");
            // The proxy mtpUIDragObject holds only __index pointing at the method table; a table
            // that uses it as its metatable looks missing names up in mtUIDragObject.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpUIDragObject");
            // Pops the method table so Register leaves the stack as it found it.
            LuaDLL.lua_pop(L, 1);
        }

        public static void SetMtLink(IntPtr L)
        {
            // Needs the globals mtUIDragObject from Register and mtpMonoBehaviour; after
            // setmetatable only mtUIDragObject is on the stack, and names missing from it are
            // looked up through mtpMonoBehaviour.
            LuaDLL.lua_getglobal(L, "mtUIDragObject");
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            LuaDLL.lua_setmetatable(L, -2);

            // Class descriptor table with a "name" field and a __gc field set to
            // LuaStatic.GameObjectGC.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "UIDragObject");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");

            LuaDLL.lua_newtable(L);
            // Stack is [mt, desc, meta, createcstable]; each pushvalue(-4) reaches one slot
            // further because the previous push shifted the stack, so the copies are mt, desc and
            // meta in that order and pcall runs createcstable(mt, desc, meta) keeping no results.
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // Pops meta and makes it desc's metatable; setglobal then publishes desc as
            // UIDragObject, and the final pop removes mt, balancing the stack.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "UIDragObject");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
