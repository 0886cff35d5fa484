/*
 * Exposes a UILabel component to Lua through callbacks that take the label userdata as their first
 * argument. Each callback first resolves slot 1 with Funcs.GetObj. If that value is not a UILabel,
 * it raises a Lua error with a "nullobj call" traceback. Otherwise it converts the remaining slots
 * to C# values, reads, assigns or invokes the matching member, and pushes any result. Register
 * gathers the callbacks into a name-keyed table published as mtUILabel, plus a proxy mtpUILabel
 * whose __index is that table. SetMtLink runs after Register, once mtpUIWidget exists, to chain
 * the table to the widget's table and publish the global UILabel.
 */
using System;
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;

namespace LuaInterface
{
    /// <summary>
    /// All members are static. Lua reaches them only through the function table that Register
    /// builds, never through an instance of this class.
    /// </summary>
    public class LuaUILabel
    {
        /// <summary>
        /// Refers to the same dictionary object as LuaStatic.objs. Keys are userdata addresses
        /// converted to long. Within this class, only get_isnil reads it.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        /// <summary>
        /// MonoPInvokeCallback marks the method so it can be handed to native Lua as a C function.
        /// It returns 1 to tell Lua that exactly one result, a boolean, is on the stack.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_isAnchoredHorizontally(IntPtr L)
        {
            // The as cast turns any value that is not a UILabel into null, so such a value takes
            // the error branch below instead of failing later on a member access.
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                // traceback attaches the Lua call site to the "nullobj call" message before
                // lua_error raises it in the Lua state. The return 1 gives this path the int
                // result the signature requires.
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }
            // No setter is registered for this property, so Lua can only read it.
            LuaDLL.lua_pushboolean(L, obj.isAnchoredHorizontally);
            return 1;
        }

