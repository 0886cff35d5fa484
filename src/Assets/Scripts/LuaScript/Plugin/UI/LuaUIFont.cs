/*
 * Gives Lua scripts access to UIFont objects: each static callback reads the target object from
 * Lua argument 1, reads or changes one UIFont property or calls one UIFont method, and pushes any
 * result back onto the Lua stack. Register collects every callback into a table stored as the
 * global mtUIFont and builds mtpUIFont, whose __index points at it. SetMtLink runs later and
 * chains mtUIFont to the global mtpMonoBehaviour, so names missing here are looked up there. It
 * then publishes a global UIFont table set up by the Lua function createcstable. Both
 * MonoBehaviour's tables and createcstable must already exist when SetMtLink runs.
 */
using System;

namespace LuaInterface
{
	public class LuaUIFont
	{
		#region Static/Const Members
		/// <summary>
		/// Holds the same dictionary instance as LuaStatic.objs, so entries added or removed there
		/// are seen here; keys are the addresses of Lua userdata, as get_isnil uses them.
		/// </summary>
		public static readonly System.Collections.Generic.Dictionary<long,object> objs = LuaStatic.objs;

		/// <summary>
		/// Every instance callback follows this shape: the object is argument 1, a getter pushes
		/// one value and returns 1, and a setter or void method pushes nothing and returns 0.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_bmFont(IntPtr L)
		{
			// The as cast turns both a missing object and an object of another type into null, so
			// both take the same error path.
			UIFont o = Funcs.GetObj(L,1) as UIFont;
			if(o == null)
			{
				// traceback builds the "nullobj call" message with the call stack before lua_error
				// raises it as a Lua error in the calling script.
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// A null reference field is still handed to addGameObject2Lua, with an empty type name
			// in place of "BMFont", so the getter always pushes exactly one value.
			if(o.bmFont == null)
				LuaStatic.addGameObject2Lua(L,null,string.Empty);
			else
				LuaStatic.addGameObject2Lua(L,o.bmFont,"BMFont");
			return 1;
		}

		/// <summary>
		/// Argument 2 is the new value; a Lua nil clears the field to null.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_bmFont(IntPtr L)
		{
			UIFont o = Funcs.GetObj(L,1) as UIFont;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// A non-nil value is cast directly rather than with as, so an object of another type
			// throws InvalidCastException instead of being stored as null.
			if (!LuaDLL.lua_isnil(L,2))
				o.bmFont = (BMFont)Funcs.GetObj(L,2);
			else
				o.bmFont = null;
			return 0;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_texWidth(IntPtr L)
		{
			UIFont o = Funcs.GetObj(L,1) as UIFont;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushinteger(L,o.texWidth);
			return 1;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_texWidth(IntPtr L)
		{
			UIFont o = Funcs.GetObj(L,1) as UIFont;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// The value goes through lua_tointeger; in the Lua API a non-number argument converts
			// to 0, so setting texWidth from a string that is not numeric stores 0.
			o.texWidth = LuaDLL.lua_tointeger(L,2);
			return 0;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_texHeight(IntPtr L)
		{
			UIFont o = Funcs.GetObj(L,1) as UIFont;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushinteger(L,o.texHeight);
			return 1;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_texHeight(IntPtr L)
		{
			UIFont o = Funcs.GetObj(L,1) as UIFont;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			o.texHeight = LuaDLL.lua_tointeger(L,2);
			return 0;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_hasSymbols(IntPtr L)
		{
			UIFont o = Funcs.GetObj(L,1) as UIFont;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushboolean(L,o.hasSymbols);
			return 1;
		}

		/// <summary>
		/// Returns a new Lua array table holding each BMSymbol from o.symbols in list order, with
		/// keys starting at 1; an empty list gives an empty table.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_symbols(IntPtr L)
		{
			UIFont o = Funcs.GetObj(L,1) as UIFont;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			int i = 0;
			// The new table sits at stack index -1 before the loop, and each pass must leave it
			// back at -1 so that settable(-3) addresses it.
			LuaDLL.lua_newtable(L);
			foreach (BMSymbol e in o.symbols)
			{
				if(e == null)
					LuaStatic.addGameObject2Lua(L,null,string.Empty);
				else
					LuaStatic.addGameObject2Lua(L,e,"BMSymbol");
				// The counter is incremented before it is pushed, so the first symbol is stored
				// under key 1, not 0, which matches Lua's array convention.
				i++;
				LuaDLL.lua_pushnumber(L,i);
				// Stack trace for one pass: [t, e] becomes [t, e, 1] after the push, insert(-2)
				// reorders it to [t, 1, e], and settable(-3) sets t[1] = e and pops both, leaving
				// [t].
				LuaDLL.lua_insert(L,-2);
				LuaDLL.lua_settable(L,-3);
			}
			return 1;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_atlas(IntPtr L)
		{
			UIFont o = Funcs.GetObj(L,1) as UIFont;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			if(o.atlas == null)
				LuaStatic.addGameObject2Lua(L,null,string.Empty);
			else
				LuaStatic.addGameObject2Lua(L,o.atlas,"UIAtlas");
			return 1;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_atlas(IntPtr L)
		{
			UIFont o = Funcs.GetObj(L,1) as UIFont;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			if (!LuaDLL.lua_isnil(L,2))
				o.atlas = (UIAtlas)Funcs.GetObj(L,2);
			else
				o.atlas = null;
			return 0;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_material(IntPtr L)
		{
			UIFont o = Funcs.GetObj(L,1) as UIFont;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			if(o.material == null)
				LuaStatic.addGameObject2Lua(L,null,string.Empty);
			else
				LuaStatic.addGameObject2Lua(L,o.material,"Material");
			return 1;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_material(IntPtr L)
		{
			UIFont o = Funcs.GetObj(L,1) as UIFont;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			if (!LuaDLL.lua_isnil(L,2))
				o.material = (UnityEngine.Material)Funcs.GetObj(L,2);
			else
				o.material = null;
			return 0;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_premultipliedAlphaShader(IntPtr L)
		{
			UIFont o = Funcs.GetObj(L,1) as UIFont;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushboolean(L,o.premultipliedAlphaShader);
			return 1;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_packedFontShader(IntPtr L)
		{
			UIFont o = Funcs.GetObj(L,1) as UIFont;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushboolean(L,o.packedFontShader);
			return 1;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_texture(IntPtr L)
		{
			UIFont o = Funcs.GetObj(L,1) as UIFont;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			if(o.texture == null)
				LuaStatic.addGameObject2Lua(L,null,string.Empty);
			else
				LuaStatic.addGameObject2Lua(L,o.texture,"Texture2D");
			return 1;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_uvRect(IntPtr L)
		{
			UIFont o = Funcs.GetObj(L,1) as UIFont;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// WriteRectToLua pushes the Rect as a single value, which is why the method returns 1.
			LuaStatic.WriteRectToLua(L, o.uvRect);
			return 1;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_uvRect(IntPtr L)
		{
			UIFont o = Funcs.GetObj(L,1) as UIFont;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			UnityEngine.Rect pret = default(UnityEngine.Rect);
			// The Rect is rebuilt from argument 2 by ReadRectFromLua, and the whole Rect value is
			// then assigned at once.
			pret = LuaStatic.ReadRectFromLua(L,2);
			o.uvRect = pret;
			return 0;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_spriteName(IntPtr L)
		{
			UIFont o = Funcs.GetObj(L,1) as UIFont;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushstring(L,o.spriteName);
			return 1;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_spriteName(IntPtr L)
		{
			UIFont o = Funcs.GetObj(L,1) as UIFont;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// lua_tostring also accepts a number argument and returns its text form, so
			// set_spriteName(5) stores "5".
			o.spriteName = LuaDLL.lua_tostring(L,2);
			return 0;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_isValid(IntPtr L)
		{
			UIFont o = Funcs.GetObj(L,1) as UIFont;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushboolean(L,o.isValid);
			return 1;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_size(IntPtr L)
		{
			UIFont o = Funcs.GetObj(L,1) as UIFont;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushinteger(L,o.size);
			return 1;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_size(IntPtr L)
		{
			UIFont o = Funcs.GetObj(L,1) as UIFont;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			o.size = LuaDLL.lua_tointeger(L,2);
			return 0;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_defaultSize(IntPtr L)
		{
			UIFont o = Funcs.GetObj(L,1) as UIFont;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushinteger(L,o.defaultSize);
			return 1;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_defaultSize(IntPtr L)
		{
			UIFont o = Funcs.GetObj(L,1) as UIFont;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			o.defaultSize = LuaDLL.lua_tointeger(L,2);
			return 0;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_sprite(IntPtr L)
		{
			UIFont o = Funcs.GetObj(L,1) as UIFont;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			if(o.sprite == null)
				LuaStatic.addGameObject2Lua(L,null,string.Empty);
			else
				LuaStatic.addGameObject2Lua(L,o.sprite,"UISpriteData");
			return 1;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_replacement(IntPtr L)
		{
			UIFont o = Funcs.GetObj(L,1) as UIFont;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			if(o.replacement == null)
				LuaStatic.addGameObject2Lua(L,null,string.Empty);
			else
				LuaStatic.addGameObject2Lua(L,o.replacement,"UIFont");
			return 1;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_replacement(IntPtr L)
		{
			UIFont o = Funcs.GetObj(L,1) as UIFont;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			if (!LuaDLL.lua_isnil(L,2))
				o.replacement = (UIFont)Funcs.GetObj(L,2);
			else
				o.replacement = null;
			return 0;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_isDynamic(IntPtr L)
		{
			UIFont o = Funcs.GetObj(L,1) as UIFont;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushboolean(L,o.isDynamic);
			return 1;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_dynamicFont(IntPtr L)
		{
			UIFont o = Funcs.GetObj(L,1) as UIFont;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			if(o.dynamicFont == null)
				LuaStatic.addGameObject2Lua(L,null,string.Empty);
			else
				LuaStatic.addGameObject2Lua(L,o.dynamicFont,"Font");
			return 1;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_dynamicFont(IntPtr L)
		{
			UIFont o = Funcs.GetObj(L,1) as UIFont;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			if (!LuaDLL.lua_isnil(L,2))
				o.dynamicFont = (UnityEngine.Font)Funcs.GetObj(L,2);
			else
				o.dynamicFont = null;
			return 0;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_dynamicFontStyle(IntPtr L)
		{
			UIFont o = Funcs.GetObj(L,1) as UIFont;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// The FontStyle enum crosses into Lua as its integer value. With
			// UnityEngine.FontStyle, Normal is 0 and Bold is 1.
			LuaDLL.lua_pushinteger(L,(int)o.dynamicFontStyle);
			return 1;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_dynamicFontStyle(IntPtr L)
		{
			UIFont o = Funcs.GetObj(L,1) as UIFont;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// The integer is cast to the enum with no range check, so a value such as 7 is stored
			// even though it matches no named FontStyle member.
			o.dynamicFontStyle = (UnityEngine.FontStyle)LuaDLL.lua_tointeger(L,2);
			return 0;
		}

		/// <summary>
		/// Forwards to UIFont.MarkAsChanged with no arguments besides the object, and returns no
		/// values to Lua.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int MarkAsChanged(IntPtr L)
		{
			UIFont o = Funcs.GetObj(L,1) as UIFont;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			o.MarkAsChanged();
			return 0;
		}

		/// <summary>
		/// Forwards to UIFont.UpdateUVRect; the recomputed rectangle can then be read back with
		/// get_uvRect.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int UpdateUVRect(IntPtr L)
		{
			UIFont o = Funcs.GetObj(L,1) as UIFont;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			o.UpdateUVRect();
			return 0;
		}

		/// <summary>
		/// Lua arguments are (font, text, offset, textLength), with an optional fifth string that
		/// overrides the type name attached to the returned BMSymbol.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int MatchSymbol(IntPtr L)
		{
			UIFont o = Funcs.GetObj(L,1) as UIFont;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			string arg0 = null;
			arg0 = LuaDLL.lua_tostring(L,2);
			int arg1 = 0;
			arg1 = LuaDLL.lua_tointeger(L,3);
			int arg2 = 0;
			arg2 = LuaDLL.lua_tointeger(L,4);
			BMSymbol pret = o.MatchSymbol(arg0,arg1,arg2);
			// By default the pushed object is tagged with its runtime type name, so an instance of
			// a BMSymbol subclass keeps its own type name.
			string type = pret==null?string.Empty:pret.GetType().Name;
			// lua_isstring is also true for numbers, so a numeric fifth argument is converted to
			// text and used as the type name.
			if(LuaDLL.lua_isstring(L,5))
				type = LuaDLL.lua_tostring(L,5);
			if(pret == null)
				LuaStatic.addGameObject2Lua(L,null,string.Empty);
			else
				LuaStatic.addGameObject2Lua(L,pret,type);
			return 1;
		}

		/// <summary>
		/// Lua arguments are (font, sequence, spriteName); both strings are passed to
		/// UIFont.AddSymbol in that order.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int AddSymbol(IntPtr L)
		{
			UIFont o = Funcs.GetObj(L,1) as UIFont;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			string arg0 = null;
			arg0 = LuaDLL.lua_tostring(L,2);
			string arg1 = null;
			arg1 = LuaDLL.lua_tostring(L,3);
			o.AddSymbol(arg0,arg1);
			return 0;
		}

		/// <summary>
		/// The single string argument is passed straight to UIFont.RemoveSymbol; the method returns
		/// nothing to Lua.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int RemoveSymbol(IntPtr L)
		{
			UIFont o = Funcs.GetObj(L,1) as UIFont;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			string arg0 = null;
			arg0 = LuaDLL.lua_tostring(L,2);
			o.RemoveSymbol(arg0);
			return 0;
		}

		/// <summary>
		/// Lua arguments are (font, before, after), passed to UIFont.RenameSymbol in that order.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int RenameSymbol(IntPtr L)
		{
			UIFont o = Funcs.GetObj(L,1) as UIFont;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			string arg0 = null;
			arg0 = LuaDLL.lua_tostring(L,2);
			string arg1 = null;
			arg1 = LuaDLL.lua_tostring(L,3);
			o.RenameSymbol(arg0,arg1);
			return 0;
		}

		/// <summary>
		/// Pushes UIFont.UsesSprite's answer for the name in argument 2 as a Lua boolean.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int UsesSprite(IntPtr L)
		{
			UIFont o = Funcs.GetObj(L,1) as UIFont;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			string arg0 = null;
			arg0 = LuaDLL.lua_tostring(L,2);
			bool pret = o.UsesSprite(arg0);
			LuaDLL.lua_pushboolean(L,pret);
			return 1;
		}

		/// <summary>
		/// A static call: there is no self object and no nullobj check, and a nil at either
		/// argument position is passed to UIFont.CheckIfRelated as null.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int CheckIfRelated(IntPtr L)
		{
			UIFont arg0 = null;
			if(!LuaDLL.lua_isnil(L,1))
				arg0 = (UIFont)Funcs.GetObj(L,1);
			else
				arg0 = null;
			UIFont arg1 = null;
			if(!LuaDLL.lua_isnil(L,2))
				arg1 = (UIFont)Funcs.GetObj(L,2);
			else
				arg1 = null;
			bool pret = UIFont.CheckIfRelated(arg0,arg1);
			LuaDLL.lua_pushboolean(L,pret);
			return 1;
		}

		/// <summary>
		/// Looks up argument 1's userdata address in the shared objs dictionary. It pushes true
		/// when the address is not registered or when the stored UIFont compares equal to null, and
		/// false otherwise.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_isnil(IntPtr L)
		{
			IntPtr addr = LuaDLL.lua_touserdata(L,1);
			UIFont ret = null;
			object obj = null;
			if (objs.TryGetValue(addr.ToInt64(),out obj))
			{
				// A registered object of another type would throw InvalidCastException here rather
				// than report true.
				ret = (UIFont)obj;
				LuaDLL.lua_pushboolean(L,ret == null);
			}
			else
				LuaDLL.lua_pushboolean(L,true);
			return 1;
		}
		#endregion

		/// <summary>
		/// Leaves the Lua stack as it found it; the only lasting effects are the globals mtUIFont
		/// and mtpUIFont.
		/// </summary>
		public static void Register(IntPtr L)
		{
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstdcallcfunction(L,get_bmFont);
			LuaDLL.lua_setfield(L, -2, "get_bmFont");
			LuaDLL.lua_pushstdcallcfunction(L,set_bmFont);
			LuaDLL.lua_setfield(L, -2, "set_bmFont");
			LuaDLL.lua_pushstdcallcfunction(L,get_texWidth);
			LuaDLL.lua_setfield(L, -2, "get_texWidth");
			LuaDLL.lua_pushstdcallcfunction(L,set_texWidth);
			LuaDLL.lua_setfield(L, -2, "set_texWidth");
			LuaDLL.lua_pushstdcallcfunction(L,get_texHeight);
			LuaDLL.lua_setfield(L, -2, "get_texHeight");
			LuaDLL.lua_pushstdcallcfunction(L,set_texHeight);
			LuaDLL.lua_setfield(L, -2, "set_texHeight");
			LuaDLL.lua_pushstdcallcfunction(L,get_hasSymbols);
			LuaDLL.lua_setfield(L, -2, "get_hasSymbols");
			LuaDLL.lua_pushstdcallcfunction(L,get_symbols);
			LuaDLL.lua_setfield(L, -2, "get_symbols");
			LuaDLL.lua_pushstdcallcfunction(L,get_atlas);
			LuaDLL.lua_setfield(L, -2, "get_atlas");
			LuaDLL.lua_pushstdcallcfunction(L,set_atlas);
			LuaDLL.lua_setfield(L, -2, "set_atlas");
			LuaDLL.lua_pushstdcallcfunction(L,get_material);
			LuaDLL.lua_setfield(L, -2, "get_material");
			LuaDLL.lua_pushstdcallcfunction(L,set_material);
			LuaDLL.lua_setfield(L, -2, "set_material");
			LuaDLL.lua_pushstdcallcfunction(L,get_premultipliedAlphaShader);
			LuaDLL.lua_setfield(L, -2, "get_premultipliedAlphaShader");
			LuaDLL.lua_pushstdcallcfunction(L,get_packedFontShader);
			LuaDLL.lua_setfield(L, -2, "get_packedFontShader");
			LuaDLL.lua_pushstdcallcfunction(L,get_texture);
			LuaDLL.lua_setfield(L, -2, "get_texture");
			LuaDLL.lua_pushstdcallcfunction(L,get_uvRect);
			LuaDLL.lua_setfield(L, -2, "get_uvRect");
			LuaDLL.lua_pushstdcallcfunction(L,set_uvRect);
			LuaDLL.lua_setfield(L, -2, "set_uvRect");
			LuaDLL.lua_pushstdcallcfunction(L,get_spriteName);
			LuaDLL.lua_setfield(L, -2, "get_spriteName");
			LuaDLL.lua_pushstdcallcfunction(L,set_spriteName);
			LuaDLL.lua_setfield(L, -2, "set_spriteName");
			LuaDLL.lua_pushstdcallcfunction(L,get_isValid);
			LuaDLL.lua_setfield(L, -2, "get_isValid");
			LuaDLL.lua_pushstdcallcfunction(L,get_size);
			LuaDLL.lua_setfield(L, -2, "get_size");
			LuaDLL.lua_pushstdcallcfunction(L,set_size);
			LuaDLL.lua_setfield(L, -2, "set_size");
			LuaDLL.lua_pushstdcallcfunction(L,get_defaultSize);
			LuaDLL.lua_setfield(L, -2, "get_defaultSize");
			LuaDLL.lua_pushstdcallcfunction(L,set_defaultSize);
			LuaDLL.lua_setfield(L, -2, "set_defaultSize");
			LuaDLL.lua_pushstdcallcfunction(L,get_sprite);
			LuaDLL.lua_setfield(L, -2, "get_sprite");
			LuaDLL.lua_pushstdcallcfunction(L,get_replacement);
			LuaDLL.lua_setfield(L, -2, "get_replacement");
			LuaDLL.lua_pushstdcallcfunction(L,set_replacement);
			LuaDLL.lua_setfield(L, -2, "set_replacement");
			LuaDLL.lua_pushstdcallcfunction(L,get_isDynamic);
			LuaDLL.lua_setfield(L, -2, "get_isDynamic");
			LuaDLL.lua_pushstdcallcfunction(L,get_dynamicFont);
			LuaDLL.lua_setfield(L, -2, "get_dynamicFont");
			LuaDLL.lua_pushstdcallcfunction(L,set_dynamicFont);
			LuaDLL.lua_setfield(L, -2, "set_dynamicFont");
			LuaDLL.lua_pushstdcallcfunction(L,get_dynamicFontStyle);
			LuaDLL.lua_setfield(L, -2, "get_dynamicFontStyle");
			LuaDLL.lua_pushstdcallcfunction(L,set_dynamicFontStyle);
			LuaDLL.lua_setfield(L, -2, "set_dynamicFontStyle");
			LuaDLL.lua_pushstdcallcfunction(L,MarkAsChanged);
			LuaDLL.lua_setfield(L, -2, "MarkAsChanged");
			LuaDLL.lua_pushstdcallcfunction(L,UpdateUVRect);
			LuaDLL.lua_setfield(L, -2, "UpdateUVRect");
			LuaDLL.lua_pushstdcallcfunction(L,MatchSymbol);
			LuaDLL.lua_setfield(L, -2, "MatchSymbol");
			LuaDLL.lua_pushstdcallcfunction(L,AddSymbol);
			LuaDLL.lua_setfield(L, -2, "AddSymbol");
			LuaDLL.lua_pushstdcallcfunction(L,RemoveSymbol);
			LuaDLL.lua_setfield(L, -2, "RemoveSymbol");
			LuaDLL.lua_pushstdcallcfunction(L,RenameSymbol);
			LuaDLL.lua_setfield(L, -2, "RenameSymbol");
			LuaDLL.lua_pushstdcallcfunction(L,UsesSprite);
			LuaDLL.lua_setfield(L, -2, "UsesSprite");
			LuaDLL.lua_pushstdcallcfunction(L,CheckIfRelated);
			LuaDLL.lua_setfield(L, -2, "CheckIfRelated");
			LuaDLL.lua_pushstdcallcfunction(L,get_isnil);
			LuaDLL.lua_setfield(L, -2, "get_isnil");
			// The "unbind" entry maps to LuaStatic.removeGameObjectFrameCache rather than to a
			// callback in this class.
			LuaDLL.lua_pushstdcallcfunction(L,LuaStatic.removeGameObjectFrameCache);
			LuaDLL.lua_setfield(L, -2, "unbind");

			// Stack trace: [M] becomes [M, M] and the copy is stored as mtUIFont. A new table P
			// gives [M, P], pushvalue(-2) gives [M, P, M], and setfield sets P.__index = M,
			// leaving [M, P]. P is stored as mtpUIFont, leaving [M], and the final pop empties the
			// stack.
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtUIFont");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
			LuaDLL.lua_setglobal(L, "mtpUIFont");
			LuaDLL.lua_pop(L, 1);
		}

		/// <summary>
		/// Must run after Register and after MonoBehaviour's own registration, because it reads the
		/// globals mtUIFont, mtpMonoBehaviour and createcstable.
		/// </summary>
		public static void SetMtLink(IntPtr L)
		{
			LuaDLL.lua_getglobal(L, "mtUIFont");
			LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
			// Pops mtpMonoBehaviour and sets it as mtUIFont's metatable. A field missing from
			// mtUIFont, such as a MonoBehaviour member, is then looked up through that table's
			// __index.
			LuaDLL.lua_setmetatable(L, -2);
			// This table T gets the name "UIFont" and a __gc handler, LuaStatic.GameObjectGC, and
			// is later published as the global UIFont.
			LuaDLL.lua_newtable(L);

			LuaDLL.lua_pushstring(L, "UIFont");
			LuaDLL.lua_setfield(L,-2,"name");
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
			LuaDLL.lua_setfield(L, -2, "__gc");

			LuaDLL.lua_newtable(L);
			LuaDLL.lua_getglobal(L, "createcstable");
			// With [M, T, G, f] on the stack, each pushvalue(-4) copies the next of M, T and G in
			// turn, so createcstable is called as f(M, T, G) and returns nothing.
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pcall(L, 3, 0, 0);
			// After the call the stack is [M, T, G]; setmetatable(-2) pops G and makes it T's
			// metatable, leaving [M, T] before T is stored as the global UIFont.
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_setglobal(L, "UIFont");

			// Removes the mtUIFont copy still on the stack, so the stack is left as it was found.
			LuaDLL.lua_pop(L, 1);
		}
	}
}
