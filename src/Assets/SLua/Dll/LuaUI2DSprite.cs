/*
 * Lets Lua scripts use UI2DSprite objects. Object-valued properties such as sprite2D, material and
 * shader are passed back and forth through LuaStatic.addGameObject2Lua and Funcs.GetObj, and
 * Vector4 properties through the LuaStatic Vector4 read and write helpers. Instance callbacks take
 * the receiver from Lua stack slot 1 and raise a Lua error when it is not a UI2DSprite. Register
 * builds the method table mtUI2DSprite and its proxy mtpUI2DSprite. SetMtLink then links that
 * table to mtpUIBasicSprite and creates the global UI2DSprite through createcstable, so Register
 * must run first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LuaInterface
{
    public class LuaUI2DSprite
    {
        public LuaUI2DSprite()
        {
        }

        /// <summary>
        /// Shares LuaStatic.objs by reference; get_isnil uses it to map userdata addresses back to
        /// objects.
        /// </summary>
        static public readonly Dictionary<long,object> objs = LuaStatic.objs;

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int get_sprite2D(IntPtr L)
        {
            // Through the as cast, a slot-1 value of another type counts as null, so the traceback
            // and Lua error path covers both wrong and missing receivers.
            UI2DSprite o = Funcs.GetObj(L,1) as UI2DSprite;
            if(o==null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            
            // A null sprite is still one result: the helper gets null with an empty name,
            // otherwise the object with the name Sprite.
            if (o.sprite2D==null) 
            {
            LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
            LuaStatic.addGameObject2Lua(L, o.sprite2D,"Sprite");
            }
            return 1;            
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int set_sprite2D(IntPtr L)
        {
            UI2DSprite o = Funcs.GetObj(L,1) as UI2DSprite;
            if(o==null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Nil in slot 2 clears sprite2D; any other value goes through a hard cast, so an
            // object that is not a Sprite throws instead of being ignored.
            if (!LuaDLL.lua_isnil(L, 2)) 
            {
            o.sprite2D =  (Sprite)Funcs.GetObj(L, 2);
            }
            else
            {
            o.sprite2D = null;
            }
            
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int get_material(IntPtr L)
        {
            UI2DSprite o = Funcs.GetObj(L,1) as UI2DSprite;
            if(o==null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            
            // Same null-or-named push as the other getters, here with the name Material.
            if (o.material==null) 
            {
            LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
            LuaStatic.addGameObject2Lua(L, o.material,"Material");
            }
            return 1;            
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int set_material(IntPtr L)
        {
            UI2DSprite o = Funcs.GetObj(L,1) as UI2DSprite;
            if(o==null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // A nil argument assigns null; otherwise the value from slot 2 must cast to Material
            // or the cast throws.
            if (!LuaDLL.lua_isnil(L, 2)) 
            {
            o.material =  (Material)Funcs.GetObj(L, 2);
            }
            else
            {
            o.material = null;
            }
            
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int get_shader(IntPtr L)
        {
            UI2DSprite o = Funcs.GetObj(L,1) as UI2DSprite;
            if(o==null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            
            // Pushes the shader with the name Shader, or null with an empty name.
            if (o.shader==null) 
            {
            LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
            LuaStatic.addGameObject2Lua(L, o.shader,"Shader");
            }
            return 1;            
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int set_shader(IntPtr L)
        {
            UI2DSprite o = Funcs.GetObj(L,1) as UI2DSprite;
            if(o==null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // set_shader follows the same nil-clears, hard-cast-otherwise rule as the other object
            // setters.
            if (!LuaDLL.lua_isnil(L, 2)) 
            {
            o.shader =  (Shader)Funcs.GetObj(L, 2);
            }
            else
            {
            o.shader = null;
            }
            
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int get_mainTexture(IntPtr L)
        {
            UI2DSprite o = Funcs.GetObj(L,1) as UI2DSprite;
            if(o==null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            
            // mainTexture is read-only from Lua: Register adds no set_mainTexture.
            if (o.mainTexture==null) 
            {
            LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
            LuaStatic.addGameObject2Lua(L, o.mainTexture,"Texture");
            }
            return 1;            
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int get_premultipliedAlpha(IntPtr L)
        {
            UI2DSprite o = Funcs.GetObj(L,1) as UI2DSprite;
            if(o==null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            
            // Read-only boolean; no setter is registered for premultipliedAlpha.
            LuaDLL.lua_pushboolean(L, o.premultipliedAlpha);
            return 1;            
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int get_drawingDimensions(IntPtr L)
        {
            UI2DSprite o = Funcs.GetObj(L,1) as UI2DSprite;
            if(o==null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The Vector4 is written by LuaStatic.WriteVector4ToLua; the callback reports one
            // result and registers no setter.
            LuaStatic.WriteVector4ToLua(L, o.drawingDimensions);
            return 1;            
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int get_border(IntPtr L)
        {
            UI2DSprite o = Funcs.GetObj(L,1) as UI2DSprite;
            if(o==null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // border is returned through the same Vector4 writer as drawingDimensions, so Lua
            // reads both in the same form.
            LuaStatic.WriteVector4ToLua(L, o.border);
            return 1;            
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int set_border(IntPtr L)
        {
            UI2DSprite o = Funcs.GetObj(L,1) as UI2DSprite;
            if(o==null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            
            Vector4 v = new Vector4();
            // The whole Vector4 comes from slot 2 through LuaStatic.ReadVector4FromLua and is
            // assigned in one step.
            v = LuaStatic.ReadVector4FromLua(L, 2);
            o.border = v; 
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int MakePixelPerfect(IntPtr L)
        {
            UI2DSprite o = Funcs.GetObj(L,1) as UI2DSprite;
            if(o==null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            
            // Calls MakePixelPerfect on the sprite for its side effects; no result is pushed.
            o.MakePixelPerfect();
            return 0;            
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int get_isnil(IntPtr L)
        {
            // Slot 1 is read as a raw userdata address; a missing dictionary entry pushes true
            // without any cast.
            IntPtr p = LuaDLL.lua_touserdata(L, 1);
            UI2DSprite o = null;
            object lo;
            if(objs.TryGetValue(p.ToInt64(),out lo))
            {
                // A stored null pushes true and a live UI2DSprite pushes false; a stored object of
                // another type makes this cast throw.
                o=(UI2DSprite)lo;
                LuaDLL.lua_pushboolean(L, o == null);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;            
        }

        static public void Register(IntPtr L)
        {
            // Register fills a new table with one entry per callback, each setfield(-2) popping
            // the function just pushed.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_sprite2D));LuaDLL.lua_setfield(L, -2, "get_sprite2D");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_sprite2D));LuaDLL.lua_setfield(L, -2, "set_sprite2D");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_material));LuaDLL.lua_setfield(L, -2, "get_material");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_material));LuaDLL.lua_setfield(L, -2, "set_material");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_shader));LuaDLL.lua_setfield(L, -2, "get_shader");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_shader));LuaDLL.lua_setfield(L, -2, "set_shader");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_mainTexture));LuaDLL.lua_setfield(L, -2, "get_mainTexture");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_premultipliedAlpha));LuaDLL.lua_setfield(L, -2, "get_premultipliedAlpha");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_drawingDimensions));LuaDLL.lua_setfield(L, -2, "get_drawingDimensions");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_border));LuaDLL.lua_setfield(L, -2, "get_border");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_border));LuaDLL.lua_setfield(L, -2, "set_border");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(MakePixelPerfect));LuaDLL.lua_setfield(L, -2, "MakePixelPerfect");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_isnil));LuaDLL.lua_setfield(L, -2, "get_isnil");
            // unbind uses LuaStatic.removeGameObjectFrameCache, not a method of this class.
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.removeGameObjectFrameCache));LuaDLL.lua_setfield(L, -2, "unbind");
            // The method table is duplicated so one copy becomes the global and the other serves
            // as __index of the proxy.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtUI2DSprite");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            // The proxy is published as mtpUI2DSprite and the remaining method table is popped.
            LuaDLL.lua_setglobal(L, "mtpUI2DSprite");
            LuaDLL.lua_pop(L,1);
        }

        static public void SetMtLink(IntPtr L)
        {
            // Requires mtUI2DSprite from Register; mtpUIBasicSprite becomes its metatable, so a
            // name missing from mtUI2DSprite is looked up through that table's __index. If the
            // global is nil, the metatable is cleared instead.
            LuaDLL.lua_getglobal(L, "mtUI2DSprite");
            LuaDLL.lua_getglobal(L, "mtpUIBasicSprite");
            LuaDLL.lua_setmetatable(L, -2);
            // M gets name = "UI2DSprite" and the shared GameObjectGC as __gc before it becomes the
            // global UI2DSprite.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "UI2DSprite");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            // Starting from [mtUI2DSprite, M, G, createcstable], three pushvalue(-4) calls set up
            // createcstable(mtUI2DSprite, M, G), and pcall keeps no results.
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L,-4);
            LuaDLL.lua_pushvalue(L,-4);
            LuaDLL.lua_pushvalue(L,-4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // G becomes M's metatable and is popped; setglobal consumes M, and the last pop
            // removes mtUI2DSprite, so the stack ends as it began.
            LuaDLL.lua_setmetatable(L,-2);
            LuaDLL.lua_setglobal(L, "UI2DSprite");
            LuaDLL.lua_pop(L,1);
        }
    }
}