        /// <summary>
        /// Works like the horizontal anchoring check and pushes isAnchoredVertically as a Lua
        /// boolean. This property is also read-only from Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_isAnchoredVertically(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }
            LuaDLL.lua_pushboolean(L, obj.isAnchoredVertically);
            return 1;
        }

        /// <summary>
        /// Pushes the label's material as a wrapped object tagged "Material". It always returns one
        /// result, even when no material is set.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_material(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }
            // When there is no material, null goes out with an empty type name instead of the
            // "Material" tag.
            if (obj.material == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, obj.material, "Material");
            }
            return 1;
        }

        /// <summary>
        /// Assigns argument 2 to material, and a Lua nil clears it. Setters return 0 because they
        /// leave no results for Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_material(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }

            if (!LuaDLL.lua_isnil(L, 2))
            {
                // This is a direct cast, not as. A non-nil argument that GetObj resolves to some
                // other type throws InvalidCastException instead of quietly becoming null.
                obj.material = (UnityEngine.Material)Funcs.GetObj(L, 2);
            }
            else
            {
                obj.material = null;
            }
            return 0;
        }

        /// <summary>
        /// Follows the same pattern as get_material, but the object is tagged "UIFont". An unset
        /// font goes out as null with an empty name.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_font(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }
            if (obj.font == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, obj.font, "UIFont");
            }
            return 1;
        }

        /// <summary>
        /// Nil clears font. Any other value must resolve to a UIFont, or the cast throws before the
        /// label is touched.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_font(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }

            if (!LuaDLL.lua_isnil(L, 2))
            {
                obj.font = (UIFont)Funcs.GetObj(L, 2);
            }
            else
            {
                obj.font = null;
            }
            return 0;
        }

        /// <summary>
        /// bitmapFont is pushed with the same "UIFont" tag as get_font uses.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_bitmapFont(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }
            if (obj.bitmapFont == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, obj.bitmapFont, "UIFont");
            }
            return 1;
        }

        /// <summary>
        /// Nil clears bitmapFont, and a non-nil value must resolve to a UIFont.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_bitmapFont(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }

            if (!LuaDLL.lua_isnil(L, 2))
            {
                obj.bitmapFont = (UIFont)Funcs.GetObj(L, 2);
            }
            else
            {
                obj.bitmapFont = null;
            }
            return 0;
        }

        /// <summary>
        /// The true-type font is tagged "Font", matching the UnityEngine.Font cast in the setter
        /// below.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_trueTypeFont(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }
            if (obj.trueTypeFont == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, obj.trueTypeFont, "Font");
            }
            return 1;
        }

        /// <summary>
        /// Nil clears trueTypeFont. Any other argument is cast to UnityEngine.Font and throws on a
        /// mismatch.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_trueTypeFont(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }

            if (!LuaDLL.lua_isnil(L, 2))
            {
                obj.trueTypeFont = (UnityEngine.Font)Funcs.GetObj(L, 2);
            }
            else
            {
                obj.trueTypeFont = null;
            }
            return 0;
        }

        /// <summary>
        /// ambigiousFont is typed as UnityEngine.Object, so it is pushed with the generic "Object"
        /// tag rather than a font-specific one.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_ambigiousFont(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }
            if (obj.ambigiousFont == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, obj.ambigiousFont, "Object");
            }
            return 1;
        }

        /// <summary>
        /// Accepts any UnityEngine.Object, so the cast fails only for values that are not Unity
        /// objects. Nil clears the property.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_ambigiousFont(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }

            if (!LuaDLL.lua_isnil(L, 2))
            {
                obj.ambigiousFont = (UnityEngine.Object)Funcs.GetObj(L, 2);
            }
            else
            {
                obj.ambigiousFont = null;
            }
            return 0;
        }

        /// <summary>
        /// Pushes text as a Lua string.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_text(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }
            LuaDLL.lua_pushstring(L, obj.text);
            return 1;
        }

        /// <summary>
        /// Reads argument 2 with lua_tostring, so a Lua number arrives as its string form, for
        /// example 12 becomes "12".
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_text(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }

            obj.text = LuaDLL.lua_tostring(L, 2);
            return 0;
        }

        /// <summary>
        /// Color is a struct, so it is boxed and handed over with the "Color" tag. Unlike the font
        /// getters, there is no null branch here.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_textColor(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }
            LuaStatic.addGameObject2Lua(L, obj.textColor, "Color");
            return 1;
        }

        /// <summary>
        /// Nil resets textColor to new Color(), with all four channels at 0 (transparent black),
        /// because a struct cannot be set to null.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_textColor(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }

            if (!LuaDLL.lua_isnil(L, 2))
            {
                // This is an unboxing cast. The object that GetObj returns must be a boxed
                // UnityEngine.Color exactly, or the cast throws.
                obj.textColor = (UnityEngine.Color)Funcs.GetObj(L, 2);
            }
            else
            {
                obj.textColor = new UnityEngine.Color();
            }
            return 0;
        }

        /// <summary>
        /// Read-only: only a getter is registered, and the size is pushed as a Lua integer.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_defaultFontSize(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }
            LuaDLL.lua_pushinteger(L, obj.defaultFontSize);
            return 1;
        }

        /// <summary>
        /// Pushes the current fontSize as an integer.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_fontSize(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }
            LuaDLL.lua_pushinteger(L, obj.fontSize);
            return 1;
        }

        /// <summary>
        /// lua_tointeger returns 0 when argument 2 is neither a number nor a numeric string, so a
        /// missing argument sets fontSize to 0.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_fontSize(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }

            obj.fontSize = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        /// <summary>
        /// The enum crosses into Lua as its underlying integer. For example, FontStyle.Normal is
        /// pushed as 0 and Bold as 1.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_fontStyle(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }
            LuaDLL.lua_pushinteger(L, (int)obj.fontStyle);
            return 1;
        }

        /// <summary>
        /// C# does not range-check a cast from int to an enum, so an undefined number is stored as
        /// is.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_fontStyle(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }

            obj.fontStyle = (UnityEngine.FontStyle)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        /// <summary>
        /// Pushes the NGUIText.Alignment value as its integer. Lua scripts compare against the
        /// numbers, not the names.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_alignment(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }
            LuaDLL.lua_pushinteger(L, (int)obj.alignment);
            return 1;
        }

        /// <summary>
        /// Lua passes the numeric alignment. As with the other enum setters, no range check is done
        /// before the assignment.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_alignment(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }

            obj.alignment = (NGUIText.Alignment)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        /// <summary>
        /// Pushes applyGradient as a Lua boolean.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_applyGradient(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }
            LuaDLL.lua_pushboolean(L, obj.applyGradient);
            return 1;
        }

        /// <summary>
        /// Lua truthiness applies: only nil and false give false, so passing 0 turns the gradient
        /// on.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_applyGradient(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }

            obj.applyGradient = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        /// <summary>
        /// Hands the top gradient colour to Lua as a boxed struct tagged "Color".
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_gradientTop(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }
            LuaStatic.addGameObject2Lua(L, obj.gradientTop, "Color");
            return 1;
        }

        /// <summary>
        /// Nil sets gradientTop to transparent black. Otherwise the argument must unbox to
        /// UnityEngine.Color.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_gradientTop(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }

            if (!LuaDLL.lua_isnil(L, 2))
            {
                obj.gradientTop = (UnityEngine.Color)Funcs.GetObj(L, 2);
            }
            else
            {
                obj.gradientTop = new UnityEngine.Color();
            }
            return 0;
        }

        /// <summary>
        /// Same as get_gradientTop, but for the bottom colour of the gradient.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_gradientBottom(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }
            LuaStatic.addGameObject2Lua(L, obj.gradientBottom, "Color");
            return 1;
        }

        /// <summary>
        /// A nil argument resets gradientBottom to all-zero channels. A value of any other type
        /// throws during the unboxing cast.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_gradientBottom(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }

            if (!LuaDLL.lua_isnil(L, 2))
            {
                obj.gradientBottom = (UnityEngine.Color)Funcs.GetObj(L, 2);
            }
            else
            {
                obj.gradientBottom = new UnityEngine.Color();
            }
            return 0;
        }

        /// <summary>
        /// Pushes the horizontal character spacing as an integer.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_spacingX(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }
            LuaDLL.lua_pushinteger(L, obj.spacingX);
            return 1;
        }

        /// <summary>
        /// A non-numeric argument becomes 0 through lua_tointeger, which clears the spacing.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_spacingX(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }

            obj.spacingX = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        /// <summary>
        /// Pushes the vertical spacing as an integer.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_spacingY(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }
            LuaDLL.lua_pushinteger(L, obj.spacingY);
            return 1;
        }

        /// <summary>
        /// Assigns argument 2 to spacingY after integer conversion. Bad input yields 0.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_spacingY(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }

            obj.spacingY = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        /// <summary>
        /// Pushes supportEncoding as a boolean.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_supportEncoding(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }
            LuaDLL.lua_pushboolean(L, obj.supportEncoding);
            return 1;
        }

        /// <summary>
        /// Any value other than nil or false enables supportEncoding.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_supportEncoding(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }

            obj.supportEncoding = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        /// <summary>
        /// The symbol style enum is exposed as its integer value.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_symbolStyle(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }
            LuaDLL.lua_pushinteger(L, (int)obj.symbolStyle);
            return 1;
        }

        /// <summary>
        /// Casts the Lua integer straight to NGUIText.SymbolStyle with no validation.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_symbolStyle(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }

            obj.symbolStyle = (NGUIText.SymbolStyle)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        /// <summary>
        /// overflowMethod is pushed as the integer behind UILabel.Overflow.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_overflowMethod(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }
            LuaDLL.lua_pushinteger(L, (int)obj.overflowMethod);
            return 1;
        }

        /// <summary>
        /// Lua must supply the numeric Overflow value. Passing nothing gives 0, the enum's first
        /// value or an undefined one.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_overflowMethod(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }

            obj.overflowMethod = (UILabel.Overflow)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        /// <summary>
        /// Pushes lineWidth as an integer.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_lineWidth(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }
            LuaDLL.lua_pushinteger(L, obj.lineWidth);
            return 1;
        }

        /// <summary>
        /// Writes argument 2 into lineWidth after converting it with lua_tointeger.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_lineWidth(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }

            obj.lineWidth = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        /// <summary>
        /// Pushes lineHeight as an integer.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_lineHeight(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }
            LuaDLL.lua_pushinteger(L, obj.lineHeight);
            return 1;
        }

        /// <summary>
        /// Writes argument 2 into lineHeight. A non-number yields 0.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_lineHeight(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }

            obj.lineHeight = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        /// <summary>
        /// Pushes multiLine as a boolean.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_multiLine(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }
            LuaDLL.lua_pushboolean(L, obj.multiLine);
            return 1;
        }

        /// <summary>
        /// Sets multiLine using Lua truthiness: nil and false disable it, and any other value
        /// enables it.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_multiLine(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }

            obj.multiLine = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        /// <summary>
        /// Copies the localCorners array into a new Lua table with keys starting at 1. It returns
        /// one result, the table.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_localCorners(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }
            int count = 0;
            // The result table sits at -1 before each iteration, which is what makes the relative
            // indices inside the loop valid.
            LuaDLL.lua_newtable(L);
            foreach (var v in obj.localCorners)
            {
                // Per element, the stack goes from [t] to [t, v] to [t, v, k]. lua_insert(-2)
                // turns that into [t, k, v], and settable(-3) stores t[k] = v and pops both,
                // leaving [t]. For three elements the keys are 1, 2 and 3.
                LuaStatic.WriteVector3ToLua(L, v);
                count = count + 1;
                LuaDLL.lua_pushnumber(L, count);
                LuaDLL.lua_insert(L, -2);
                LuaDLL.lua_settable(L, -3);
            }
            return 1;
        }

        /// <summary>
        /// Builds the Lua table the same way as get_localCorners, but from worldCorners.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_worldCorners(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }
            int count = 0;
            LuaDLL.lua_newtable(L);
            // The foreach keeps the array's order, so table key n holds element n - 1 of
            // worldCorners.
            foreach (var v in obj.worldCorners)
            {
                LuaStatic.WriteVector3ToLua(L, v);
                count = count + 1;
                LuaDLL.lua_pushnumber(L, count);
                LuaDLL.lua_insert(L, -2);
                LuaDLL.lua_settable(L, -3);
            }
            return 1;
        }

        /// <summary>
        /// Read-only. The four components of drawingDimensions are written by WriteVector4ToLua,
        /// not boxed as an object.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_drawingDimensions(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }
            LuaStatic.WriteVector4ToLua(L, obj.drawingDimensions);
            return 1;
        }

        /// <summary>
        /// Pushes maxLineCount as an integer.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_maxLineCount(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }
            LuaDLL.lua_pushinteger(L, obj.maxLineCount);
            return 1;
        }

        /// <summary>
        /// Writes argument 2 into maxLineCount. An absent or non-numeric argument yields 0.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_maxLineCount(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }

            obj.maxLineCount = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        /// <summary>
        /// The effect style enum is pushed as its integer.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_effectStyle(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }
            LuaDLL.lua_pushinteger(L, (int)obj.effectStyle);
            return 1;
        }

        /// <summary>
        /// Casts the Lua integer to UILabel.Effect without a range check.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_effectStyle(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }

            obj.effectStyle = (UILabel.Effect)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        /// <summary>
        /// Pushes effectColor as a boxed Color with the "Color" tag.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_effectColor(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }
            LuaStatic.addGameObject2Lua(L, obj.effectColor, "Color");
            return 1;
        }

        /// <summary>
        /// Nil resets effectColor to all-zero channels. Any other value must unbox as
        /// UnityEngine.Color.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_effectColor(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }

            if (!LuaDLL.lua_isnil(L, 2))
            {
                obj.effectColor = (UnityEngine.Color)Funcs.GetObj(L, 2);
            }
            else
            {
                obj.effectColor = new UnityEngine.Color();
            }
            return 0;
        }

        /// <summary>
        /// Uses WriteVector2ToLua rather than boxing, unlike the Color getters, so vectors and
        /// colours reach Lua in different forms.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_effectDistance(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }
            LuaStatic.WriteVector2ToLua(L, obj.effectDistance);
            return 1;
        }

        /// <summary>
        /// There is no nil branch here. How a missing argument is read is left to
        /// ReadVector2FromLua.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_effectDistance(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }

            UnityEngine.Vector2 v2; 
            // The default-constructed vector is overwritten on the next line. Only what
            // ReadVector2FromLua returns is assigned.
            v2 = new UnityEngine.Vector2(); 
            v2 = LuaStatic.ReadVector2FromLua(L, 2);
            obj.effectDistance = v2;
            return 0;
        }

        /// <summary>
        /// Pushes shrinkToFit as a boolean.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_shrinkToFit(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }
            LuaDLL.lua_pushboolean(L, obj.shrinkToFit);
            return 1;
        }

        /// <summary>
        /// Sets shrinkToFit using Lua truthiness, so only nil and false clear it.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_shrinkToFit(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }

            obj.shrinkToFit = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        /// <summary>
        /// Read-only. Pushes processedText as a Lua string.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_processedText(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }
            LuaDLL.lua_pushstring(L, obj.processedText);
            return 1;
        }

        /// <summary>
        /// Read-only. printedSize goes out as a vector through WriteVector2ToLua.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_printedSize(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }
            LuaStatic.WriteVector2ToLua(L, obj.printedSize);
            return 1;
        }

        /// <summary>
        /// Read-only. Pushes localSize as a vector.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_localSize(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }
            LuaStatic.WriteVector2ToLua(L, obj.localSize);
            return 1;
        }

        /// <summary>
        /// Pushes the UILabel.Crispness value as an integer.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_keepCrispWhenShrunk(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }
            LuaDLL.lua_pushinteger(L, (int)obj.keepCrispWhenShrunk);
            return 1;
        }

        /// <summary>
        /// Casts argument 2 to UILabel.Crispness. Undefined numbers are stored unchanged.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_keepCrispWhenShrunk(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }

            obj.keepCrispWhenShrunk = (UILabel.Crispness)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        /// <summary>
        /// Calls GetSides with an optional Transform in slot 2 and returns the resulting Vector3
        /// array as a 1-based Lua table.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int GetSides(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }

            UnityEngine.Transform p0 = null;
            // A nil argument passes null to GetSides. A non-nil argument must resolve to a
            // Transform, or the cast throws.
            if (!LuaDLL.lua_isnil(L, 2))
            {
                p0 = (UnityEngine.Transform)Funcs.GetObj(L, 2);
            }
            else
            {
                p0 = null;
            }

            // The returned array is converted with the same push, insert and settable sequence
            // that get_localCorners uses.
            UnityEngine.Vector3[] a0 = obj.GetSides(p0);
            int count = 0;
            LuaDLL.lua_newtable(L);
            foreach (var v in a0)
            {
                LuaStatic.WriteVector3ToLua(L, v);
                count = count + 1;
                LuaDLL.lua_pushnumber(L, count);
                LuaDLL.lua_insert(L, -2);
                LuaDLL.lua_settable(L, -3);
            }
            return 1;
        }

        /// <summary>
        /// Forwards to MarkAsChanged on the label. It takes no arguments besides the label and
        /// returns nothing to Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int MarkAsChanged(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }

            obj.MarkAsChanged();
            return 0;
        }

        /// <summary>
        /// Runs the label's ProcessText and leaves no Lua results.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int ProcessText(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }

            obj.ProcessText();
            return 0;
        }

        /// <summary>
        /// Calls MakePixelPerfect on the label and leaves no Lua results.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int MakePixelPerfect(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }

            obj.MakePixelPerfect();
            return 0;
        }

        /// <summary>
        /// Calls AssumeNaturalSize on the label and leaves no Lua results.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int AssumeNaturalSize(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }

            obj.AssumeNaturalSize();
            return 0;
        }

        /// <summary>
        /// Takes a Vector3 position in slot 2. The overloads are registered under suffixed names
        /// (_2, _3) because a Lua table key can hold only one function, so the caller chooses by
        /// name.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int GetCharacterIndex(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }

            UnityEngine.Vector3 p0;
            p0 = new UnityEngine.Vector3();
            p0 = LuaStatic.ReadVector3FromLua(L, 2);
            // Pushes the index returned by UILabel.GetCharacterIndex as a Lua integer, unchanged.
            int a0 = obj.GetCharacterIndex(p0);
            LuaDLL.lua_pushinteger(L, a0);
            return 1;
        }

        /// <summary>
        /// The Vector2 overload of GetCharacterIndex, reached from Lua as GetCharacterIndex_2.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int GetCharacterIndex_2(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }

            UnityEngine.Vector2 p0;
            p0 = new UnityEngine.Vector2();
            p0 = LuaStatic.ReadVector2FromLua(L, 2);
            int a0 = obj.GetCharacterIndex(p0);
            LuaDLL.lua_pushinteger(L, a0);
            return 1;
        }

        /// <summary>
        /// Reads a Vector3 from slot 2 and pushes GetCharacterIndexAtPosition's integer result.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int GetCharacterIndexAtPosition(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }

            UnityEngine.Vector3 p0;
            p0 = new UnityEngine.Vector3();
            p0 = LuaStatic.ReadVector3FromLua(L, 2);
            int a0 = obj.GetCharacterIndexAtPosition(p0);
            LuaDLL.lua_pushinteger(L, a0);
            return 1;
        }

        /// <summary>
        /// Same as GetCharacterIndexAtPosition, but reads a Vector2 from slot 2.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int GetCharacterIndexAtPosition_2(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }

            UnityEngine.Vector2 p0;
            p0 = new UnityEngine.Vector2();
            p0 = LuaStatic.ReadVector2FromLua(L, 2);
            int a0 = obj.GetCharacterIndexAtPosition(p0);
            LuaDLL.lua_pushinteger(L, a0);
            return 1;
        }

        /// <summary>
        /// Reads a Vector3 position and pushes the word found there as a Lua string.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int GetWordAtPosition(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }

            UnityEngine.Vector3 p0;
            p0 = new UnityEngine.Vector3();
            p0 = LuaStatic.ReadVector3FromLua(L, 2);
            string a0 = obj.GetWordAtPosition(p0);
            LuaDLL.lua_pushstring(L, a0);
            return 1;
        }

        /// <summary>
        /// Vector2 form of GetWordAtPosition, registered as GetWordAtPosition_2.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int GetWordAtPosition_2(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }

            UnityEngine.Vector2 p0;
            p0 = new UnityEngine.Vector2();
            p0 = LuaStatic.ReadVector2FromLua(L, 2);
            string a0 = obj.GetWordAtPosition(p0);
            LuaDLL.lua_pushstring(L, a0);
            return 1;
        }

        /// <summary>
        /// Slot 2 is a character index converted with lua_tointeger, so a missing index becomes 0.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int GetWordAtCharacterIndex(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }

            int p0 = 0;
            p0 = (int)LuaDLL.lua_tointeger(L, 2);
            string a0 = obj.GetWordAtCharacterIndex(p0);
            LuaDLL.lua_pushstring(L, a0);
            return 1;
        }

        /// <summary>
        /// Reads a Vector3 position and pushes the URL string that UILabel returns for it.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int GetUrlAtPosition(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }

            UnityEngine.Vector3 p0;
            p0 = new UnityEngine.Vector3();
            p0 = LuaStatic.ReadVector3FromLua(L, 2);
            string a0 = obj.GetUrlAtPosition(p0);
            LuaDLL.lua_pushstring(L, a0);
            return 1;
        }

        /// <summary>
        /// Vector2 form of GetUrlAtPosition.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int GetUrlAtPosition_2(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }

            UnityEngine.Vector2 p0;
            p0 = new UnityEngine.Vector2();
            p0 = LuaStatic.ReadVector2FromLua(L, 2);
            string a0 = obj.GetUrlAtPosition(p0);
            LuaDLL.lua_pushstring(L, a0);
            return 1;
        }

        /// <summary>
        /// Converts slot 2 to an integer character index and pushes the URL string for it.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int GetUrlAtCharacterIndex(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }

            int p0 = 0;
            p0 = (int)LuaDLL.lua_tointeger(L, 2);
            string a0 = obj.GetUrlAtCharacterIndex(p0);
            LuaDLL.lua_pushstring(L, a0);
            return 1;
        }

        /// <summary>
        /// Takes a character index in slot 2 and a KeyCode in slot 3, both as Lua integers, and
        /// pushes the new index that GetCharacterIndex returns.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int GetCharacterIndex_3(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }

            int p0 = 0;
            p0 = (int)LuaDLL.lua_tointeger(L, 2);
            UnityEngine.KeyCode p1 = (UnityEngine.KeyCode)0;
            // The key is passed by its numeric KeyCode value. For example, KeyCode.Return is 13.
            p1 = (UnityEngine.KeyCode)LuaDLL.lua_tointeger(L, 3);
            int a0 = obj.GetCharacterIndex(p0, p1);
            LuaDLL.lua_pushinteger(L, a0);
            return 1;
        }

        /// <summary>
        /// Expects six arguments in slots 2 to 7: two integers, two UIGeometry objects, and two
        /// Colors. It returns nothing to Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int PrintOverlay(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }

            int p0 = 0;
            p0 = (int)LuaDLL.lua_tointeger(L, 2);
            int p1 = 0;
            p1 = (int)LuaDLL.lua_tointeger(L, 3);
            UIGeometry p2 = null;
              
            // A nil slot 4 passes null for the first geometry. Any other value must resolve to
            // UIGeometry, or the cast throws.
            if (!LuaDLL.lua_isnil(L, 4))
            {
                p2 = (UIGeometry)Funcs.GetObj(L, 4);
            }
            else
            {
                p2 = null;
            }

            UIGeometry p3 = null;
              
            // Slot 5 follows the same nil-or-cast rule for the second geometry.
            if (!LuaDLL.lua_isnil(L, 5))
            {
                p3 = (UIGeometry)Funcs.GetObj(L, 5);
            }
            else
            {
                p3 = null;
            }

            UnityEngine.Color p4;
            p4 = new UnityEngine.Color();
            // A nil colour argument becomes new Color() (all zeros). A non-nil one must unbox as
            // UnityEngine.Color.
            if (!LuaDLL.lua_isnil(L, 6))
            {
                p4 = (UnityEngine.Color)Funcs.GetObj(L, 6);
            }
            else
            {
                p4 = new UnityEngine.Color();
            }

            UnityEngine.Color p5;
            p5 = new UnityEngine.Color();
            if (!LuaDLL.lua_isnil(L, 7))
            {
                p5 = (UnityEngine.Color)Funcs.GetObj(L, 7);
            }
            else
            {
                p5 = new UnityEngine.Color();
            }

            obj.PrintOverlay(p0, p1, p2, p3, p4, p5);
            return 0;
        }

        /// <summary>
        /// Converts three Lua array tables, in slots 2, 3 and 4, into fresh BetterLists of Vector3,
        /// Vector2 and Color32, then calls OnFill with them.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int OnFill(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }

            BetterList<UnityEngine.Vector3> p0 = null;
            p0 = new BetterList<UnityEngine.Vector3>();
            // lua_objlen gives the table's length n, and the loop reads keys 1 to n. For a table
            // with three vectors, keys 1, 2 and 3 are read into a three-item list.
            for (int p0Count = LuaDLL.lua_objlen(L, 2), p0Index = 0; p0Index < p0Count; p0Index = p0Index + 1)
            {
                UnityEngine.Vector3 p0Value;
                p0Value = new UnityEngine.Vector3();
                LuaDLL.lua_pushinteger(L, p0Index + 1);
                // Index 2 is absolute, so the key pushed just before does not shift it. gettable
                // replaces the key with the value found at that key.
                LuaDLL.lua_gettable(L, 2);
                UnityEngine.Vector3 p0Element;
                p0Element = new UnityEngine.Vector3();
                p0Element = LuaStatic.ReadVector3FromLua(L, -1); p0Value = p0Element;
                // Popping the value returns the stack to its state before this pass, so the next
                // pass sees the same layout.
                LuaDLL.lua_pop(L, 1); p0.Add(p0Value);
            }

            BetterList<UnityEngine.Vector2> p1 = null;
            p1 = new BetterList<UnityEngine.Vector2>();
            for (int p1Count = LuaDLL.lua_objlen(L, 3), p1Index = 0; p1Index < p1Count; p1Index = p1Index + 1)
            {
                UnityEngine.Vector2 p1Value;
                p1Value = new UnityEngine.Vector2();
                LuaDLL.lua_pushinteger(L, p1Index + 1);
                LuaDLL.lua_gettable(L, 3);
                UnityEngine.Vector2 p1Element;
                p1Element = new UnityEngine.Vector2();
                p1Element = LuaStatic.ReadVector2FromLua(L, -1); p1Value = p1Element;
                LuaDLL.lua_pop(L, 1); p1.Add(p1Value);
            }

            BetterList<UnityEngine.Color32> p2 = null;
            p2 = new BetterList<UnityEngine.Color32>();
            for (int p2Count = LuaDLL.lua_objlen(L, 4), p2Index = 0; p2Index < p2Count; p2Index = p2Index + 1)
            {
                UnityEngine.Color32 p2Value;
                p2Value = new UnityEngine.Color32();
                LuaDLL.lua_pushinteger(L, p2Index + 1);
                LuaDLL.lua_gettable(L, 4);
                // A nil or missing entry in the colour table becomes new Color32(), with all four
                // bytes 0. Any other entry must unbox as Color32.
                if (!LuaDLL.lua_isnil(L, -1))
                {
                    p2Value = (UnityEngine.Color32)Funcs.GetObj(L, -1);
                }
                else
                {
                    p2Value = new UnityEngine.Color32();
                }

                LuaDLL.lua_pop(L, 1); p2.Add(p2Value);
            }

            // The lists are new objects, and nothing copies their contents back into the Lua
            // tables after OnFill returns.
            obj.OnFill(p0, p1, p2);
            return 0;
        }

        /// <summary>
        /// Reads a string from slot 2 with lua_tostring and pushes the integer that
        /// CalculateOffsetToFit returns.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int CalculateOffsetToFit(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }

            string p0 = null;
            p0 = LuaDLL.lua_tostring(L, 2);
            int a0 = obj.CalculateOffsetToFit(p0);
            LuaDLL.lua_pushinteger(L, a0);
            return 1;
        }

        /// <summary>
        /// Calls SetCurrentProgress on the label with no further arguments and leaves no Lua
        /// results.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int SetCurrentProgress(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }

            obj.SetCurrentProgress();
            return 0;
        }

        /// <summary>
        /// Calls SetCurrentPercent on the label with no further arguments and leaves no Lua
        /// results.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int SetCurrentPercent(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }

            obj.SetCurrentPercent();
            return 0;
        }

        /// <summary>
        /// Calls SetCurrentSelection on the label with no further arguments and leaves no Lua
        /// results.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int SetCurrentSelection(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }

            obj.SetCurrentSelection();
            return 0;
        }

        /// <summary>
        /// Calls UpdateNGUIText on the label and leaves no Lua results.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int UpdateNGUIText(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L); return 1;
            }

            obj.UpdateNGUIText();
            return 0;
        }

        /// <summary>
        /// Reports whether the userdata in slot 1 no longer refers to a live label. This is the
        /// only callback that does not go through Funcs.GetObj or raise the "nullobj call" error.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_isnil(IntPtr L)
        {
            // Slot 1's userdata address becomes the lookup key. For a non-userdata value,
            // lua_touserdata yields a zero pointer.
            IntPtr p = LuaDLL.lua_touserdata(L, 1);
            UILabel obj = null;
            object robj = null;
            // The key is the pointer converted with ToInt64, matching the long keys of objs.
            if (objs.TryGetValue(p.ToInt64(), out robj))
            {
                // This is a hard cast, so an entry holding some other type throws here instead of
                // reporting true.
                obj = (UILabel)robj;
                // If UILabel derives from UnityEngine.Object, this == uses Unity's overloaded
                // comparison, which also reports destroyed objects as null.
                LuaDLL.lua_pushboolean(L, obj == null);
            }
            else
            {
                // A userdata that has no entry in objs is reported as nil.
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }

        /// <summary>
        /// Builds the UILabel function table and publishes it twice: directly as mtUILabel, and as
        /// the __index of the proxy mtpUILabel. The Lua stack is left at the depth it had on entry.
        /// </summary>
        public static void Register(IntPtr L)
        {
            // This table holds every callback and stays at -1 while the fields are set.
            LuaDLL.lua_newtable(L);
            
            // Each pair pushes a function, and setfield(-2) stores it in the table under the given
            // key and pops it, so the table returns to -1. The key strings are the names Lua
            // scripts call.
            LuaDLL.lua_pushstdcallcfunction(L, get_isAnchoredHorizontally);
            LuaDLL.lua_setfield(L, -2, "get_isAnchoredHorizontally");
            
            LuaDLL.lua_pushstdcallcfunction(L, get_isAnchoredVertically);
            LuaDLL.lua_setfield(L, -2, "get_isAnchoredVertically");
            
            LuaDLL.lua_pushstdcallcfunction(L, get_material);
            LuaDLL.lua_setfield(L, -2, "get_material");
            
            LuaDLL.lua_pushstdcallcfunction(L, set_material);
            LuaDLL.lua_setfield(L, -2, "set_material");
            
            LuaDLL.lua_pushstdcallcfunction(L, get_font);
            LuaDLL.lua_setfield(L, -2, "get_font");
            
            LuaDLL.lua_pushstdcallcfunction(L, set_font);
            LuaDLL.lua_setfield(L, -2, "set_font");
            
            LuaDLL.lua_pushstdcallcfunction(L, get_bitmapFont);
            LuaDLL.lua_setfield(L, -2, "get_bitmapFont");
            
            LuaDLL.lua_pushstdcallcfunction(L, set_bitmapFont);
            LuaDLL.lua_setfield(L, -2, "set_bitmapFont");
            
            LuaDLL.lua_pushstdcallcfunction(L, get_trueTypeFont);
            LuaDLL.lua_setfield(L, -2, "get_trueTypeFont");
            
            LuaDLL.lua_pushstdcallcfunction(L, set_trueTypeFont);
            LuaDLL.lua_setfield(L, -2, "set_trueTypeFont");
            
            LuaDLL.lua_pushstdcallcfunction(L, get_ambigiousFont);
            LuaDLL.lua_setfield(L, -2, "get_ambigiousFont");
            
            LuaDLL.lua_pushstdcallcfunction(L, set_ambigiousFont);
            LuaDLL.lua_setfield(L, -2, "set_ambigiousFont");
            
            LuaDLL.lua_pushstdcallcfunction(L, get_text);
            LuaDLL.lua_setfield(L, -2, "get_text");
            
            LuaDLL.lua_pushstdcallcfunction(L, set_text);
            LuaDLL.lua_setfield(L, -2, "set_text");
            
            LuaDLL.lua_pushstdcallcfunction(L, get_textColor);
            LuaDLL.lua_setfield(L, -2, "get_textColor");
            
            LuaDLL.lua_pushstdcallcfunction(L, set_textColor);
            LuaDLL.lua_setfield(L, -2, "set_textColor");
            
            LuaDLL.lua_pushstdcallcfunction(L, get_defaultFontSize);
            LuaDLL.lua_setfield(L, -2, "get_defaultFontSize");
            
            LuaDLL.lua_pushstdcallcfunction(L, get_fontSize);
            LuaDLL.lua_setfield(L, -2, "get_fontSize");
            
            LuaDLL.lua_pushstdcallcfunction(L, set_fontSize);
            LuaDLL.lua_setfield(L, -2, "set_fontSize");
            
            LuaDLL.lua_pushstdcallcfunction(L, get_fontStyle);
            LuaDLL.lua_setfield(L, -2, "get_fontStyle");
            
            LuaDLL.lua_pushstdcallcfunction(L, set_fontStyle);
            LuaDLL.lua_setfield(L, -2, "set_fontStyle");
            
            LuaDLL.lua_pushstdcallcfunction(L, get_alignment);
            LuaDLL.lua_setfield(L, -2, "get_alignment");
            
            LuaDLL.lua_pushstdcallcfunction(L, set_alignment);
            LuaDLL.lua_setfield(L, -2, "set_alignment");
            
            LuaDLL.lua_pushstdcallcfunction(L, get_applyGradient);
            LuaDLL.lua_setfield(L, -2, "get_applyGradient");
            
            LuaDLL.lua_pushstdcallcfunction(L, set_applyGradient);
            LuaDLL.lua_setfield(L, -2, "set_applyGradient");
            
            LuaDLL.lua_pushstdcallcfunction(L, get_gradientTop);
            LuaDLL.lua_setfield(L, -2, "get_gradientTop");
            
            LuaDLL.lua_pushstdcallcfunction(L, set_gradientTop);
            LuaDLL.lua_setfield(L, -2, "set_gradientTop");
            
            LuaDLL.lua_pushstdcallcfunction(L, get_gradientBottom);
            LuaDLL.lua_setfield(L, -2, "get_gradientBottom");
            
            LuaDLL.lua_pushstdcallcfunction(L, set_gradientBottom);
            LuaDLL.lua_setfield(L, -2, "set_gradientBottom");
            
            LuaDLL.lua_pushstdcallcfunction(L, get_spacingX);
            LuaDLL.lua_setfield(L, -2, "get_spacingX");
            
            LuaDLL.lua_pushstdcallcfunction(L, set_spacingX);
            LuaDLL.lua_setfield(L, -2, "set_spacingX");
            
            LuaDLL.lua_pushstdcallcfunction(L, get_spacingY);
            LuaDLL.lua_setfield(L, -2, "get_spacingY");
            
            LuaDLL.lua_pushstdcallcfunction(L, set_spacingY);
            LuaDLL.lua_setfield(L, -2, "set_spacingY");
            
            LuaDLL.lua_pushstdcallcfunction(L, get_supportEncoding);
            LuaDLL.lua_setfield(L, -2, "get_supportEncoding");
            
            LuaDLL.lua_pushstdcallcfunction(L, set_supportEncoding);
            LuaDLL.lua_setfield(L, -2, "set_supportEncoding");
            
            LuaDLL.lua_pushstdcallcfunction(L, get_symbolStyle);
            LuaDLL.lua_setfield(L, -2, "get_symbolStyle");
            
            LuaDLL.lua_pushstdcallcfunction(L, set_symbolStyle);
            LuaDLL.lua_setfield(L, -2, "set_symbolStyle");
            
            LuaDLL.lua_pushstdcallcfunction(L, get_overflowMethod);
            LuaDLL.lua_setfield(L, -2, "get_overflowMethod");
            
            LuaDLL.lua_pushstdcallcfunction(L, set_overflowMethod);
            LuaDLL.lua_setfield(L, -2, "set_overflowMethod");
            
            LuaDLL.lua_pushstdcallcfunction(L, get_lineWidth);
            LuaDLL.lua_setfield(L, -2, "get_lineWidth");
            
            LuaDLL.lua_pushstdcallcfunction(L, set_lineWidth);
            LuaDLL.lua_setfield(L, -2, "set_lineWidth");
            
            LuaDLL.lua_pushstdcallcfunction(L, get_lineHeight);
            LuaDLL.lua_setfield(L, -2, "get_lineHeight");
            
            LuaDLL.lua_pushstdcallcfunction(L, set_lineHeight);
            LuaDLL.lua_setfield(L, -2, "set_lineHeight");
            
            LuaDLL.lua_pushstdcallcfunction(L, get_multiLine);
            LuaDLL.lua_setfield(L, -2, "get_multiLine");
            
            LuaDLL.lua_pushstdcallcfunction(L, set_multiLine);
            LuaDLL.lua_setfield(L, -2, "set_multiLine");
            
            // Read-only members such as the corners, drawingDimensions, processedText, printedSize
            // and localSize get only a get_ entry.
            LuaDLL.lua_pushstdcallcfunction(L, get_localCorners);
            LuaDLL.lua_setfield(L, -2, "get_localCorners");
            
            LuaDLL.lua_pushstdcallcfunction(L, get_worldCorners);
            LuaDLL.lua_setfield(L, -2, "get_worldCorners");
            
            LuaDLL.lua_pushstdcallcfunction(L, get_drawingDimensions);
            LuaDLL.lua_setfield(L, -2, "get_drawingDimensions");
            
            LuaDLL.lua_pushstdcallcfunction(L, get_maxLineCount);
            LuaDLL.lua_setfield(L, -2, "get_maxLineCount");
            
            LuaDLL.lua_pushstdcallcfunction(L, set_maxLineCount);
            LuaDLL.lua_setfield(L, -2, "set_maxLineCount");
            
            LuaDLL.lua_pushstdcallcfunction(L, get_effectStyle);
            LuaDLL.lua_setfield(L, -2, "get_effectStyle");
            
            LuaDLL.lua_pushstdcallcfunction(L, set_effectStyle);
            LuaDLL.lua_setfield(L, -2, "set_effectStyle");
            
            LuaDLL.lua_pushstdcallcfunction(L, get_effectColor);
            LuaDLL.lua_setfield(L, -2, "get_effectColor");
            
            LuaDLL.lua_pushstdcallcfunction(L, set_effectColor);
            LuaDLL.lua_setfield(L, -2, "set_effectColor");
            
            LuaDLL.lua_pushstdcallcfunction(L, get_effectDistance);
            LuaDLL.lua_setfield(L, -2, "get_effectDistance");
            
            LuaDLL.lua_pushstdcallcfunction(L, set_effectDistance);
            LuaDLL.lua_setfield(L, -2, "set_effectDistance");
            
            LuaDLL.lua_pushstdcallcfunction(L, get_shrinkToFit);
            LuaDLL.lua_setfield(L, -2, "get_shrinkToFit");
            
            LuaDLL.lua_pushstdcallcfunction(L, set_shrinkToFit);
            LuaDLL.lua_setfield(L, -2, "set_shrinkToFit");
            
            LuaDLL.lua_pushstdcallcfunction(L, get_processedText);
            LuaDLL.lua_setfield(L, -2, "get_processedText");
            
            LuaDLL.lua_pushstdcallcfunction(L, get_printedSize);
            LuaDLL.lua_setfield(L, -2, "get_printedSize");
            
            LuaDLL.lua_pushstdcallcfunction(L, get_localSize);
            LuaDLL.lua_setfield(L, -2, "get_localSize");
            
            LuaDLL.lua_pushstdcallcfunction(L, get_keepCrispWhenShrunk);
            LuaDLL.lua_setfield(L, -2, "get_keepCrispWhenShrunk");
            
            LuaDLL.lua_pushstdcallcfunction(L, set_keepCrispWhenShrunk);
            LuaDLL.lua_setfield(L, -2, "set_keepCrispWhenShrunk");
            
            LuaDLL.lua_pushstdcallcfunction(L, GetSides);
            LuaDLL.lua_setfield(L, -2, "GetSides");
            
            LuaDLL.lua_pushstdcallcfunction(L, MarkAsChanged);
            LuaDLL.lua_setfield(L, -2, "MarkAsChanged");
            
            LuaDLL.lua_pushstdcallcfunction(L, ProcessText);
            LuaDLL.lua_setfield(L, -2, "ProcessText");
            
            LuaDLL.lua_pushstdcallcfunction(L, MakePixelPerfect);
            LuaDLL.lua_setfield(L, -2, "MakePixelPerfect");
            
            LuaDLL.lua_pushstdcallcfunction(L, AssumeNaturalSize);
            LuaDLL.lua_setfield(L, -2, "AssumeNaturalSize");
            
            // Overloads are stored under separate keys with numeric suffixes, matching the C#
            // method names above.
            LuaDLL.lua_pushstdcallcfunction(L, GetCharacterIndex);
            LuaDLL.lua_setfield(L, -2, "GetCharacterIndex");
            
            LuaDLL.lua_pushstdcallcfunction(L, GetCharacterIndex_2);
            LuaDLL.lua_setfield(L, -2, "GetCharacterIndex_2");
            
            LuaDLL.lua_pushstdcallcfunction(L, GetCharacterIndexAtPosition);
            LuaDLL.lua_setfield(L, -2, "GetCharacterIndexAtPosition");
            
            LuaDLL.lua_pushstdcallcfunction(L, GetCharacterIndexAtPosition_2);
            LuaDLL.lua_setfield(L, -2, "GetCharacterIndexAtPosition_2");
            
            LuaDLL.lua_pushstdcallcfunction(L, GetWordAtPosition);
            LuaDLL.lua_setfield(L, -2, "GetWordAtPosition");
            
            LuaDLL.lua_pushstdcallcfunction(L, GetWordAtPosition_2);
            LuaDLL.lua_setfield(L, -2, "GetWordAtPosition_2");
            
            LuaDLL.lua_pushstdcallcfunction(L, GetWordAtCharacterIndex);
            LuaDLL.lua_setfield(L, -2, "GetWordAtCharacterIndex");
            
            LuaDLL.lua_pushstdcallcfunction(L, GetUrlAtPosition);
            LuaDLL.lua_setfield(L, -2, "GetUrlAtPosition");
            
            LuaDLL.lua_pushstdcallcfunction(L, GetUrlAtPosition_2);
            LuaDLL.lua_setfield(L, -2, "GetUrlAtPosition_2");
            
            LuaDLL.lua_pushstdcallcfunction(L, GetUrlAtCharacterIndex);
            LuaDLL.lua_setfield(L, -2, "GetUrlAtCharacterIndex");
            
            LuaDLL.lua_pushstdcallcfunction(L, GetCharacterIndex_3);
            LuaDLL.lua_setfield(L, -2, "GetCharacterIndex_3");
            
            LuaDLL.lua_pushstdcallcfunction(L, PrintOverlay);
            LuaDLL.lua_setfield(L, -2, "PrintOverlay");
            
            LuaDLL.lua_pushstdcallcfunction(L, OnFill);
            LuaDLL.lua_setfield(L, -2, "OnFill");
            
            LuaDLL.lua_pushstdcallcfunction(L, CalculateOffsetToFit);
            LuaDLL.lua_setfield(L, -2, "CalculateOffsetToFit");
            
            LuaDLL.lua_pushstdcallcfunction(L, SetCurrentProgress);
            LuaDLL.lua_setfield(L, -2, "SetCurrentProgress");
            
            LuaDLL.lua_pushstdcallcfunction(L, SetCurrentPercent);
            LuaDLL.lua_setfield(L, -2, "SetCurrentPercent");
            
            LuaDLL.lua_pushstdcallcfunction(L, SetCurrentSelection);
            LuaDLL.lua_setfield(L, -2, "SetCurrentSelection");
            
            LuaDLL.lua_pushstdcallcfunction(L, UpdateNGUIText);
            LuaDLL.lua_setfield(L, -2, "UpdateNGUIText");
            
            // get_isnil is stored like any other method, so Lua can ask about a stale reference
            // without triggering the "nullobj call" error.
            LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            
            // The unbind key maps to LuaStatic.removeGameObjectFrameCache rather than to a method
            // of this class.
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");

            // Duplicates the table so that setglobal consumes the copy, leaving the original on
            // the stack for the proxy below.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtUILabel");

            // The stack goes [mt] then [mt, p] then [mt, p, mt]. setfield sets p.__index = mt,
            // leaving [mt, p], and setglobal pops p as mtpUILabel.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpUILabel");
            // Drops the original function table, restoring the stack depth the caller had.
            LuaDLL.lua_pop(L, 1);
        }

        /// <summary>
        /// Must run after Register, and after the widget binding has set mtpUIWidget, because it
        /// reads both globals and calls the Lua function createcstable.
        /// </summary>
        public static void SetMtLink(IntPtr L)
        {
            // Stack: [mt].
            LuaDLL.lua_getglobal(L, "mtUILabel");
            // Stack: [mt, mtpUIWidget].
            LuaDLL.lua_getglobal(L, "mtpUIWidget");
            // Pops mtpUIWidget and makes it mt's metatable. A name not found in mt is then looked
            // up through that table's __index, the widget's functions.
            LuaDLL.lua_setmetatable(L, -2);
            // Stack: [mt, t]. t receives the name and __gc fields next and becomes the global
            // UILabel.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "UILabel");
            LuaDLL.lua_setfield(L, -2, "name");
            // __gc is set to LuaStatic.GameObjectGC on t.
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
            LuaDLL.lua_setfield(L, -2, "__gc");
            // Stack: [mt, t, u], where u is an empty table that createcstable receives as its
            // third argument.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            // The three pushvalue(-4) calls each reach three slots below the top as it grows,
            // copying mt, then t, then u. The stack ends as [mt, t, u, createcstable, mt, t, u].
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            // Calls createcstable(mt, t, u) with no results requested. A successful call pops the
            // function and its arguments, leaving [mt, t, u].
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // Pops u and makes it t's metatable, leaving [mt, t].
            LuaDLL.lua_setmetatable(L, -2);
            // Pops t into the global UILabel.
            LuaDLL.lua_setglobal(L, "UILabel");
            // Pops mt, leaving the stack as it was before SetMtLink.
            LuaDLL.lua_pop(L, 1);
        }
    }
}
