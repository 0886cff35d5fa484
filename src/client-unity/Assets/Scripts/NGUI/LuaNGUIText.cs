/*
 * Exposes the static text-layout state and helper functions of NGUIText to Lua scripts through C
 * callbacks that move values across the Lua stack. Each getter pushes one NGUIText field and
 * returns 1, each setter reads its new value from stack slot 1 and returns 0, and each wrapped
 * method reads its arguments from the leading slots, calls the matching NGUIText method and pushes
 * at most one result. Object-typed values go through LuaStatic.addGameObject2Lua and Funcs.GetObj,
 * numbers and booleans through the raw LuaDLL push and to calls. Register builds the function
 * table and stores it in the globals mtNGUIText and mtpNGUIText, and SetMtLink must run afterwards
 * because it reads mtNGUIText back to build the global NGUIText class table. All of this state is
 * the single static NGUIText configuration, so a value set from Lua is seen by every later layout
 * call in the process.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;
using Object = UnityEngine.Object;

namespace LuaInterface
{
    /// <summary>
    /// Holds only static callbacks plus the two setup methods; the instance constructor creates
    /// nothing that the callbacks use, since they take the Lua state L as their only input.
    /// </summary>
    public class LuaNGUIText
    {
        public LuaNGUIText()
        {
        }


        /// <summary>
        /// Points at the same dictionary instance as LuaStatic.objs, because the field copies the
        /// reference and not the contents, so entries added through either name are visible through
        /// both.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        /// <summary>
        /// Pushes the current bitmap font, or a nil-like entry built from a null object and an
        /// empty type name when no font is set, so Lua always receives exactly one value and the
        /// return count of 1 stays correct.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_bitmapFont(IntPtr L)
        {
            if (NGUIText.bitmapFont == null) {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            } else {
                LuaStatic.addGameObject2Lua(L, NGUIText.bitmapFont, "UIFont");
            }

            return 1;
        }

        /// <summary>
        /// Reads the new font from slot 1, so Lua must call it as a plain function with the value
        /// first and not with a self argument in front. Passing nil clears the font, and any other
        /// object must really be a UIFont or the cast throws InvalidCastException.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_bitmapFont(IntPtr L)
        {
            if (LuaDLL.lua_isnil(L, 1)) {
                NGUIText.bitmapFont = null;
            } else {
                NGUIText.bitmapFont = (UIFont)Funcs.GetObj(L, 1);
            }

            return 0;
        }

        /// <summary>
        /// Follows the same null check as get_bitmapFont, tagging a non-null value with the type
        /// name "Font" so the Lua side knows which wrapper to apply.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_dynamicFont(IntPtr L)
        {
            if (NGUIText.dynamicFont == null) {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            } else {
                LuaStatic.addGameObject2Lua(L, NGUIText.dynamicFont, "Font");
            }

            return 1;
        }

        /// <summary>
        /// A nil argument clears the dynamic font, and anything else must unwrap to a
        /// UnityEngine.Font, since a mismatched object makes the cast throw before NGUIText is
        /// touched.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_dynamicFont(IntPtr L)
        {
            if (LuaDLL.lua_isnil(L, 1)) {
                NGUIText.dynamicFont = null;
            } else {
                NGUIText.dynamicFont = (Font)Funcs.GetObj(L, 1);
            }

            return 0;
        }

        /// <summary>
        /// Returns the shared GlyphInfo that NGUIText holds, tagged "GlyphInfo", or the null entry
        /// when none is assigned.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_glyph(IntPtr L)
        {
            if (NGUIText.glyph == null) {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            } else {
                LuaStatic.addGameObject2Lua(L, NGUIText.glyph, "GlyphInfo");
            }

            return 1;
        }

        /// <summary>
        /// Accepts nil to clear the glyph, and otherwise casts the unwrapped object to
        /// NGUIText.GlyphInfo, so a wrong type raises InvalidCastException inside the callback.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_glyph(IntPtr L)
        {
            if (LuaDLL.lua_isnil(L, 1)) {
                NGUIText.glyph = null;
            } else {
                NGUIText.glyph = (NGUIText.GlyphInfo)Funcs.GetObj(L, 1);
            }

            return 0;
        }

        /// <summary>
        /// Integer getters such as this one push the field as a Lua integer with no conversion, so
        /// the value Lua sees equals the C# field.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_fontSize(IntPtr L)
        {
            LuaDLL.lua_pushinteger(L, NGUIText.fontSize);
            return 1;
        }

        /// <summary>
        /// Converts slot 1 with lua_tointeger, which by the Lua API yields 0 for a value that is
        /// not a number or numeric string, so a bad argument silently sets the size to 0 instead of
        /// failing.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_fontSize(IntPtr L)
        {
            NGUIText.fontSize = LuaDLL.lua_tointeger(L, 1);
            return 0;
        }

        /// <summary>
        /// Pushes the float scale as a Lua number, which widens it to double on the way out.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_fontScale(IntPtr L)
        {
            LuaDLL.lua_pushnumber(L, NGUIText.fontScale);
            return 1;
        }

        /// <summary>
        /// Narrows the Lua double back to float, so digits beyond float precision are lost; for
        /// example 0.1 is stored as the nearest float value and not exactly.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_fontScale(IntPtr L)
        {
            NGUIText.fontScale = (float)LuaDLL.lua_tonumber(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_pixelDensity(IntPtr L)
        {
            LuaDLL.lua_pushnumber(L, NGUIText.pixelDensity);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_pixelDensity(IntPtr L)
        {
            NGUIText.pixelDensity = (float)LuaDLL.lua_tonumber(L, 1);
            return 0;
        }

        /// <summary>
        /// Pushes the enum as its underlying integer, so Lua code compares against numbers and not
        /// names.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_fontStyle(IntPtr L)
        {
            LuaDLL.lua_pushinteger(L, (int)NGUIText.fontStyle);
            return 1;
        }

        /// <summary>
        /// Casts any integer straight to FontStyle; C# does not check enum ranges, so a number
        /// outside the defined members is stored as it is.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_fontStyle(IntPtr L)
        {
            NGUIText.fontStyle = (FontStyle)LuaDLL.lua_tointeger(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_alignment(IntPtr L)
        {
            LuaDLL.lua_pushinteger(L, (int)NGUIText.alignment);
            return 1;
        }

        /// <summary>
        /// Works like set_fontStyle: the integer from slot 1 becomes a NGUIText.Alignment with no
        /// range check, and a non-number gives 0.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_alignment(IntPtr L)
        {
            NGUIText.alignment = (NGUIText.Alignment)LuaDLL.lua_tointeger(L, 1);
            return 0;
        }

        /// <summary>
        /// Color is a struct, so the value passed here is the field's current colour and not a live
        /// link, and changing it from Lua does not change NGUIText.tint until set_tint is called.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_tint(IntPtr L)
        {
            LuaStatic.addGameObject2Lua(L, NGUIText.tint, "Color");
            return 1;
        }

        /// <summary>
        /// A nil argument resets the tint to new Color(), which is all zeros (transparent black);
        /// otherwise slot 1 must unwrap to a boxed Color, since an unboxing cast to another type
        /// throws.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_tint(IntPtr L)
        {
            if (LuaDLL.lua_isnil(L, 1)) {
                NGUIText.tint = new Color();
            } else {
                NGUIText.tint = (Color)Funcs.GetObj(L, 1);
            }

            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_rectWidth(IntPtr L)
        {
            LuaDLL.lua_pushinteger(L, NGUIText.rectWidth);
            return 1;
        }

        /// <summary>
        /// Sets the layout width in whole units from slot 1, with the usual 0 result for a
        /// non-numeric argument.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_rectWidth(IntPtr L)
        {
            NGUIText.rectWidth = LuaDLL.lua_tointeger(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_rectHeight(IntPtr L)
        {
            LuaDLL.lua_pushinteger(L, NGUIText.rectHeight);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_rectHeight(IntPtr L)
        {
            NGUIText.rectHeight = LuaDLL.lua_tointeger(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_maxLines(IntPtr L)
        {
            LuaDLL.lua_pushinteger(L, NGUIText.maxLines);
            return 1;
        }

        /// <summary>
        /// The line limit is taken as given, with no clamp, so negative or zero values reach
        /// NGUIText unchanged.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_maxLines(IntPtr L)
        {
            NGUIText.maxLines = LuaDLL.lua_tointeger(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_gradient(IntPtr L)
        {
            LuaDLL.lua_pushboolean(L, NGUIText.gradient);
            return 1;
        }

        /// <summary>
        /// lua_toboolean treats only nil and false as false, so passing 0 or an empty string turns
        /// the gradient on.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_gradient(IntPtr L)
        {
            NGUIText.gradient = LuaDLL.lua_toboolean(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_gradientBottom(IntPtr L)
        {
            LuaStatic.addGameObject2Lua(L, NGUIText.gradientBottom, "Color");
            return 1;
        }

        /// <summary>
        /// Same nil rule as set_tint: nil yields an all-zero Color, anything else must be a boxed
        /// Color.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_gradientBottom(IntPtr L)
        {
            if (LuaDLL.lua_isnil(L, 1)) {
                NGUIText.gradientBottom = new Color();
            } else {
                NGUIText.gradientBottom = (Color)Funcs.GetObj(L, 1);
            }

            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_gradientTop(IntPtr L)
        {
            LuaStatic.addGameObject2Lua(L, NGUIText.gradientTop, "Color");
            return 1;
        }

        /// <summary>
        /// Mirrors set_gradientBottom for the top gradient colour, with nil mapping to transparent
        /// black.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_gradientTop(IntPtr L)
        {
            if (LuaDLL.lua_isnil(L, 1)) {
                NGUIText.gradientTop = new Color();
            } else {
                NGUIText.gradientTop = (Color)Funcs.GetObj(L, 1);
            }

            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_encoding(IntPtr L)
        {
            LuaDLL.lua_pushboolean(L, NGUIText.encoding);
            return 1;
        }

        /// <summary>
        /// Uses Lua truthiness like set_gradient, so any value other than nil or false enables
        /// encoding.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_encoding(IntPtr L)
        {
            NGUIText.encoding = LuaDLL.lua_toboolean(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_spacingX(IntPtr L)
        {
            LuaDLL.lua_pushnumber(L, NGUIText.spacingX);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_spacingX(IntPtr L)
        {
            NGUIText.spacingX = (float)LuaDLL.lua_tonumber(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_spacingY(IntPtr L)
        {
            LuaDLL.lua_pushnumber(L, NGUIText.spacingY);
            return 1;
        }

        /// <summary>
        /// Narrows the Lua number to float for the vertical spacing, in the same way as
        /// set_spacingX.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_spacingY(IntPtr L)
        {
            NGUIText.spacingY = (float)LuaDLL.lua_tonumber(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_premultiply(IntPtr L)
        {
            LuaDLL.lua_pushboolean(L, NGUIText.premultiply);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_premultiply(IntPtr L)
        {
            NGUIText.premultiply = LuaDLL.lua_toboolean(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_symbolStyle(IntPtr L)
        {
            LuaDLL.lua_pushinteger(L, (int)NGUIText.symbolStyle);
            return 1;
        }

        /// <summary>
        /// Casts the integer to NGUIText.SymbolStyle without checking it against the defined
        /// members.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_symbolStyle(IntPtr L)
        {
            NGUIText.symbolStyle = (NGUIText.SymbolStyle)LuaDLL.lua_tointeger(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_finalSize(IntPtr L)
        {
            LuaDLL.lua_pushinteger(L, NGUIText.finalSize);
            return 1;
        }

        /// <summary>
        /// Overwrites the final size that NGUIText otherwise works out itself; a value set here can
        /// be replaced by a later Update or Prepare call made on the C# side.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_finalSize(IntPtr L)
        {
            NGUIText.finalSize = LuaDLL.lua_tointeger(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_finalSpacingX(IntPtr L)
        {
            LuaDLL.lua_pushnumber(L, NGUIText.finalSpacingX);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_finalSpacingX(IntPtr L)
        {
            NGUIText.finalSpacingX = (float)LuaDLL.lua_tonumber(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_finalLineHeight(IntPtr L)
        {
            LuaDLL.lua_pushnumber(L, NGUIText.finalLineHeight);
            return 1;
        }

        /// <summary>
        /// Stores the line height as a float narrowed from the Lua number in slot 1.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_finalLineHeight(IntPtr L)
        {
            NGUIText.finalLineHeight = (float)LuaDLL.lua_tonumber(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_baseline(IntPtr L)
        {
            LuaDLL.lua_pushnumber(L, NGUIText.baseline);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_baseline(IntPtr L)
        {
            NGUIText.baseline = (float)LuaDLL.lua_tonumber(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_useSymbols(IntPtr L)
        {
            LuaDLL.lua_pushboolean(L, NGUIText.useSymbols);
            return 1;
        }

        /// <summary>
        /// Lua truthiness decides the flag, so only nil or false switch symbol use off.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_useSymbols(IntPtr L)
        {
            NGUIText.useSymbols = LuaDLL.lua_toboolean(L, 1);
            return 0;
        }

        /// <summary>
        /// Calls the no-argument NGUIText.Update; it takes nothing from the stack and pushes
        /// nothing, hence the return of 0.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int Update(IntPtr L)
        {
            NGUIText.Update();
            return 0;
        }

        /// <summary>
        /// Lua tables key functions by string, so the bool overload of NGUIText.Update is
        /// registered under the separate name Update_2. A missing argument reads as false through
        /// lua_toboolean.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int Update_2(IntPtr L)
        {
            bool checkMask = false;

            checkMask = LuaDLL.lua_toboolean(L, 1);

            NGUIText.Update(checkMask);
            return 0;
        }

        /// <summary>
        /// Passes the string in slot 1 to NGUIText.Prepare and returns no value; the effect is only
        /// on NGUIText's static state.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int Prepare(IntPtr L)
        {
            string text = null;

            text = LuaDLL.lua_tostring(L, 1);

            NGUIText.Prepare(text);
            return 0;
        }

        /// <summary>
        /// Takes the text, a start index and a length from slots 1 to 3, then pushes the matching
        /// BMSymbol or the null entry. An optional string in slot 4 replaces the runtime type name
        /// used to tag the result; because lua_isstring also accepts numbers, a number there is
        /// used as the tag too.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int GetSymbol(IntPtr L)
        {
            string text = null;

            text = LuaDLL.lua_tostring(L, 1);

            int index = 0;

            index = LuaDLL.lua_tointeger(L, 2);

            int textLength = 0;

            textLength = LuaDLL.lua_tointeger(L, 3);

            BMSymbol result = NGUIText.GetSymbol(text, index, textLength);
            // The type name is read before the null check so it is only asked of a real object;
            // when result is null the name stays empty and the override below has no effect on
            // what is pushed.
            string type = result == null ? string.Empty : result.GetType().Name;

            if (LuaDLL.lua_isstring(L, 4)) {
                type = LuaDLL.lua_tostring(L, 4);
            }

            if (result == null) {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            } else {
                LuaStatic.addGameObject2Lua(L, result, type);
            }

            return 1;
        }

        /// <summary>
        /// Reads the character index and the previous character from slots 1 and 2 as integers, and
        /// returns the width as a Lua number; missing arguments read as 0.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int GetGlyphWidth(IntPtr L)
        {
            int index = 0;

            index = LuaDLL.lua_tointeger(L, 1);

            int prev = 0;

            prev = LuaDLL.lua_tointeger(L, 2);

            float result = NGUIText.GetGlyphWidth(index, prev);

            LuaDLL.lua_pushnumber(L, result);

            return 1;
        }

        /// <summary>
        /// Uses the same argument layout as GetGlyphWidth, plus an optional type-name override in
        /// slot 3 that applies only when a glyph is found.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int GetGlyph(IntPtr L)
        {
            int index = 0;

            index = LuaDLL.lua_tointeger(L, 1);

            int prev = 0;

            prev = LuaDLL.lua_tointeger(L, 2);

            NGUIText.GlyphInfo result = NGUIText.GetGlyph(index, prev);
            string type = result == null ? string.Empty : result.GetType().Name;

            if (LuaDLL.lua_isstring(L, 3)) {
                type = LuaDLL.lua_tostring(L, 3);
            }

            if (result == null) {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            } else {
                LuaStatic.addGameObject2Lua(L, result, type);
            }

            return 1;
        }

        /// <summary>
        /// Takes the text and an index into it from slots 1 and 2, and pushes the parsed alpha as a
        /// number.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int ParseAlpha(IntPtr L)
        {
            string text = null;

            text = LuaDLL.lua_tostring(L, 1);

            int index = 0;

            index = LuaDLL.lua_tointeger(L, 2);

            float result = NGUIText.ParseAlpha(text, index);

            LuaDLL.lua_pushnumber(L, result);

            return 1;
        }

        /// <summary>
        /// Color is a non-nullable struct, so unlike GetSymbol there is no null branch and a value
        /// is always pushed. Its default tag is "Color" unless slot 3 holds a string.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int ParseColor(IntPtr L)
        {
            string text = null;

            text = LuaDLL.lua_tostring(L, 1);

            int index = 0;

            index = LuaDLL.lua_tointeger(L, 2);

            Color result = NGUIText.ParseColor(text, index);
            string type = result.GetType().Name;

            if (LuaDLL.lua_isstring(L, 3)) {
                type = LuaDLL.lua_tostring(L, 3);
            }

            LuaStatic.addGameObject2Lua(L, result, type);

            return 1;
        }

        /// <summary>
        /// Same flow as ParseColor but through NGUIText.ParseColor24, with slot 3 again able to
        /// replace the "Color" tag.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int ParseColor24(IntPtr L)
        {
            string text = null;

            text = LuaDLL.lua_tostring(L, 1);

            int index = 0;

            index = LuaDLL.lua_tointeger(L, 2);

            Color result = NGUIText.ParseColor24(text, index);
            string type = result.GetType().Name;

            if (LuaDLL.lua_isstring(L, 3)) {
                type = LuaDLL.lua_tostring(L, 3);
            }

            LuaStatic.addGameObject2Lua(L, result, type);

            return 1;
        }

        /// <summary>
        /// Same flow as ParseColor, calling NGUIText.ParseColor32 on the text and index from slots
        /// 1 and 2.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int ParseColor32(IntPtr L)
        {
            string text = null;

            text = LuaDLL.lua_tostring(L, 1);

            int index = 0;

            index = LuaDLL.lua_tointeger(L, 2);

            Color result = NGUIText.ParseColor32(text, index);
            string type = result.GetType().Name;

            if (LuaDLL.lua_isstring(L, 3)) {
                type = LuaDLL.lua_tostring(L, 3);
            }

            LuaStatic.addGameObject2Lua(L, result, type);

            return 1;
        }

        /// <summary>
        /// nil in slot 1 is encoded as an all-zero Color, so Lua can ask for the encoding of
        /// transparent black without building a Color object. Any non-nil value must unbox as
        /// Color.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int EncodeColor(IntPtr L)
        {
            Color c = default(Color);

            if (!LuaDLL.lua_isnil(L, 1)) {
                c = (Color)Funcs.GetObj(L, 1);
            } else {
                c = new Color();
            }

            string result = NGUIText.EncodeColor(c);

            LuaDLL.lua_pushstring(L, result);

            return 1;
        }

        /// <summary>
        /// Narrows the Lua number to float before encoding; a non-number argument becomes 0.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int EncodeAlpha(IntPtr L)
        {
            float alpha = 0f;

            alpha = (float)LuaDLL.lua_tonumber(L, 1);

            string result = NGUIText.EncodeAlpha(alpha);

            LuaDLL.lua_pushstring(L, result);

            return 1;
        }

        /// <summary>
        /// Applies the same nil-to-zero Color rule as EncodeColor before calling
        /// NGUIText.EncodeColor24.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int EncodeColor24(IntPtr L)
        {
            Color c = default(Color);

            if (!LuaDLL.lua_isnil(L, 1)) {
                c = (Color)Funcs.GetObj(L, 1);
            } else {
                c = new Color();
            }

            string result = NGUIText.EncodeColor24(c);

            LuaDLL.lua_pushstring(L, result);

            return 1;
        }

        /// <summary>
        /// Applies the same nil handling as EncodeColor and pushes the string returned by
        /// NGUIText.EncodeColor32.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int EncodeColor32(IntPtr L)
        {
            Color c = default(Color);

            if (!LuaDLL.lua_isnil(L, 1)) {
                c = (Color)Funcs.GetObj(L, 1);
            } else {
                c = new Color();
            }

            string result = NGUIText.EncodeColor32(c);

            LuaDLL.lua_pushstring(L, result);

            return 1;
        }

        /// <summary>
        /// Passes the string in slot 1 through NGUIText.StripSymbols and pushes the returned
        /// string.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int StripSymbols(IntPtr L)
        {
            string text = null;

            text = LuaDLL.lua_tostring(L, 1);

            string result = NGUIText.StripSymbols(text);

            LuaDLL.lua_pushstring(L, result);

            return 1;
        }

        /// <summary>
        /// Returns the measured size through LuaStatic.WriteVector2ToLua rather than as a tagged
        /// object, and counts that as one result.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int CalculatePrintedSize(IntPtr L)
        {
            string text = null;

            text = LuaDLL.lua_tostring(L, 1);

            Vector2 result = NGUIText.CalculatePrintedSize(text);

            LuaStatic.WriteVector2ToLua(L, result);

            return 1;
        }

        /// <summary>
        /// Pushes the integer offset NGUIText returns for the text in slot 1.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int CalculateOffsetToFit(IntPtr L)
        {
            string text = null;

            text = LuaDLL.lua_tostring(L, 1);

            int result = NGUIText.CalculateOffsetToFit(text);

            LuaDLL.lua_pushinteger(L, result);

            return 1;
        }

        /// <summary>
        /// Forwards the text to NGUIText.GetEndOfLineThatFits and pushes the returned string.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int GetEndOfLineThatFits(IntPtr L)
        {
            string text = null;

            text = LuaDLL.lua_tostring(L, 1);

            string result = NGUIText.GetEndOfLineThatFits(text);

            LuaDLL.lua_pushstring(L, result);

            return 1;
        }

        /// <summary>
        /// Unboxes slot 1 as char, so the unwrapped object must be a boxed char exactly; nil maps
        /// to the char '\0' before the check runs.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int IsCJKChar(IntPtr L)
        {
            char c = default(char);

            if (!LuaDLL.lua_isnil(L, 1)) {
                c = (char)Funcs.GetObj(L, 1);
            } else {
                c = new char();
            }

            bool result = NGUIText.IsCJKChar(c);

            LuaDLL.lua_pushboolean(L, result);

            return 1;
        }

        /// <summary>
        /// Builds one table holding every callback under its C# name, plus unbind bound to
        /// LuaStatic.removeGameObjectFrameCache. It publishes that table as mtNGUIText and a second
        /// table whose __index points to it as mtpNGUIText, and it leaves the Lua stack as it found
        /// it.
        /// </summary>
        public static void Register(IntPtr L)
        {
            LuaDLL.lua_newtable(L);
            // Each push and setfield pair pops the function and stores it in the table at -2,
            // which stays the new table throughout, so the stack depth returns to one after every
            // pair.
            LuaDLL.lua_pushstdcallcfunction(L, get_bitmapFont);
            LuaDLL.lua_setfield(L, -2, "get_bitmapFont");
            LuaDLL.lua_pushstdcallcfunction(L, set_bitmapFont);
            LuaDLL.lua_setfield(L, -2, "set_bitmapFont");
            LuaDLL.lua_pushstdcallcfunction(L, get_dynamicFont);
            LuaDLL.lua_setfield(L, -2, "get_dynamicFont");
            LuaDLL.lua_pushstdcallcfunction(L, set_dynamicFont);
            LuaDLL.lua_setfield(L, -2, "set_dynamicFont");
            LuaDLL.lua_pushstdcallcfunction(L, get_glyph);
            LuaDLL.lua_setfield(L, -2, "get_glyph");
            LuaDLL.lua_pushstdcallcfunction(L, set_glyph);
            LuaDLL.lua_setfield(L, -2, "set_glyph");
            LuaDLL.lua_pushstdcallcfunction(L, get_fontSize);
            LuaDLL.lua_setfield(L, -2, "get_fontSize");
            LuaDLL.lua_pushstdcallcfunction(L, set_fontSize);
            LuaDLL.lua_setfield(L, -2, "set_fontSize");
            LuaDLL.lua_pushstdcallcfunction(L, get_fontScale);
            LuaDLL.lua_setfield(L, -2, "get_fontScale");
            LuaDLL.lua_pushstdcallcfunction(L, set_fontScale);
            LuaDLL.lua_setfield(L, -2, "set_fontScale");
            LuaDLL.lua_pushstdcallcfunction(L, get_pixelDensity);
            LuaDLL.lua_setfield(L, -2, "get_pixelDensity");
            LuaDLL.lua_pushstdcallcfunction(L, set_pixelDensity);
            LuaDLL.lua_setfield(L, -2, "set_pixelDensity");
            LuaDLL.lua_pushstdcallcfunction(L, get_fontStyle);
            LuaDLL.lua_setfield(L, -2, "get_fontStyle");
            LuaDLL.lua_pushstdcallcfunction(L, set_fontStyle);
            LuaDLL.lua_setfield(L, -2, "set_fontStyle");
            LuaDLL.lua_pushstdcallcfunction(L, get_alignment);
            LuaDLL.lua_setfield(L, -2, "get_alignment");
            LuaDLL.lua_pushstdcallcfunction(L, set_alignment);
            LuaDLL.lua_setfield(L, -2, "set_alignment");
            LuaDLL.lua_pushstdcallcfunction(L, get_tint);
            LuaDLL.lua_setfield(L, -2, "get_tint");
            LuaDLL.lua_pushstdcallcfunction(L, set_tint);
            LuaDLL.lua_setfield(L, -2, "set_tint");
            LuaDLL.lua_pushstdcallcfunction(L, get_rectWidth);
            LuaDLL.lua_setfield(L, -2, "get_rectWidth");
            LuaDLL.lua_pushstdcallcfunction(L, set_rectWidth);
            LuaDLL.lua_setfield(L, -2, "set_rectWidth");
            LuaDLL.lua_pushstdcallcfunction(L, get_rectHeight);
            LuaDLL.lua_setfield(L, -2, "get_rectHeight");
            LuaDLL.lua_pushstdcallcfunction(L, set_rectHeight);
            LuaDLL.lua_setfield(L, -2, "set_rectHeight");
            LuaDLL.lua_pushstdcallcfunction(L, get_maxLines);
            LuaDLL.lua_setfield(L, -2, "get_maxLines");
            LuaDLL.lua_pushstdcallcfunction(L, set_maxLines);
            LuaDLL.lua_setfield(L, -2, "set_maxLines");
            LuaDLL.lua_pushstdcallcfunction(L, get_gradient);
            LuaDLL.lua_setfield(L, -2, "get_gradient");
            LuaDLL.lua_pushstdcallcfunction(L, set_gradient);
            LuaDLL.lua_setfield(L, -2, "set_gradient");
            LuaDLL.lua_pushstdcallcfunction(L, get_gradientBottom);
            LuaDLL.lua_setfield(L, -2, "get_gradientBottom");
            LuaDLL.lua_pushstdcallcfunction(L, set_gradientBottom);
            LuaDLL.lua_setfield(L, -2, "set_gradientBottom");
            LuaDLL.lua_pushstdcallcfunction(L, get_gradientTop);
            LuaDLL.lua_setfield(L, -2, "get_gradientTop");
            LuaDLL.lua_pushstdcallcfunction(L, set_gradientTop);
            LuaDLL.lua_setfield(L, -2, "set_gradientTop");
            LuaDLL.lua_pushstdcallcfunction(L, get_encoding);
            LuaDLL.lua_setfield(L, -2, "get_encoding");
            LuaDLL.lua_pushstdcallcfunction(L, set_encoding);
            LuaDLL.lua_setfield(L, -2, "set_encoding");
            LuaDLL.lua_pushstdcallcfunction(L, get_spacingX);
            LuaDLL.lua_setfield(L, -2, "get_spacingX");
            LuaDLL.lua_pushstdcallcfunction(L, set_spacingX);
            LuaDLL.lua_setfield(L, -2, "set_spacingX");
            LuaDLL.lua_pushstdcallcfunction(L, get_spacingY);
            LuaDLL.lua_setfield(L, -2, "get_spacingY");
            LuaDLL.lua_pushstdcallcfunction(L, set_spacingY);
            LuaDLL.lua_setfield(L, -2, "set_spacingY");
            LuaDLL.lua_pushstdcallcfunction(L, get_premultiply);
            LuaDLL.lua_setfield(L, -2, "get_premultiply");
            LuaDLL.lua_pushstdcallcfunction(L, set_premultiply);
            LuaDLL.lua_setfield(L, -2, "set_premultiply");
            LuaDLL.lua_pushstdcallcfunction(L, get_symbolStyle);
            LuaDLL.lua_setfield(L, -2, "get_symbolStyle");
            LuaDLL.lua_pushstdcallcfunction(L, set_symbolStyle);
            LuaDLL.lua_setfield(L, -2, "set_symbolStyle");
            LuaDLL.lua_pushstdcallcfunction(L, get_finalSize);
            LuaDLL.lua_setfield(L, -2, "get_finalSize");
            LuaDLL.lua_pushstdcallcfunction(L, set_finalSize);
            LuaDLL.lua_setfield(L, -2, "set_finalSize");
            LuaDLL.lua_pushstdcallcfunction(L, get_finalSpacingX);
            LuaDLL.lua_setfield(L, -2, "get_finalSpacingX");
            LuaDLL.lua_pushstdcallcfunction(L, set_finalSpacingX);
            LuaDLL.lua_setfield(L, -2, "set_finalSpacingX");
            LuaDLL.lua_pushstdcallcfunction(L, get_finalLineHeight);
            LuaDLL.lua_setfield(L, -2, "get_finalLineHeight");
            LuaDLL.lua_pushstdcallcfunction(L, set_finalLineHeight);
            LuaDLL.lua_setfield(L, -2, "set_finalLineHeight");
            LuaDLL.lua_pushstdcallcfunction(L, get_baseline);
            LuaDLL.lua_setfield(L, -2, "get_baseline");
            LuaDLL.lua_pushstdcallcfunction(L, set_baseline);
            LuaDLL.lua_setfield(L, -2, "set_baseline");
            LuaDLL.lua_pushstdcallcfunction(L, get_useSymbols);
            LuaDLL.lua_setfield(L, -2, "get_useSymbols");
            LuaDLL.lua_pushstdcallcfunction(L, set_useSymbols);
            LuaDLL.lua_setfield(L, -2, "set_useSymbols");
            LuaDLL.lua_pushstdcallcfunction(L, Update);
            LuaDLL.lua_setfield(L, -2, "Update");
            LuaDLL.lua_pushstdcallcfunction(L, Update_2);
            LuaDLL.lua_setfield(L, -2, "Update_2");
            LuaDLL.lua_pushstdcallcfunction(L, Prepare);
            LuaDLL.lua_setfield(L, -2, "Prepare");
            LuaDLL.lua_pushstdcallcfunction(L, GetSymbol);
            LuaDLL.lua_setfield(L, -2, "GetSymbol");
            LuaDLL.lua_pushstdcallcfunction(L, GetGlyphWidth);
            LuaDLL.lua_setfield(L, -2, "GetGlyphWidth");
            LuaDLL.lua_pushstdcallcfunction(L, GetGlyph);
            LuaDLL.lua_setfield(L, -2, "GetGlyph");
            LuaDLL.lua_pushstdcallcfunction(L, ParseAlpha);
            LuaDLL.lua_setfield(L, -2, "ParseAlpha");
            LuaDLL.lua_pushstdcallcfunction(L, ParseColor);
            LuaDLL.lua_setfield(L, -2, "ParseColor");
            LuaDLL.lua_pushstdcallcfunction(L, ParseColor24);
            LuaDLL.lua_setfield(L, -2, "ParseColor24");
            LuaDLL.lua_pushstdcallcfunction(L, ParseColor32);
            LuaDLL.lua_setfield(L, -2, "ParseColor32");
            LuaDLL.lua_pushstdcallcfunction(L, EncodeColor);
            LuaDLL.lua_setfield(L, -2, "EncodeColor");
            LuaDLL.lua_pushstdcallcfunction(L, EncodeAlpha);
            LuaDLL.lua_setfield(L, -2, "EncodeAlpha");
            LuaDLL.lua_pushstdcallcfunction(L, EncodeColor24);
            LuaDLL.lua_setfield(L, -2, "EncodeColor24");
            LuaDLL.lua_pushstdcallcfunction(L, EncodeColor32);
            LuaDLL.lua_setfield(L, -2, "EncodeColor32");
            LuaDLL.lua_pushstdcallcfunction(L, StripSymbols);
            LuaDLL.lua_setfield(L, -2, "StripSymbols");
            LuaDLL.lua_pushstdcallcfunction(L, CalculatePrintedSize);
            LuaDLL.lua_setfield(L, -2, "CalculatePrintedSize");
            LuaDLL.lua_pushstdcallcfunction(L, CalculateOffsetToFit);
            LuaDLL.lua_setfield(L, -2, "CalculateOffsetToFit");
            LuaDLL.lua_pushstdcallcfunction(L, GetEndOfLineThatFits);
            LuaDLL.lua_setfield(L, -2, "GetEndOfLineThatFits");
            LuaDLL.lua_pushstdcallcfunction(L, IsCJKChar);
            LuaDLL.lua_setfield(L, -2, "IsCJKChar");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");

            // The copy is needed because lua_setglobal pops its value; without it the table would
            // leave the stack and the __index link below could not reference it.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtNGUIText");

            // The stack is now the function table and then a new prototype table; pushing index -2
            // copies the function table so that setfield can store it as __index before the
            // prototype is popped into mtpNGUIText.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpNGUIText");

            // Removes the original function table, the last item this method pushed, restoring the
            // caller's stack height.
            LuaDLL.lua_pop(L, 1);
        }

        /// <summary>
        /// Builds the global NGUIText class table from the mtNGUIText table, so it fails unless
        /// Register has already run on the same state and the Lua function createcstable is
        /// defined.
        /// </summary>
        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtNGUIText");

            // This new table becomes the metatable of the class object; its name field and __gc
            // handler (LuaStatic.GameObjectGC) are filled in before it is linked.
            LuaDLL.lua_newtable(L);
            // set name
            LuaDLL.lua_pushstring(L, "NGUIText");
            LuaDLL.lua_setfield(L, -2, "name");
            // set metatable
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
            LuaDLL.lua_setfield(L, -2, "__gc");

            // set class table
            LuaDLL.lua_newtable(L);
            // Stack here is mtNGUIText, the metatable, the class table and createcstable; each
            // pushvalue -4 reaches one slot further up as the stack grows, so the three copies
            // pass mtNGUIText, the metatable and the class table, in that order.
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            // Calls createcstable with those three arguments and asks for no results, so after the
            // call the stack holds mtNGUIText, the metatable and the class table again.
            LuaDLL.lua_pcall(L, 3, 0, 0);

            // Pops the class table and makes it the metatable of the table built above, leaving
            // mtNGUIText and that table on the stack.
            LuaDLL.lua_setmetatable(L, -2);
            // Pops the finished table into the global NGUIText, the name Lua scripts use.
            LuaDLL.lua_setglobal(L, "NGUIText");
            // Drops the mtNGUIText copy fetched at the start, returning the stack to its height on
            // entry.
            LuaDLL.lua_pop(L, 1);
        }
    }
}
