/*
 * Exposes SpriteRenderer and StaticBatchingUtility to Lua through static callbacks. Each callback
 * reads its arguments from the Lua stack by index, calls the Unity member, and returns how many
 * results it pushed. For each type, Register stores a member table of callbacks as a global, plus
 * a proxy table whose __index is that member table. SetMtLink reads those globals back, so it must
 * run after Register; it then publishes a named class table with a __gc handler. Only the
 * SpriteRenderer member table is linked to a further lookup table, mtpRenderer.
 */
namespace LuaInterface
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// Every field and callback is static; instance accessors expect the SpriteRenderer at Lua
    /// argument 1.
    /// </summary>
    public class LuaSpriteRenderer
    {
        public LuaSpriteRenderer()
        {
        }

        /// <summary>
        /// Holds the reference LuaStatic.objs had when this class was initialised; get_isnil uses
        /// it with the userdata address as key.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_sprite(IntPtr L)
        {
            // The as-cast gives null both when GetObj returns null and when the object is not a
            // SpriteRenderer, and both cases take the error branch.
            SpriteRenderer a = Funcs.GetObj(L, 1) as SpriteRenderer;
            if (a == null)
            {
                // Under the Lua C API lua_error does not return normally, so the return after it
                // only ends the method on the C# side.
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // An unassigned sprite is still pushed, with an empty type name, so the getter reports
            // one result in both branches.
            if (a.sprite == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, a.sprite, "Sprite");
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_sprite(IntPtr L)
        {
            SpriteRenderer a = Funcs.GetObj(L, 1) as SpriteRenderer;
            if (a == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Nil clears the sprite; any other value must resolve through GetObj to a Sprite for
            // the cast to succeed.
            if (!LuaDLL.lua_isnil(L, 2))
            {
                a.sprite = (Sprite)Funcs.GetObj(L, 2);
            }
            else
            {
                a.sprite = null;
            }
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_color(IntPtr L)
        {
            SpriteRenderer a = Funcs.GetObj(L, 1) as SpriteRenderer;
            if (a == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // a.color returns a struct copy that is boxed here, so editing the Lua-side value does
            // not change the renderer until set_color is called.
            LuaStatic.addGameObject2Lua(L, a.color, "Color");
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_color(IntPtr L)
        {
            SpriteRenderer a = Funcs.GetObj(L, 1) as SpriteRenderer;
            if (a == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The unboxing cast needs a boxed Color at index 2; nil resets to default(Color), all
            // four channels 0, which is fully transparent black.
            if (!LuaDLL.lua_isnil(L, 2))
            {
                a.color = (Color)Funcs.GetObj(L, 2);
            }
            else
            {
                a.color = default(Color);
            }
            return 0;
        }

        /// <summary>
        /// Pushes true when the userdata address at index 1 is not a key in objs, or when the
        /// stored object equals null. UnityEngine.Object's == also treats a destroyed renderer as
        /// null.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_isnil(IntPtr L)
        {
            IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
            SpriteRenderer rt = null;
            object t = null;
            if (objs.TryGetValue(ptr.ToInt64(), out t))
            {
                rt = (SpriteRenderer)t;
                LuaDLL.lua_pushboolean(L, rt == null);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }

        /// <summary>
        /// Leaves the stack as it found it, with globals mtSpriteRenderer (the member table) and
        /// mtpSpriteRenderer (a table whose __index is it).
        /// </summary>
        public static void Register(IntPtr L)
        {
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaSpriteRenderer.get_sprite));
            LuaDLL.lua_setfield(L, -2, "get_sprite");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaSpriteRenderer.set_sprite));
            LuaDLL.lua_setfield(L, -2, "set_sprite");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaSpriteRenderer.get_color));
            LuaDLL.lua_setfield(L, -2, "get_color");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaSpriteRenderer.set_color));
            LuaDLL.lua_setfield(L, -2, "set_color");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaSpriteRenderer.get_isnil));
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
            // lua_setglobal pops its value, so the member table is duplicated to keep it on the
            // stack for the __index assignment.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtSpriteRenderer");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpSpriteRenderer");
            // Pops the member table left since lua_newtable, balancing the stack.
            LuaDLL.lua_pop(L, 1);
        }

        /// <summary>
        /// If mtpRenderer is still nil here, lua_setmetatable clears the member table's metatable
        /// instead of linking it.
        /// </summary>
        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtSpriteRenderer");
            LuaDLL.lua_getglobal(L, "mtpRenderer");
            // Keys missing from mtSpriteRenderer are then looked up through mtpRenderer's __index.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "SpriteRenderer");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            // The stack is now member table, class table, empty table and the function. Each
            // pushvalue(-4) copies one table, so createcstable receives member, class and empty
            // table in that order.
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // After the call, the empty table becomes the class table's metatable. The class table
            // becomes global SpriteRenderer, and the final pop removes the member table.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "SpriteRenderer");
            LuaDLL.lua_pop(L, 1);
        }
    }

    /// <summary>
    /// No callback here reads a self object, so arguments start at index 1.
    /// </summary>
    public class LuaStaticBatchingUtility
    {
        public LuaStaticBatchingUtility()
        {
        }

        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int Combine(IntPtr L)
        {
            GameObject staticBatchRoot = null;
            // Nil passes a null root to StaticBatchingUtility.Combine; any other value must
            // resolve to a GameObject.
            if (!LuaDLL.lua_isnil(L, 1))
            {
                staticBatchRoot = (GameObject)Funcs.GetObj(L, 1);
            }
            else
            {
                staticBatchRoot = null;
            }
            StaticBatchingUtility.Combine(staticBatchRoot);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int CombineEx(IntPtr L)
        {
            GameObject[] gos = null;
            List<GameObject> temp_gos = new List<GameObject>();
            // Lua arrays are one-based, so the loop reads keys 1..count: for {a, b, c}, count is 3
            // and keys 1, 2, 3 fill gos[0..2].
            int count = LuaDLL.lua_objlen(L, 1);
            for (int i = 0; i < count; i++)
            {
                GameObject g = null;
                LuaDLL.lua_pushinteger(L, i + 1);
                LuaDLL.lua_gettable(L, 1);
                // A nil element becomes a null entry rather than being skipped, keeping gos
                // aligned with the Lua indices.
                if (!LuaDLL.lua_isnil(L, -1))
                {
                    g = (GameObject)Funcs.GetObj(L, -1);
                }
                else
                {
                    g = null;
                }
                // Popping the fetched value keeps the array at index 1 and the root at index 2 for
                // the reads that follow.
                LuaDLL.lua_pop(L, 1);
                temp_gos.Add(g);
            }
            gos = temp_gos.ToArray();
            GameObject staticBatchRoot = null;
            if (!LuaDLL.lua_isnil(L, 2))
            {
                staticBatchRoot = (GameObject)Funcs.GetObj(L, 2);
            }
            else
            {
                staticBatchRoot = null;
            }
            StaticBatchingUtility.Combine(gos, staticBatchRoot);
            return 0;
        }

        public static void Register(IntPtr L)
        {
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStaticBatchingUtility.Combine));
            LuaDLL.lua_setfield(L, -2, "Combine");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStaticBatchingUtility.CombineEx));
            LuaDLL.lua_setfield(L, -2, "CombineEx");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtStaticBatchingUtility");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpStaticBatchingUtility");
            LuaDLL.lua_pop(L, 1);
        }

        /// <summary>
        /// This member table gets no metatable, so lookups stop at the callbacks registered here.
        /// </summary>
        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtStaticBatchingUtility");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "StaticBatchingUtility");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "StaticBatchingUtility");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
