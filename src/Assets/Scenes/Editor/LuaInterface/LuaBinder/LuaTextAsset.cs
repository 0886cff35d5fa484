/*
 * Exposes a TextAsset's bytes and text, plus a check for whether it is gone, to Lua. get_bytes and
 * get_text resolve argument 1 to a TextAsset through Funcs.GetObj and raise a Lua error with a
 * traceback when that fails. get_isnil instead looks the userdata address up in the shared objs
 * registry. Unlike the other binders in this document, SetMtLink first gives mtTextAsset the
 * metatable mtpObject, so keys missing from the TextAsset table are looked up through mtpObject.
 */
namespace LuaInterface
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class LuaTextAsset
    {
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_bytes(IntPtr L)
        {
            // The as operator yields null both for a missing object and for one of another type,
            // so both cases end in the nullobj error.
            TextAsset textAsset = Funcs.GetObj(L, 1) as TextAsset;
            if (textAsset == null)
            {
                // traceback attaches a stack trace to the message before lua_error raises it.
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Each call wraps the bytes in a new ByteArray and registers it with Lua under the
            // type name ByteArray.
            if (textAsset.bytes != null)
            {
                ByteArray asset = new ByteArray(textAsset.bytes);
                LuaStatic.addGameObject2Lua(L, asset, "ByteArray");
            }
            else
            {
                // With no bytes, a null object with an empty type name is pushed, so the function
                // still yields one value.
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_isnil(IntPtr L)
        {
            TextAsset asset;
            // The key is the userdata's address as a 64-bit integer; for example, userdata at
            // address 0x1000 is looked up under 4096.
            IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
            object obj2 = null;
            if (objs.TryGetValue(ptr.ToInt64(), out obj2))
            {
                // The cast brings in Unity's overloaded == for TextAsset, so an entry whose asset
                // has been destroyed also reports true.
                asset = (TextAsset) obj2;
                LuaDLL.lua_pushboolean(L, asset == null);
            }
            else
            {
                // An address with no registry entry counts as nil.
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_text(IntPtr L)
        {
            TextAsset textAsset = Funcs.GetObj(L, 1) as TextAsset;
            if (textAsset == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The text is pushed as one Lua string without raising any error.
            string text = textAsset.text;
            LuaDLL.lua_pushstring(L, text);
            return 1;
        }

        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        public static void Register(IntPtr L)
        {
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaTextAsset.get_bytes));
            LuaDLL.lua_setfield(L, -2, "get_bytes");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaTextAsset.get_text));
            LuaDLL.lua_setfield(L, -2, "get_text");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaTextAsset.get_isnil));
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtTextAsset");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpTextAsset");
            LuaDLL.lua_pop(L, 1);
        }

        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtTextAsset");
            // Setting mtpObject as the metatable of mtTextAsset means a name not found here is
            // resolved through whatever __index mtpObject carries.
            LuaDLL.lua_getglobal(L, "mtpObject");
            LuaDLL.lua_setmetatable(L, -2);
            // From here the steps match the other binders: a name/__gc table and an inner table
            // are built, and the three are passed to createcstable.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "TextAsset");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            // Only mtTextAsset is below these tables, so each pushvalue(-4) still picks the
            // function table, the name/__gc table and the inner table in turn.
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // The inner table becomes the metatable of the name/__gc table. That table is
            // published as TextAsset, and the pop removes mtTextAsset.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "TextAsset");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
