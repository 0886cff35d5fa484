/*
 * Exposes System.IO.BinaryReader to Lua as a set of C# callbacks that each take the reader as the
 * first Lua argument and push one result. Lua scripts get a reader from Create, which wraps an
 * LANRAREL.Common.Octets object, or from CreateFromLuaString, which wraps a Lua string. They then
 * call the Read* functions and the position and length getters through the method table that
 * Register builds. Register must run before SetMtLink, because SetMtLink reads the mtBinaryReader
 * global that Register sets. Readers are found in one of two ways: through Funcs.GetObj, or by
 * using the userdata pointer as a long key into the shared objs map.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace LuaInterface
{
    public  class LuaBinaryReader
    {

        public LuaBinaryReader()
        {

        }
        /// <summary>
        /// Alias of LuaStatic.objs rather than a separate map, so lookups here see every object
        /// registered through LuaStatic; keys are userdata addresses converted with ToInt64.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs; 
        /// <summary>
        /// Reads one byte-sized boolean; unlike the other fixed-size readers in this group, a
        /// failing read is caught here and re-raised as a Lua error with the exception text.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int ReadBoolean(System.IntPtr L)
        {
            
            // The `as` cast yields null both when no object is found and when the object is not a
            // BinaryReader, so both cases take the "nullobj call" path.
            BinaryReader t_Lua = Funcs.GetObj(L, 1) as BinaryReader;
            if (t_Lua == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                // lua_error is expected not to return normally; the return value only satisfies
                // the compiler.
                return 1;
            }
            bool result;
            try
            {
                result = t_Lua.ReadBoolean();
            }
            catch (System.Exception e)
            {
                string extraInfo = e.ToString();
                LuaStatic.traceback(L, extraInfo);
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, result);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int ReadByte(System.IntPtr L)
        {
            
            BinaryReader t_Lua = Funcs.GetObj(L, 1) as BinaryReader;
            if (t_Lua == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // No try/catch here, so an exception such as reading past the end of the stream is not
            // turned into a Lua traceback the way ReadBoolean does it.
            var result = t_Lua.ReadByte();
            LuaDLL.lua_pushinteger(L, result);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int ReadDouble(System.IntPtr L)
        {
            
            BinaryReader t_Lua = Funcs.GetObj(L, 1) as BinaryReader;
            if (t_Lua == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            var result = t_Lua.ReadDouble();
            LuaDLL.lua_pushnumber(L, result);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int ReadInt16(System.IntPtr L)
        {
            
            BinaryReader t_Lua = Funcs.GetObj(L, 1) as BinaryReader;
            if (t_Lua == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            var result = t_Lua.ReadInt16();
            LuaDLL.lua_pushinteger(L, result);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int ReadInt32(System.IntPtr L)
        {
            
            BinaryReader t_Lua = Funcs.GetObj(L, 1) as BinaryReader;
            if (t_Lua == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            var result = t_Lua.ReadInt32();
            LuaDLL.lua_pushinteger(L, result);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int ReadSByte(System.IntPtr L)
        {
            
            BinaryReader t_Lua = Funcs.GetObj(L, 1) as BinaryReader;
            if (t_Lua == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            var result = t_Lua.ReadSByte();
            LuaDLL.lua_pushinteger(L, result);
            return 1;
        }
        /// <summary>
        /// Reads a 4-byte float, which is pushed as a Lua number.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int ReadSingle(System.IntPtr L)
        {
            
            BinaryReader t_Lua = Funcs.GetObj(L, 1) as BinaryReader;
            if (t_Lua == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            var result = t_Lua.ReadSingle();
            LuaDLL.lua_pushnumber(L, result);
            return 1;
        }
        /// <summary>
        /// Unsigned results go through lua_pushnumber, while the signed ones above use
        /// lua_pushinteger; for example, ReadUInt32 on bytes FF FF FF FF yields 4294967295.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int ReadUInt16(System.IntPtr L)
        {
            
            BinaryReader t_Lua = Funcs.GetObj(L, 1) as BinaryReader;
            if (t_Lua == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            var result = t_Lua.ReadUInt16();
            LuaDLL.lua_pushnumber(L, result);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int ReadUInt32(System.IntPtr L)
        {
            
            BinaryReader t_Lua = Funcs.GetObj(L, 1) as BinaryReader;
            if (t_Lua == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            var result = t_Lua.ReadUInt32();
            LuaDLL.lua_pushnumber(L, result);
            return 1;
        }

        /// <summary>
        /// Builds the method table and leaves the Lua stack as it found it. The table ends up in
        /// two places: the global mtBinaryReader holds it directly, and the global mtpBinaryReader
        /// holds a second table whose __index points to it.
        /// </summary>
        public static void Register(System.IntPtr L)
        { 
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(ReadBoolean));
            LuaDLL.lua_setfield(L, -2, "ReadBoolean");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(ReadByte));
            LuaDLL.lua_setfield(L, -2, "ReadByte");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(ReadDouble));
            LuaDLL.lua_setfield(L, -2, "ReadDouble");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(ReadInt16));
            LuaDLL.lua_setfield(L, -2, "ReadInt16");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(ReadInt32));
            LuaDLL.lua_setfield(L, -2, "ReadInt32");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(ReadSByte));
            LuaDLL.lua_setfield(L, -2, "ReadSByte");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(ReadSingle));
            LuaDLL.lua_setfield(L, -2, "ReadSingle");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(ReadUInt16));
            LuaDLL.lua_setfield(L, -2, "ReadUInt16");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(ReadUInt32));
            LuaDLL.lua_setfield(L, -2, "ReadUInt32");
            // "unbind" is served by LuaStatic.removeGameObjectFrameCache, not by a function in
            // this class.
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(Create));
            LuaDLL.lua_setfield(L, -2, "Create");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(CreateFromLuaString));
            LuaDLL.lua_setfield(L, -2, "CreateFromLuaString");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(ReadBytes));
            LuaDLL.lua_setfield(L, -2, "ReadBytes");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(ReadAllBytes));
            LuaDLL.lua_setfield(L, -2, "ReadAllBytes");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(ReadInt64));
            LuaDLL.lua_setfield(L, -2, "ReadInt64");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(ReadUInt64));
            LuaDLL.lua_setfield(L, -2, "ReadUInt64");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(ReadUnicodeString));
            LuaDLL.lua_setfield(L, -2, "ReadUnicodeString");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_position));
            LuaDLL.lua_setfield(L, -2, "get_position");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_length));
            LuaDLL.lua_setfield(L, -2, "get_length");
            // The copy is consumed by setglobal, so the original stays at -1 for the __index step
            // below.
            LuaDLL.lua_pushvalue(L, -1);//dumplicate table
            LuaDLL.lua_setglobal(L, "mtBinaryReader");
            // Stack is now [methods, proxy]; index -2 is the method table, which becomes
            // proxy.__index before the proxy is stored as mtpBinaryReader.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpBinaryReader");
            // Pops the remaining method table, returning the stack to its starting height.
            LuaDLL.lua_pop(L, 1);
        }
        /// <summary>
        /// Publishes the global BinaryReader as a new class table carrying a name and an __gc
        /// handler (LuaStatic.GameObjectGC). Its metatable is a fresh table that is first passed to
        /// the Lua global createcstable.
        /// </summary>
        public static void SetMtLink(System.IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtBinaryReader");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "BinaryReader");
            
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            // Stack is [methods, class, meta, createcstable]; each pushvalue -4 reaches one slot
            // further up because the stack grows by one each time. So the three calls push
            // methods, class and meta, in that order, as the three arguments.
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            // pcall pops the function and its three arguments and keeps no results, so meta is
            // back at the top for setmetatable.
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // Pops meta and makes it the metatable of the class table, which then sits at the top
            // and is stored as the global BinaryReader; the final pop removes the method table.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "BinaryReader");
            LuaDLL.lua_pop(L, 1);
        }

        /// <summary>
        /// Builds a reader over an Octets object that is passed as userdata and resolved through
        /// objs; a missing entry raises a Lua error.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int Create(System.IntPtr L)
        {
            IntPtr ud = LuaDLL.lua_touserdata(L, 1);
            LANRAREL.Common.Octets arg0 = null;
            object o = null;
            if (objs.TryGetValue(ud.ToInt64(), out o))
            {
                arg0 = (LANRAREL.Common.Octets)o;
            }
            else
            {
                LuaStatic.traceback(L, "Lua traceback:");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The stream covers only the first size() bytes of the buffer, so any spare capacity
            // past size() is never readable.
            System.IO.MemoryStream stream = new System.IO.MemoryStream(arg0.buffer(), 0, arg0.size());
            System.IO.BinaryReader reader = new System.IO.BinaryReader(stream);
            // Returning 1 hands Lua the value that addGameObject2Lua leaves on the stack as the
            // new reader.
            LuaStatic.addGameObject2Lua(L, reader, "BinaryReader");
            return 1;
        }
        /// <summary>
        /// Wraps the raw bytes of a Lua string, so binary data with embedded zero bytes can be read
        /// back without an Octets object.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int CreateFromLuaString(System.IntPtr L)
        {
            try
            {
                byte[] bytes = LuaDLL.lua_tolstring(L, 1);
                System.IO.MemoryStream stream = new System.IO.MemoryStream(bytes);
                System.IO.BinaryReader reader = new System.IO.BinaryReader(stream);
                LuaStatic.addGameObject2Lua(L, reader, "BinaryReader");
                return 1;
            }
            catch (System.Exception e)
            {
                string extraInfo = e.ToString();
                LuaStatic.traceback(L, extraInfo);
                LuaDLL.lua_error(L);
                return 1;
            }
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int ReadBytes(System.IntPtr L)
        {
            try
            {
                IntPtr ud = LuaDLL.lua_touserdata(L, 1);
                BinaryReader t_Lua = null;
                object o = null;
                if (objs.TryGetValue(ud.ToInt64(), out o))
                {
                    t_Lua = (BinaryReader)o;
                }
                else
                {
                    LuaStatic.traceback(L, "Lua traceback:");
                    LuaDLL.lua_error(L);
                    return 1;
                }
                // A nil or missing count leaves arg0 at 0, which reads nothing and returns an
                // empty Lua string.
                int arg0 = 0;
                if (!LuaDLL.lua_isnil(L, 2))
                {
                    arg0 = LuaDLL.lua_tointeger(L, 2);
                }
                // Near the end of the stream, BinaryReader.ReadBytes returns fewer bytes than
                // requested; a negative count throws and is reported through the catch below.
                byte[] result = t_Lua.ReadBytes(arg0);
                // Passing the explicit length keeps embedded zero bytes in the Lua string.
                LuaDLL.lua_pushlstring(L, result, result.Length);
                return 1;
            }
            catch (System.Exception e)
            {
                string extraInfo = e.ToString();
                LuaStatic.traceback(L, extraInfo);
                LuaDLL.lua_error(L);
                return 1;
            }
        }
        /// <summary>
        /// The count is in bytes, not characters; the bytes are decoded as little-endian UTF-16, so
        /// a count of 6 yields three UTF-16 code units.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int ReadUnicodeString(System.IntPtr L)
        {
            try
            {
                IntPtr ud = LuaDLL.lua_touserdata(L, 1);
                BinaryReader t_Lua = null;
                object o = null;
                if (objs.TryGetValue(ud.ToInt64(), out o))
                {
                    t_Lua = (BinaryReader)o;
                }
                else
                {
                    LuaStatic.traceback(L, "Lua traceback:");
                    LuaDLL.lua_error(L);
                    return 1;
                }
                int arg0 = 0;
                if (!LuaDLL.lua_isnil(L, 2))
                {
                    arg0 = LuaDLL.lua_tointeger(L, 2);
                }
                byte[] bytes = t_Lua.ReadBytes(arg0);
                string result = System.Text.Encoding.Unicode.GetString(bytes);
                LuaDLL.lua_pushstring(L, result);
                return 1;
            }
            catch (System.Exception e)
            {
                string extraInfo = e.ToString();
                LuaStatic.traceback(L, extraInfo);
                LuaDLL.lua_error(L);
                return 1;
            }
        }
        /// <summary>
        /// Returns every byte from the current position to the end of the base stream. The hard
        /// cast throws for a non-reader object, and that throw becomes a Lua error; a null lookup
        /// returns no values instead.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int ReadAllBytes(System.IntPtr L)
        {
            try
            {
                System.IO.BinaryReader t_Lua = (BinaryReader)Funcs.GetObj(L, 1);
                if (t_Lua == null)
                {
                    return 0;
                }
                // For a stream of length 100 at position 40, count is 60; the int cast limits this
                // to streams whose remaining size fits in an int.
                int count = (int)(t_Lua.BaseStream.Length - t_Lua.BaseStream.Position);
                byte[] result = t_Lua.ReadBytes(count);
                LuaDLL.lua_pushlstring(L, result, count);
                return 1;
            }
            catch (System.Exception e)
            {
                string extraInfo = e.ToString();
                LuaStatic.traceback(L, extraInfo);
                LuaDLL.lua_error(L);
                return 1;
            }
        }
        /// <summary>
        /// A 64-bit value is passed back as the byte string produced by LuaUInt64.UInt64ToBytes,
        /// not as a Lua number.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int ReadUInt64(System.IntPtr L)
        {
            try
            {
                IntPtr ud = LuaDLL.lua_touserdata(L, 1);
                BinaryReader t_Lua = null;
                object o = null;
                if (objs.TryGetValue(ud.ToInt64(), out o))
                {
                    t_Lua = (BinaryReader)o;
                }
                else
                {
                    LuaStatic.traceback(L, "Lua traceback:");
                    LuaDLL.lua_error(L);
                    return 1;
                }
                byte[] result = LuaUInt64.UInt64ToBytes(t_Lua.ReadUInt64());
                LuaDLL.lua_pushlstring(L, result, result.Length);
                return 1;
            }
            catch (System.Exception e)
            {
                string extraInfo = e.ToString();
                LuaStatic.traceback(L, extraInfo);
                LuaDLL.lua_error(L);
                return 1;
            }
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int ReadInt64(System.IntPtr L)
        {
            // Both calls consume the same eight bytes, so the signed and unsigned variants return
            // the same byte string; for example, -1 comes back the same as 18446744073709551615.
            return ReadUInt64(L);
        }
        /// <summary>
        /// Reports the base stream's current byte offset as a Lua number; after CreateFromLuaString
        /// it starts at 0 and advances with each Read* call.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_position(System.IntPtr L)
        {
            try
            {
                System.IntPtr ud = LuaDLL.lua_touserdata(L, 1);
                System.IO.BinaryReader t_Lua = null;
                object o = null;
                if (objs.TryGetValue(ud.ToInt64(), out o))
                {
                    t_Lua = (System.IO.BinaryReader)o;
                }
                else
                {
                    LuaStatic.traceback(L, "Lua traceback:");
                    LuaDLL.lua_error(L);
                    return 1;
                }
                long result = t_Lua.BaseStream.Position;
                LuaDLL.lua_pushnumber(L, result);
                objs[ud.ToInt64()] = t_Lua;
                return 1;
            }
            catch (System.Exception e)
            {
                string extraInfo = e.ToString();
                LuaStatic.traceback(L, extraInfo);
                LuaDLL.lua_error(L);
                return 1;
            }
        }
        /// <summary>
        /// Reports the total byte length of the base stream, not the bytes remaining. For an
        /// Octets-backed reader this is size(); for a Lua string it is the string's length.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_length(System.IntPtr L)
        {
            try
            {
                System.IntPtr ud = LuaDLL.lua_touserdata(L, 1);
                System.IO.BinaryReader t_Lua = null;
                object o = null;
                if (objs.TryGetValue(ud.ToInt64(), out o))
                {
                    t_Lua = (System.IO.BinaryReader)o;
                }
                else
                {
                    LuaStatic.traceback(L, "Lua traceback:");
                    LuaDLL.lua_error(L);
                    return 1;
                }
                long result = t_Lua.BaseStream.Length;
                LuaDLL.lua_pushnumber(L, result);
                objs[ud.ToInt64()] = t_Lua;
                return 1;
            }
            catch (System.Exception e)
            {
                string extraInfo = e.ToString();
                LuaStatic.traceback(L, extraInfo);
                LuaDLL.lua_error(L);
                return 1;
            }
        }
    } 
} 
