/*
 * Exposes NGUI's UISprite to Lua through static callbacks that take the sprite from stack slot 1,
 * then either push one result or assign a property from slot 2. Register builds one table of these
 * callbacks, publishes it as the global mtUISprite, and publishes a second table mtpUISprite whose
 * __index points at it. SetMtLink must run after Register and after UIBasicSprite's tables exist:
 * it chains mtUISprite to mtpUIBasicSprite for inherited lookups, then builds the global UISprite
 * table through the Lua function createcstable. get_isnil reads objs, the object registry shared
 * with LuaStatic.
 */
using System;
using System.Collections.Generic;

namespace LuaInterface
{
	public class LuaUISprite
	{
		public LuaUISprite ()
		{
		}
		
		/// <summary>
		/// Dictionary is a reference type, so this is the same instance as LuaStatic.objs, not a
		/// copy. get_isnil looks up userdata addresses in it, widened to long.
		/// </summary>
		public static readonly Dictionary<long, object> objs = LuaStatic.objs;
		
[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_material(IntPtr L)
		{
			// The callback uses as-cast, so a wrapped object that is not a UISprite also becomes
			// null and takes the error path below.
			UISprite obj = Funcs.GetObj(L,1) as UISprite;
			// Casting both sides to UnityEngine.Object uses Unity's overloaded equality, which
			// also treats a destroyed component as null; a plain reference compare would let a
			// destroyed sprite through to the property access.
			if ((UnityEngine.Object)obj == (UnityEngine.Object)null)
			{
				LuaStatic.traceback(L, "nullobj call");
				// lua_error raises the traced error in the Lua state; the return after it only
				// satisfies the C# signature. Every callback below repeats this guard.
				LuaDLL.lua_error(L);
				return 1;
			}
			// A missing material still goes through addGameObject2Lua, with null and an empty type
			// name, so Lua gets one result either way; the same pattern handles the atlas and
			// GetAtlasSprite.
			if ((UnityEngine.Object)obj.material == (UnityEngine.Object)null) {
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			} else { 
				LuaStatic.addGameObject2Lua(L, obj.material,"Material");
			}
			return 1;
		}
[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_atlas(IntPtr L)
		{
			UISprite obj = Funcs.GetObj(L,1) as UISprite;
			if ((UnityEngine.Object)obj == (UnityEngine.Object)null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			if ((UnityEngine.Object)obj.atlas == (UnityEngine.Object)null) {
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			} else { 
				LuaStatic.addGameObject2Lua(L, obj.atlas,"UIAtlas");
			}
			return 1;
		}
[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_atlas(IntPtr L)
		{
			UISprite obj = Funcs.GetObj(L,1) as UISprite;
			if ((UnityEngine.Object)obj == (UnityEngine.Object)null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// A nil argument clears the atlas. Any other value is cast directly to UIAtlas, so a
			// wrapped object of another type throws InvalidCastException instead of being ignored.
			if (!LuaDLL.lua_isnil(L,2)) {
				obj.atlas = (UIAtlas)Funcs.GetObj(L, 2);
			}
			else {
				obj.atlas = (UIAtlas)null;
			}
			return 0;
		}
[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_spriteName(IntPtr L)
		{
			UISprite obj = Funcs.GetObj(L,1) as UISprite;
			if ((UnityEngine.Object)obj == (UnityEngine.Object)null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushstring(L,obj.spriteName);
			return 1;
		}
[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_spriteName(IntPtr L)
		{
			UISprite obj = Funcs.GetObj(L,1) as UISprite;
			if ((UnityEngine.Object)obj == (UnityEngine.Object)null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// The value in slot 2 is read as a string with no type check, so a number passed from
			// Lua arrives as its text form.
			obj.spriteName = LuaDLL.lua_tostring (L, 2);
			return 0;
		}
[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_isValid(IntPtr L)
		{
			UISprite obj = Funcs.GetObj(L,1) as UISprite;
			if ((UnityEngine.Object)obj == (UnityEngine.Object)null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushboolean(L,obj.isValid);
			return 1;
		}
[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_fillCenter(IntPtr L)
		{
			UISprite obj = Funcs.GetObj(L,1) as UISprite;
			if ((UnityEngine.Object)obj == (UnityEngine.Object)null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushboolean(L,obj.fillCenter);
			return 1;
		}
[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_fillCenter(IntPtr L)
		{
			UISprite obj = Funcs.GetObj(L,1) as UISprite;
			if ((UnityEngine.Object)obj == (UnityEngine.Object)null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// lua_toboolean follows Lua truthiness: only nil and false give false. For example,
			// passing 0 turns fillCenter on, because 0 is true in Lua.
			obj.fillCenter = LuaDLL.lua_toboolean (L, 2);
			return 0;
		}
[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_border(IntPtr L)
		{
			UISprite obj = Funcs.GetObj(L,1) as UISprite;
			if ((UnityEngine.Object)obj == (UnityEngine.Object)null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// The Vector4 goes through LuaStatic's own writer, and the callback reports one
			// result.
			LuaStatic.WriteVector4ToLua (L, obj.border);
			return 1;
		}
[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_pixelSize(IntPtr L)
		{
			UISprite obj = Funcs.GetObj(L,1) as UISprite;
			if ((UnityEngine.Object)obj == (UnityEngine.Object)null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// The float is widened to a Lua number, so no precision is lost on the way out.
			LuaDLL.lua_pushnumber(L, obj.pixelSize);
			return 1;
		}
[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_minWidth(IntPtr L)
		{
			UISprite obj = Funcs.GetObj(L,1) as UISprite;
			if ((UnityEngine.Object)obj == (UnityEngine.Object)null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// The int is pushed as an integer, so Lua sees a whole number.
			LuaDLL.lua_pushinteger(L, obj.minWidth);
			return 1;
		}
[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_minHeight(IntPtr L)
		{
			UISprite obj = Funcs.GetObj(L,1) as UISprite;
			if ((UnityEngine.Object)obj == (UnityEngine.Object)null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushinteger(L, obj.minHeight);
			return 1;
		}
[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_drawingDimensions(IntPtr L)
		{
			UISprite obj = Funcs.GetObj(L,1) as UISprite;
			if ((UnityEngine.Object)obj == (UnityEngine.Object)null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaStatic.WriteVector4ToLua (L, obj.drawingDimensions);
			return 1;
		}
[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_premultipliedAlpha(IntPtr L)
		{
			UISprite obj = Funcs.GetObj(L,1) as UISprite;
			if ((UnityEngine.Object)obj == (UnityEngine.Object)null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushboolean(L,obj.premultipliedAlpha);
			return 1;
		}
[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_isCustomUV(IntPtr L)
		{
			UISprite obj = Funcs.GetObj(L,1) as UISprite;
			if ((UnityEngine.Object)obj == (UnityEngine.Object)null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushboolean(L, obj.isCustomUV);
			return 1;
		}
[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_isCustomUV(IntPtr L)
		{
			UISprite obj = Funcs.GetObj(L,1) as UISprite;
			if ((UnityEngine.Object)obj == (UnityEngine.Object)null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			obj.isCustomUV = LuaDLL.lua_toboolean(L,2);
			return 0;
		}
[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_customUScale(IntPtr L)
		{
			UISprite obj = Funcs.GetObj(L,1) as UISprite;
			if ((UnityEngine.Object)obj == (UnityEngine.Object)null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushnumber(L, obj.customUScale);
			return 1;
		}
[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_customUScale(IntPtr L)
		{
			UISprite obj = Funcs.GetObj(L,1) as UISprite;
			if ((UnityEngine.Object)obj == (UnityEngine.Object)null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// The Lua number is narrowed to float. For example, 0.1 comes back from
			// get_customUScale as about 0.100000001. A non-numeric argument is not rejected here;
			// whatever lua_tonumber returns is stored.
			obj.customUScale=(float)LuaDLL.lua_tonumber (L, 2);
			return 0;
		}
[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_customVScale(IntPtr L)
		{
			UISprite obj = Funcs.GetObj(L,1) as UISprite;
			if ((UnityEngine.Object)obj == (UnityEngine.Object)null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushnumber(L, obj.customVScale);
			return 1;
		}
[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_customVScale(IntPtr L)
		{
			UISprite obj = Funcs.GetObj(L,1) as UISprite;
			if ((UnityEngine.Object)obj == (UnityEngine.Object)null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			obj.customVScale=(float)LuaDLL.lua_tonumber (L, 2);
			return 0;
		}
[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_customUOffset(IntPtr L)
		{
			UISprite obj = Funcs.GetObj(L,1) as UISprite;
			if ((UnityEngine.Object)obj == (UnityEngine.Object)null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushnumber(L, obj.customUOffset);
			return 1;
		}
[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_customUOffset(IntPtr L)
		{
			UISprite obj = Funcs.GetObj(L,1) as UISprite;
			if ((UnityEngine.Object)obj == (UnityEngine.Object)null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			obj.customUOffset=(float)LuaDLL.lua_tonumber (L, 2);
			return 0;
		}
[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_customVOffset(IntPtr L)
		{
			UISprite obj = Funcs.GetObj(L,1) as UISprite;
			if ((UnityEngine.Object)obj == (UnityEngine.Object)null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushnumber(L, obj.customVOffset);
			return 1;
		}
[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_customVOffset(IntPtr L)
		{
			UISprite obj = Funcs.GetObj(L,1) as UISprite;
			if ((UnityEngine.Object)obj == (UnityEngine.Object)null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			obj.customVOffset=(float)LuaDLL.lua_tonumber (L, 2);
			return 0;
		}
[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int GetAtlasSprite(IntPtr L)
		{
			UISprite obj = Funcs.GetObj(L,1) as UISprite;
			if ((UnityEngine.Object)obj == (UnityEngine.Object)null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			// GetAtlasSprite returns data, not a Unity object, so the null check below uses plain
			// reference equality rather than the Unity cast.
			UISpriteData result = obj.GetAtlasSprite();
			// By default the Lua-side type name is the runtime class name, for example
			// "UISpriteData".
			string resultType = result == null ? string.Empty : result.GetType().Name;
			// An optional string in slot 2 overrides that type name. lua_isstring is also true for
			// numbers, so passing 5 makes the type name "5".
			if (LuaDLL.lua_isstring(L, 2))
			{
				resultType = LuaDLL.lua_tostring(L, 2);
			}
			if(result==null) { 
				LuaStatic.addGameObject2Lua(L, null, string.Empty);	
			} else {
				LuaStatic.addGameObject2Lua(L, result, resultType);
			}
			return 1;
		}
[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int MakePixelPerfect(IntPtr L)
		{
			UISprite obj = Funcs.GetObj(L,1) as UISprite;
			if ((UnityEngine.Object)obj == (UnityEngine.Object)null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			// The callback returns nothing to Lua. Any layout change happens on the C# side only.
			obj.MakePixelPerfect();
			return 0;
		}
[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int OnFill(IntPtr L)
		{
			UISprite obj = Funcs.GetObj(L,1) as UISprite;
			if ((UnityEngine.Object)obj == (UnityEngine.Object)null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Slots 2, 3 and 4 must hold Lua array tables of positions, UVs and colours. Each one
			// is copied into a new BetterList before the three lists go to UISprite.OnFill.
			BetterList<UnityEngine.Vector3> verts = null;
			 verts=new BetterList<UnityEngine.Vector3>();
			// lua_objlen gives the array length, so reading stops at the first border. For a table
			// {a, b, c} it is 3 and keys 1, 2 and 3 are read; with a hole, later entries may be
			// skipped.
			int arg0_Length = LuaDLL.lua_objlen (L, 2);
			for(int i=0;i<arg0_Length;i++)
			{
				UnityEngine.Vector3 arg0 =new UnityEngine.Vector3();
				// Lua arrays start at 1, hence i + 1. lua_gettable pops this key and pushes the
				// value, which is then read at -1 and popped, leaving the stack as it was before
				// the iteration.
				LuaDLL.lua_pushinteger (L, i + 1);
				LuaDLL.lua_gettable (L, 2);
				UnityEngine.Vector3 argarg0 =new UnityEngine.Vector3();
				argarg0 = LuaStatic.ReadVector3FromLua (L, -1);
				arg0=argarg0;
				LuaDLL.lua_pop (L, 1);
				verts.Add(arg0);
			}

			BetterList<UnityEngine.Vector2> uvs = null;
			 uvs=new BetterList<UnityEngine.Vector2>();
			int arg1_Length = LuaDLL.lua_objlen (L, 3);
			for(int i=0;i<arg1_Length;i++)
			{
				UnityEngine.Vector2 arg1 =new UnityEngine.Vector2();
				LuaDLL.lua_pushinteger (L, i + 1);
				LuaDLL.lua_gettable (L, 3);
				UnityEngine.Vector2 argarg1 =new UnityEngine.Vector2();
				argarg1 = LuaStatic.ReadVector2FromLua (L, -1);
				arg1=argarg1;
				LuaDLL.lua_pop (L, 1);
				uvs.Add(arg1);
			}

			BetterList<UnityEngine.Color32> cols = null;
			 cols=new BetterList<UnityEngine.Color32>();
			int arg2_Length = LuaDLL.lua_objlen (L, 4);
			// This value is declared outside the loop, but both branches overwrite it, so no
			// colour carries over from the previous entry.
			UnityEngine.Color32 arg2 =new UnityEngine.Color32();
			for(int i=0;i<arg2_Length;i++)
			{
				LuaDLL.lua_pushinteger (L, i + 1);
				LuaDLL.lua_gettable (L, 4);
				// A nil entry becomes a default Color32. A non-nil entry is unboxed from the
				// wrapped object, and the cast throws if it is not a Color32.
				if(LuaDLL.lua_isnil(L,-1)==false) {
				arg2 = (UnityEngine.Color32)Funcs.GetObj(L, -1);
				}
				else {
					UnityEngine.Color32 argarg2 =new UnityEngine.Color32();
					arg2=argarg2;
				}
				LuaDLL.lua_pop (L, 1);
				cols.Add(arg2);
			}

			// The lists are not pushed back and the callback returns 0, so whatever OnFill writes
			// into them stays on the C# side.
			obj.OnFill(verts,uvs,cols);
			return 0;
		}
[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_isnil(IntPtr L)
		{
			// This path skips Funcs.GetObj and looks the object up in objs directly by the
			// userdata's address. A missing entry counts as nil.
			IntPtr p = LuaDLL.lua_touserdata (L, 1);
			UISprite obj = null;
			object o = null;
			if (objs.TryGetValue (p.ToInt64 (), out o)) {
				// The stored object is cast to UISprite, so an entry of another type throws.
				// Because the static type is then UISprite, the comparison below uses Unity's
				// equality, and a destroyed sprite reports true.
				obj = (UISprite)o;
				LuaDLL.lua_pushboolean (L, obj == null);
			} else {
				LuaDLL.lua_pushboolean (L, true);
			}
			return 1;
		}

		public static void Register(IntPtr L)
		{
			// Each push-then-setfield pair stores one callback in the new table at -2 and leaves
			// that table on top. The Lua-side name of each entry matches its C# method, except
			// that "unbind" maps to LuaStatic.removeGameObjectFrameCache.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstdcallcfunction(L, get_material);
			LuaDLL.lua_setfield(L, -2, "get_material");
			LuaDLL.lua_pushstdcallcfunction(L, get_atlas);
			LuaDLL.lua_setfield(L, -2, "get_atlas");
			LuaDLL.lua_pushstdcallcfunction(L, set_atlas);
			LuaDLL.lua_setfield(L, -2, "set_atlas");
            LuaDLL.lua_pushstdcallcfunction(L, get_spriteName);
            LuaDLL.lua_setfield(L, -2, "get_spriteName");
            LuaDLL.lua_pushstdcallcfunction(L, set_spriteName);
            LuaDLL.lua_setfield(L, -2, "set_spriteName");
            LuaDLL.lua_pushstdcallcfunction(L, get_isValid);
            LuaDLL.lua_setfield(L, -2, "get_isValid");
            LuaDLL.lua_pushstdcallcfunction(L, get_fillCenter);
            LuaDLL.lua_setfield(L, -2, "get_fillCenter");
            LuaDLL.lua_pushstdcallcfunction(L, set_fillCenter);
            LuaDLL.lua_setfield(L, -2, "set_fillCenter");
            LuaDLL.lua_pushstdcallcfunction(L, get_border);
            LuaDLL.lua_setfield(L, -2, "get_border");
            LuaDLL.lua_pushstdcallcfunction(L, get_pixelSize);
            LuaDLL.lua_setfield(L, -2, "get_pixelSize");
            LuaDLL.lua_pushstdcallcfunction(L, get_minWidth);
            LuaDLL.lua_setfield(L, -2, "get_minWidth");
            LuaDLL.lua_pushstdcallcfunction(L, get_minHeight);
            LuaDLL.lua_setfield(L, -2, "get_minHeight");
            LuaDLL.lua_pushstdcallcfunction(L, get_drawingDimensions);
            LuaDLL.lua_setfield(L, -2, "get_drawingDimensions");
            LuaDLL.lua_pushstdcallcfunction(L, get_premultipliedAlpha);
            LuaDLL.lua_setfield(L, -2, "get_premultipliedAlpha");
            LuaDLL.lua_pushstdcallcfunction(L, get_isCustomUV);
            LuaDLL.lua_setfield(L, -2, "get_isCustomUV");
            LuaDLL.lua_pushstdcallcfunction(L, set_isCustomUV);
            LuaDLL.lua_setfield(L, -2, "set_isCustomUV");
            LuaDLL.lua_pushstdcallcfunction(L, get_customUScale);
            LuaDLL.lua_setfield(L, -2, "get_customUScale");
            LuaDLL.lua_pushstdcallcfunction(L, set_customUScale);
            LuaDLL.lua_setfield(L, -2, "set_customUScale");
            LuaDLL.lua_pushstdcallcfunction(L, get_customVScale);
            LuaDLL.lua_setfield(L, -2, "get_customVScale");
            LuaDLL.lua_pushstdcallcfunction(L, set_customVScale);
            LuaDLL.lua_setfield(L, -2, "set_customVScale");
            LuaDLL.lua_pushstdcallcfunction(L, get_customUOffset);
            LuaDLL.lua_setfield(L, -2, "get_customUOffset");
            LuaDLL.lua_pushstdcallcfunction(L, set_customUOffset);
            LuaDLL.lua_setfield(L, -2, "set_customUOffset");
            LuaDLL.lua_pushstdcallcfunction(L, get_customVOffset);
            LuaDLL.lua_setfield(L, -2, "get_customVOffset");
            LuaDLL.lua_pushstdcallcfunction(L, set_customVOffset);
            LuaDLL.lua_setfield(L, -2, "set_customVOffset");
            LuaDLL.lua_pushstdcallcfunction(L, GetAtlasSprite);
            LuaDLL.lua_setfield(L, -2, "GetAtlasSprite");
            LuaDLL.lua_pushstdcallcfunction(L, MakePixelPerfect);
            LuaDLL.lua_setfield(L, -2, "MakePixelPerfect");
            LuaDLL.lua_pushstdcallcfunction(L, OnFill);
            LuaDLL.lua_setfield(L, -2, "OnFill");
            LuaDLL.lua_pushstdcallcfunction (L, get_isnil);
            LuaDLL.lua_setfield (L, -2, "get_isnil");
            LuaDLL.lua_pushstdcallcfunction (L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield (L, -2, "unbind");
			// Duplicating the table lets setglobal consume the copy, so the original stays on the
			// stack for building mtpUISprite.
			LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtUISprite");
			// Builds a second table whose __index is the method table, so indexing mtpUISprite
			// falls back to mtUISprite. setglobal pops it, and the final pop removes the method
			// table, leaving the stack as Register found it.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpUISprite");
			LuaDLL.lua_pop(L, 1);
		}

		public static void SetMtLink (IntPtr L) {
			// The stack comments name each slot. mtpUIBasicSprite must already be a global table,
			// so UIBasicSprite has to be registered first.
			LuaDLL.lua_getglobal (L, "mtUISprite");//mt
			LuaDLL.lua_getglobal (L, "mtpUIBasicSprite");//mt mtup

			// Pops mtpUIBasicSprite and makes it the metatable of mtUISprite. Keys missing from
			// mtUISprite are then looked up through mtpUIBasicSprite's __index, which gives
			// UISprite access to the base class callbacks.
			LuaDLL.lua_setmetatable (L, -2);
			// This new table becomes the global UISprite. It carries the name "UISprite" and
			// LuaStatic.GameObjectGC as its __gc entry.
			LuaDLL.lua_newtable (L);
			LuaDLL.lua_pushstring (L, "UISprite");
			LuaDLL.lua_setfield (L, -2, "name");
			LuaDLL.lua_pushstdcallcfunction (L, LuaStatic.GameObjectGC);
			LuaDLL.lua_setfield (L, -2, "__gc");

			LuaDLL.lua_newtable (L);
			LuaDLL.lua_getglobal (L, "createcstable");
			// With mt, the name table, the new table and createcstable on the stack, index -4
			// moves one slot each push. The three pushes copy mt, then the name table, then the
			// new table, so the call is createcstable(mt, nameTable, newTable).
			LuaDLL.lua_pushvalue (L, -4);
			LuaDLL.lua_pushvalue (L, -4);
			LuaDLL.lua_pushvalue (L, -4);
			// pcall with 3 arguments and 0 results pops the function and its arguments, leaving
			// mt, the name table and the new table.
			LuaDLL.lua_pcall (L, 3, 0, 0);
			// Pops the table createcstable filled and sets it as the metatable of the name table.
			// setglobal then publishes the name table as UISprite, and the last pop removes
			// mtUISprite.
			LuaDLL.lua_setmetatable (L, -2);

			LuaDLL.lua_setglobal (L, "UISprite");
			LuaDLL.lua_pop (L, 1);
		}
	}
}
