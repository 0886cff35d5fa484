/*
 * Exposes UnityEngine.Mesh to Lua as static callbacks that Lua code calls with the mesh userdata
 * as argument 1. Each callback resolves that argument through Funcs.GetObj and raises a Lua error
 * when it is not a live Mesh. It then reads or writes one mesh property, or forwards one Mesh
 * method, converting arrays to and from Lua tables indexed from 1. Register must run first: it
 * builds the function table and publishes it as the globals mtMesh and mtpMesh. SetMtLink then
 * chains mtMesh to mtpObject and creates the global Mesh table. Wrapped objects are found through
 * the dictionary shared with LuaStatic.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace LuaInterface
{
    /// <summary>
    /// Holds only static members and is never instantiated; its only C#-side state is objs, and
    /// everything else lives in the Lua state passed as L.
    /// </summary>
    public class LuaMesh
    {
        #region "static"
        /// <summary>
        /// Refers to the same dictionary instance as LuaStatic.objs, captured when this class's
        /// static fields initialise, so a later reassignment of LuaStatic.objs would not be seen
        /// here. Keys are userdata addresses as Int64; in this class only get_isnil reads it
        /// directly.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;
        /// <summary>
        /// Lua getter for isReadable: argument 1 must be the mesh, one boolean is pushed, and the
        /// return value 1 tells Lua how many results are on the stack. The attribute marks the
        /// method as a LuaCSFunction callback that native Lua invokes.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_isReadable(IntPtr L)
        {
            // The as-cast gives null for a missing object or a non-Mesh, and because obj is typed
            // UnityEngine.Mesh, Unity's overloaded == also treats a destroyed mesh as null, so all
            // three cases take the error path.
            var obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if(obj==null)
            {
                // traceback builds the message with the Lua call stack and lua_error raises it as
                // a Lua error; the return after it is what C# requires on every code path.
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L,obj.isReadable);
            return 1;
        }
        /// <summary>
        /// Returns the vertex array as a new Lua table with keys 1..n; a mesh with no vertices
        /// yields an empty table rather than nil.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_vertices(IntPtr L)
        {
            var obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if(obj==null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            int rk1_count = 0;
            // The new table sits at -1 and stays there between iterations, because each pass
            // pushes exactly two values and settable pops both.
            LuaDLL.lua_newtable(L);
            foreach (var rk1 in obj.vertices)
            {
                // Per element: the vector is pushed (table now at -2), then the key (table at -3).
                // For three vertices the keys written are 1, 2 and 3, matching Lua's 1-based
                // sequence convention.
                LuaStatic.WriteVector3ToLua(L, rk1);
                rk1_count += 1;
                LuaDLL.lua_pushnumber(L, rk1_count);
                // Swapping key and value is required: without it settable would use the vector as
                // the key and the index as the value.
                LuaDLL.lua_insert(L, -2);
                LuaDLL.lua_settable(L, -3);
            }
            // The table is the single result left on the stack.
            return 1;
        }
        /// <summary>
        /// Replaces the vertex array with the elements of the Lua table given as argument 2, read
        /// from key 1 up to its length.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_vertices(IntPtr L)
        {
            var obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if(obj==null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            List<UnityEngine.Vector3> saveVal = new List<UnityEngine.Vector3>();
            // lua_objlen reports the length as Lua's # operator sees it; an empty table gives 0,
            // so the loop is skipped and an empty array is assigned.
            int len = LuaDLL.lua_objlen(L, 2);
            for (int i = 0; i < len; ++i)
            {
                var rk1 = default(UnityEngine.Vector3); 
                LuaDLL.lua_pushinteger(L, i + 1);
                // The index -2 is relative to the key just pushed, so it names the table only when
                // the table is the last argument on the stack; lua_gettable then replaces the key
                // with table[i+1].
                LuaDLL.lua_gettable(L, -2);
                var val = LuaStatic.ReadVector3FromLua(L, -1);
                rk1 = val;
                // Popping the element restores the stack to its state before the pass, which keeps
                // the table at -2 for the next key.
                LuaDLL.lua_pop(L, 1);
                saveVal.Add(rk1);
            }
            // The list is built in full first and assigned in one step, so the mesh receives a
            // single array of exactly len elements.
            obj.vertices = saveVal.ToArray();
            return 0;
        }
        /// <summary>
        /// Builds the normals table the same way get_vertices builds the vertex table, one Vector3
        /// per key starting at 1.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_normals(IntPtr L)
        {
            var obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if(obj==null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            int rk1_count = 0;
            LuaDLL.lua_newtable(L);
            foreach (var rk1 in obj.normals)
            {
                LuaStatic.WriteVector3ToLua(L, rk1);
                rk1_count += 1;
                LuaDLL.lua_pushnumber(L, rk1_count);
                LuaDLL.lua_insert(L, -2);
                LuaDLL.lua_settable(L, -3);
            }
            return 1;
        }
        /// <summary>
        /// Writes normals from argument 2; the array length is whatever the table holds, and this
        /// wrapper does not compare it with the vertex count.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_normals(IntPtr L)
        {
            var obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if(obj==null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            List<UnityEngine.Vector3> saveVal = new List<UnityEngine.Vector3>();
            // As in set_vertices, the relative lookup below requires the table to be the last
            // argument.
            int len = LuaDLL.lua_objlen(L, 2);
            for (int i = 0; i < len; ++i)
            {
                var rk1 = default(UnityEngine.Vector3); 
                LuaDLL.lua_pushinteger(L, i + 1);
                LuaDLL.lua_gettable(L, -2);
                var val = LuaStatic.ReadVector3FromLua(L, -1);
                rk1 = val;
                LuaDLL.lua_pop(L, 1);
                saveVal.Add(rk1);
            }
            obj.normals = saveVal.ToArray();
            return 0;
        }
        /// <summary>
        /// Tangents have four components, so each entry is pushed by WriteVector4ToLua instead of
        /// the Vector3 writer.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_tangents(IntPtr L)
        {
            var obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if(obj==null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            int rk1_count = 0;
            LuaDLL.lua_newtable(L);
            foreach (var rk1 in obj.tangents)
            {
                LuaStatic.WriteVector4ToLua(L, rk1);
                rk1_count += 1;
                LuaDLL.lua_pushnumber(L, rk1_count);
                LuaDLL.lua_insert(L, -2);
                LuaDLL.lua_settable(L, -3);
            }
            return 1;
        }
        /// <summary>
        /// Reads each entry with ReadVector4FromLua; length handling and stack order follow
        /// set_vertices.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_tangents(IntPtr L)
        {
            var obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if(obj==null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            List<UnityEngine.Vector4> saveVal = new List<UnityEngine.Vector4>();
            int len = LuaDLL.lua_objlen(L, 2);
            for (int i = 0; i < len; ++i)
            {
                var rk1 = default(UnityEngine.Vector4); 
                LuaDLL.lua_pushinteger(L, i + 1);
                LuaDLL.lua_gettable(L, -2);
                var val = LuaStatic.ReadVector4FromLua(L, -1);
                rk1 = val;
                LuaDLL.lua_pop(L, 1);
                saveVal.Add(rk1);
            }
            obj.tangents = saveVal.ToArray();
            return 0;
        }
        /// <summary>
        /// UV entries have two components and are pushed with WriteVector2ToLua.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_uv(IntPtr L)
        {
            var obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if(obj==null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            int rk1_count = 0;
            LuaDLL.lua_newtable(L);
            foreach (var rk1 in obj.uv)
            {
                LuaStatic.WriteVector2ToLua(L, rk1);
                rk1_count += 1;
                LuaDLL.lua_pushnumber(L, rk1_count);
                LuaDLL.lua_insert(L, -2);
                LuaDLL.lua_settable(L, -3);
            }
            return 1;
        }
        /// <summary>
        /// Assigns the uv channel from a table of two-component entries read by ReadVector2FromLua.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_uv(IntPtr L)
        {
            var obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if(obj==null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            List<UnityEngine.Vector2> saveVal = new List<UnityEngine.Vector2>();
            int len = LuaDLL.lua_objlen(L, 2);
            for (int i = 0; i < len; ++i)
            {
                var rk1 = default(UnityEngine.Vector2); 
                LuaDLL.lua_pushinteger(L, i + 1);
                LuaDLL.lua_gettable(L, -2);
                var val = LuaStatic.ReadVector2FromLua(L, -1);
                rk1 = val;
                LuaDLL.lua_pop(L, 1);
                saveVal.Add(rk1);
            }
            obj.uv = saveVal.ToArray();
            return 0;
        }
        /// <summary>
        /// Reads the uv2 channel; uv, uv1 and uv2 are separate Mesh properties with separate
        /// wrappers here.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_uv2(IntPtr L)
        {
            var obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if(obj==null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            int rk1_count = 0;
            LuaDLL.lua_newtable(L);
            foreach (var rk1 in obj.uv2)
            {
                LuaStatic.WriteVector2ToLua(L, rk1);
                rk1_count += 1;
                LuaDLL.lua_pushnumber(L, rk1_count);
                LuaDLL.lua_insert(L, -2);
                LuaDLL.lua_settable(L, -3);
            }
            return 1;
        }
        /// <summary>
        /// Writes only the uv2 channel; the other UV channels are left as they were.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_uv2(IntPtr L)
        {
            var obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if(obj==null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            List<UnityEngine.Vector2> saveVal = new List<UnityEngine.Vector2>();
            int len = LuaDLL.lua_objlen(L, 2);
            for (int i = 0; i < len; ++i)
            {
                var rk1 = default(UnityEngine.Vector2); 
                LuaDLL.lua_pushinteger(L, i + 1);
                LuaDLL.lua_gettable(L, -2);
                var val = LuaStatic.ReadVector2FromLua(L, -1);
                rk1 = val;
                LuaDLL.lua_pop(L, 1);
                saveVal.Add(rk1);
            }
            obj.uv2 = saveVal.ToArray();
            return 0;
        }
        /// <summary>
        /// Reads the uv1 channel into a table with keys from 1.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_uv1(IntPtr L)
        {
            var obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if(obj==null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            int rk1_count = 0;
            LuaDLL.lua_newtable(L);
            foreach (var rk1 in obj.uv1)
            {
                LuaStatic.WriteVector2ToLua(L, rk1);
                rk1_count += 1;
                LuaDLL.lua_pushnumber(L, rk1_count);
                LuaDLL.lua_insert(L, -2);
                LuaDLL.lua_settable(L, -3);
            }
            return 1;
        }
        /// <summary>
        /// Writes the uv1 channel from argument 2 using the same read loop as set_uv.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_uv1(IntPtr L)
        {
            var obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if(obj==null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            List<UnityEngine.Vector2> saveVal = new List<UnityEngine.Vector2>();
            int len = LuaDLL.lua_objlen(L, 2);
            for (int i = 0; i < len; ++i)
            {
                var rk1 = default(UnityEngine.Vector2); 
                LuaDLL.lua_pushinteger(L, i + 1);
                LuaDLL.lua_gettable(L, -2);
                var val = LuaStatic.ReadVector2FromLua(L, -1);
                rk1 = val;
                LuaDLL.lua_pop(L, 1);
                saveVal.Add(rk1);
            }
            obj.uv1 = saveVal.ToArray();
            return 0;
        }
        /// <summary>
        /// Pushes the bounds through addGameObject2Lua tagged with the name "Bounds", the same
        /// helper this class uses for colours, bone weights, matrices and new meshes.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_bounds(IntPtr L)
        {
            var obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if(obj==null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaStatic.addGameObject2Lua(L, obj.bounds, "Bounds");
            return 1;
        }
        /// <summary>
        /// Sets bounds from argument 2; nil resets them to default(Bounds), whose center and
        /// extents are all zero.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_bounds(IntPtr L)
        {
            var obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if(obj==null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if(!LuaDLL.lua_isnil(L,2))
            {
                // The cast unboxes the object from GetObj, so it must be exactly a Bounds; any
                // other stored type throws InvalidCastException.
                obj.bounds = (UnityEngine.Bounds)Funcs.GetObj(L, 2);
            }
            else
            {
                obj.bounds = default(UnityEngine.Bounds);
            }
            return 0;
        }
        /// <summary>
        /// Each Color goes through addGameObject2Lua tagged "Color", so table entries are wrapped
        /// objects rather than values from the vector writers.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_colors(IntPtr L)
        {
            var obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if(obj==null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            int rk1_count = 0;
            LuaDLL.lua_newtable(L);
            foreach (var rk1 in obj.colors)
            {
                LuaStatic.addGameObject2Lua(L, rk1, "Color");
                rk1_count += 1;
                LuaDLL.lua_pushnumber(L, rk1_count);
                LuaDLL.lua_insert(L, -2);
                LuaDLL.lua_settable(L, -3);
            }
            return 1;
        }
        /// <summary>
        /// Reads colours from argument 2; unlike the vector setters, each element is checked for
        /// nil before conversion.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_colors(IntPtr L)
        {
            var obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if(obj==null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            List<UnityEngine.Color> saveVal = new List<UnityEngine.Color>();
            int len = LuaDLL.lua_objlen(L, 2);
            for (int i = 0; i < len; ++i)
            {
                var rk1 = default(UnityEngine.Color); 
                LuaDLL.lua_pushinteger(L, i + 1);
                LuaDLL.lua_gettable(L, -2);
                // A nil slot becomes default(Color), all four components zero (transparent black);
                // any other value is unboxed from GetObj and must be a Color.
                if(!LuaDLL.lua_isnil(L,-1))
                {
                    rk1 = (UnityEngine.Color)Funcs.GetObj(L, -1);
                }
                else
                {
                    rk1 = default(UnityEngine.Color);
                }
                LuaDLL.lua_pop(L, 1);
                saveVal.Add(rk1);
            }
            obj.colors = saveVal.ToArray();
            return 0;
        }
        /// <summary>
        /// Same as get_colors but over the byte-based colours32 array, each entry tagged "Color32".
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_colors32(IntPtr L)
        {
            var obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if(obj==null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            int rk1_count = 0;
            LuaDLL.lua_newtable(L);
            foreach (var rk1 in obj.colors32)
            {
                LuaStatic.addGameObject2Lua(L, rk1, "Color32");
                rk1_count += 1;
                LuaDLL.lua_pushnumber(L, rk1_count);
                LuaDLL.lua_insert(L, -2);
                LuaDLL.lua_settable(L, -3);
            }
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_colors32(IntPtr L)
        {
            var obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if(obj==null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            List<UnityEngine.Color32> saveVal = new List<UnityEngine.Color32>();
            int len = LuaDLL.lua_objlen(L, 2);
            for (int i = 0; i < len; ++i)
            {
                var rk1 = default(UnityEngine.Color32); 
                LuaDLL.lua_pushinteger(L, i + 1);
                LuaDLL.lua_gettable(L, -2);
                // A nil slot becomes default(Color32), with all four bytes zero; other values must
                // unbox as Color32.
                if(!LuaDLL.lua_isnil(L,-1))
                {
                    rk1 = (UnityEngine.Color32)Funcs.GetObj(L, -1);
                }
                else
                {
                    rk1 = default(UnityEngine.Color32);
                }
                LuaDLL.lua_pop(L, 1);
                saveVal.Add(rk1);
            }
            obj.colors32 = saveVal.ToArray();
            return 0;
        }
        /// <summary>
        /// Indices are plain integers pushed with lua_pushinteger; every three consecutive entries
        /// form one triangle, so a quad made of two triangles gives a table of six indices.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_triangles(IntPtr L)
        {
            var obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if(obj==null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            int rk1_count = 0;
            LuaDLL.lua_newtable(L);
            foreach (var rk1 in obj.triangles)
            {
                LuaDLL.lua_pushinteger(L, rk1);
                rk1_count += 1;
                LuaDLL.lua_pushnumber(L, rk1_count);
                LuaDLL.lua_insert(L, -2);
                LuaDLL.lua_settable(L, -3);
            }
            return 1;
        }
        /// <summary>
        /// Writes the index list for the whole mesh from the table at argument 2.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_triangles(IntPtr L)
        {
            var obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if(obj==null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            List<int> saveVal = new List<int>();
            int len = LuaDLL.lua_objlen(L, 2);
            for (int i = 0; i < len; ++i)
            {
                int rk1;
                LuaDLL.lua_pushinteger(L, i + 1);
                LuaDLL.lua_gettable(L, -2);
                // lua_tointeger gives 0 for an element Lua cannot convert to a number, so a nil or
                // stray string becomes index 0 instead of raising an error.
                rk1 = LuaDLL.lua_tointeger(L, -1);
                LuaDLL.lua_pop(L, 1);
                saveVal.Add(rk1);
            }
            obj.triangles = saveVal.ToArray();
            return 0;
        }
        /// <summary>
        /// Read-only count; no setter for vertexCount is registered.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_vertexCount(IntPtr L)
        {
            var obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if(obj==null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L,obj.vertexCount);
            return 1;
        }
        /// <summary>
        /// Pushes the number of submeshes as an integer.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_subMeshCount(IntPtr L)
        {
            var obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if(obj==null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L,obj.subMeshCount);
            return 1;
        }
        /// <summary>
        /// The count comes from lua_tointeger, so a missing or non-numeric argument 2 sets it to 0.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_subMeshCount(IntPtr L)
        {
            var obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if(obj==null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            int rk1;
            rk1 = LuaDLL.lua_tointeger(L,2);
            obj.subMeshCount = rk1;
            return 0;
        }
        /// <summary>
        /// Each BoneWeight is wrapped through addGameObject2Lua tagged "BoneWeight".
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_boneWeights(IntPtr L)
        {
            var obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if(obj==null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            int rk1_count = 0;
            LuaDLL.lua_newtable(L);
            foreach (var rk1 in obj.boneWeights)
            {
                LuaStatic.addGameObject2Lua(L, rk1, "BoneWeight");
                rk1_count += 1;
                LuaDLL.lua_pushnumber(L, rk1_count);
                LuaDLL.lua_insert(L, -2);
                LuaDLL.lua_settable(L, -3);
            }
            return 1;
        }
        /// <summary>
        /// Writes bone weights from argument 2, checking each element for nil.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_boneWeights(IntPtr L)
        {
            var obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if(obj==null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            List<UnityEngine.BoneWeight> saveVal = new List<UnityEngine.BoneWeight>();
            int len = LuaDLL.lua_objlen(L, 2);
            for (int i = 0; i < len; ++i)
            {
                var rk1 = default(UnityEngine.BoneWeight); 
                LuaDLL.lua_pushinteger(L, i + 1);
                LuaDLL.lua_gettable(L, -2);
                // A nil slot becomes default(BoneWeight), with every bone index and weight zero.
                if(!LuaDLL.lua_isnil(L,-1))
                {
                    rk1 = (UnityEngine.BoneWeight)Funcs.GetObj(L, -1);
                }
                else
                {
                    rk1 = default(UnityEngine.BoneWeight);
                }
                LuaDLL.lua_pop(L, 1);
                saveVal.Add(rk1);
            }
            obj.boneWeights = saveVal.ToArray();
            return 0;
        }
        /// <summary>
        /// Each bind pose is wrapped through addGameObject2Lua tagged "Matrix4x4".
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_bindposes(IntPtr L)
        {
            var obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if(obj==null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            int rk1_count = 0;
            LuaDLL.lua_newtable(L);
            foreach (var rk1 in obj.bindposes)
            {
                LuaStatic.addGameObject2Lua(L, rk1, "Matrix4x4");
                rk1_count += 1;
                LuaDLL.lua_pushnumber(L, rk1_count);
                LuaDLL.lua_insert(L, -2);
                LuaDLL.lua_settable(L, -3);
            }
            return 1;
        }
        /// <summary>
        /// Writes bind poses from argument 2; non-nil elements must unbox as Matrix4x4.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_bindposes(IntPtr L)
        {
            var obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if(obj==null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            List<UnityEngine.Matrix4x4> saveVal = new List<UnityEngine.Matrix4x4>();
            int len = LuaDLL.lua_objlen(L, 2);
            for (int i = 0; i < len; ++i)
            {
                var rk1 = default(UnityEngine.Matrix4x4); 
                LuaDLL.lua_pushinteger(L, i + 1);
                LuaDLL.lua_gettable(L, -2);
                // A nil slot becomes default(Matrix4x4), the all-zero matrix, not
                // Matrix4x4.identity.
                if(!LuaDLL.lua_isnil(L,-1))
                {
                    rk1 = (UnityEngine.Matrix4x4)Funcs.GetObj(L, -1);
                }
                else
                {
                    rk1 = default(UnityEngine.Matrix4x4);
                }
                LuaDLL.lua_pop(L, 1);
                saveVal.Add(rk1);
            }
            obj.bindposes = saveVal.ToArray();
            return 0;
        }
        /// <summary>
        /// Read-only; pushes the number of blend shapes as an integer.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_blendShapeCount(IntPtr L)
        {
            var obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if(obj==null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L,obj.blendShapeCount);
            return 1;
        }
        /// <summary>
        /// Argument 2 is read with lua_toboolean, so omitting it passes false; only nil and false
        /// are false in Lua, so passing 0 passes true.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int Clear(IntPtr L)
        {
            var obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if(obj==null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            bool rk1;
            rk1 = LuaDLL.lua_toboolean(L, 2);
            obj.Clear(rk1);
            return 0;
        }
        /// <summary>
        /// Calls the parameterless Clear overload, leaving the default to Unity; Lua chooses
        /// between Clear and Clear_2 by name, so the two can behave differently.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int Clear_2(IntPtr L)
        {
            var obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if(obj==null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.Clear();
            return 0;
        }
        /// <summary>
        /// Needs only the mesh; returns 0, so the Lua call yields no values.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int RecalculateBounds(IntPtr L)
        {
            var obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if(obj==null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.RecalculateBounds();
            return 0;
        }
        /// <summary>
        /// Forwards to Mesh.RecalculateNormals with no further arguments and no results.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int RecalculateNormals(IntPtr L)
        {
            var obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if(obj==null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.RecalculateNormals();
            return 0;
        }
        /// <summary>
        /// Forwards to Mesh.Optimize; nothing is returned to Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int Optimize(IntPtr L)
        {
            var obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if(obj==null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.Optimize();
            return 0;
        }
        /// <summary>
        /// Submesh index comes from argument 2 (0 if missing or not a number); the returned indices
        /// become a table with keys from 1, as in get_triangles.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int GetTriangles(IntPtr L)
        {
            var obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if(obj==null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            int rk1;
            int rk1_count = 0;
            rk1 = LuaDLL.lua_tointeger(L, 2);
            var rkr = obj.GetTriangles(rk1);
            LuaDLL.lua_newtable(L);
            foreach (var a in rkr)
            {
                LuaDLL.lua_pushinteger(L, a);
                rk1_count += 1;
                LuaDLL.lua_pushnumber(L, rk1_count);
                LuaDLL.lua_insert(L, -2);
                LuaDLL.lua_settable(L, -3);
            }
            return 1;
        }
        /// <summary>
        /// Table at argument 2 holds the indices, argument 3 the submesh. Elements are fetched by
        /// absolute index 2, so arguments after the table do not disturb the lookup.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int SetTriangles(IntPtr L)
        {
            var obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if(obj==null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            int[] rk1 = default(int[]);
            List<int> rk1_tmp = new List<int>();
            int rk1_tmp_count = LuaDLL.lua_objlen(L, 2);
            for(int i=0; i < rk1_tmp_count; ++i)
            {
                int rk1_tmp_unit;
                LuaDLL.lua_pushinteger(L, i + 1);
                LuaDLL.lua_gettable(L, 2);
                rk1_tmp_unit = LuaDLL.lua_tointeger(L, -1);
                LuaDLL.lua_pop(L, 1);
                rk1_tmp.Add(rk1_tmp_unit);
            }
            rk1 = rk1_tmp.ToArray();
            int rk2;
            rk2 = LuaDLL.lua_tointeger(L, 3);
            obj.SetTriangles(rk1, rk2);
            return 0;
        }
        /// <summary>
        /// Same conversion as GetTriangles, applied to GetIndices for the submesh given as argument
        /// 2.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int GetIndices(IntPtr L)
        {
            var obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if(obj==null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            int rk1;
            int rk1_count = 0;
            rk1 = LuaDLL.lua_tointeger(L, 2);
            var rkr = obj.GetIndices(rk1);
            LuaDLL.lua_newtable(L);
            foreach (var a in rkr)
            {
                LuaDLL.lua_pushinteger(L, a);
                rk1_count += 1;
                LuaDLL.lua_pushnumber(L, rk1_count);
                LuaDLL.lua_insert(L, -2);
                LuaDLL.lua_settable(L, -3);
            }
            return 1;
        }
        /// <summary>
        /// Indices from the table at argument 2, topology from argument 3 and submesh from argument
        /// 4.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int SetIndices(IntPtr L)
        {
            var obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if(obj==null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            int[] rk1 = default(int[]);
            List<int> rk1_tmp = new List<int>();
            int rk1_tmp_count = LuaDLL.lua_objlen(L, 2);
            for(int i=0; i < rk1_tmp_count; ++i)
            {
                int rk1_tmp_unit;
                LuaDLL.lua_pushinteger(L, i + 1);
                LuaDLL.lua_gettable(L, 2);
                rk1_tmp_unit = LuaDLL.lua_tointeger(L, -1);
                LuaDLL.lua_pop(L, 1);
                rk1_tmp.Add(rk1_tmp_unit);
            }
            rk1 = rk1_tmp.ToArray();
            UnityEngine.MeshTopology rk2 = default(UnityEngine.MeshTopology);
            // The integer is cast to MeshTopology without a range check; C# allows any int value
            // here, so the number GetTopology returned round-trips unchanged.
            rk2 = (UnityEngine.MeshTopology)LuaDLL.lua_tointeger(L,3);
            int rk3;
            rk3 = LuaDLL.lua_tointeger(L, 4);
            obj.SetIndices(rk1, rk2, rk3);
            return 0;
        }
        /// <summary>
        /// Pushes the topology of submesh argument 2 as its integer enum value, the form SetIndices
        /// expects as argument 3.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int GetTopology(IntPtr L)
        {
            var obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if(obj==null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            int rk1;
            rk1 = LuaDLL.lua_tointeger(L, 2);
            var rkr = obj.GetTopology(rk1);
            LuaDLL.lua_pushinteger(L, (int)rkr);
            return 1;
        }
        /// <summary>
        /// Strip indices from argument 2, submesh from argument 3, read by absolute index like
        /// SetTriangles.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int SetTriangleStrip(IntPtr L)
        {
            var obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if(obj==null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            int[] rk1 = default(int[]);
            List<int> rk1_tmp = new List<int>();
            int rk1_tmp_count = LuaDLL.lua_objlen(L, 2);
            for(int i=0; i < rk1_tmp_count; ++i)
            {
                int rk1_tmp_unit;
                LuaDLL.lua_pushinteger(L, i + 1);
                LuaDLL.lua_gettable(L, 2);
                rk1_tmp_unit = LuaDLL.lua_tointeger(L, -1);
                LuaDLL.lua_pop(L, 1);
                rk1_tmp.Add(rk1_tmp_unit);
            }
            rk1 = rk1_tmp.ToArray();
            int rk2;
            rk2 = LuaDLL.lua_tointeger(L, 3);
            obj.SetTriangleStrip(rk1, rk2);
            return 0;
        }
        /// <summary>
        /// Converts the strip of submesh argument 2 into a table with keys from 1.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int GetTriangleStrip(IntPtr L)
        {
            var obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if(obj==null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            int rk1;
            int rk1_count = 0;
            rk1 = LuaDLL.lua_tointeger(L, 2);
            var rkr = obj.GetTriangleStrip(rk1);
            LuaDLL.lua_newtable(L);
            foreach (var a in rkr)
            {
                LuaDLL.lua_pushinteger(L, a);
                rk1_count += 1;
                LuaDLL.lua_pushnumber(L, rk1_count);
                LuaDLL.lua_insert(L, -2);
                LuaDLL.lua_settable(L, -3);
            }
            return 1;
        }
        /// <summary>
        /// Three-argument form: the CombineInstance table at argument 2, then two booleans at
        /// arguments 3 and 4; a missing boolean reads as false.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int CombineMeshes(IntPtr L)
        {
            var obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if(obj==null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            UnityEngine.CombineInstance[] rk1 = default(UnityEngine.CombineInstance[]);
            List<UnityEngine.CombineInstance> rk1_tmp = new List<UnityEngine.CombineInstance>();
            int rk1_tmp_count = LuaDLL.lua_objlen(L, 2);
            for(int i=0; i < rk1_tmp_count; ++i)
            {
                UnityEngine.CombineInstance rk1_tmp_unit;
                LuaDLL.lua_pushinteger(L, i + 1);
                LuaDLL.lua_gettable(L, 2);
                // A nil slot becomes default(CombineInstance) with every field zeroed; other
                // values must unbox as CombineInstance.
                if(!LuaDLL.lua_isnil(L,-1))
                {
                    rk1_tmp_unit = (UnityEngine.CombineInstance)Funcs.GetObj(L, -1);
                }
                else
                {
                    rk1_tmp_unit = default(UnityEngine.CombineInstance);
                }
                LuaDLL.lua_pop(L, 1);
                rk1_tmp.Add(rk1_tmp_unit);
            }
            rk1 = rk1_tmp.ToArray();
            bool rk2 = default(bool);
            rk2 = LuaDLL.lua_toboolean(L,3);
            bool rk3 = default(bool);
            rk3 = LuaDLL.lua_toboolean(L,4);
            obj.CombineMeshes(rk1, rk2, rk3);
            return 0;
        }
        /// <summary>
        /// Two-argument form: the table at argument 2 plus one boolean at argument 3, forwarded to
        /// the matching CombineMeshes overload.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int CombineMeshes_2(IntPtr L)
        {
            var obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if(obj==null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            UnityEngine.CombineInstance[] rk1 = default(UnityEngine.CombineInstance[]);
            List<UnityEngine.CombineInstance> rk1_tmp = new List<UnityEngine.CombineInstance>();
            int rk1_tmp_count = LuaDLL.lua_objlen(L, 2);
            for(int i=0; i < rk1_tmp_count; ++i)
            {
                UnityEngine.CombineInstance rk1_tmp_unit;
                LuaDLL.lua_pushinteger(L, i + 1);
                LuaDLL.lua_gettable(L, 2);
                if(!LuaDLL.lua_isnil(L,-1))
                {
                    rk1_tmp_unit = (UnityEngine.CombineInstance)Funcs.GetObj(L, -1);
                }
                else
                {
                    rk1_tmp_unit = default(UnityEngine.CombineInstance);
                }
                LuaDLL.lua_pop(L, 1);
                rk1_tmp.Add(rk1_tmp_unit);
            }
            rk1 = rk1_tmp.ToArray();
            bool rk2 = default(bool);
            rk2 = LuaDLL.lua_toboolean(L,3);
            obj.CombineMeshes(rk1, rk2);
            return 0;
        }
        /// <summary>
        /// One-argument form; unlike the other two overloads it reads elements through relative
        /// index -2, so the table must be the last argument.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int CombineMeshes_3(IntPtr L)
        {
            var obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if(obj==null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            UnityEngine.CombineInstance[] rk1 = default(UnityEngine.CombineInstance[]);
            List<UnityEngine.CombineInstance> rk1_tmp = new List<UnityEngine.CombineInstance>();
            int rk1_tmp_count = LuaDLL.lua_objlen(L, 2);
            for(int i=0; i < rk1_tmp_count; ++i)
            {
                UnityEngine.CombineInstance rk1_tmp_unit;
                LuaDLL.lua_pushinteger(L, i + 1);
                LuaDLL.lua_gettable(L, -2);
                if(!LuaDLL.lua_isnil(L,-1))
                {
                    rk1_tmp_unit = (UnityEngine.CombineInstance)Funcs.GetObj(L, -1);
                }
                else
                {
                    rk1_tmp_unit = default(UnityEngine.CombineInstance);
                }
                LuaDLL.lua_pop(L, 1);
                rk1_tmp.Add(rk1_tmp_unit);
            }
            rk1 = rk1_tmp.ToArray();
            obj.CombineMeshes(rk1);
            return 0;
        }
        /// <summary>
        /// Forwards MarkDynamic; takes nothing but the mesh and returns nothing.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int MarkDynamic(IntPtr L)
        {
            var obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if(obj==null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.MarkDynamic();
            return 0;
        }
        /// <summary>
        /// Argument 2 is read as a boolean, so omitting it passes false to UploadMeshData.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int UploadMeshData(IntPtr L)
        {
            var obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if(obj==null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            bool rk1;
            rk1 = LuaDLL.lua_toboolean(L, 2);
            obj.UploadMeshData(rk1);
            return 0;
        }
        /// <summary>
        /// Blend shape index from argument 2; the name Unity returns is pushed as a Lua string.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int GetBlendShapeName(IntPtr L)
        {
            var obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if(obj==null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            int rk1;
            rk1 = LuaDLL.lua_tointeger(L, 2);
            var rkr = obj.GetBlendShapeName(rk1);

            LuaDLL.lua_pushstring(L, rkr);
            return 1;
        }
        /// <summary>
        /// Blend shape name from argument 2 via lua_tostring; the index Unity returns is pushed as
        /// an integer.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int GetBlendShapeIndex(IntPtr L)
        {
            var obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if(obj==null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            string rk1 = default(string);
            rk1 = LuaDLL.lua_tostring(L, 2);
            var rkr = obj.GetBlendShapeIndex(rk1);
            LuaDLL.lua_pushinteger(L, rkr);
            return 1;
        }
        /// <summary>
        /// Constructor: ignores all Lua arguments, creates an empty mesh and pushes it via
        /// addGameObject2Lua tagged "Mesh". It needs no existing mesh, so it has no null check.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int Mesh(IntPtr L)
        {
            UnityEngine.Mesh obj=new UnityEngine.Mesh();
            LuaStatic.addGameObject2Lua(L, obj, "Mesh");
            return 1;
        }
        /// <summary>
        /// Reports whether argument 1 maps to a live Mesh without raising an error, using the
        /// userdata address as Int64 as the key into objs.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_isnil(IntPtr L)
        {
            System.IntPtr udata = LuaDLL.lua_touserdata(L, 1);
            UnityEngine.Mesh obj = null;
            object rawobj;
            // A missing key leaves obj null; a stored entry that is not a Mesh would make the cast
            // throw InvalidCastException.
            if(objs.TryGetValue(udata.ToInt64(),out rawobj))
            {
                obj=(UnityEngine.Mesh)rawobj;
            }
            // Through Unity's == a destroyed mesh also counts as null, so true covers an unknown
            // key, a null entry and a destroyed mesh.
            if(obj==null)
            {
                LuaDLL.lua_pushboolean(L, true);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, false);
            }

            return 1;
        }
        #endregion
        /// <summary>
        /// Builds the Lua function table for Mesh and publishes it; this must run before SetMtLink,
        /// which reads the global mtMesh.
        /// </summary>
        public static void Register(IntPtr L)
        {
            #region ----Register Func----
            // Table T collects every callback under its Lua-facing name; each setfield pops the
            // pushed function, so T stays at -1 throughout.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, get_isReadable);
            LuaDLL.lua_setfield(L, -2, "get_isReadable");
            LuaDLL.lua_pushstdcallcfunction(L, get_vertices);
            LuaDLL.lua_setfield(L, -2, "get_vertices");
            LuaDLL.lua_pushstdcallcfunction(L, set_vertices);
            LuaDLL.lua_setfield(L, -2, "set_vertices");
            LuaDLL.lua_pushstdcallcfunction(L, get_normals);
            LuaDLL.lua_setfield(L, -2, "get_normals");
            LuaDLL.lua_pushstdcallcfunction(L, set_normals);
            LuaDLL.lua_setfield(L, -2, "set_normals");
            LuaDLL.lua_pushstdcallcfunction(L, get_tangents);
            LuaDLL.lua_setfield(L, -2, "get_tangents");
            LuaDLL.lua_pushstdcallcfunction(L, set_tangents);
            LuaDLL.lua_setfield(L, -2, "set_tangents");
            LuaDLL.lua_pushstdcallcfunction(L, get_uv);
            LuaDLL.lua_setfield(L, -2, "get_uv");
            LuaDLL.lua_pushstdcallcfunction(L, set_uv);
            LuaDLL.lua_setfield(L, -2, "set_uv");
            LuaDLL.lua_pushstdcallcfunction(L, get_uv2);
            LuaDLL.lua_setfield(L, -2, "get_uv2");
            LuaDLL.lua_pushstdcallcfunction(L, set_uv2);
            LuaDLL.lua_setfield(L, -2, "set_uv2");
            LuaDLL.lua_pushstdcallcfunction(L, get_uv1);
            LuaDLL.lua_setfield(L, -2, "get_uv1");
            LuaDLL.lua_pushstdcallcfunction(L, set_uv1);
            LuaDLL.lua_setfield(L, -2, "set_uv1");
            LuaDLL.lua_pushstdcallcfunction(L, get_bounds);
            LuaDLL.lua_setfield(L, -2, "get_bounds");
            LuaDLL.lua_pushstdcallcfunction(L, set_bounds);
            LuaDLL.lua_setfield(L, -2, "set_bounds");
            LuaDLL.lua_pushstdcallcfunction(L, get_colors);
            LuaDLL.lua_setfield(L, -2, "get_colors");
            LuaDLL.lua_pushstdcallcfunction(L, set_colors);
            LuaDLL.lua_setfield(L, -2, "set_colors");
            LuaDLL.lua_pushstdcallcfunction(L, get_colors32);
            LuaDLL.lua_setfield(L, -2, "get_colors32");
            LuaDLL.lua_pushstdcallcfunction(L, set_colors32);
            LuaDLL.lua_setfield(L, -2, "set_colors32");
            LuaDLL.lua_pushstdcallcfunction(L, get_triangles);
            LuaDLL.lua_setfield(L, -2, "get_triangles");
            LuaDLL.lua_pushstdcallcfunction(L, set_triangles);
            LuaDLL.lua_setfield(L, -2, "set_triangles");
            LuaDLL.lua_pushstdcallcfunction(L, get_vertexCount);
            LuaDLL.lua_setfield(L, -2, "get_vertexCount");
            LuaDLL.lua_pushstdcallcfunction(L, get_subMeshCount);
            LuaDLL.lua_setfield(L, -2, "get_subMeshCount");
            LuaDLL.lua_pushstdcallcfunction(L, set_subMeshCount);
            LuaDLL.lua_setfield(L, -2, "set_subMeshCount");
            LuaDLL.lua_pushstdcallcfunction(L, get_boneWeights);
            LuaDLL.lua_setfield(L, -2, "get_boneWeights");
            LuaDLL.lua_pushstdcallcfunction(L, set_boneWeights);
            LuaDLL.lua_setfield(L, -2, "set_boneWeights");
            LuaDLL.lua_pushstdcallcfunction(L, get_bindposes);
            LuaDLL.lua_setfield(L, -2, "get_bindposes");
            LuaDLL.lua_pushstdcallcfunction(L, set_bindposes);
            LuaDLL.lua_setfield(L, -2, "set_bindposes");
            LuaDLL.lua_pushstdcallcfunction(L, get_blendShapeCount);
            LuaDLL.lua_setfield(L, -2, "get_blendShapeCount");
            LuaDLL.lua_pushstdcallcfunction(L, Clear);
            LuaDLL.lua_setfield(L, -2, "Clear");
            LuaDLL.lua_pushstdcallcfunction(L, Clear_2);
            LuaDLL.lua_setfield(L, -2, "Clear_2");
            LuaDLL.lua_pushstdcallcfunction(L, RecalculateBounds);
            LuaDLL.lua_setfield(L, -2, "RecalculateBounds");
            LuaDLL.lua_pushstdcallcfunction(L, RecalculateNormals);
            LuaDLL.lua_setfield(L, -2, "RecalculateNormals");
            LuaDLL.lua_pushstdcallcfunction(L, Optimize);
            LuaDLL.lua_setfield(L, -2, "Optimize");
            LuaDLL.lua_pushstdcallcfunction(L, GetTriangles);
            LuaDLL.lua_setfield(L, -2, "GetTriangles");
            LuaDLL.lua_pushstdcallcfunction(L, SetTriangles);
            LuaDLL.lua_setfield(L, -2, "SetTriangles");
            LuaDLL.lua_pushstdcallcfunction(L, GetIndices);
            LuaDLL.lua_setfield(L, -2, "GetIndices");
            LuaDLL.lua_pushstdcallcfunction(L, SetIndices);
            LuaDLL.lua_setfield(L, -2, "SetIndices");
            LuaDLL.lua_pushstdcallcfunction(L, GetTopology);
            LuaDLL.lua_setfield(L, -2, "GetTopology");
            LuaDLL.lua_pushstdcallcfunction(L, SetTriangleStrip);
            LuaDLL.lua_setfield(L, -2, "SetTriangleStrip");
            LuaDLL.lua_pushstdcallcfunction(L, GetTriangleStrip);
            LuaDLL.lua_setfield(L, -2, "GetTriangleStrip");
            LuaDLL.lua_pushstdcallcfunction(L, CombineMeshes);
            LuaDLL.lua_setfield(L, -2, "CombineMeshes");
            LuaDLL.lua_pushstdcallcfunction(L, CombineMeshes_2);
            LuaDLL.lua_setfield(L, -2, "CombineMeshes_2");
            LuaDLL.lua_pushstdcallcfunction(L, CombineMeshes_3);
            LuaDLL.lua_setfield(L, -2, "CombineMeshes_3");
            LuaDLL.lua_pushstdcallcfunction(L, MarkDynamic);
            LuaDLL.lua_setfield(L, -2, "MarkDynamic");
            LuaDLL.lua_pushstdcallcfunction(L, UploadMeshData);
            LuaDLL.lua_setfield(L, -2, "UploadMeshData");
            LuaDLL.lua_pushstdcallcfunction(L, GetBlendShapeName);
            LuaDLL.lua_setfield(L, -2, "GetBlendShapeName");
            LuaDLL.lua_pushstdcallcfunction(L, GetBlendShapeIndex);
            LuaDLL.lua_setfield(L, -2, "GetBlendShapeIndex");
            LuaDLL.lua_pushstdcallcfunction(L, Mesh);
            LuaDLL.lua_setfield(L, -2, "Mesh");
            LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            // The name "unbind" maps to LuaStatic.removeGameObjectFrameCache, a shared helper
            // rather than a method of this class.
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");
            // pushvalue duplicates T so that setglobal can consume one copy and leave T on the
            // stack for the next step.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtMesh");
            // A second table P gets __index set to T and is published as mtpMesh, so a value with
            // P as its metatable finds missing fields in T.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpMesh");
            // Pops T, leaving the stack as Register found it.
            LuaDLL.lua_pop(L, 1);
            #endregion

        }
        /// <summary>
        /// Requires the globals mtMesh (from Register), mtpObject and the function createcstable to
        /// exist before it is called.
        /// </summary>
        public static void SetMtLink(IntPtr L)
        {
            #region "metatable 操作"
            // Making mtpObject the metatable of mtMesh sends lookups of names missing from mtMesh
            // through mtpObject's metamethods.
            LuaDLL.lua_getglobal(L, "mtMesh");
            LuaDLL.lua_getglobal(L, "mtpObject");
            LuaDLL.lua_setmetatable(L, -2);
            // Stack is now [T, M]; M receives the name "Mesh" and LuaStatic.GameObjectGC as its
            // __gc field.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "Mesh");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L,LuaStatic.GameObjectGC);
            LuaDLL.lua_setfield(L,-2,"__gc");
            // A third table C is pushed, then createcstable; the stack is [T, M, C, f].
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L,"createcstable");
            // Each pushvalue -4 reaches one slot further because the stack grows by one: the first
            // copies T, the second M, the third C, giving the call arguments (T, M, C).
            LuaDLL.lua_pushvalue(L,-4);
            LuaDLL.lua_pushvalue(L,-4);
            LuaDLL.lua_pushvalue(L,-4);
            // Calls createcstable with three arguments and no results, which pops the function and
            // its arguments and leaves [T, M, C].
            LuaDLL.lua_pcall(L,3,0,0);
            // Pops C and installs it as the metatable of M.
            LuaDLL.lua_setmetatable(L, -2);
            // M becomes the global Mesh, and the final pop removes T so the stack is restored.
            LuaDLL.lua_setglobal(L,"Mesh");
            LuaDLL.lua_pop(L,1);
            #endregion

        }

    }//LuaMesh
}//namespace
