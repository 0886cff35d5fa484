/*
 * Static helpers that bridge C# and a Lua state through the LuaDLL wrappers. C# objects are handed
 * to Lua as 1-byte userdata, and the address of each userdata block keys the shared objs table.
 * GetSelfFromLua and GetObj resolve those keys, and RemoveGameObject drops them. The
 * MonoPInvokeCallback methods take a Lua state and return the number of values they leave as
 * results, which is the shape of a Lua C function; they cover printing, pcall, module loading and
 * dofile/loadfile. Scripts are read through AFileWrapper into a native buffer that is always
 * released in a finally block. The Read* methods reuse static structs, and the Write* methods call
 * global Lua constructor functions.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace LuaInterface
{
    public class LuaStatic
    {
        /// <summary>
        /// Called after the target function is on the stack. It must push the arguments and return
        /// how many it pushed; that count becomes nargs.
        /// </summary>
        public delegate int PushArgsCallback();
        /// <summary>
        /// Maps a userdata address, stored as a long, to the C# object it stands for.
        /// addGameObject2Lua adds entries and RemoveGameObject removes them, so an entry keeps its
        /// object alive until it is removed.
        /// </summary>
        public static readonly Dictionary<long, object> objs = new Dictionary<long, object>();
        public static readonly Dictionary<long, string> objtracemap = new Dictionary<long, string>();
        private static string m_strBaseDir;

        /// <summary>
        /// Root folder that loader combines with the module path.
        /// </summary>
        public static string BaseDir
        {
            get { return m_strBaseDir; }
            set { m_strBaseDir = value; }
        }

        /// <summary>
        /// Each Read* method overwrites its cache and returns it. These are structs, so every
        /// caller gets its own copy, and the field only holds the most recent read.
        /// </summary>
        public static Vector3 readVecCache = new Vector3(0 ,0, 0);
        public static Vector4 readVec4Cache = new Vector4(0,0,0,0);
        public static Vector2 readVec2Cache = new Vector2(0,0);
        public static Rect readRectCache = new Rect(0,0,0,0);

        /// <summary>
        /// Encodes the string as UTF-8 and passes the byte count rather than the character count;
        /// for example, "é" is 1 character but 2 bytes. On success the compiled chunk is left on
        /// the stack and 0 is returned.
        /// </summary>
        public static int loadbuffer(IntPtr luaState, string buff, string name)
        {
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(buff);
            return LuaDLL.luaL_loadbuffer(luaState, bytes, bytes.Length, name);
        }

        /// <summary>
        /// Turns an error raised outside any protected call into a managed LuaException, using the
        /// message at the top of the stack.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static public int panic(IntPtr L)
        {
            throw new LuaException(string.Format("unprotected error in call to Lua API ({0})", LuaDLL.lua_tostring(L ,-1)));
        }

        /// <summary>
        /// Message handler for lua_pcall. Non-string errors pass through untouched, and so does the
        /// message when debug or debug.traceback is missing. Otherwise the message is replaced by
        /// debug.traceback(message, 2).
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static public int errorFunc_traceback(IntPtr L)
        {
            if (!LuaDLL.lua_isstring(L, 1))  /* 'message' not a string? */
                return 1;  /* keep it intact */
            LuaDLL.lua_getfield(L, LuaIndexes.LUA_GLOBALSINDEX, "debug");
            if (!LuaDLL.lua_istable(L, -1))
            {
                // Pops the non-table value so the original message is again on top and becomes the
                // single result.
                LuaDLL.lua_pop(L, 1);
                return 1;
            }
            LuaDLL.lua_getfield(L, -1, "traceback");
            if (!LuaDLL.lua_isfunction(L, -1))
            {
                // Pops both the non-function value and the debug table.
                LuaDLL.lua_pop(L, 2);
                return 1;
            }
            LuaDLL.lua_pushvalue(L, 1);  /* pass error message */
            LuaDLL.lua_pushinteger(L, 2);  /* skip this function and traceback */
            LuaDLL.lua_call(L, 2, 1);  /* call debug.traceback */
            return 1;
        }

        /// <summary>
        /// Reads the userdata address at index and looks it up in objs. If no entry exists, a
        /// traceback is pushed and raised as a Lua error. A stored object of another type makes the
        /// cast throw InvalidCastException.
        /// </summary>
        public static T GetSelfFromLua<T>(IntPtr L, int index)
        {
            IntPtr selfid = LuaDLL.lua_touserdata(L, index);
            T obj = default(T);
            object tmpobj = null;
            if (objs.TryGetValue(selfid.ToInt64(), out tmpobj)) {
                obj = (T) tmpobj;
            } else {
                LuaStatic.traceback(L, "Lua traceback:");
                LuaDLL.lua_error(L);
            }
            return obj;
        }

        /// <summary>
        /// Returns debug.traceback(err, 1) as a string. The top is restored afterwards, so the
        /// stack ends where it started.
        /// </summary>
        public static string GetTraceBack(IntPtr L, string err = "Lua traceback:")
        {
            int top = LuaDLL.lua_gettop(L);
            LuaDLL.lua_checkstack(L, 3);
            LuaDLL.lua_getglobal(L, "debug");
            LuaDLL.lua_getfield(L, -1, "traceback");
            LuaDLL.lua_pushstring(L, err);
            LuaDLL.lua_pushnumber(L, 1);
            LuaDLL.lua_call(L, 2, 1);
            string ret = LuaDLL.lua_tostring(L, -1);
            LuaDLL.lua_settop(L, top);
            return ret;
        }

        /// <summary>
        /// Unlike GetTraceBack, this leaves the traceback string on the stack, one value above the
        /// starting top, and returns 1. A C function can therefore return it directly.
        /// </summary>
        public static int traceback(IntPtr L, string err = "Lua traceback:")
        {
            LuaDLL.lua_getglobal(L, "debug");
            LuaDLL.lua_getfield(L, -1, "traceback");
            // Removes the debug table below traceback so only the function and its arguments take
            // part in the call.
            LuaDLL.lua_remove(L, -2);
            LuaDLL.lua_pushstring(L, err);
            LuaDLL.lua_pushnumber(L, 1);
            LuaDLL.lua_call(L, 2, 1);
            return 1;
        }

        /// <summary>
        /// Replacement for print. Each argument goes through the global tostring, the pieces are
        /// joined with tabs, and the line is logged with a "LUA: " prefix. For example, print(1,
        /// nil) logs "LUA: 1\tnil".
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static public int print(IntPtr L)
        {
            int n = LuaDLL.lua_gettop(L);
            string s = string.Empty;
            LuaDLL.lua_getglobal(L, "tostring");
            for (int i = 1; i <= n; ++i)
            {
                // lua_call consumes the function it calls, so a copy of tostring is pushed each
                // time and the original stays on the stack for the next argument.
                LuaDLL.lua_pushvalue(L, -1);
                LuaDLL.lua_pushvalue(L, i);
                LuaDLL.lua_call(L, 1, 1);
                string ss = LuaDLL.lua_tostring(L, -1);
                // If tostring yields no string, an error is logged and nothing is appended, but
                // the separating tab is still added.
                if (ss == null)
                {
                    Debug.LogError("lua print return null....  *******************************");
                }
                else
                {
                    s += ss;
                }
         

                if (i < n)
                {
                    s += "\t";
                }

                // Pops this argument's string, leaving tostring on top again.
                LuaDLL.lua_pop(L, 1);
            }

            Debug.Log("LUA: " + s);
			return 0;
        }

        /// <summary>
        /// Treats the whole stack as a function plus its arguments and calls it with no message
        /// handler. The status boolean is inserted at index 1 and everything is returned. For
        /// example, pcall(f, a) where f returns r1 and r2 gives true, r1, r2 (3 values); an error
        /// gives false plus the message (2 values).
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static public int pcall(IntPtr L)
        {
            int n = LuaDLL.lua_gettop(L);
            int res = LuaDLL.lua_pcall(L, n - 1, LuaIndexes.LUA_MULTRET, 0);
            int m = LuaDLL.lua_gettop(L);
            LuaDLL.lua_pushboolean(L, res == 0);
            LuaDLL.lua_insert(L, 1);
            return m + 1;
        }

        /// <summary>
        /// Same as print but logs through Debug.LogWarning.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static public int warn(IntPtr L)
        {
            int n = LuaDLL.lua_gettop(L);
            string s = string.Empty;
            LuaDLL.lua_getglobal(L, "tostring");
            for (int i = 1; i <= n; ++i)
            {
                LuaDLL.lua_pushvalue(L, -1);
                LuaDLL.lua_pushvalue(L, i);
                LuaDLL.lua_call(L, 1, 1);
                string ss = LuaDLL.lua_tostring(L, -1);
                if (ss == null)
                {
                    Debug.LogError("lua warn return null....  *******************************");
                }
                else
                {
                    s += ss;
                }
                

                if (i < n)
                {
                    s += "\t";
                }

                LuaDLL.lua_pop(L, 1);
            }

            Debug.LogWarning("LUA: " + s);
			return 0;
        }
                
        /// <summary>
        /// Always empty, so loader resolves module paths directly under BaseDir.
        /// </summary>
        public static string LuaSubPath()
        {
            return string.Empty;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int loader(IntPtr L)
        {
            string fileName = string.Empty;
            fileName = LuaDLL.lua_tostring(L, 1);
            fileName = fileName.Replace('.', '/');
            fileName += ".lua";
            IntPtr buf = IntPtr.Zero;
                                
            string path = System.IO.Path.Combine(m_strBaseDir, LuaStatic.LuaSubPath() + fileName);
            try
            {
                int bufsize = 0;
                bool result = AFileWrapper.af_ReadFileAllBytes(path, out buf, out bufsize);
                if (!result)
                {
                    LuaDLL.lua_pushstring(L, "loader failed to read file with path: "+ path);
                    return 1;
                }
                LuaDLL.luaL_loadbufferPtr(L, buf, bufsize, "@"+fileName);
                return 1;
            }
            finally
            {
                // Once loading has parsed the bytes, the native buffer is no longer needed, so it
                // is released on every path.
                AFileWrapper.exp_af_ReleaseFileBuffer(buf);
            }
        }

        /// <summary>
        /// Reads, compiles and calls a file. A failed read returns 3 with a message pushed, and a
        /// compile failure returns the load status. The call runs without protection, so runtime
        /// errors propagate. All results are left on the stack for the caller.
        /// </summary>
        public static int doFile(IntPtr L, string filePath, PushArgsCallback pushargs = null)
        {
            IntPtr buf = IntPtr.Zero;
            try
            {
                int bufsize = 0;

                bool result = AFileWrapper.af_ReadFileAllBytes(filePath, out buf, out bufsize);
                if (!result)
                {
                    LuaDLL.lua_pushstring(L, "doFile failed to read file with path: " + filePath);
                    return 3;
                }

                int res = LuaDLL.luaL_loadbufferPtr(L, buf, bufsize, "@" + filePath);
                if (res != 0)
                    return res;
                int argc = 0;
                if (pushargs != null)
                    argc = pushargs();
                return LuaDLL.lua_call(L, argc, LuaIndexes.LUA_MULTRET);
            }
            finally
            {
                AFileWrapper.exp_af_ReleaseFileBuffer(buf);
            }
        }

        /// <summary>
        /// Compiles and runs a string in protected mode. On success every result stays on the
        /// stack; on failure the error message does. The pcall status is returned.
        /// </summary>
        public static int doString(IntPtr L, string chunk, PushArgsCallback pushargs = null)
        {
            int res = LuaDLL.luaL_loadstring(L, chunk);
            if (res != 0)
                return res;

            int argc = 0;
            if (pushargs != null)
                argc = pushargs();

            return LuaDLL.lua_pcall(L, argc, LuaIndexes.LUA_MULTRET, 0);
        }

        /// <summary>
        /// Calls a global function by name. Returns -1, with the stack restored, when the global is
        /// nil. Returns -1 after logging and popping the message when the call fails. Returns 0
        /// with all results left on the stack when it succeeds.
        /// </summary>
        public static int doGlobalFunction(IntPtr L, string funcName, PushArgsCallback pushargs = null)
        {
            int top = LuaDLL.lua_gettop(L);
            LuaDLL.lua_getglobal(L, funcName);
            if (LuaDLL.lua_isnil(L, -1)) {
                LuaDLL.lua_settop(L, top);
                return -1;
            }

            int argc = 0;
            if (pushargs != null)
                argc = pushargs();

            int res = LuaDLL.lua_pcall(L, argc, LuaIndexes.LUA_MULTRET, 0);
            if (res != 0) {
                string err = LuaDLL.lua_tostring(L, -1);
                LuaDLL.lua_pop(L, 1);  // pop error message from the stack
                Debug.LogError(err);
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Same protocol as doGlobalFunction, but the function is fetched from the registry by the
        /// integer reference funcRef.
        /// </summary>
        public static int doFunction(IntPtr L, int funcRef, PushArgsCallback pushargs = null)
        {
            int top = LuaDLL.lua_gettop(L);
            LuaDLL.lua_rawgeti(L, LuaIndexes.LUA_REGISTRYINDEX, funcRef);

            if (LuaDLL.lua_isnil(L, -1)) {
                LuaDLL.lua_settop(L, top);
                return -1;
            }

            int argc = 0;
            if (pushargs != null)
                argc = pushargs();

            int res = LuaDLL.lua_pcall(L, argc, LuaIndexes.LUA_MULTRET, 0);
            if (res != 0) {
                string err = LuaDLL.lua_tostring(L, -1);
                LuaDLL.lua_pop(L, 1);  // pop error message from the stack
                Debug.LogError(err);
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Fetches a function field from a registry-referenced table and calls it. The table is not
        /// passed as self, so pushargs must push it if the function needs it. The table stays on
        /// the stack below any results, and it also remains on the error path.
        /// </summary>
        public static int doTableFunction(IntPtr L, int tableRef, string funcname, PushArgsCallback pushargs = null)
        {
            int top = LuaDLL.lua_gettop(L);
            LuaDLL.lua_rawgeti(L, LuaIndexes.LUA_REGISTRYINDEX, tableRef);
            LuaDLL.lua_getfield(L, -1, funcname);
            // Restoring top discards both the table and the nil.
            if (LuaDLL.lua_isnil(L, -1)) {
                LuaDLL.lua_settop(L, top);
                return -1;
            }

            int argc = 0;
            if (pushargs != null)
                argc = pushargs();

            int res = LuaDLL.lua_pcall(L, argc, LuaIndexes.LUA_MULTRET, 0);
            if (res != 0) {
                string err = LuaDLL.lua_tostring(L, -1);
                LuaDLL.lua_pop(L, 1);  // pop error message from the stack
                Debug.LogError(err);
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Takes the path from the top of the stack and uses it as given, without BaseDir. Returns
        /// 3 with a message when the read fails. Otherwise returns the load status, with either the
        /// function or the compile error pushed.
        /// </summary>
        private static int loadfileFromAssetsPath(IntPtr L, out string filePath)
        {
            IntPtr buf = IntPtr.Zero;
            try
            {
                filePath = LuaDLL.lua_tostring(L, -1);
                int bufsize;
                bool result = AFileWrapper.af_ReadFileAllBytes(filePath, out buf, out bufsize);
                if (!result)
                {
                    LuaDLL.lua_pushstring(L, "loadfileFromAssetsPath failed to read file with path: " + filePath);
                    return 3;
                }
                return LuaDLL.luaL_loadbufferPtr(L, buf, bufsize, "@" + filePath);
            }
            finally
            {
                AFileWrapper.exp_af_ReleaseFileBuffer(buf);
            }
        }

        /// <summary>
        /// Replacement for dofile; any extra arguments are passed to the chunk. For example,
        /// dofile("a.lua", x) gives the stack [name, x], then [name, x, name, func], then [func, x,
        /// name] after lua_replace, then [func, x] after the pop. The chunk is then called with 1
        /// argument.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int dofile (IntPtr L)
        {
            int n = LuaDLL.lua_gettop(L);  /* number of arguments */
            if (n == 0)
            {
                LuaDLL.lua_pushstring(L, "1 param expected, got 0");
                LuaDLL.lua_error(L);
                return 0;
            }

            LuaDLL.lua_pushvalue(L, 1);  /* push file name */
            string filePath;
            if (loadfileFromAssetsPath(L, out filePath) != 0)
            {
                LuaDLL.lua_error(L);
                return 0;
            }
            LuaDLL.lua_replace(L, 1);  /* put function where file name was */
            LuaDLL.lua_pop(L, 1);  /* pop out previous function */
            /* stack: func*/
            LuaDLL.lua_call(L, n - 1, LuaIndexes.LUA_MULTRET);  /* call it */
           
            // The stack now holds only the chunk's results.
            return LuaDLL.lua_gettop(L);       /* return all results */
        }

        /// <summary>
        /// Replacement for loadfile that takes the path from the top of the stack. On success it
        /// returns the function. On failure it returns nil and the message, because
        /// lua_pushvalue(-2) copies the message above the nil.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int loadfile (IntPtr L)
        {
            string filePath;
            if (loadfileFromAssetsPath(L, out filePath) == 0)
                return 1;

            LuaDLL.lua_pushnil(L);
            LuaDLL.lua_pushvalue(L, -2);
            return 2;
        }

        /// <summary>
        /// "." returns obj and ".." returns its parent. Otherwise the search is depth-first in
        /// child order: when recursive, a child's whole subtree is searched before the next
        /// sibling. For example, with children A (holding X) and X, the X under A is returned.
        /// </summary>
        public static GameObject FindChildDirect(GameObject obj, string childname, bool recursive)
        {
            if (childname == ".")
            {
                return obj;
            }
            else if (childname == "..")
            {
                Transform parent = obj.transform.parent;
                return (parent != null) ? parent.gameObject : null;
            }

            for (int i = 0; i < obj.transform.childCount; ++i)
            {
                GameObject go = obj.transform.GetChild(i).gameObject;

                if (go.name == childname)
                {
                    return go;
                }
                else if (recursive)
                {
                    GameObject temp = FindChildDirect(go, childname, recursive);
                    if (temp != null)
                    {
                        return temp;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Same depth-first order as FindChildDirect, but matches names by StartsWith, so an empty
        /// prefix matches the first child.
        /// </summary>
        public static GameObject FindChildByPrefix(GameObject obj, string childprefixname, bool recursive)
        {
            for (int i = 0; i < obj.transform.childCount; ++i)
            {
                GameObject go = obj.transform.GetChild(i).gameObject;

                if (go.name.StartsWith(childprefixname))
                {
                    return go;
                }
                else if (recursive)
                {
                    GameObject temp = FindChildByPrefix(go, childprefixname, recursive);
                    if (temp != null)
                    {
                        return temp;
                    }
                }
            }
     
            return null;
        }

        /// <summary>
        /// Splits a path on "/". Every segment except the last must be a direct child, and the last
        /// segment is searched recursively. For example, "Panel/Button" finds the direct child
        /// Panel and then searches its subtree for Button, while "../Sibling" goes up one level
        /// first. A leading "/" returns null.
        /// </summary>
        public static GameObject FindChild(GameObject obj, string childname)
        {
            int index = childname.IndexOf("/");
            if (index == -1)
            {
                return FindChildDirect(obj, childname, true);
            }
            else if (index == 0)
            {
                return null;
            }

            string name = childname.Substring(0, index);
            GameObject go = FindChildDirect(obj, name, false);
            if (go == null)
            {
                return null;
            }

            return FindChild(go, childname.Substring(index+1));
        }

        /// <summary>
        /// Sets the layer on obj and, when allChildren is true, on every descendant.
        /// </summary>
        public static void SetLayer(GameObject obj, int layer, bool allChildren)
        {
            obj.layer = layer;
            if (allChildren)
            {
                for (int i = 0; i < obj.transform.childCount; ++i)
                {
                    SetLayer(obj.transform.GetChild(i).gameObject, layer, allChildren);
                }
            }
        }

        /// <summary>
        /// Reads the x, y and z fields of the table at index. Each pushed value is popped
        /// immediately, so a negative index keeps pointing at the same slot.
        /// </summary>
        public static Vector3 ReadVector3FromLua(IntPtr L, int index)
        {
            LuaDLL.lua_getfield(L, index, "x");
            float x = LuaDLL.lua_tofloat(L, -1);
            LuaDLL.lua_pop(L, 1);
            
            LuaDLL.lua_getfield(L, index, "y");
            float y = LuaDLL.lua_tofloat(L, -1);
            LuaDLL.lua_pop(L, 1);
            
            LuaDLL.lua_getfield(L, index, "z");
            float z = LuaDLL.lua_tofloat(L, -1);
            LuaDLL.lua_pop(L, 1);
            
            readVecCache.x = x;
            readVecCache.y = y;
            readVecCache.z = z;

            return readVecCache;
        }

        /// <summary>
        /// Calls the global _Vector4Ctor_(x, y, z, w) in protected mode. One value is left on the
        /// stack: the constructed value, or the error message if the call fails.
        /// </summary>
        public static void WriteVector4ToLua(IntPtr L, Vector4 v)
        {            
            LuaDLL.lua_getglobal(L, "_Vector4Ctor_");
            LuaDLL.lua_pushnumber(L, v.x);
            LuaDLL.lua_pushnumber(L, v.y);
            LuaDLL.lua_pushnumber(L, v.z);
            LuaDLL.lua_pushnumber(L, v.w);
            LuaDLL.lua_pcall(L, 4, 1, 0);
        }

        /// <summary>
        /// Reads x, y, z and w the same way as ReadVector3FromLua.
        /// </summary>
        public static Vector4 ReadVector4FromLua(IntPtr L, int index)
        {
            LuaDLL.lua_getfield(L, index, "x");
            float x = LuaDLL.lua_tofloat(L, -1);
            LuaDLL.lua_pop(L, 1);
            
            LuaDLL.lua_getfield(L, index, "y");
            float y = LuaDLL.lua_tofloat(L, -1);
            LuaDLL.lua_pop(L, 1);
            
            LuaDLL.lua_getfield(L, index, "z");
            float z = LuaDLL.lua_tofloat(L, -1);
            LuaDLL.lua_pop(L, 1);
            
            LuaDLL.lua_getfield(L, index, "w");
            float w = LuaDLL.lua_tofloat(L, -1);
            LuaDLL.lua_pop(L, 1);
            
            readVec4Cache.x = x;
            readVec4Cache.y = y;
            readVec4Cache.z = z;
            readVec4Cache.w = w;

            return readVec4Cache;
        }

        /// <summary>
        /// Calls the global _Vector3Ctor_(x, y, z) and leaves one result on the stack, as
        /// WriteVector4ToLua does.
        /// </summary>
        public static void WriteVector3ToLua(IntPtr L, Vector3 v)
        {            
            LuaDLL.lua_getglobal(L, "_Vector3Ctor_");
            LuaDLL.lua_pushnumber(L, v.x);
            LuaDLL.lua_pushnumber(L, v.y);
            LuaDLL.lua_pushnumber(L, v.z);
            LuaDLL.lua_pcall(L, 3, 1, 0);
        }

        /// <summary>
        /// Reads x and y into the shared Vector2 cache.
        /// </summary>
        public static Vector2 ReadVector2FromLua(IntPtr L, int index)
        {
            LuaDLL.lua_getfield(L, index, "x");
            float x = LuaDLL.lua_tofloat(L, -1);
            LuaDLL.lua_pop(L, 1);
            
            LuaDLL.lua_getfield(L, index, "y");
            float y = LuaDLL.lua_tofloat(L, -1);
            LuaDLL.lua_pop(L, 1);
            
            readVec2Cache.x = x;
            readVec2Cache.y = y;
            
            return readVec2Cache;
        }


        /// <summary>
        /// Calls the global _Vector2Ctor_(x, y) and leaves one result on the stack.
        /// </summary>
        public static void WriteVector2ToLua(IntPtr L, Vector2 v)
        {            
            LuaDLL.lua_getglobal(L, "_Vector2Ctor_");
            LuaDLL.lua_pushnumber(L, v.x);
            LuaDLL.lua_pushnumber(L, v.y);
            LuaDLL.lua_pcall(L, 2, 1, 0);
        }

        /// <summary>
        /// Reads x, y, width and height into the shared Rect cache.
        /// </summary>
        public static Rect ReadRectFromLua(IntPtr L, int index)
        {
            LuaDLL.lua_getfield(L, index, "x");
            float x = LuaDLL.lua_tofloat(L, -1);
            LuaDLL.lua_pop(L, 1);
            
            LuaDLL.lua_getfield(L, index, "y");
            float y = LuaDLL.lua_tofloat(L, -1);
            LuaDLL.lua_pop(L, 1);

            LuaDLL.lua_getfield(L, index, "width");
            float width = LuaDLL.lua_tofloat(L, -1);
            LuaDLL.lua_pop(L, 1);

            LuaDLL.lua_getfield(L, index, "height");
            float height = LuaDLL.lua_tofloat(L, -1);
            LuaDLL.lua_pop(L, 1);
            
            
            readRectCache.x = x;
            readRectCache.y = y;
            readRectCache.width = width;
            readRectCache.height = height;
            
            return readRectCache;
        }

        /// <summary>
        /// Calls the global _RectCtor_(x, y, width, height) and leaves one result on the stack.
        /// </summary>
        public static void WriteRectToLua(IntPtr L, Rect v)
        {            
            LuaDLL.lua_getglobal(L, "_RectCtor_");
            LuaDLL.lua_pushnumber(L, v.x);
            LuaDLL.lua_pushnumber(L, v.y);
            
            LuaDLL.lua_pushnumber(L, v.width);
            LuaDLL.lua_pushnumber(L, v.height);
            LuaDLL.lua_pcall(L, 4, 1, 0);
        }

        /// <summary>
        /// Looks up a component by type name on obj, then on its descendants depth-first. The first
        /// match in that order is returned.
        /// </summary>
        public static Component GetComponentInChildren(GameObject obj, string comname)
        {
            Component com = obj.GetComponent(comname);
            if (com != null)
            {
                return com;
            }

            for (int i = 0; i < obj.transform.childCount; ++i)
            {
                GameObject go = obj.transform.GetChild(i).gameObject;

                com = GetComponentInChildren(go, comname);
                if (com != null)
                {
                    return com;
                }
            }

            return null;
        }

        /// <summary>
        /// Resolves typename with Type.GetType; a name without assembly qualification is looked up
        /// only in the calling assembly and mscorlib.
        /// </summary>
        public static Component[] GetComponents(GameObject obj, string typename)
        {
            return obj.GetComponents(Type.GetType(typename));
        }
  
        public static Component[] GetComponentsInChildren(GameObject obj, string typename, bool includeInactive)
        {
            return obj.GetComponentsInChildren(Type.GetType(typename), includeInactive);
        }

        /// <summary>
        /// Pushes nil for null. Otherwise it creates a 1-byte userdata, records obj under its
        /// address, and attaches the metatable named by the global. If that global is nil, the
        /// userdata is left without a metatable. The userdata is the single result.
        /// </summary>
        public static int addGameObject2Lua(IntPtr L, object obj, string metatable)
        {
            if (obj == null)
            {
                LuaDLL.lua_pushnil(L);
                return 1;
            }

            IntPtr udata = LuaDLL.lua_newuserdata(L, 1);
            Marshal.WriteByte(udata, 1);

            objs[udata.ToInt64()] = obj;

            LuaDLL.lua_getglobal(L, metatable);
            if (LuaDLL.lua_isnil(L, -1))
            {
                LuaDLL.lua_pop(L, 1);
            }
            else
            {
                // Pops the metatable and applies it to the userdata just below it.
                LuaDLL.lua_setmetatable(L, -2);
            }
           
            return 1;
        }

        /// <summary>
        /// Drops the objs entry for the userdata in argument 1; a later GetSelfFromLua on it raises
        /// a Lua error.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static public int removeGameObjectFrameCache(IntPtr L)
        {
            RemoveGameObject(LuaDLL.lua_touserdata(L, 1));
            return 0;
        }

        /// <summary>
        /// Drops the objs entry for a userdata being collected, releasing the table's reference to
        /// the C# object.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static public int GameObjectGC(IntPtr L)
        {
            RemoveGameObjectOnGC(LuaDLL.lua_touserdata(L, 1));
            return 0;
        }

        public static void RemoveGameObjectOnGC(IntPtr idptr)
        {
            RemoveGameObject(idptr);
        }

        public static void RemoveGameObject (IntPtr idptr)
        {
            objs.Remove(idptr.ToInt64());
        }

        /// <summary>
        /// Pushes the number of entries currently in objs.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static public int Debug_GetObjectCount(IntPtr L)
        {
            LuaDLL.lua_pushinteger(L, objs.Count);
            return 1;
        }

        /// <summary>
        /// Logs only when argument 1 is a string or a number; any other value is silently ignored.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static public int Debug_LogError(IntPtr L)
        {
            if (LuaDLL.lua_isstring(L, 1))
            {
                Debug.LogError("LuaError:" + LuaDLL.lua_tostring(L, 1));
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static public int Debug_LogWarning(IntPtr L)
        {
            if (LuaDLL.lua_isstring(L, 1))
            {
                Debug.LogWarning("LuaWarning:" + LuaDLL.lua_tostring(L, 1));
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static public int Debug_LogInfo(IntPtr L)
        {
            if (LuaDLL.lua_isstring(L, 1))
            {
                Debug.Log("[info] " + LuaDLL.lua_tostring(L, 1));
            }
            return 0;
        }

        /// <summary>
        /// GetComponentsInChildren without an argument skips inactive objects, so renderers under
        /// inactive children are left unchanged.
        /// </summary>
        public static void RenderHide (GameObject go, bool hide)
        {
            var rends = go.GetComponentsInChildren<Renderer> ();
            foreach (var rw in rends)
            {
                rw.enabled = (!hide);
            }
        }

        /// <summary>
        /// Looks up an object without raising a Lua error and returns false when the userdata is
        /// unknown.
        /// </summary>
        public static bool GetObj(IntPtr idptr, out object obj) {
            return objs.TryGetValue(idptr.ToInt64(), out obj);
        }
    }
}
