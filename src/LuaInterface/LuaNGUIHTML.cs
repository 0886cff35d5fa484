/*
 * Exposes an NGUIHTML component's fields, its static "current" settings and four of its methods to
 * Lua as native callbacks. Each instance callback takes the component from Lua stack slot 1
 * through Funcs.GetObj, raises a Lua error if that is not an NGUIHTML, and otherwise reads a
 * member or writes it from slot 2. The static callbacks take no instance and use slot 1 for the
 * value. Register collects every callback in a table published as the global mtNGUIHTML, and
 * SetMtLink, which reads that global, must run after it to chain the table to mtpMonoBehaviour and
 * build the global NGUIHTML.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LuaInterface
{
	public class LuaNGUIHTML
	{
		/// <summary>
		/// Shares LuaStatic.objs, a map keyed by a userdata address widened to long; in this class
		/// only get_isnil reads it.
		/// </summary>
		public static readonly Dictionary<long, object> objs = LuaStatic.objs;
		/// <summary>
		/// Lua getter: slot 1 is the component, and the returned 1 tells Lua that one result, a
		/// boolean, was pushed.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_ConsiderPunctuation(System.IntPtr L)
		{
			// The "as" cast gives null both when no object is found and when the object is of
			// another type, so both cases take the error branch.
			NGUIHTML t = Funcs.GetObj(L, 1) as NGUIHTML;
			if(null == t)
			{
				// The "nullobj call" label is passed to LuaStatic.traceback before lua_error
				// raises the error in the calling Lua code.
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushboolean(L, t.ConsiderPunctuation);
			return 1;
		}
		/// <summary>
		/// Lua setter: slot 1 is the component, slot 2 the new value, and the returned 0 means
		/// nothing is pushed back.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_ConsiderPunctuation(System.IntPtr L)
		{
			NGUIHTML t = Funcs.GetObj(L, 1) as NGUIHTML;
			if(null == t)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Under Lua's truthiness rules only nil and false read as false, so a missing second
			// argument clears the flag and 0 or "" set it.
			t.ConsiderPunctuation = LuaDLL.lua_toboolean(L, 2);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_html(System.IntPtr L)
		{
			NGUIHTML t = Funcs.GetObj(L, 1) as NGUIHTML;
			if(null == t)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushstring(L, t.html);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_html(System.IntPtr L)
		{
			NGUIHTML t = Funcs.GetObj(L, 1) as NGUIHTML;
			if(null == t)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// A number in slot 2 is also accepted, because Lua's tostring converts it to its
			// string form, so 12 is stored as "12".
			t.html = LuaDLL.lua_tostring(L, 2);
			return 0;
		}
		/// <summary>
		/// Static getter with no instance argument; both branches return 1, and the type name
		/// passed with the object is empty when the root is unset.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_currentRoot(System.IntPtr L)
		{
			// currentRoot is a Unity object, so this comparison uses Unity's overloaded equality
			// and a destroyed root also takes the null branch.
			if(null == NGUIHTML.currentRoot)
			{
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, NGUIHTML.currentRoot, "UIRoot");
			}
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_currentRoot(System.IntPtr L)
		{
			// Static setters read the value from slot 1 because they take no component; passing
			// nil clears the setting.
			if(!LuaDLL.lua_isnil(L, 1))
			{
				// A direct cast, unlike the "as" casts on the component, throws
				// InvalidCastException when slot 1 holds an object of another type.
				NGUIHTML.currentRoot = (UIRoot)Funcs.GetObj(L, 1);
			}
			else
			{
				NGUIHTML.currentRoot = null;
			}
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_currentDepth(System.IntPtr L)
		{
			LuaDLL.lua_pushinteger(L, NGUIHTML.currentDepth);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_currentDepth(System.IntPtr L)
		{
			// Under standard Lua a non-numeric argument reads as 0, so set_currentDepth("x")
			// stores a depth of 0.
			NGUIHTML.currentDepth = LuaDLL.lua_tointeger(L, 1);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_currentLabelOverflow(System.IntPtr L)
		{
			// The enum crosses to Lua as its underlying integer, so Lua code compares against the
			// numeric values of UILabel.Overflow.
			LuaDLL.lua_pushinteger(L, (int)NGUIHTML.currentLabelOverflow);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_currentLabelOverflow(System.IntPtr L)
		{
			// C# enum casts are not range-checked, so an integer such as 99 is stored as
			// (UILabel.Overflow)99 even if no member has that value.
			NGUIHTML.currentLabelOverflow = (UILabel.Overflow)LuaDLL.lua_tointeger(L, 1);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_currentLabelCrispness(System.IntPtr L)
		{
			LuaDLL.lua_pushinteger(L, (int)NGUIHTML.currentLabelCrispness);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_currentLabelCrispness(System.IntPtr L)
		{
			// Same integer-to-enum conversion as currentLabelOverflow, with the same lack of a
			// range check.
			NGUIHTML.currentLabelCrispness = (UILabel.Crispness)LuaDLL.lua_tointeger(L, 1);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_currentDefaultFont(System.IntPtr L)
		{
			// Unity's equality on Font also treats a destroyed font as null, which is then pushed
			// with an empty type name.
			if(null == NGUIHTML.currentDefaultFont)
			{
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, NGUIHTML.currentDefaultFont, "Font");
			}
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_currentDefaultFont(System.IntPtr L)
		{
			if(!LuaDLL.lua_isnil(L, 1))
			{
				// The value in slot 1 must be a UnityEngine.Font; any other object makes the
				// direct cast throw.
				NGUIHTML.currentDefaultFont = (UnityEngine.Font)Funcs.GetObj(L, 1);
			}
			else
			{
				NGUIHTML.currentDefaultFont = null;
			}
			return 0;
		}
		/// <summary>
		/// Reads the _html member, which is a separate field from the one behind get_html.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get__html(System.IntPtr L)
		{
			NGUIHTML t = Funcs.GetObj(L, 1) as NGUIHTML;
			if(null == t)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushstring(L, t._html);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set__html(System.IntPtr L)
		{
			NGUIHTML t = Funcs.GetObj(L, 1) as NGUIHTML;
			if(null == t)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// The string from slot 2 is assigned to _html directly, without going through the html
			// member.
			t._html = LuaDLL.lua_tostring(L, 2);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_maxLineWidth(System.IntPtr L)
		{
			NGUIHTML t = Funcs.GetObj(L, 1) as NGUIHTML;
			if(null == t)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Getters for integer members push them with lua_pushinteger; like the others, this
			// fails with the traceback error when slot 1 is not an NGUIHTML.
			LuaDLL.lua_pushinteger(L, t.maxLineWidth);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_maxLineWidth(System.IntPtr L)
		{
			NGUIHTML t = Funcs.GetObj(L, 1) as NGUIHTML;
			if(null == t)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// The value is stored exactly as converted; nothing here clamps it, so 0 or negative
			// widths reach the component unchanged.
			t.maxLineWidth = LuaDLL.lua_tointeger(L, 2);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_maxLineNumber(System.IntPtr L)
		{
			NGUIHTML t = Funcs.GetObj(L, 1) as NGUIHTML;
			if(null == t)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushinteger(L, t.maxLineNumber);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_maxLineNumber(System.IntPtr L)
		{
			NGUIHTML t = Funcs.GetObj(L, 1) as NGUIHTML;
			if(null == t)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Same integer conversion as set_maxLineWidth: a non-numeric second argument stores 0.
			t.maxLineNumber = LuaDLL.lua_tointeger(L, 2);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_autoScroll(System.IntPtr L)
		{
			NGUIHTML t = Funcs.GetObj(L, 1) as NGUIHTML;
			if(null == t)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// AutoScrollType is a nested enum of NGUIHTML; Lua gets and sends it as its integer
			// value.
			LuaDLL.lua_pushinteger(L, (int)t.autoScroll);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_autoScroll(System.IntPtr L)
		{
			NGUIHTML t = Funcs.GetObj(L, 1) as NGUIHTML;
			if(null == t)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// No validation of the integer, so any number becomes an AutoScrollType value, defined
			// or not.
			t.autoScroll = (NGUIHTML.AutoScrollType)LuaDLL.lua_tointeger(L, 2);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_depth(System.IntPtr L)
		{
			NGUIHTML t = Funcs.GetObj(L, 1) as NGUIHTML;
			if(null == t)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushinteger(L, t.depth);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_depth(System.IntPtr L)
		{
			NGUIHTML t = Funcs.GetObj(L, 1) as NGUIHTML;
			if(null == t)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Per-instance depth, distinct from the static currentDepth handled above.
			t.depth = LuaDLL.lua_tointeger(L, 2);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_labelOverflow(System.IntPtr L)
		{
			NGUIHTML t = Funcs.GetObj(L, 1) as NGUIHTML;
			if(null == t)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushinteger(L, (int)t.labelOverflow);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_labelOverflow(System.IntPtr L)
		{
			NGUIHTML t = Funcs.GetObj(L, 1) as NGUIHTML;
			if(null == t)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Per-instance overflow, set the same way as the static currentLabelOverflow but from
			// slot 2.
			t.labelOverflow = (UILabel.Overflow)LuaDLL.lua_tointeger(L, 2);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_labelCrispness(System.IntPtr L)
		{
			NGUIHTML t = Funcs.GetObj(L, 1) as NGUIHTML;
			if(null == t)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushinteger(L, (int)t.labelCrispness);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_labelCrispness(System.IntPtr L)
		{
			NGUIHTML t = Funcs.GetObj(L, 1) as NGUIHTML;
			if(null == t)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			t.labelCrispness = (UILabel.Crispness)LuaDLL.lua_tointeger(L, 2);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_defaultFont(System.IntPtr L)
		{
			NGUIHTML t = Funcs.GetObj(L, 1) as NGUIHTML;
			if(null == t)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Unity's overloaded equality makes a destroyed Font count as null here, so Lua
			// receives the empty-typed value in that case too.
			if(null == t.defaultFont)
			{
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, t.defaultFont, "Font");
			}
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_defaultFont(System.IntPtr L)
		{
			NGUIHTML t = Funcs.GetObj(L, 1) as NGUIHTML;
			if(null == t)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Instance setters for object members check slot 2 for nil, because slot 1 already
			// holds the component.
			if(!LuaDLL.lua_isnil(L, 2))
			{
				// Throws InvalidCastException if slot 2 holds an object that is not a Font.
				t.defaultFont = (UnityEngine.Font)Funcs.GetObj(L, 2);
			}
			else
			{
				t.defaultFont = null;
			}
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_height(System.IntPtr L)
		{
			NGUIHTML t = Funcs.GetObj(L, 1) as NGUIHTML;
			if(null == t)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushinteger(L, t.height);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_height(System.IntPtr L)
		{
			NGUIHTML t = Funcs.GetObj(L, 1) as NGUIHTML;
			if(null == t)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// height is written as given; whether a new value is applied at once depends on the
			// component, not on this callback.
			t.height = LuaDLL.lua_tointeger(L, 2);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_width(System.IntPtr L)
		{
			NGUIHTML t = Funcs.GetObj(L, 1) as NGUIHTML;
			if(null == t)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushinteger(L, t.width);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_width(System.IntPtr L)
		{
			NGUIHTML t = Funcs.GetObj(L, 1) as NGUIHTML;
			if(null == t)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			t.width = LuaDLL.lua_tointeger(L, 2);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_reverse(System.IntPtr L)
		{
			NGUIHTML t = Funcs.GetObj(L, 1) as NGUIHTML;
			if(null == t)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Boolean getters push the field directly; a boolean is never nil on the Lua side.
			LuaDLL.lua_pushboolean(L, t.reverse);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_reverse(System.IntPtr L)
		{
			NGUIHTML t = Funcs.GetObj(L, 1) as NGUIHTML;
			if(null == t)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			t.reverse = LuaDLL.lua_toboolean(L, 2);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_target(System.IntPtr L)
		{
			NGUIHTML t = Funcs.GetObj(L, 1) as NGUIHTML;
			if(null == t)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// A destroyed Transform also counts as null under Unity's equality and is returned
			// with an empty type name.
			if(null == t.target)
			{
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, t.target, "Transform");
			}
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_target(System.IntPtr L)
		{
			NGUIHTML t = Funcs.GetObj(L, 1) as NGUIHTML;
			if(null == t)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			if(!LuaDLL.lua_isnil(L, 2))
			{
				// The object from slot 2 must be a Transform; a GameObject or another component
				// makes this cast throw.
				t.target = (UnityEngine.Transform)Funcs.GetObj(L, 2);
			}
			else
			{
				t.target = null;
			}
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_widget(System.IntPtr L)
		{
			NGUIHTML t = Funcs.GetObj(L, 1) as NGUIHTML;
			if(null == t)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// The widget is handed to Lua with the "UIWidget" type name; an unset or destroyed
			// widget takes the empty-name branch.
			if(null == t.widget)
			{
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, t.widget, "UIWidget");
			}
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_widget(System.IntPtr L)
		{
			NGUIHTML t = Funcs.GetObj(L, 1) as NGUIHTML;
			if(null == t)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			if(!LuaDLL.lua_isnil(L, 2))
			{
				// Direct cast to UIWidget; an object of another type in slot 2 throws.
				t.widget = (UIWidget)Funcs.GetObj(L, 2);
			}
			else
			{
				t.widget = null;
			}
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_resizeWidth(System.IntPtr L)
		{
			NGUIHTML t = Funcs.GetObj(L, 1) as NGUIHTML;
			if(null == t)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushboolean(L, t.resizeWidth);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_resizeWidth(System.IntPtr L)
		{
			NGUIHTML t = Funcs.GetObj(L, 1) as NGUIHTML;
			if(null == t)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// As with the other flags, a missing argument reads as false and clears resizeWidth.
			t.resizeWidth = LuaDLL.lua_toboolean(L, 2);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_resizeHeight(System.IntPtr L)
		{
			NGUIHTML t = Funcs.GetObj(L, 1) as NGUIHTML;
			if(null == t)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushboolean(L, t.resizeHeight);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_resizeHeight(System.IntPtr L)
		{
			NGUIHTML t = Funcs.GetObj(L, 1) as NGUIHTML;
			if(null == t)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Uses the same truthiness rule as resizeWidth: only nil and false clear the flag.
			t.resizeHeight = LuaDLL.lua_toboolean(L, 2);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_supportEncoding(System.IntPtr L)
		{
			NGUIHTML t = Funcs.GetObj(L, 1) as NGUIHTML;
			if(null == t)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushboolean(L, t.supportEncoding);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_supportEncoding(System.IntPtr L)
		{
			NGUIHTML t = Funcs.GetObj(L, 1) as NGUIHTML;
			if(null == t)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Only nil and false clear supportEncoding; a number or string sets it.
			t.supportEncoding = LuaDLL.lua_toboolean(L, 2);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_forseUpdateNow(System.IntPtr L)
		{
			NGUIHTML t = Funcs.GetObj(L, 1) as NGUIHTML;
			if(null == t)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushboolean(L, t.forseUpdateNow);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_forseUpdateNow(System.IntPtr L)
		{
			NGUIHTML t = Funcs.GetObj(L, 1) as NGUIHTML;
			if(null == t)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Sets the forseUpdateNow flag only; the update itself is done by the ForceUpdate
			// callback.
			t.forseUpdateNow = LuaDLL.lua_toboolean(L, 2);
			return 0;
		}
		/// <summary>
		/// Method wrapper: slot 1 is the component, slot 2 the text, and nothing is returned to
		/// Lua.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int ForceHtmlText(System.IntPtr L)
		{
			NGUIHTML t = Funcs.GetObj(L, 1) as NGUIHTML;
			if(null == t)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			string html = null;
			// A number in slot 2 is passed on in its string form, because Lua's tostring converts
			// it.
			html = LuaDLL.lua_tostring(L, 2);
			t.ForceHtmlText(html);
			return 0;
		}
		/// <summary>
		/// Takes only the component argument; any extra arguments from Lua are ignored.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int ForceUpdate(System.IntPtr L)
		{
			NGUIHTML t = Funcs.GetObj(L, 1) as NGUIHTML;
			if(null == t)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			t.ForceUpdate();
			return 0;
		}
		/// <summary>
		/// Exposed under the name TotlaHeight, which Lua code must use as written; the component's
		/// int result is the single value pushed.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int TotlaHeight(System.IntPtr L)
		{
			NGUIHTML t = Funcs.GetObj(L, 1) as NGUIHTML;
			if(null == t)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			int ret = t.TotlaHeight();
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int TotalWidth(System.IntPtr L)
		{
			NGUIHTML t = Funcs.GetObj(L, 1) as NGUIHTML;
			if(null == t)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Calls the component's TotalWidth and returns its int result as one Lua integer.
			int ret = t.TotalWidth();
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		/// <summary>
		/// Unlike the other callbacks it never raises an error: it looks up the raw userdata
		/// address from slot 1 in objs, so a stale or unbound handle is reported as nil rather than
		/// failing.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_isnil(System.IntPtr L)
		{
			System.IntPtr p = LuaDLL.lua_touserdata(L, 1);
			NGUIHTML obj = null;
			object _obj = null;
			// An address missing from objs pushes true; for example, a handle whose entry was
			// removed by unbind reports nil.
			if(objs.TryGetValue(p.ToInt64(), out _obj))
			{
				// An entry that is present but not an NGUIHTML makes this direct cast throw; a
				// stored null pushes true.
				obj = (NGUIHTML)_obj;
				LuaDLL.lua_pushboolean(L, null == obj);
			}
			else
			{
				LuaDLL.lua_pushboolean(L, true);
			}
			return 1;
		}
		/// <summary>
		/// Builds the method table by repeatedly pushing a callback and storing it with
		/// lua_setfield at -2, which pops the function and leaves the table on top for the next
		/// pair.
		/// </summary>
		public static void Register(System.IntPtr L)
		{
			LuaDLL.lua_newtable(L);

			LuaDLL.lua_pushstdcallcfunction(L, get_ConsiderPunctuation);
			LuaDLL.lua_setfield(L, -2, "get_ConsiderPunctuation");

			LuaDLL.lua_pushstdcallcfunction(L, set_ConsiderPunctuation);
			LuaDLL.lua_setfield(L, -2, "set_ConsiderPunctuation");

			LuaDLL.lua_pushstdcallcfunction(L, get_html);
			LuaDLL.lua_setfield(L, -2, "get_html");

			LuaDLL.lua_pushstdcallcfunction(L, set_html);
			LuaDLL.lua_setfield(L, -2, "set_html");

			LuaDLL.lua_pushstdcallcfunction(L, get_currentRoot);
			LuaDLL.lua_setfield(L, -2, "get_currentRoot");

			LuaDLL.lua_pushstdcallcfunction(L, set_currentRoot);
			LuaDLL.lua_setfield(L, -2, "set_currentRoot");

			LuaDLL.lua_pushstdcallcfunction(L, get_currentDepth);
			LuaDLL.lua_setfield(L, -2, "get_currentDepth");

			LuaDLL.lua_pushstdcallcfunction(L, set_currentDepth);
			LuaDLL.lua_setfield(L, -2, "set_currentDepth");

			LuaDLL.lua_pushstdcallcfunction(L, get_currentLabelOverflow);
			LuaDLL.lua_setfield(L, -2, "get_currentLabelOverflow");

			LuaDLL.lua_pushstdcallcfunction(L, set_currentLabelOverflow);
			LuaDLL.lua_setfield(L, -2, "set_currentLabelOverflow");

			LuaDLL.lua_pushstdcallcfunction(L, get_currentLabelCrispness);
			LuaDLL.lua_setfield(L, -2, "get_currentLabelCrispness");

			LuaDLL.lua_pushstdcallcfunction(L, set_currentLabelCrispness);
			LuaDLL.lua_setfield(L, -2, "set_currentLabelCrispness");

			LuaDLL.lua_pushstdcallcfunction(L, get_currentDefaultFont);
			LuaDLL.lua_setfield(L, -2, "get_currentDefaultFont");

			LuaDLL.lua_pushstdcallcfunction(L, set_currentDefaultFont);
			LuaDLL.lua_setfield(L, -2, "set_currentDefaultFont");

			LuaDLL.lua_pushstdcallcfunction(L, get__html);
			LuaDLL.lua_setfield(L, -2, "get__html");

			LuaDLL.lua_pushstdcallcfunction(L, set__html);
			LuaDLL.lua_setfield(L, -2, "set__html");

			LuaDLL.lua_pushstdcallcfunction(L, get_maxLineWidth);
			LuaDLL.lua_setfield(L, -2, "get_maxLineWidth");

			LuaDLL.lua_pushstdcallcfunction(L, set_maxLineWidth);
			LuaDLL.lua_setfield(L, -2, "set_maxLineWidth");

			LuaDLL.lua_pushstdcallcfunction(L, get_maxLineNumber);
			LuaDLL.lua_setfield(L, -2, "get_maxLineNumber");

			LuaDLL.lua_pushstdcallcfunction(L, set_maxLineNumber);
			LuaDLL.lua_setfield(L, -2, "set_maxLineNumber");

			LuaDLL.lua_pushstdcallcfunction(L, get_autoScroll);
			LuaDLL.lua_setfield(L, -2, "get_autoScroll");

			LuaDLL.lua_pushstdcallcfunction(L, set_autoScroll);
			LuaDLL.lua_setfield(L, -2, "set_autoScroll");

			LuaDLL.lua_pushstdcallcfunction(L, get_depth);
			LuaDLL.lua_setfield(L, -2, "get_depth");

			LuaDLL.lua_pushstdcallcfunction(L, set_depth);
			LuaDLL.lua_setfield(L, -2, "set_depth");

			LuaDLL.lua_pushstdcallcfunction(L, get_labelOverflow);
			LuaDLL.lua_setfield(L, -2, "get_labelOverflow");

			LuaDLL.lua_pushstdcallcfunction(L, set_labelOverflow);
			LuaDLL.lua_setfield(L, -2, "set_labelOverflow");

			LuaDLL.lua_pushstdcallcfunction(L, get_labelCrispness);
			LuaDLL.lua_setfield(L, -2, "get_labelCrispness");

			LuaDLL.lua_pushstdcallcfunction(L, set_labelCrispness);
			LuaDLL.lua_setfield(L, -2, "set_labelCrispness");

			LuaDLL.lua_pushstdcallcfunction(L, get_defaultFont);
			LuaDLL.lua_setfield(L, -2, "get_defaultFont");

			LuaDLL.lua_pushstdcallcfunction(L, set_defaultFont);
			LuaDLL.lua_setfield(L, -2, "set_defaultFont");

			LuaDLL.lua_pushstdcallcfunction(L, get_height);
			LuaDLL.lua_setfield(L, -2, "get_height");

			LuaDLL.lua_pushstdcallcfunction(L, set_height);
			LuaDLL.lua_setfield(L, -2, "set_height");

			LuaDLL.lua_pushstdcallcfunction(L, get_width);
			LuaDLL.lua_setfield(L, -2, "get_width");

			LuaDLL.lua_pushstdcallcfunction(L, set_width);
			LuaDLL.lua_setfield(L, -2, "set_width");

			LuaDLL.lua_pushstdcallcfunction(L, get_reverse);
			LuaDLL.lua_setfield(L, -2, "get_reverse");

			LuaDLL.lua_pushstdcallcfunction(L, set_reverse);
			LuaDLL.lua_setfield(L, -2, "set_reverse");

			LuaDLL.lua_pushstdcallcfunction(L, get_target);
			LuaDLL.lua_setfield(L, -2, "get_target");

			LuaDLL.lua_pushstdcallcfunction(L, set_target);
			LuaDLL.lua_setfield(L, -2, "set_target");

			LuaDLL.lua_pushstdcallcfunction(L, get_widget);
			LuaDLL.lua_setfield(L, -2, "get_widget");

			LuaDLL.lua_pushstdcallcfunction(L, set_widget);
			LuaDLL.lua_setfield(L, -2, "set_widget");

			LuaDLL.lua_pushstdcallcfunction(L, get_resizeWidth);
			LuaDLL.lua_setfield(L, -2, "get_resizeWidth");

			LuaDLL.lua_pushstdcallcfunction(L, set_resizeWidth);
			LuaDLL.lua_setfield(L, -2, "set_resizeWidth");

			LuaDLL.lua_pushstdcallcfunction(L, get_resizeHeight);
			LuaDLL.lua_setfield(L, -2, "get_resizeHeight");

			LuaDLL.lua_pushstdcallcfunction(L, set_resizeHeight);
			LuaDLL.lua_setfield(L, -2, "set_resizeHeight");

			LuaDLL.lua_pushstdcallcfunction(L, get_supportEncoding);
			LuaDLL.lua_setfield(L, -2, "get_supportEncoding");

			LuaDLL.lua_pushstdcallcfunction(L, set_supportEncoding);
			LuaDLL.lua_setfield(L, -2, "set_supportEncoding");

			LuaDLL.lua_pushstdcallcfunction(L, get_forseUpdateNow);
			LuaDLL.lua_setfield(L, -2, "get_forseUpdateNow");

			LuaDLL.lua_pushstdcallcfunction(L, set_forseUpdateNow);
			LuaDLL.lua_setfield(L, -2, "set_forseUpdateNow");

			LuaDLL.lua_pushstdcallcfunction(L, ForceHtmlText);
			LuaDLL.lua_setfield(L, -2, "ForceHtmlText");

			LuaDLL.lua_pushstdcallcfunction(L, ForceUpdate);
			LuaDLL.lua_setfield(L, -2, "ForceUpdate");

			LuaDLL.lua_pushstdcallcfunction(L, TotlaHeight);
			LuaDLL.lua_setfield(L, -2, "TotlaHeight");

			LuaDLL.lua_pushstdcallcfunction(L, TotalWidth);
			LuaDLL.lua_setfield(L, -2, "TotalWidth");

			LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
			LuaDLL.lua_setfield(L, -2, "get_isnil");

			// "unbind" maps to the shared LuaStatic.removeGameObjectFrameCache instead of a
			// callback defined in this class.
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
			LuaDLL.lua_setfield(L, -2, "unbind");

			// The copy is consumed by lua_setglobal, so the original table stays on the stack for
			// the __index step.
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtNGUIHTML");

			// A new table whose __index is the method table becomes the global mtpNGUIHTML, so a
			// lookup through it falls back to the method table.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
			LuaDLL.lua_setglobal(L, "mtpNGUIHTML");

			// Pops the method table, leaving the stack as it was when Register was called.
			LuaDLL.lua_pop(L, 1);
		}

		/// <summary>
		/// Requires Register to have run, since it reads the global mtNGUIHTML, and also needs
		/// mtpMonoBehaviour to exist already.
		/// </summary>
		public static void SetMtLink(System.IntPtr L)
		{
			LuaDLL.lua_getglobal(L, "mtNGUIHTML");

			// Making mtpMonoBehaviour the metatable of the method table lets keys missing from it
			// be looked up through mtpMonoBehaviour, the same way mtpNGUIHTML falls back to this
			// table.
			LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
			LuaDLL.lua_setmetatable(L, -2);

			// The table built here becomes the global NGUIHTML; it carries the "name" string and a
			// __gc entry pointing to LuaStatic.GameObjectGC.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L, "NGUIHTML");
			LuaDLL.lua_setfield(L, -2, "name");

			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
			LuaDLL.lua_setfield(L, -2, "__gc");

			// Stack is now method table, named table, empty table; each -4 copy below picks the
			// next of these because every push shifts them down by one.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_getglobal(L, "createcstable");
			// The three copies push, in order, the method table, the named table and the empty
			// table, which become createcstable's three arguments; the call returns no results.
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pcall(L, 3, 0, 0);

			// Pops the empty table and sets it as the metatable of the named table, which this
			// global then holds.
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_setglobal(L, "NGUIHTML");

			// Pops the method table, leaving the Lua stack balanced.
			LuaDLL.lua_pop(L, 1);
		}
	}
}
