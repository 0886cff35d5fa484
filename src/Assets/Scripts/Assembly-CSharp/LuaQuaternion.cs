/*
 * Lets Lua scripts create, read and change UnityEngine.Quaternion values that are held on the C#
 * side as boxed entries in the shared LuaStatic.objs dictionary. Each entry is keyed by the
 * address of the Lua userdata that stands for it. Every callback follows the Lua C-function
 * contract: it reads its arguments from stack slots 1, 2 and so on, pushes its results, and
 * returns how many values it pushed. Instance methods fetch slot 1 through Funcs.GetObj and work
 * on an unboxed copy. When they change that copy, they store it back under the same userdata key.
 * Static methods build a new Quaternion and pass it to LuaStatic.addGameObject2Lua to be pushed,
 * and Register must run before SetMtLink because SetMtLink reads the mtQuaternion global that
 * Register creates.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace LuaInterface
{
    public class LuaQuaternion
    {
        /// <summary>
        /// This is the same dictionary object as LuaStatic.objs, not a copy, so writes made here
        /// are seen by Quaternion_mul and by LuaStatic. Keys are userdata addresses from
        /// lua_touserdata converted with ToInt64, and values are boxed structs.
        /// </summary>
        public static readonly Dictionary<long, System.Object> objs = LuaStatic.objs;
        /// <summary>
        /// Pushes a new userdata for Quaternion.identity, which is (0, 0, 0, 1), under the fixed
        /// type name "Quaternion". Returning 1 tells Lua that one value was pushed.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_identity(System.IntPtr L)
        {
            LuaStatic.addGameObject2Lua(L, UnityEngine.Quaternion.identity, "Quaternion");
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_eulerAngles(System.IntPtr L)
        {
            // Quaternion is a struct, so this cast unboxes a copy. A getter only reads it, so no
            // write-back is needed.
            UnityEngine.Quaternion self_object = (UnityEngine.Quaternion)Funcs.GetObj(L, 1);
            // The angles are in degrees and go back as whatever WriteVector3ToLua pushes, counted
            // as one result. For example, a value built with AngleAxis(90, (0, 1, 0)) reads back
            // as about (0, 90, 0).
            LuaStatic.WriteVector3ToLua(L, self_object.eulerAngles);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_eulerAngles(System.IntPtr L)
        {
            // Every mutator here follows the same pattern: unbox a copy, change it, then overwrite
            // objs at the userdata key. Edits to the local copy never touch the boxed value in
            // objs, so without the write-back the change would be lost.
            UnityEngine.Quaternion self_object = (UnityEngine.Quaternion)Funcs.GetObj(L, 1);
            var p = new UnityEngine.Vector3();
            {
                p = LuaStatic.ReadVector3FromLua(L, 2);
            }
            // Unity recomputes all four components from the angles. For p = (0, 90, 0), the stored
            // value becomes about (0, 0.7071, 0, 0.7071).
            self_object.eulerAngles = p;
            // Slot 1 must be the userdata itself, because its address is the key. Quaternion_mul
            // looks up the same key.
            IntPtr luaIndex_0 = LuaDLL.lua_touserdata(L, 1);
            // A setter pushes nothing, so it returns 0.
            objs[luaIndex_0.ToInt64()] = self_object;
            return 0;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_x(System.IntPtr L)
        {
            UnityEngine.Quaternion self_object = (UnityEngine.Quaternion)Funcs.GetObj(L, 1);
            LuaDLL.lua_pushnumber(L, self_object.x);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_x(System.IntPtr L)
        {
            UnityEngine.Quaternion self_object = (UnityEngine.Quaternion)Funcs.GetObj(L, 1);
            // lua_tonumber gives 0 for a value that cannot be converted to a number, so a missing
            // or non-numeric argument sets x to 0 instead of raising an error. Nothing normalises
            // the result, so changing one component generally leaves a quaternion that is not of
            // unit length.
            self_object.x = (float)LuaDLL.lua_tonumber(L, 2);
            IntPtr luaIndex_0 = LuaDLL.lua_touserdata(L, 1);
            objs[luaIndex_0.ToInt64()] = self_object;
            return 0;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_y(System.IntPtr L)
        {
            UnityEngine.Quaternion self_object = (UnityEngine.Quaternion)Funcs.GetObj(L, 1);
            LuaDLL.lua_pushnumber(L, self_object.y);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_y(System.IntPtr L)
        {
            UnityEngine.Quaternion self_object = (UnityEngine.Quaternion)Funcs.GetObj(L, 1);
            self_object.y = (float)LuaDLL.lua_tonumber(L, 2);
            IntPtr luaIndex_0 = LuaDLL.lua_touserdata(L, 1);
            objs[luaIndex_0.ToInt64()] = self_object;
            return 0;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_z(System.IntPtr L)
        {
            UnityEngine.Quaternion self_object = (UnityEngine.Quaternion)Funcs.GetObj(L, 1);
            LuaDLL.lua_pushnumber(L, self_object.z);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_z(System.IntPtr L)
        {
            UnityEngine.Quaternion self_object = (UnityEngine.Quaternion)Funcs.GetObj(L, 1);
            self_object.z = (float)LuaDLL.lua_tonumber(L, 2);
            IntPtr luaIndex_0 = LuaDLL.lua_touserdata(L, 1);
            objs[luaIndex_0.ToInt64()] = self_object;
            return 0;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_w(System.IntPtr L)
        {
            UnityEngine.Quaternion self_object = (UnityEngine.Quaternion)Funcs.GetObj(L, 1);
            LuaDLL.lua_pushnumber(L, self_object.w);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_w(System.IntPtr L)
        {
            UnityEngine.Quaternion self_object = (UnityEngine.Quaternion)Funcs.GetObj(L, 1);
            // Same pattern as set_x. For example, setting w to 0 on identity leaves (0, 0, 0, 0).
            self_object.w = (float)LuaDLL.lua_tonumber(L, 2);
            IntPtr luaIndex_0 = LuaDLL.lua_touserdata(L, 1);
            objs[luaIndex_0.ToInt64()] = self_object;
            return 0;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int Set(System.IntPtr L)
        {
            // Reads x, y, z and w from slots 2 to 5, and any missing one becomes 0. So Set(q, 0,
            // 0, 0) called without w stores the zero quaternion, not identity.
            UnityEngine.Quaternion self_object = (UnityEngine.Quaternion)Funcs.GetObj(L, 1);
            float new_x_0 = 0.0f;
            new_x_0 = (float)LuaDLL.lua_tonumber(L, 2);
            float new_y_1 = 0.0f;
            new_y_1 = (float)LuaDLL.lua_tonumber(L, 3);
            float new_z_2 = 0.0f;
            new_z_2 = (float)LuaDLL.lua_tonumber(L, 4);
            float new_w_3 = 0.0f;
            new_w_3 = (float)LuaDLL.lua_tonumber(L, 5);
            self_object.Set(new_x_0, new_y_1, new_z_2, new_w_3);
            IntPtr luaIndex_0 = LuaDLL.lua_touserdata(L, 1);
            objs[luaIndex_0.ToInt64()] = self_object;
            return 0;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int SetFromToRotation(System.IntPtr L)
        {
            // Reads two directions from slots 2 and 3 and replaces the stored value with the
            // rotation that turns the first into the second. For example, from (1, 0, 0) to (0, 1,
            // 0) gives 90° about z, which is about (0, 0, 0.7071, 0.7071).
            UnityEngine.Quaternion self_object = (UnityEngine.Quaternion)Funcs.GetObj(L, 1);
            UnityEngine.Vector3 fromDirection_0 = new UnityEngine.Vector3();
            {
                UnityEngine.Vector3 arg1 = new UnityEngine.Vector3();
                arg1 = LuaStatic.ReadVector3FromLua(L, 2);
                fromDirection_0 = arg1;
            }
            UnityEngine.Vector3 toDirection_1 = new UnityEngine.Vector3();
            {
                UnityEngine.Vector3 arg1 = new UnityEngine.Vector3();
                arg1 = LuaStatic.ReadVector3FromLua(L, 3);
                toDirection_1 = arg1;
            }
            self_object.SetFromToRotation(fromDirection_0, toDirection_1);
            IntPtr luaIndex_0 = LuaDLL.lua_touserdata(L, 1);
            objs[luaIndex_0.ToInt64()] = self_object;
            return 0;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int SetLookRotation(System.IntPtr L)
        {
            UnityEngine.Quaternion self_object = (UnityEngine.Quaternion)Funcs.GetObj(L, 1);
            UnityEngine.Vector3 view_0 = new UnityEngine.Vector3();
            {
                UnityEngine.Vector3 arg1 = new UnityEngine.Vector3();
                arg1 = LuaStatic.ReadVector3FromLua(L, 2);
                view_0 = arg1;
            }
            // This one-argument form uses Unity's default up vector. SetLookRotationEx is the same
            // call with an explicit up vector taken from slot 3.
            self_object.SetLookRotation(view_0);
            IntPtr luaIndex_0 = LuaDLL.lua_touserdata(L, 1);
            objs[luaIndex_0.ToInt64()] = self_object;
            return 0;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int SetLookRotationEx(System.IntPtr L)
        {
            UnityEngine.Quaternion self_object = (UnityEngine.Quaternion)Funcs.GetObj(L, 1);
            UnityEngine.Vector3 view_0 = new UnityEngine.Vector3();
            {
                UnityEngine.Vector3 arg1 = new UnityEngine.Vector3();
                arg1 = LuaStatic.ReadVector3FromLua(L, 2);
                view_0 = arg1;
            }
            UnityEngine.Vector3 up_1 = new UnityEngine.Vector3();
            {
                UnityEngine.Vector3 arg1 = new UnityEngine.Vector3();
                arg1 = LuaStatic.ReadVector3FromLua(L, 3);
                up_1 = arg1;
            }
            self_object.SetLookRotation(view_0, up_1);
            IntPtr luaIndex_0 = LuaDLL.lua_touserdata(L, 1);
            objs[luaIndex_0.ToInt64()] = self_object;
            return 0;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int ToString(System.IntPtr L)
        {
            UnityEngine.Quaternion self_object = (UnityEngine.Quaternion)Funcs.GetObj(L, 1);
            // Formats the value with Unity's Quaternion.ToString and pushes the text as a single
            // Lua string.
            var result = self_object.ToString();
            LuaDLL.lua_pushstring(L, result);
            IntPtr luaIndex_0 = LuaDLL.lua_touserdata(L, 1);
            objs[luaIndex_0.ToInt64()] = self_object;
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int Angle(System.IntPtr L)
        {
            // A nil in slot 1 or 2 becomes default(Quaternion), which is (0, 0, 0, 0), not
            // identity. Any other value goes through Funcs.GetObj and must unbox to a Quaternion.
            // Dot, Inverse, Lerp, RotateTowards and Slerp handle their quaternion arguments the
            // same way.
            UnityEngine.Quaternion a_0 = new UnityEngine.Quaternion();
            if (!LuaDLL.lua_isnil(L, 1))
            {
                a_0 = (UnityEngine.Quaternion)Funcs.GetObj(L, 1);
            }
            else
            {
                a_0 = new UnityEngine.Quaternion();
            }
            UnityEngine.Quaternion b_1 = new UnityEngine.Quaternion();
            if (!LuaDLL.lua_isnil(L, 2))
            {
                b_1 = (UnityEngine.Quaternion)Funcs.GetObj(L, 2);
            }
            else
            {
                b_1 = new UnityEngine.Quaternion();
            }
            // The angle is in degrees and is pushed as a plain number, not a userdata. For
            // identity against AngleAxis(90, (0, 1, 0)), the result is 90.
            float result = UnityEngine.Quaternion.Angle(a_0, b_1);
            LuaDLL.lua_pushnumber(L, result);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int AngleAxis(System.IntPtr L)
        {
            float angle_0 = 0.0f;
            // The angle in slot 1 is in degrees and the axis in slot 2 is a Vector3. AngleAxis(90,
            // (0, 0, 1)) gives about (0, 0, 0.7071, 0.7071), which is the sine and cosine of 45°.
            angle_0 = (float)LuaDLL.lua_tonumber(L, 1);
            UnityEngine.Vector3 axis_1 = new UnityEngine.Vector3();
            {
                UnityEngine.Vector3 arg1 = new UnityEngine.Vector3();
                arg1 = LuaStatic.ReadVector3FromLua(L, 2);
                axis_1 = arg1;
            }
            UnityEngine.Quaternion result = UnityEngine.Quaternion.AngleAxis(angle_0, axis_1);
            // The default name for the pushed object is the struct's type name, "Quaternion". A
            // string in the slot after the last real argument overrides it. Every static factory
            // here reads that optional slot except Quaternion.
            string newGameObjectName = result.GetType().Name;
            // lua_isstring is also true for numbers, so a number in this slot becomes the name in
            // its string form.
            if (LuaDLL.lua_isstring(L, 3))
                newGameObjectName = LuaDLL.lua_tostring(L, 3);
            LuaStatic.addGameObject2Lua(L, result, newGameObjectName);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int Dot(System.IntPtr L)
        {
            UnityEngine.Quaternion a_0 = new UnityEngine.Quaternion();
            if (!LuaDLL.lua_isnil(L, 1))
            {
                a_0 = (UnityEngine.Quaternion)Funcs.GetObj(L, 1);
            }
            else
            {
                a_0 = new UnityEngine.Quaternion();
            }
            UnityEngine.Quaternion b_1 = new UnityEngine.Quaternion();
            if (!LuaDLL.lua_isnil(L, 2))
            {
                b_1 = (UnityEngine.Quaternion)Funcs.GetObj(L, 2);
            }
            else
            {
                b_1 = new UnityEngine.Quaternion();
            }
            // Pushes the four-component dot product as a number. Identity with itself gives 1, and
            // a nil argument, which becomes the zero quaternion, gives 0.
            float result = UnityEngine.Quaternion.Dot(a_0, b_1);
            LuaDLL.lua_pushnumber(L, result);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int Euler(System.IntPtr L)
        {
            UnityEngine.Vector3 euler_0 = new UnityEngine.Vector3();
            {
                UnityEngine.Vector3 arg1 = new UnityEngine.Vector3();
                arg1 = LuaStatic.ReadVector3FromLua(L, 1);
                euler_0 = arg1;
            }
            // The input is in degrees as (x, y, z). Euler((0, 90, 0)) is about (0, 0.7071, 0,
            // 0.7071), the same as AngleAxis(90, (0, 1, 0)).
            UnityEngine.Quaternion result = UnityEngine.Quaternion.Euler(euler_0);
            string newGameObjectName = result.GetType().Name;
            if (LuaDLL.lua_isstring(L, 2))
                newGameObjectName = LuaDLL.lua_tostring(L, 2);
            LuaStatic.addGameObject2Lua(L, result, newGameObjectName);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int FromToRotation(System.IntPtr L)
        {
            UnityEngine.Vector3 fromDirection_0 = new UnityEngine.Vector3();
            {
                UnityEngine.Vector3 arg1 = new UnityEngine.Vector3();
                arg1 = LuaStatic.ReadVector3FromLua(L, 1);
                fromDirection_0 = arg1;
            }
            UnityEngine.Vector3 toDirection_1 = new UnityEngine.Vector3();
            {
                UnityEngine.Vector3 arg2 = new UnityEngine.Vector3();
                arg2 = LuaStatic.ReadVector3FromLua(L, 2);
                toDirection_1 = arg2;
            }
            // This is the static form of SetFromToRotation. With no self argument, the directions
            // start at slot 1 and the optional name moves to slot 3.
            UnityEngine.Quaternion result = UnityEngine.Quaternion.FromToRotation(fromDirection_0, toDirection_1);
            string newGameObjectName = result.GetType().Name;
            if (LuaDLL.lua_isstring(L, 3))
                newGameObjectName = LuaDLL.lua_tostring(L, 3);
            LuaStatic.addGameObject2Lua(L, result, newGameObjectName);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int Inverse(System.IntPtr L)
        {
            UnityEngine.Quaternion rotation_0 = new UnityEngine.Quaternion();
            if (!LuaDLL.lua_isnil(L, 1))
            {
                rotation_0 = (UnityEngine.Quaternion)Funcs.GetObj(L, 1);
            }
            else
            {
                rotation_0 = new UnityEngine.Quaternion();
            }
            // For a unit quaternion the inverse negates x, y and z. For example, (0, 0, 0.7071,
            // 0.7071) becomes (0, 0, -0.7071, 0.7071).
            UnityEngine.Quaternion result = UnityEngine.Quaternion.Inverse(rotation_0);
            string newGameObjectName = result.GetType().Name;
            if (LuaDLL.lua_isstring(L, 2))
                newGameObjectName = LuaDLL.lua_tostring(L, 2);
            LuaStatic.addGameObject2Lua(L, result, newGameObjectName);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int Lerp(System.IntPtr L)
        {
            UnityEngine.Quaternion a_0 = new UnityEngine.Quaternion();
            if (!LuaDLL.lua_isnil(L, 1))
            {
                a_0 = (UnityEngine.Quaternion)Funcs.GetObj(L, 1);
            }
            else
            {
                a_0 = new UnityEngine.Quaternion();
            }
            UnityEngine.Quaternion b_1 = new UnityEngine.Quaternion();
            if (!LuaDLL.lua_isnil(L, 2))
            {
                b_1 = (UnityEngine.Quaternion)Funcs.GetObj(L, 2);
            }
            else
            {
                b_1 = new UnityEngine.Quaternion();
            }
            float t_2 = 0.0f;
            // t comes from slot 3 and is 0 when absent, which gives a result at a. Unity clamps t
            // to the range [0, 1].
            t_2 = (float)LuaDLL.lua_tonumber(L, 3);
            UnityEngine.Quaternion result = UnityEngine.Quaternion.Lerp(a_0, b_1, t_2);
            string newGameObjectName = result.GetType().Name;
            if (LuaDLL.lua_isstring(L, 4))
                newGameObjectName = LuaDLL.lua_tostring(L, 4);
            LuaStatic.addGameObject2Lua(L, result, newGameObjectName);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int LookRotation(System.IntPtr L)
        {
            UnityEngine.Vector3 forward_0 = new UnityEngine.Vector3();
            {
                UnityEngine.Vector3 arg1 = new UnityEngine.Vector3();
                arg1 = LuaStatic.ReadVector3FromLua(L, 1);
                forward_0 = arg1;
            }
            // Slot 1 is the forward direction and the optional name is in slot 2. LookRotation((1,
            // 0, 0)) yields 90° about y.
            UnityEngine.Quaternion result = UnityEngine.Quaternion.LookRotation(forward_0);
            string newGameObjectName = result.GetType().Name;
            if (LuaDLL.lua_isstring(L, 2))
                newGameObjectName = LuaDLL.lua_tostring(L, 2);
            LuaStatic.addGameObject2Lua(L, result, newGameObjectName);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int LookRotationEx(System.IntPtr L)
        {
            UnityEngine.Vector3 forward_0 = new UnityEngine.Vector3();
            {
                UnityEngine.Vector3 arg1 = new UnityEngine.Vector3();
                arg1 = LuaStatic.ReadVector3FromLua(L, 1);
                forward_0 = arg1;
            }
            UnityEngine.Vector3 upwards_1 = new UnityEngine.Vector3();
            {
                UnityEngine.Vector3 arg2 = new UnityEngine.Vector3();
                arg2 = LuaStatic.ReadVector3FromLua(L, 2);
                upwards_1 = arg2;
            }
            // This is the two-vector overload: the upwards vector comes from slot 2 and the
            // optional name from slot 3.
            UnityEngine.Quaternion result = UnityEngine.Quaternion.LookRotation(forward_0, upwards_1);
            string newGameObjectName = result.GetType().Name;
            if (LuaDLL.lua_isstring(L, 3))
                newGameObjectName = LuaDLL.lua_tostring(L, 3);
            LuaStatic.addGameObject2Lua(L, result, newGameObjectName);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int RotateTowards(System.IntPtr L)
        {
            UnityEngine.Quaternion from_0 = new UnityEngine.Quaternion();
            if (!LuaDLL.lua_isnil(L, 1))
            {
                from_0 = (UnityEngine.Quaternion)Funcs.GetObj(L, 1);
            }
            else
            {
                from_0 = new UnityEngine.Quaternion();
            }
            UnityEngine.Quaternion to_1 = new UnityEngine.Quaternion();
            if (!LuaDLL.lua_isnil(L, 2))
            {
                to_1 = (UnityEngine.Quaternion)Funcs.GetObj(L, 2);
            }
            else
            {
                to_1 = new UnityEngine.Quaternion();
            }
            float maxDegreesDelta_2 = 0.0f;
            maxDegreesDelta_2 = (float)LuaDLL.lua_tonumber(L, 3);
            // Moves from from_0 toward to_1 by at most maxDegreesDelta degrees. From identity
            // toward AngleAxis(90, (0, 1, 0)) with a delta of 30, the result is 30° about y.
            UnityEngine.Quaternion result = UnityEngine.Quaternion.RotateTowards(from_0, to_1, maxDegreesDelta_2);
            string newGameObjectName = result.GetType().Name;
            if (LuaDLL.lua_isstring(L, 4))
                newGameObjectName = LuaDLL.lua_tostring(L, 4);
            LuaStatic.addGameObject2Lua(L, result, newGameObjectName);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int Slerp(System.IntPtr L)
        {
            UnityEngine.Quaternion a_0 = new UnityEngine.Quaternion();
            if (!LuaDLL.lua_isnil(L, 1))
            {
                a_0 = (UnityEngine.Quaternion)Funcs.GetObj(L, 1);
            }
            else
            {
                a_0 = new UnityEngine.Quaternion();
            }
            UnityEngine.Quaternion b_1 = new UnityEngine.Quaternion();
            if (!LuaDLL.lua_isnil(L, 2))
            {
                b_1 = (UnityEngine.Quaternion)Funcs.GetObj(L, 2);
            }
            else
            {
                b_1 = new UnityEngine.Quaternion();
            }
            float t_2 = 0.0f;
            t_2 = (float)LuaDLL.lua_tonumber(L, 3);
            // Slerp between identity and AngleAxis(90, (0, 1, 0)) at t = 0.5 gives 45° about y,
            // which is about (0, 0.3827, 0, 0.9239).
            UnityEngine.Quaternion result = UnityEngine.Quaternion.Slerp(a_0, b_1, t_2);
            string newGameObjectName = result.GetType().Name;
            if (LuaDLL.lua_isstring(L, 4))
                newGameObjectName = LuaDLL.lua_tostring(L, 4);
            LuaStatic.addGameObject2Lua(L, result, newGameObjectName);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int Quaternion(System.IntPtr L)
        {
            float x_0 = 0.0f;
            // The components are stored exactly as given, with no normalisation, so Quaternion(0,
            // 0, 0, 2) stores a non-unit value. Any missing argument reads as 0.
            x_0 = (float)LuaDLL.lua_tonumber(L, 1);
            float y_1 = 0.0f;
            y_1 = (float)LuaDLL.lua_tonumber(L, 2);
            float z_2 = 0.0f;
            z_2 = (float)LuaDLL.lua_tonumber(L, 3);
            float w_3 = 0.0f;
            w_3 = (float)LuaDLL.lua_tonumber(L, 4);
            UnityEngine.Quaternion result = new UnityEngine.Quaternion(x_0, y_1, z_2, w_3);
            // The name is fixed, and no name argument is read.
            LuaStatic.addGameObject2Lua(L, result, "Quaternion");
            return 1;
        }
        public static void Register(System.IntPtr L)
        {
            // Builds one table holding all callbacks under the names Lua code uses. Each push and
            // setfield pair leaves only the table on the stack, so index -2 always points to it
            // while the next function sits on top.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_identity));
            LuaDLL.lua_setfield(L, -2, "get_identity");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_eulerAngles));
            LuaDLL.lua_setfield(L, -2, "get_eulerAngles");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_eulerAngles));
            LuaDLL.lua_setfield(L, -2, "set_eulerAngles");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_x));
            LuaDLL.lua_setfield(L, -2, "get_x");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_x));
            LuaDLL.lua_setfield(L, -2, "set_x");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_y));
            LuaDLL.lua_setfield(L, -2, "get_y");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_y));
            LuaDLL.lua_setfield(L, -2, "set_y");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_z));
            LuaDLL.lua_setfield(L, -2, "get_z");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_z));
            LuaDLL.lua_setfield(L, -2, "set_z");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_w));
            LuaDLL.lua_setfield(L, -2, "get_w");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_w));
            LuaDLL.lua_setfield(L, -2, "set_w");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(Set));
            LuaDLL.lua_setfield(L, -2, "Set");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(SetFromToRotation));
            LuaDLL.lua_setfield(L, -2, "SetFromToRotation");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(SetLookRotation));
            LuaDLL.lua_setfield(L, -2, "SetLookRotation");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(SetLookRotationEx));
            LuaDLL.lua_setfield(L, -2, "SetLookRotationEx");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(ToString));
            LuaDLL.lua_setfield(L, -2, "ToString");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(Angle));
            LuaDLL.lua_setfield(L, -2, "Angle");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(AngleAxis));
            LuaDLL.lua_setfield(L, -2, "AngleAxis");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(Dot));
            LuaDLL.lua_setfield(L, -2, "Dot");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(Euler));
            LuaDLL.lua_setfield(L, -2, "Euler");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(FromToRotation));
            LuaDLL.lua_setfield(L, -2, "FromToRotation");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(Inverse));
            LuaDLL.lua_setfield(L, -2, "Inverse");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(Lerp));
            LuaDLL.lua_setfield(L, -2, "Lerp");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LookRotation));
            LuaDLL.lua_setfield(L, -2, "LookRotation");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LookRotationEx));
            LuaDLL.lua_setfield(L, -2, "LookRotationEx");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(RotateTowards));
            LuaDLL.lua_setfield(L, -2, "RotateTowards");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(Slerp));
            LuaDLL.lua_setfield(L, -2, "Slerp");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(Quaternion));
            LuaDLL.lua_setfield(L, -2, "Quaternion");
            // "unbind" is served by LuaStatic.removeGameObjectFrameCache, not by a method of this
            // class.
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
            // Duplicates the table so one copy survives the pop done by setglobal. Afterwards the
            // stack holds just the table, which is now also the global mtQuaternion.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtQuaternion");
            // Creates a second table, published as mtpQuaternion, whose __index is mtQuaternion.
            // Any value that uses mtpQuaternion as its metatable resolves names such as get_x
            // through the first table.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpQuaternion");
            // Pops the remaining copy of mtQuaternion, so the stack is as it was on entry.
            LuaDLL.lua_pop(L, 1);
        }
        public static void SetMtLink(System.IntPtr L)
        {
            //table mtQuaternion
            LuaDLL.lua_getglobal(L, "mtQuaternion");
            // Stack is now [mtQuaternion, mtpValueType]. The next call pops mtpValueType and
            // attaches it, leaving only mtQuaternion on the stack.
            LuaDLL.lua_getglobal(L, "mtpValueType");
            LuaDLL.lua_setmetatable(L, -2);
            //setmetatable(mtQuaternion, mtpValueType)
            LuaDLL.lua_newtable(L);
            // Stack is [mtQuaternion, mt], and mt is the new table on top.
            LuaDLL.lua_pushstring(L, "Quaternion");
            LuaDLL.lua_setfield(L, -2, "name");
            //mt.name = "Quaternion"
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(Quaternion_mul));
            // With this, Lua code can write q1 * q2 or q * vectorTable. Slot 1 must be the
            // quaternion, so an expression with the vector on the left fails the first check in
            // Quaternion_mul.
            LuaDLL.lua_setfield(L, -2, "__mul");
            //mt.__mul = Quaternion_mul
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.GameObjectGC));
            // Collection of each userdata that has this metatable is handed to
            // LuaStatic.GameObjectGC.
            LuaDLL.lua_setfield(L, -2, "__gc");
            //mt.__gc = __gc
            //for users data
            LuaDLL.lua_newtable(L);
            // create usertable of mt
            LuaDLL.lua_getglobal(L, "createcstable");
            // Each pushvalue(-4) copies the next of the three tables that sit beneath
            // createcstable. As a result the call receives (mtQuaternion, mt, usertable) in that
            // order.
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            // Calls createcstable with three arguments and no results. The stack returns to
            // [mtQuaternion, mt, usertable].
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // Pops usertable and makes it the metatable of mt.
            LuaDLL.lua_setmetatable(L, -2);
            // Pops mt and publishes it as the global Quaternion. Only mtQuaternion is left, and
            // the following pop removes it.
            LuaDLL.lua_setglobal(L, "Quaternion");
            //create a global cs table so user who use this lib can't destroy it
            LuaDLL.lua_pop(L, 1);
        }
        /// <summary>
        /// Backs the __mul metamethod. Slot 1 must be a userdata with an entry in objs. Slot 2 may
        /// be another registered quaternion, which yields their product as a new userdata, or a
        /// table read as a Vector3, which yields the rotated vector. Any managed exception, such as
        /// an InvalidCastException when a stored value is not a Quaternion, becomes a Lua error
        /// carrying the exception text.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int Quaternion_mul(System.IntPtr L)
        {
            try
            {
                // The userdata address is the objs key. A value with no entry under that key takes
                // the error branch.
                IntPtr quatPtr0 = LuaDLL.lua_touserdata(L, 1);
                UnityEngine.Quaternion quat0;
                object obj0 = null;
                if (objs.TryGetValue(quatPtr0.ToInt64(), out obj0))
                {
                    quat0 = (UnityEngine.Quaternion)obj0;
                }
                else
                {
                    LuaStatic.traceback(L, "Quaternion_mul #1 must be Quaternion");
                    LuaDLL.lua_error(L);
                    return 1;
                }
                // Userdata is tested before table, so a quaternion operand is never read as a
                // vector.
                if (LuaDLL.lua_isuserdata(L, 2))
                {
                    IntPtr quatPtr1 = LuaDLL.lua_touserdata(L, 2);
                    UnityEngine.Quaternion quat1;
                    object obj1 = null;
                    if (objs.TryGetValue(quatPtr1.ToInt64(), out obj1))
                    {
                        quat1 = (UnityEngine.Quaternion)obj1;
                        // Unity's product applies quat1 first and then quat0. For example,
                        // AngleAxis(90, (0, 0, 1)) times itself gives 180° about z.
                        UnityEngine.Quaternion quat2 = quat0 * quat1;
                        LuaStatic.addGameObject2Lua(L, quat2, "Quaternion");
                    }
                    else
                    {
                        LuaStatic.traceback(L, "Quaternion_mul #2 must be Quaternion or table");
                        LuaDLL.lua_error(L);
                    }
                    return 1;
                }
                else if (LuaDLL.lua_istable(L, 2))
                {
                    // The table is read as a Vector3 and rotated. AngleAxis(90, (0, 0, 1)) * (1,
                    // 0, 0) gives about (0, 1, 0), which is returned through WriteVector3ToLua
                    // rather than as a userdata.
                    UnityEngine.Vector3 v30 = LuaStatic.ReadVector3FromLua(L, 2);
                    UnityEngine.Vector3 v31 = quat0 * v30;
                    LuaStatic.WriteVector3ToLua(L, v31);
                    return 1;
                }
                else
                {
                    // Any slot-2 value that is neither userdata nor table ends up here, including
                    // numbers, strings and nil.
                    LuaStatic.traceback(L, "Quaternion_mul #2 must be Quaternion or table");
                    LuaDLL.lua_error(L);
                    return 1;
                }
            }
            catch (Exception ex)
            {
                // The full exception text, including its stack trace, goes to traceback, and
                // lua_error then raises it in Lua.
                string str = ex.ToString();
                LuaStatic.traceback(L, str);
                LuaDLL.lua_error(L);
            }
            return 1;
        }
    }
}
