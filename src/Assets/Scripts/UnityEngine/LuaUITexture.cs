/*
 * Exposes a UITexture component's properties and its MakePixelPerfect method to Lua through static
 * callbacks. Each callback takes the Lua state, reads the target object from stack slot 1 and
 * pushes any result back. Register builds a method table holding every callback and publishes it
 * as the global mtUITexture, plus a proxy table mtpUITexture whose __index points at it. SetMtLink
 * must run after Register and after mtpUIBasicSprite exists, because it chains mtUITexture to that
 * table and then builds the global UITexture table through the Lua function createcstable.
 */
namespace LuaInterface
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	public class LuaUITexture
	{
		/// <summary>
		/// Same dictionary instance as LuaStatic.objs, keyed by a userdata pointer converted to
		/// Int64; get_isnil looks objects up here directly.
		/// </summary>
		public static readonly Dictionary<Int64,object> objs = LuaStatic.objs;

		#region methods
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]

		public static int get_mainTexture(IntPtr L)
		{
			UITexture o=Funcs.GetObj(L, 1) as UITexture;
			// The result is cast with as, so both a missing object and an object of another type
			// reach this branch and raise a Lua error carrying "nullobj call".
			if(o==null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// A missing texture is still pushed, with an empty type name, so Lua always receives
			// exactly one value and the returned count of 1 stays true.
			if(o.mainTexture==null)
			{
			LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, o.mainTexture, "Texture");
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]

		public static int set_mainTexture(IntPtr L)
		{
			UITexture o=Funcs.GetObj(L, 1) as UITexture;
			if(o==null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Nil in slot 2 clears the texture; any other value is cast directly to Texture, so an
			// object of another type throws InvalidCastException.
			if(!LuaDLL.lua_isnil(L,2))
			{
			o.mainTexture=(UnityEngine.Texture)Funcs.GetObj(L,2);
			}
			else{
			o.mainTexture=null;
			}
			return 0;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]

		public static int get_material(IntPtr L)
		{
			UITexture o=Funcs.GetObj(L, 1) as UITexture;
			if(o==null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			if(o.material==null)
			{
			LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, o.material, "Material");
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]

		public static int set_material(IntPtr L)
		{
			UITexture o=Funcs.GetObj(L, 1) as UITexture;
			if(o==null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Same nil handling as set_mainTexture: nil clears the material, and anything else
			// must be a Material or the cast throws.
			if(!LuaDLL.lua_isnil(L,2))
			{
			o.material=(UnityEngine.Material)Funcs.GetObj(L,2);
			}
			else{
			o.material=null;
			}
			return 0;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]

		public static int get_shader(IntPtr L)
		{
			UITexture o=Funcs.GetObj(L, 1) as UITexture;
			if(o==null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			if(o.shader==null)
			{
			LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, o.shader, "Shader");
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]

		public static int set_shader(IntPtr L)
		{
			UITexture o=Funcs.GetObj(L, 1) as UITexture;
			if(o==null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Nil clears the shader; any other value must be a Shader.
			if(!LuaDLL.lua_isnil(L,2))
			{
			o.shader=(UnityEngine.Shader)Funcs.GetObj(L,2);
			}
			else{
			o.shader=null;
			}
			return 0;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]

		public static int get_premultipliedAlpha(IntPtr L)
		{
			UITexture o=Funcs.GetObj(L, 1) as UITexture;
			if(o==null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushboolean(L, o.premultipliedAlpha);
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]

		public static int get_border(IntPtr L)
		{
			UITexture o=Funcs.GetObj(L, 1) as UITexture;
			if(o==null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaStatic.WriteVector4ToLua(L,o.border);
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]

		public static int set_border(IntPtr L)
		{
			UITexture o=Funcs.GetObj(L, 1) as UITexture;
			if(o==null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Unlike the reference-type setters, there is no nil check here; the whole Vector4 is
			// replaced with whatever ReadVector4FromLua returns for slot 2.
			o.border=LuaStatic.ReadVector4FromLua(L,2);
			return 0;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]

		public static int get_uvRect(IntPtr L)
		{
			UITexture o=Funcs.GetObj(L, 1) as UITexture;
			if(o==null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaStatic.WriteRectToLua(L,o.uvRect);
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]

		public static int set_uvRect(IntPtr L)
		{
			UITexture o=Funcs.GetObj(L, 1) as UITexture;
			if(o==null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			o.uvRect=LuaStatic.ReadRectFromLua(L,2);
			return 0;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]

		public static int get_drawingDimensions(IntPtr L)
		{
			UITexture o=Funcs.GetObj(L, 1) as UITexture;
			if(o==null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// drawingDimensions is read-only from Lua because Register installs no setter for it.
			LuaStatic.WriteVector4ToLua(L,o.drawingDimensions);
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]

		public static int MakePixelPerfect(IntPtr L)
		{
			UITexture o=Funcs.GetObj(L, 1) as UITexture;
			if(o==null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Any arguments after slot 1 are ignored.
			o.MakePixelPerfect();
			return 0;
		}
		#endregion

		#region register

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_isnil(IntPtr L)
		{
			// Skips Funcs.GetObj and reads the raw userdata pointer. A pointer with no entry in
			// objs yields true. A stored UITexture that compares equal to null also yields true,
			// including a destroyed Unity object, because the typed comparison uses UnityEngine's
			// == overload.
			IntPtr iptr=LuaDLL.lua_touserdata(L, 1);
			UITexture o=null;
			object obj=null;
			if(objs.TryGetValue(iptr.ToInt64(), out obj))
			{
				o=(UITexture)obj;
				LuaDLL.lua_pushboolean(L,o==null);
			}
			else
			{
				LuaDLL.lua_pushboolean(L,true);
			}
			return 1;
		}

		public static void Register(IntPtr L)
		{
			// The new method table stays at index -1 throughout: each pushed function sits above
			// it, and setfield(-2) stores that function in the table and pops it.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_mainTexture));
			LuaDLL.lua_setfield(L, -2, "get_mainTexture");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_mainTexture));
			LuaDLL.lua_setfield(L, -2, "set_mainTexture");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_material));
			LuaDLL.lua_setfield(L, -2, "get_material");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_material));
			LuaDLL.lua_setfield(L, -2, "set_material");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_shader));
			LuaDLL.lua_setfield(L, -2, "get_shader");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_shader));
			LuaDLL.lua_setfield(L, -2, "set_shader");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_premultipliedAlpha));
			LuaDLL.lua_setfield(L, -2, "get_premultipliedAlpha");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_border));
			LuaDLL.lua_setfield(L, -2, "get_border");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_border));
			LuaDLL.lua_setfield(L, -2, "set_border");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_uvRect));
			LuaDLL.lua_setfield(L, -2, "get_uvRect");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_uvRect));
			LuaDLL.lua_setfield(L, -2, "set_uvRect");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_drawingDimensions));
			LuaDLL.lua_setfield(L, -2, "get_drawingDimensions");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(MakePixelPerfect));
			LuaDLL.lua_setfield(L, -2, "MakePixelPerfect");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_isnil));
			LuaDLL.lua_setfield(L, -2, "get_isnil");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.removeGameObjectFrameCache));
			LuaDLL.lua_setfield(L, -2, "unbind");
			// setglobal pops its value, so the table is duplicated first to keep a copy on the
			// stack for the proxy step below.
			LuaDLL.lua_pushvalue(L,-1);
			LuaDLL.lua_setglobal(L,"mtUITexture");

			LuaDLL.lua_newtable(L);
			// The stack now holds the proxy above the method table; copying index -2 lets __index
			// point at the method table. The final pop removes the method table and leaves the
			// stack as it was on entry.
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
			LuaDLL.lua_setglobal(L,"mtpUITexture");
			LuaDLL.lua_pop(L,1);
		}

		public static void SetMtLink(IntPtr L)
		{
			LuaDLL.lua_getglobal(L,"mtUITexture");
			LuaDLL.lua_getglobal(L,"mtpUIBasicSprite");
			// mtpUIBasicSprite becomes the metatable of mtUITexture, so any name missing from it
			// is resolved through that table's __index.
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L,"UITexture");
			LuaDLL.lua_setfield(L,-2,"name");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.GameObjectGC));
			LuaDLL.lua_setfield(L, -2, "__gc");
			// The stack is now mtUITexture, the name/__gc table and this new table. Each
			// pushvalue(-4) below copies one of the three in turn, so createcstable receives them
			// in that order and returns nothing.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_getglobal(L,"createcstable");
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pcall(L, 3, 0, 0);
			// This pops the table passed to createcstable and makes it the metatable of the
			// name/__gc table. setglobal then publishes the name/__gc table as UITexture, and the
			// final pop removes mtUITexture.
			LuaDLL.lua_setmetatable(L,-2);
			LuaDLL.lua_setglobal(L,"UITexture");
			LuaDLL.lua_pop(L,1);
		}
		#endregion
	}
}
