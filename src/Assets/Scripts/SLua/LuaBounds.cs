/*
 * Exposes UnityEngine.Bounds, a value type, to Lua through static callbacks. Each callback takes
 * the Lua state, reads the receiver at stack index 1 and any arguments from index 2 on, and
 * returns how many results it pushed. Register builds the method table (global mtBounds) and a
 * proxy table (mtpBounds) whose __index points at it. SetMtLink reads mtBounds and mtpValueType by
 * name, so it must run after Register and after mtpValueType exists. Callbacks that take the
 * receiver work on an unboxed copy and store it back into the shared objs dictionary under the
 * userdata's address, so the stored value carries any change.
 */
using UnityEngine;
using System;
namespace LuaInterface
{
    public class LuaBounds
    {
        /// <summary>
        /// Same dictionary instance as LuaStatic.objs, keyed by the 64-bit address of a Lua
        /// userdata, so assignments made here are visible wherever LuaStatic.objs is read.
        /// </summary>
        public static readonly System.Collections.Generic.Dictionary<long, object> objs = LuaStatic.objs;
        public LuaBounds()
        {
        }
        /// <summary>
        /// Getter pattern: pushes the vector through WriteVector3ToLua and reports one result;
        /// nothing is written back because the copy was not changed.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_center(IntPtr L)
        {
            Bounds self = (Bounds)Funcs.GetObj(L, 1);
            LuaStatic.WriteVector3ToLua(L, self.center);
            return 1;
        }
        /// <summary>
        /// Setter pattern: takes the receiver at index 1 and the new vector at index 2, and pushes
        /// nothing, so it returns 0.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_center(IntPtr L)
        {
            // The cast unboxes a copy of the struct, so assigning to self.center alone would not
            // change the Bounds stored in objs.
            Bounds self = (Bounds)Funcs.GetObj(L, 1);
            Vector3 argv0;
            IntPtr userData;
            argv0 = default(Vector3);
            argv0 = LuaStatic.ReadVector3FromLua(L, 2);
            self.center= argv0;
            // The address of the userdata block at index 1, as an Int64, is the key under which
            // the changed copy replaces the old boxed Bounds.
            userData = LuaDLL.lua_touserdata(L, 1);
            objs[userData.ToInt64()]=self;
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_size(IntPtr L)
        {
            Bounds self = (Bounds)Funcs.GetObj(L, 1);
            LuaStatic.WriteVector3ToLua(L, self.size);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_size(IntPtr L)
        {
            Bounds self = (Bounds)Funcs.GetObj(L, 1);
            Vector3 argv0;
            IntPtr userData;
            argv0 = default(Vector3);
            argv0 = LuaStatic.ReadVector3FromLua(L, 2);
            // Size is twice the extents, so setting size (4,2,2) leaves the center in place and
            // gives extents (2,1,1).
            self.size= argv0;
            userData = LuaDLL.lua_touserdata(L, 1);
            objs[userData.ToInt64()]=self;
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_extents(IntPtr L)
        {
            Bounds self = (Bounds)Funcs.GetObj(L, 1);
            LuaStatic.WriteVector3ToLua(L, self.extents);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_extents(IntPtr L)
        {
            Bounds self = (Bounds)Funcs.GetObj(L, 1);
            Vector3 argv0;
            IntPtr userData;
            argv0 = default(Vector3);
            argv0 = LuaStatic.ReadVector3FromLua(L, 2);
            // With center at the origin, extents (1,1,1) make min (-1,-1,-1) and max (1,1,1).
            self.extents= argv0;
            userData = LuaDLL.lua_touserdata(L, 1);
            objs[userData.ToInt64()]=self;
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_min(IntPtr L)
        {
            Bounds self = (Bounds)Funcs.GetObj(L, 1);
            LuaStatic.WriteVector3ToLua(L, self.min);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_min(IntPtr L)
        {
            Bounds self = (Bounds)Funcs.GetObj(L, 1);
            Vector3 argv0;
            IntPtr userData;
            argv0 = default(Vector3);
            argv0 = LuaStatic.ReadVector3FromLua(L, 2);
            // Min is derived from center and extents, so assigning it recomputes both while the
            // max corner stays where it was.
            self.min= argv0;
            userData = LuaDLL.lua_touserdata(L, 1);
            objs[userData.ToInt64()]=self;
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_max(IntPtr L)
        {
            Bounds self = (Bounds)Funcs.GetObj(L, 1);
            LuaStatic.WriteVector3ToLua(L, self.max);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_max(IntPtr L)
        {
            Bounds self = (Bounds)Funcs.GetObj(L, 1);
            Vector3 argv0;
            IntPtr userData;
            argv0 = default(Vector3);
            argv0 = LuaStatic.ReadVector3FromLua(L, 2);
            self.max= argv0;
            userData = LuaDLL.lua_touserdata(L, 1);
            objs[userData.ToInt64()]=self;
            return 0;
        }
        /// <summary>
        /// Reads min from index 2 and max from index 3; min (0,0,0) and max (2,4,6) give center
        /// (1,2,3) and extents (1,2,3).
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int SetMinMax(IntPtr L)
        {
            Bounds self = (Bounds)Funcs.GetObj(L, 1);
            Vector3 argv0,argv2;
            IntPtr userData;
            argv0 = default(Vector3);
            argv0 = LuaStatic.ReadVector3FromLua(L, 2);
            argv2 = default(Vector3);
            argv2 = LuaStatic.ReadVector3FromLua(L, 3);
            self.SetMinMax(argv0,argv2);
            userData = LuaDLL.lua_touserdata(L, 1);
            objs[userData.ToInt64()]=self;
            return 0;
        }
        /// <summary>
        /// Point overload: grows the bounds just enough to include the vector at index 2.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int Encapsulate(IntPtr L)
        {
            Bounds self = (Bounds)Funcs.GetObj(L, 1);
            Vector3 argv0;
            IntPtr userData;
            argv0 = default(Vector3);
            argv0 = LuaStatic.ReadVector3FromLua(L, 2);
            self.Encapsulate(argv0);
            userData = LuaDLL.lua_touserdata(L, 1);
            objs[userData.ToInt64()]=self;
            return 0;
        }
        /// <summary>
        /// Bounds overload, registered under its own name because the Lua table holds one function
        /// per key. A nil argument becomes default(Bounds), a zero-size box at the origin, so the
        /// receiver grows to include the origin.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int Encapsulate_2(IntPtr L)
        {
            Bounds self = (Bounds)Funcs.GetObj(L, 1);
            Bounds argv0;
            IntPtr userData;
            argv0 = default(Bounds);
            if(!LuaDLL.lua_isnil(L,2))
            {
                argv0 = (Bounds)Funcs.GetObj(L, 2);
            }
            else
            {
                argv0 = default(Bounds);
            }
            self.Encapsulate(argv0);
            userData = LuaDLL.lua_touserdata(L, 1);
            objs[userData.ToInt64()]=self;
            return 0;
        }
        /// <summary>
        /// lua_tonumber gives a double, which is narrowed to float here. A non-numeric argument
        /// reads as 0, and expanding by 0 leaves the size unchanged.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int Expand(IntPtr L)
        {
            Bounds self = (Bounds)Funcs.GetObj(L, 1);
            float argv0 = 0;
            argv0 = (float)LuaDLL.lua_tonumber(L, 2);
            self.Expand(argv0);
            IntPtr userData = LuaDLL.lua_touserdata(L, 1);
            objs[userData.ToInt64()]=self;
            return 0;
        }
        /// <summary>
        /// Vector overload of Expand, registered as Expand_2, which grows each axis by the matching
        /// component of the vector at index 2.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int Expand_2(IntPtr L)
        {
            Bounds self = (Bounds)Funcs.GetObj(L, 1);
            Vector3 argv0;
            IntPtr userData;
            argv0 = default(Vector3);
            argv0 = LuaStatic.ReadVector3FromLua(L, 2);
            self.Expand(argv0);
            userData = LuaDLL.lua_touserdata(L, 1);
            objs[userData.ToInt64()]=self;
            return 0;
        }
        /// <summary>
        /// Pushes one boolean and returns 1. A nil second argument is tested as default(Bounds).
        /// The receiver is still written back to objs even though Intersects does not change it.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int Intersects(IntPtr L)
        {
            Bounds self = (Bounds)Funcs.GetObj(L, 1);
            Bounds argv0;
            bool argv1;
            IntPtr userData;
            argv0 = default(Bounds);
            if(!LuaDLL.lua_isnil(L,2))
            {
                argv0 = (Bounds)Funcs.GetObj(L, 2);
            }
            else
            {
                argv0 = default(Bounds);
            }
            argv1 = self.Intersects(argv0);
            LuaDLL.lua_pushboolean(L, argv1);
            userData = LuaDLL.lua_touserdata(L, 1);
            objs[userData.ToInt64()]=self;
            return 1;
        }
        /// <summary>
        /// Pushes whether the point at index 2 lies in the box and returns 1.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int Contains(IntPtr L)
        {
            Bounds self = (Bounds)Funcs.GetObj(L, 1);
            Vector3 argv0;
            bool argv2;
            IntPtr userData;
            argv0 = default(Vector3);
            argv0 = LuaStatic.ReadVector3FromLua(L, 2);
            argv2 = self.Contains(argv0);
            LuaDLL.lua_pushboolean(L, argv2);
            userData = LuaDLL.lua_touserdata(L, 1);
            objs[userData.ToInt64()]=self;
            return 1;
        }
        /// <summary>
        /// Pushes the squared distance from the point to the box, which is zero when the point is
        /// inside; the float result is widened to a Lua number.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int SqrDistance(IntPtr L)
        {
            Bounds self = (Bounds)Funcs.GetObj(L, 1);
            Vector3 argv0;
            float argv2;
            IntPtr userData;
            argv0 = default(Vector3);
            argv0 = LuaStatic.ReadVector3FromLua(L, 2);
            argv2 = self.SqrDistance(argv0);
            LuaDLL.lua_pushnumber(L, argv2);
            userData = LuaDLL.lua_touserdata(L, 1);
            objs[userData.ToInt64()]=self;
            return 1;
        }
        /// <summary>
        /// A nil argument is tested as default(Ray), whose origin and direction are both zero
        /// vectors.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int IntersectRay(IntPtr L)
        {
            Bounds self = (Bounds)Funcs.GetObj(L, 1);
            Ray argv0;
            bool argv1;
            IntPtr userData;
            argv0 = default(Ray);
            if(!LuaDLL.lua_isnil(L,2))
            {
                argv0 = (Ray)Funcs.GetObj(L, 2);
            }
            else
            {
                argv0 = default(Ray);
            }
            argv1 = self.IntersectRay(argv0);
            LuaDLL.lua_pushboolean(L, argv1);
            userData = LuaDLL.lua_touserdata(L, 1);
            objs[userData.ToInt64()]=self;
            return 1;
        }
        /// <summary>
        /// Installed as the __eq metamethod by SetMtLink. Either operand may be nil and then
        /// compares as default(Bounds), so two nils are equal. Nothing is written back because
        /// neither operand changes.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int __eq(IntPtr L)
        {
            Bounds a,b;
            bool c;
            a = default(Bounds);
            if(!LuaDLL.lua_isnil(L,1))
            {
                a = (Bounds)Funcs.GetObj(L, 1);
            }
            else
            {
                a = default(Bounds);
            }
            b = default(Bounds);
            if(!LuaDLL.lua_isnil(L,2))
            {
                b = (Bounds)Funcs.GetObj(L, 2);
            }
            else
            {
                b = default(Bounds);
            }
            c = a == b;
            LuaDLL.lua_pushboolean(L, c);
            return 1;
        }
        /// <summary>
        /// Uses the same nil handling as __eq. It sits in the method table under a plain name
        /// rather than in a metatable, so Lua's ~= never calls it and scripts must call it by name.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int op_Inequality(IntPtr L)
        {
            Bounds a,b;
            bool c;
            a = default(Bounds);
            if(!LuaDLL.lua_isnil(L,1))
            {
                a = (Bounds)Funcs.GetObj(L, 1);
            }
            else
            {
                a = default(Bounds);
            }
            b = default(Bounds);
            if(!LuaDLL.lua_isnil(L,2))
            {
                b = (Bounds)Funcs.GetObj(L, 2);
            }
            else
            {
                b = default(Bounds);
            }
            c = a != b;
            LuaDLL.lua_pushboolean(L, c);
            return 1;
        }
        /// <summary>
        /// Leaves the stack as it found it. The callback table is kept as global mtBounds and
        /// wrapped by a second table whose __index is that table, stored as mtpBounds; the final
        /// pop drops the callback table.
        /// </summary>
        public static void Register(IntPtr L)
        {
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, get_center);
            LuaDLL.lua_setfield(L, -2, "get_center");
            LuaDLL.lua_pushstdcallcfunction(L, set_center);
            LuaDLL.lua_setfield(L, -2, "set_center");
            LuaDLL.lua_pushstdcallcfunction(L, get_size);
            LuaDLL.lua_setfield(L, -2, "get_size");
            LuaDLL.lua_pushstdcallcfunction(L, set_size);
            LuaDLL.lua_setfield(L, -2, "set_size");
            LuaDLL.lua_pushstdcallcfunction(L, get_extents);
            LuaDLL.lua_setfield(L, -2, "get_extents");
            LuaDLL.lua_pushstdcallcfunction(L, set_extents);
            LuaDLL.lua_setfield(L, -2, "set_extents");
            LuaDLL.lua_pushstdcallcfunction(L, get_min);
            LuaDLL.lua_setfield(L, -2, "get_min");
            LuaDLL.lua_pushstdcallcfunction(L, set_min);
            LuaDLL.lua_setfield(L, -2, "set_min");
            LuaDLL.lua_pushstdcallcfunction(L, get_max);
            LuaDLL.lua_setfield(L, -2, "get_max");
            LuaDLL.lua_pushstdcallcfunction(L, set_max);
            LuaDLL.lua_setfield(L, -2, "set_max");
            LuaDLL.lua_pushstdcallcfunction(L, SetMinMax);
            LuaDLL.lua_setfield(L, -2, "SetMinMax");
            LuaDLL.lua_pushstdcallcfunction(L, Encapsulate);
            LuaDLL.lua_setfield(L, -2, "Encapsulate");
            LuaDLL.lua_pushstdcallcfunction(L, Encapsulate_2);
            LuaDLL.lua_setfield(L, -2, "Encapsulate_2");
            LuaDLL.lua_pushstdcallcfunction(L, Expand);
            LuaDLL.lua_setfield(L, -2, "Expand");
            LuaDLL.lua_pushstdcallcfunction(L, Expand_2);
            LuaDLL.lua_setfield(L, -2, "Expand_2");
            LuaDLL.lua_pushstdcallcfunction(L, Intersects);
            LuaDLL.lua_setfield(L, -2, "Intersects");
            LuaDLL.lua_pushstdcallcfunction(L, Contains);
            LuaDLL.lua_setfield(L, -2, "Contains");
            LuaDLL.lua_pushstdcallcfunction(L, SqrDistance);
            LuaDLL.lua_setfield(L, -2, "SqrDistance");
            LuaDLL.lua_pushstdcallcfunction(L, IntersectRay);
            LuaDLL.lua_setfield(L, -2, "IntersectRay");
            LuaDLL.lua_pushstdcallcfunction(L, op_Inequality);
            LuaDLL.lua_setfield(L, -2, "op_Inequality");
            // unbind maps to the shared removeGameObjectFrameCache callback rather than to a
            // Bounds-specific one.
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");
            // Duplicates the table so setglobal consumes the copy and the original stays on the
            // stack for the proxy step.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtBounds");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpBounds");
            LuaDLL.lua_pop(L, 1);
        }
        /// <summary>
        /// Gives mtBounds the metatable mtpValueType, so names missing from mtBounds are looked up
        /// through it. Then builds a table T holding name, __eq and __gc, plus an empty table C.
        /// </summary>
        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtBounds");
            LuaDLL.lua_getglobal(L, "mtpValueType");
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "Bounds");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, __eq);
            LuaDLL.lua_setfield(L, -2, "__eq");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            // Each push shifts the others down one slot, so the three pushvalue -4 calls copy
            // mtBounds, T and C in that order, and createcstable runs as f(mtBounds, T, C) with no
            // results kept.
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // Pops C and makes it the metatable of T. T becomes the global Bounds, and the final
            // pop drops mtBounds.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "Bounds");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
