/*
 * Exposes ByteReader objects to Lua through static C callbacks. Each instance method finds its C#
 * reader in the shared objs dictionary, keyed by the userdata address of argument 1, then pushes
 * the reader's result back onto the Lua stack. Open, ByteReaderWithBytes and
 * ByteReaderWithTextAsset make new readers and push them with addGameObject2Lua. Register must run
 * before SetMtLink. Register publishes the methods table as mtByteReader, and SetMtLink reads that
 * global back to build the ByteReader global.
 */
namespace LuaInterface
{
    using System;
    using UnityEngine;
    using System.Collections.Generic;
    using Object = UnityEngine.Object;
    

    public class LuaByteReader
    {
        /// <summary>
        /// This is the same dictionary as LuaStatic.objs. Every callback finds its C# object here
        /// by the Lua userdata address converted to long.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;
	
        internal static LuaL_Reg[] mfuncs = null;
        internal static LuaL_Reg[] mMetafuncs = null;

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_canRead(IntPtr L)
        {
            IntPtr ud = LuaDLL.lua_touserdata(L, 1);
            ByteReader luad_ByteReader = null;
            
            object o = null;
            
            // Two cases raise a Lua error, each with its own traceback text: an address missing
            // from objs, and an entry of another type. Only a ByteReader reaches the push of
            // canRead.
            if (objs.TryGetValue(ud.ToInt64(), out o))
            {
                luad_ByteReader = o as ByteReader;

                if (luad_ByteReader == null)
                {
                    LuaStatic.traceback(L, "nullobj call");
                    LuaDLL.lua_error(L);

                    return 1;
                }
            }
            else
            {
                LuaStatic.traceback(L, "Lua traceback:");
                LuaDLL.lua_error(L);

                return 1;
            }

            LuaDLL.lua_pushboolean(L, luad_ByteReader.canRead );

            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int Open(IntPtr L)
        {
            string str = null;
            
            // Argument 1 is the name passed to ByteReader.Open. A null reader is still pushed, as
            // a null object with an empty name.
            str = LuaDLL.lua_tostring(L, 1);

			ByteReader obj = ByteReader.Open(str);
			string std_name = obj == null ? string.Empty : obj.GetType().Name;
			
			// An optional string in argument 2 replaces the runtime type name. For example,
			// Open("a", "X") pushes the reader under X instead of ByteReader. lua_isstring also
			// accepts numbers here.
			if (LuaDLL.lua_isstring(L, 2))
			{
				std_name = LuaDLL.lua_tostring(L, 2);
			}

			if (obj == null)
			{
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, obj, std_name);
			}

            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int ReadLine(IntPtr L)
        {
            IntPtr ud = LuaDLL.lua_touserdata(L, 1);
            ByteReader luad_ByteReader = null;
            
            object o = null;
            
            if (objs.TryGetValue(ud.ToInt64(), out o))
            {
                luad_ByteReader = o as ByteReader;

                if (luad_ByteReader == null)
                {
                    LuaStatic.traceback(L, "nullobj call");
                    LuaDLL.lua_error(L);

                    return 1;
                }
            }
            else
            {
                LuaStatic.traceback(L, "Lua traceback:");
                LuaDLL.lua_error(L);

                return 1;
            }

            // The reader is written back under the same key after the read, so the userdata stays
            // mapped to this reader.
            string ret_csr = luad_ByteReader.ReadLine();

            LuaDLL.lua_pushstring(L, ret_csr);
            objs[ud.ToInt64()] = luad_ByteReader;

            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int ReadLine2(IntPtr L)
        {
            IntPtr ud = LuaDLL.lua_touserdata(L, 1);
            ByteReader luad_ByteReader = null;
            
            object o = null;
            
            if (objs.TryGetValue(ud.ToInt64(), out o))
            {
                luad_ByteReader = o as ByteReader;

                if (luad_ByteReader == null)
                {
                    LuaStatic.traceback(L, "nullobj call");
                    LuaDLL.lua_error(L);

                    return 1;
                }
            }
            else
            {
                LuaStatic.traceback(L, "Lua traceback:");
                LuaDLL.lua_error(L);

                return 1;
            }

            bool skipEmptyLines = false;
            
            // lua_toboolean gives false for nil or a missing argument, so ReadLine2(r) acts like
            // ReadLine2(r, false).
            skipEmptyLines = LuaDLL.lua_toboolean(L, 2);

            string ret_csr = luad_ByteReader.ReadLine(skipEmptyLines );

            LuaDLL.lua_pushstring(L, ret_csr);
            objs[ud.ToInt64()] = luad_ByteReader;

            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int ByteReaderWithBytes(IntPtr L)
        {
            byte[] bytes = null;
            ByteArray bytes_array = null;
            // Userdata is tested first, and its objs entry must be a ByteArray or the indexer or
            // cast throws. A Lua string gives its raw bytes. Any other value gives a reader over
            // null bytes.
            if (LuaDLL.lua_isuserdata(L, 1))
            {
                var ud = LuaDLL.lua_touserdata(L, 1);
                bytes_array = (ByteArray)objs[ud.ToInt64()];

                bytes = bytes_array.bytes;
            }
            else if (LuaDLL.lua_isstring(L, 1))
            {
                bytes = LuaDLL.lua_tolstring(L, 1);
            }
            else
            {
                bytes = null;
            }

            ByteReader robj = new ByteReader(bytes );
            LuaStatic.addGameObject2Lua(L, robj, "ByteReader");

            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int ByteReaderWithTextAsset(IntPtr L)
        {
            TextAsset textAsset = null;

            // Only a non-nil argument is looked up, and its objs entry must be a TextAsset or the
            // cast throws.
            if (!LuaDLL.lua_isnil(L, 1))
            {
                var ud = LuaDLL.lua_touserdata(L, 1);
                textAsset = (TextAsset)objs[ud.ToInt64()];
            }

            ByteReader robj = new ByteReader(textAsset);
			LuaStatic.addGameObject2Lua(L, robj, "ByteReader");

            return 1;
        }

        /// <summary>
        /// Fills the methods table and publishes it as mtByteReader. It also publishes
        /// mtpByteReader, a table whose __index is that methods table, so values using it as
        /// metatable find these functions. The final pop leaves the stack as it was found.
        /// </summary>
        public static void Register(IntPtr L)
        {
            // create new metatable for class
            LuaDLL.lua_newtable(L);	//stack: mt

            LuaDLL.lua_pushstdcallcfunction(L, get_canRead);
            LuaDLL.lua_setfield(L, -2, "get_canRead");

            LuaDLL.lua_pushstdcallcfunction(L, Open);
            LuaDLL.lua_setfield(L, -2, "Open");

            LuaDLL.lua_pushstdcallcfunction(L, ReadLine);
            LuaDLL.lua_setfield(L, -2, "ReadLine");

            LuaDLL.lua_pushstdcallcfunction(L, ReadLine2);
            LuaDLL.lua_setfield(L, -2, "ReadLine2");

            LuaDLL.lua_pushstdcallcfunction(L, ByteReaderWithBytes);
			LuaDLL.lua_setfield(L, -2, "ByteReaderWithBytes");

			LuaDLL.lua_pushstdcallcfunction(L, ByteReaderWithTextAsset);
			LuaDLL.lua_setfield(L, -2, "ByteReaderWithTextAsset");

            LuaDLL.lua_pushvalue(L, -1);/* dup methods table */
            LuaDLL.lua_setglobal(L, "mtByteReader");
            LuaDLL.lua_newtable(L);/* create metatable for class members */
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpByteReader");
			LuaDLL.lua_pop(L, 1);
        }


        /// <summary>
        /// Stack trace: [methods], then [methods, t] once t has name and __gc, then [methods, t,
        /// m]. Each pushvalue(-4) reaches one slot deeper as the stack grows, so createcstable gets
        /// methods, t and m. Then m becomes t's metatable, t becomes the ByteReader global, and the
        /// pop drops methods.
        /// </summary>
        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtByteReader");

            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "ByteReader");
			LuaDLL.lua_setfield(L, -2, "name");
            
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
			LuaDLL.lua_setfield(L, -2, "__gc");
			LuaDLL.lua_newtable(L);

			LuaDLL.lua_getglobal(L, "createcstable");
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pcall(L, 3, 0, 0);
			LuaDLL.lua_setmetatable(L, -2);

			LuaDLL.lua_setglobal(L, "ByteReader");
			LuaDLL.lua_pop(L, 1);
        }
    }
}
