/*
 * Exposes the NGUI popup-list component to Lua as a table of static C callbacks, each reading its
 * arguments from the Lua stack and pushing its result back. Nearly every callback first resolves
 * stack slot 1 to the target UIPopupList and raises a Lua error if that fails; getters then push
 * one value and return 1, setters read slot 2 and return 0. Register builds the function table and
 * publishes it under two globals. SetMtLink, which must run after Register and after the
 * UIWidgetContainer binding has published its own table, chains lookups to that base binding and
 * creates the public UIPopupList class table.
 */
using System;
using System.Collections.Generic;

namespace LuaInterface
{
    /// <summary>
    /// Static callback holder: every exposed callback takes the raw lua_State pointer, and its
    /// return value tells Lua how many results it left on the stack.
    /// </summary>
    public class LuaUIPopupList
    {
        /// <summary>
        /// Holds the same dictionary instance as LuaStatic.objs, not a copy, so entries added or
        /// removed elsewhere are visible here; get_isnil looks objects up in it by userdata
        /// address.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        /// <summary>
        /// Getter for ambigiousFont. Lua calls it as get_ambigiousFont(self), with self in slot 1.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_ambigiousFont(IntPtr L)
        {
            // The 'as' cast yields null both when slot 1 maps to no object and when it maps to an
            // object of another type, so the single null check below covers both cases.
            UIPopupList gameObj = Funcs.GetObj(L, 1) as UIPopupList;
            if (gameObj == null)
            {
                // Reports the failed lookup with the text "nullobj call" before raising, so the
                // Lua side sees a traceback pointing at the offending call rather than a .NET
                // exception.
                LuaStatic.traceback(L, "nullobj call");
#pragma warning disable 618
                LuaDLL.lua_error(L);
#pragma warning restore 618
                // Return value kept for the compiler; the error raised just above is what the Lua
                // caller observes.
                return 1;
                }
            else
            {
                // A null font is pushed with an empty type name; a real one is pushed with the
                // type name "Object", which goes along with the value into
                // LuaStatic.addGameObject2Lua.
                if(gameObj.ambigiousFont == null)
                    LuaStatic.addGameObject2Lua(L, null, string.Empty);
                else
                    LuaStatic.addGameObject2Lua(L, gameObj.ambigiousFont, "Object");
                    }
            return 1;
            }
        /// <summary>
        /// Setter for ambigiousFont, called as set_ambigiousFont(self, value).
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_ambigiousFont(IntPtr L)
        {
            UIPopupList gameObj = Funcs.GetObj(L, 1) as UIPopupList;
            if (gameObj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
#pragma warning disable 618
                LuaDLL.lua_error(L);
#pragma warning restore 618
                return 1;
                }
            else
            {
#pragma warning disable 618
                // A nil argument clears the field. Any other value is resolved through
                // Funcs.GetObj and hard-cast, so a mapped object that is not a UnityEngine.Object
                // throws InvalidCastException instead of being ignored.
                if (!LuaDLL.lua_isnil(L,2))
#pragma warning restore 618
                    gameObj.ambigiousFont = (UnityEngine.Object)Funcs.GetObj(L, 2);
                else
                    gameObj.ambigiousFont = null;
                    }
            // Setters push nothing, so they report zero results.
            return 0;
            }
        /// <summary>
        /// Read-only: Register installs a getter for isOpen but no setter.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_isOpen(IntPtr L)
        {
            UIPopupList gameObj = Funcs.GetObj(L, 1) as UIPopupList;
            if (gameObj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
#pragma warning disable 618
                LuaDLL.lua_error(L);
#pragma warning restore 618
                return 1;
                }
            else
            {
#pragma warning disable 618
                    // Pushed as a Lua boolean.
                    LuaDLL.lua_pushboolean(L, gameObj.isOpen);
#pragma warning restore 618
                    }
            return 1;
            }
        /// <summary>
        /// Getter for the popup's value string.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_value(IntPtr L)
        {
            UIPopupList gameObj = Funcs.GetObj(L, 1) as UIPopupList;
            if (gameObj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
#pragma warning disable 618
                LuaDLL.lua_error(L);
#pragma warning restore 618
                return 1;
                }
            else
            {
#pragma warning disable 618
                    // The string is pushed as is; no conversion or localisation happens here.
                    LuaDLL.lua_pushstring(L, gameObj.value);
#pragma warning restore 618
                    }
            return 1;
            }
        /// <summary>
        /// Setter for value; slot 2 is read as a string.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_value(IntPtr L)
        {
            UIPopupList gameObj = Funcs.GetObj(L, 1) as UIPopupList;
            if (gameObj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
#pragma warning disable 618
                LuaDLL.lua_error(L);
#pragma warning restore 618
                return 1;
                }
            else
            {
#pragma warning disable 618
                // Whatever lua_tostring yields for slot 2 is stored directly; numbers arrive in
                // their string form under standard Lua conversion rules.
                gameObj.value = LuaDLL.lua_tostring(L, 2);
#pragma warning restore 618
                    }
            return 0;
            }
        /// <summary>
        /// Getter for selectIndex.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_selectIndex(IntPtr L)
        {
            UIPopupList gameObj = Funcs.GetObj(L, 1) as UIPopupList;
            if (gameObj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
#pragma warning disable 618
                LuaDLL.lua_error(L);
#pragma warning restore 618
                return 1;
                }
            else
            {
#pragma warning disable 618
                    // Pushed as a Lua integer.
                    LuaDLL.lua_pushinteger(L, gameObj.selectIndex);
#pragma warning restore 618
                    }
            return 1;
            }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_selectIndex(IntPtr L)
        {
            UIPopupList gameObj = Funcs.GetObj(L, 1) as UIPopupList;
            if (gameObj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
#pragma warning disable 618
                LuaDLL.lua_error(L);
#pragma warning restore 618
                return 1;
                }
            else
            {
#pragma warning disable 618
                // Slot 2 is read as an integer and assigned with no range check against the item
                // count; any bounds handling is left to the component.
                gameObj.selectIndex = LuaDLL.lua_tointeger(L, 2);
#pragma warning restore 618
                    }
            return 0;
            }
        /// <summary>
        /// Getter for selection, a string in the same style as value.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_selection(IntPtr L)
        {
            UIPopupList gameObj = Funcs.GetObj(L, 1) as UIPopupList;
            if (gameObj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
#pragma warning disable 618
                LuaDLL.lua_error(L);
#pragma warning restore 618
                return 1;
                }
            else
            {
#pragma warning disable 618
                    // Pushed directly as a Lua string.
                    LuaDLL.lua_pushstring(L, gameObj.selection);
#pragma warning restore 618
                    }
            return 1;
            }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_selection(IntPtr L)
        {
            UIPopupList gameObj = Funcs.GetObj(L, 1) as UIPopupList;
            if (gameObj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
#pragma warning disable 618
                LuaDLL.lua_error(L);
#pragma warning restore 618
                return 1;
                }
            else
            {
#pragma warning disable 618
                // Stored straight from slot 2 as a string, exactly as set_value does.
                gameObj.selection = LuaDLL.lua_tostring(L, 2);
#pragma warning restore 618
                    }
            return 0;
            }
        /// <summary>
        /// Static property accessor: there is no self argument, so nothing is read from slot 1 and
        /// there is no nullobj check.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_current(IntPtr L)
        {
            // A null current is pushed with an empty type name; otherwise the object goes out with
            // the type name "UIPopupList".
            if(UIPopupList.current == null)
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            else
                LuaStatic.addGameObject2Lua(L, UIPopupList.current, "UIPopupList");
                    return 1;
            }
        /// <summary>
        /// Static setter. The new value is in slot 1 because no self argument precedes it.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_current(IntPtr L)
        {
#pragma warning disable 618
            // Nil clears UIPopupList.current. Any other value is hard-cast, so a mapped object of
            // another type throws InvalidCastException.
            if (!LuaDLL.lua_isnil(L,1))
#pragma warning restore 618
                UIPopupList.current = (UIPopupList)Funcs.GetObj(L, 1);
            else
                UIPopupList.current = null;
                    return 0;
            }
        /// <summary>
        /// Getter for atlas.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_atlas(IntPtr L)
        {
            UIPopupList gameObj = Funcs.GetObj(L, 1) as UIPopupList;
            if (gameObj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
#pragma warning disable 618
                LuaDLL.lua_error(L);
#pragma warning restore 618
                return 1;
                }
            else
            {
                // Same null-versus-typed push as get_ambigiousFont, with "UIAtlas" as the type
                // name.
                if(gameObj.atlas == null)
                    LuaStatic.addGameObject2Lua(L, null, string.Empty);
                else
                    LuaStatic.addGameObject2Lua(L, gameObj.atlas, "UIAtlas");
                    }
            return 1;
            }
        /// <summary>
        /// Setter for atlas.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_atlas(IntPtr L)
        {
            UIPopupList gameObj = Funcs.GetObj(L, 1) as UIPopupList;
            if (gameObj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
#pragma warning disable 618
                LuaDLL.lua_error(L);
#pragma warning restore 618
                return 1;
                }
            else
            {
#pragma warning disable 618
                // Nil clears the atlas; otherwise the mapped object must be a UIAtlas or the cast
                // throws.
                if (!LuaDLL.lua_isnil(L,2))
#pragma warning restore 618
                    gameObj.atlas = (UIAtlas)Funcs.GetObj(L, 2);
                else
                    gameObj.atlas = null;
                    }
            return 0;
            }
        /// <summary>
        /// Getter for bitmapFont.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_bitmapFont(IntPtr L)
        {
            UIPopupList gameObj = Funcs.GetObj(L, 1) as UIPopupList;
            if (gameObj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
#pragma warning disable 618
                LuaDLL.lua_error(L);
#pragma warning restore 618
                return 1;
                }
            else
            {
                // Uses "UIFont" as the type name when the field is set.
                if(gameObj.bitmapFont == null)
                    LuaStatic.addGameObject2Lua(L, null, string.Empty);
                else
                    LuaStatic.addGameObject2Lua(L, gameObj.bitmapFont, "UIFont");
                    }
            return 1;
            }
        /// <summary>
        /// Setter for bitmapFont.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_bitmapFont(IntPtr L)
        {
            UIPopupList gameObj = Funcs.GetObj(L, 1) as UIPopupList;
            if (gameObj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
#pragma warning disable 618
                LuaDLL.lua_error(L);
#pragma warning restore 618
                return 1;
                }
            else
            {
#pragma warning disable 618
                // Nil clears the bitmap font; otherwise the mapped object is hard-cast to UIFont.
                if (!LuaDLL.lua_isnil(L,2))
#pragma warning restore 618
                    gameObj.bitmapFont = (UIFont)Funcs.GetObj(L, 2);
                else
                    gameObj.bitmapFont = null;
                    }
            return 0;
            }
        /// <summary>
        /// Getter for trueTypeFont, the Unity font, in contrast to the NGUI bitmap font above.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_trueTypeFont(IntPtr L)
        {
            UIPopupList gameObj = Funcs.GetObj(L, 1) as UIPopupList;
            if (gameObj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
#pragma warning disable 618
                LuaDLL.lua_error(L);
#pragma warning restore 618
                return 1;
                }
            else
            {
                // Pushed with the type name "Font" when present.
                if(gameObj.trueTypeFont == null)
                    LuaStatic.addGameObject2Lua(L, null, string.Empty);
                else
                    LuaStatic.addGameObject2Lua(L, gameObj.trueTypeFont, "Font");
                    }
            return 1;
            }
        /// <summary>
        /// Setter for trueTypeFont.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_trueTypeFont(IntPtr L)
        {
            UIPopupList gameObj = Funcs.GetObj(L, 1) as UIPopupList;
            if (gameObj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
#pragma warning disable 618
                LuaDLL.lua_error(L);
#pragma warning restore 618
                return 1;
                }
            else
            {
#pragma warning disable 618
                // Nil clears the field; otherwise the mapped object is cast to UnityEngine.Font.
                if (!LuaDLL.lua_isnil(L,2))
#pragma warning restore 618
                    gameObj.trueTypeFont = (UnityEngine.Font)Funcs.GetObj(L, 2);
                else
                    gameObj.trueTypeFont = null;
                    }
            return 0;
            }
        /// <summary>
        /// Getter for fontSize.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_fontSize(IntPtr L)
        {
            UIPopupList gameObj = Funcs.GetObj(L, 1) as UIPopupList;
            if (gameObj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
#pragma warning disable 618
                LuaDLL.lua_error(L);
#pragma warning restore 618
                return 1;
                }
            else
            {
#pragma warning disable 618
                    // Pushed as a Lua integer.
                    LuaDLL.lua_pushinteger(L, gameObj.fontSize);
#pragma warning restore 618
                    }
            return 1;
            }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_fontSize(IntPtr L)
        {
            UIPopupList gameObj = Funcs.GetObj(L, 1) as UIPopupList;
            if (gameObj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
#pragma warning disable 618
                LuaDLL.lua_error(L);
#pragma warning restore 618
                return 1;
                }
            else
            {
#pragma warning disable 618
                // Read as an integer; a non-numeric slot 2 becomes 0 under standard Lua
                // conversion.
                gameObj.fontSize = LuaDLL.lua_tointeger(L, 2);
#pragma warning restore 618
                    }
            return 0;
            }
        /// <summary>
        /// Getter for fontStyle. The enum crosses to Lua as its underlying integer.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_fontStyle(IntPtr L)
        {
            UIPopupList gameObj = Funcs.GetObj(L, 1) as UIPopupList;
            if (gameObj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
#pragma warning disable 618
                LuaDLL.lua_error(L);
#pragma warning restore 618
                return 1;
                }
            else
            {
#pragma warning disable 618
                    // For example, a style whose enum value is 2 reaches Lua as the number 2; Lua
                    // code must use the same numbering.
                    LuaDLL.lua_pushinteger(L, (int)gameObj.fontStyle);
#pragma warning restore 618
                    }
            return 1;
            }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_fontStyle(IntPtr L)
        {
            UIPopupList gameObj = Funcs.GetObj(L, 1) as UIPopupList;
            if (gameObj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
#pragma warning disable 618
                LuaDLL.lua_error(L);
#pragma warning restore 618
                return 1;
                }
            else
            {
#pragma warning disable 618
                // C# enum casts accept any integer, so a number with no matching FontStyle member
                // is stored unchanged.
                gameObj.fontStyle = (UnityEngine.FontStyle)LuaDLL.lua_tointeger(L, 2);
#pragma warning restore 618
                    }
            return 0;
            }
        /// <summary>
        /// Getter for backgroundSprite, the sprite name used for the background.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_backgroundSprite(IntPtr L)
        {
            UIPopupList gameObj = Funcs.GetObj(L, 1) as UIPopupList;
            if (gameObj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
#pragma warning disable 618
                LuaDLL.lua_error(L);
#pragma warning restore 618
                return 1;
                }
            else
            {
#pragma warning disable 618
                    // Pushed as a Lua string.
                    LuaDLL.lua_pushstring(L, gameObj.backgroundSprite);
#pragma warning restore 618
                    }
            return 1;
            }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_backgroundSprite(IntPtr L)
        {
            UIPopupList gameObj = Funcs.GetObj(L, 1) as UIPopupList;
            if (gameObj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
#pragma warning disable 618
                LuaDLL.lua_error(L);
#pragma warning restore 618
                return 1;
                }
            else
            {
#pragma warning disable 618
                // The name is stored as given; whether it exists in the atlas is not checked here.
                gameObj.backgroundSprite = LuaDLL.lua_tostring(L, 2);
#pragma warning restore 618
                    }
            return 0;
            }
        /// <summary>
        /// Getter for highlightSprite.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_highlightSprite(IntPtr L)
        {
            UIPopupList gameObj = Funcs.GetObj(L, 1) as UIPopupList;
            if (gameObj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
#pragma warning disable 618
                LuaDLL.lua_error(L);
#pragma warning restore 618
                return 1;
                }
            else
            {
#pragma warning disable 618
                    // Pushed as a Lua string.
                    LuaDLL.lua_pushstring(L, gameObj.highlightSprite);
#pragma warning restore 618
                    }
            return 1;
            }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_highlightSprite(IntPtr L)
        {
            UIPopupList gameObj = Funcs.GetObj(L, 1) as UIPopupList;
            if (gameObj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
#pragma warning disable 618
                LuaDLL.lua_error(L);
#pragma warning restore 618
                return 1;
                }
            else
            {
#pragma warning disable 618
                // Stored as given, like set_backgroundSprite.
                gameObj.highlightSprite = LuaDLL.lua_tostring(L, 2);
#pragma warning restore 618
                    }
            return 0;
            }
        /// <summary>
        /// Getter for position, exposed to Lua as the integer value of UIPopupList.Position.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_position(IntPtr L)
        {
            UIPopupList gameObj = Funcs.GetObj(L, 1) as UIPopupList;
            if (gameObj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
#pragma warning disable 618
                LuaDLL.lua_error(L);
#pragma warning restore 618
                return 1;
                }
            else
            {
#pragma warning disable 618
                    // The cast to int exposes the enum's underlying number.
                    LuaDLL.lua_pushinteger(L, (int)gameObj.position);
#pragma warning restore 618
                    }
            return 1;
            }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_position(IntPtr L)
        {
            UIPopupList gameObj = Funcs.GetObj(L, 1) as UIPopupList;
            if (gameObj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
#pragma warning disable 618
                LuaDLL.lua_error(L);
#pragma warning restore 618
                return 1;
                }
            else
            {
#pragma warning disable 618
                // Any integer is accepted by the enum cast, including values outside the declared
                // members.
                gameObj.position = (UIPopupList.Position)LuaDLL.lua_tointeger(L, 2);
#pragma warning restore 618
                    }
            return 0;
            }
        /// <summary>
        /// Getter for alignment, exposed as the integer value of NGUIText.Alignment.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_alignment(IntPtr L)
        {
            UIPopupList gameObj = Funcs.GetObj(L, 1) as UIPopupList;
            if (gameObj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
#pragma warning disable 618
                LuaDLL.lua_error(L);
#pragma warning restore 618
                return 1;
                }
            else
            {
#pragma warning disable 618
                    // The enum goes to Lua as its underlying number.
                    LuaDLL.lua_pushinteger(L, (int)gameObj.alignment);
#pragma warning restore 618
                    }
            return 1;
            }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_alignment(IntPtr L)
        {
            UIPopupList gameObj = Funcs.GetObj(L, 1) as UIPopupList;
            if (gameObj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
#pragma warning disable 618
                LuaDLL.lua_error(L);
#pragma warning restore 618
                return 1;
                }
            else
            {
#pragma warning disable 618
                // Cast with no range check, the same as the other enum setters.
                gameObj.alignment = (NGUIText.Alignment)LuaDLL.lua_tointeger(L, 2);
#pragma warning restore 618
                    }
            return 0;
            }
        /// <summary>
        /// Getter for items. Copies the list into a new Lua array on each call, so changing the
        /// returned table does not change the component.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_items(IntPtr L)
        {
            UIPopupList gameObj = Funcs.GetObj(L, 1) as UIPopupList;
            if (gameObj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
#pragma warning disable 618
                LuaDLL.lua_error(L);
#pragma warning restore 618
                return 1;
                }
            else
            {
                    // The list is walked in order, and each element's position plus one becomes
                    // its Lua key.
                    List<System.String> returnobjs = gameObj.items;
                    int count = 0;
#pragma warning disable 618
                        // The result table is created first and stays just below the key/value
                        // pair pushed in each pass.
                        LuaDLL.lua_newtable(L);
#pragma warning restore 618
                        foreach (System.String item in returnobjs)
                        {
#pragma warning disable 618
                            // The value is pushed before the key, which is why the insert below is
                            // needed.
                            LuaDLL.lua_pushstring(L, item);
#pragma warning restore 618
                            count++;
#pragma warning disable 618
                            // The count is incremented before the push, giving Lua 1-based keys:
                            // the list ["A", "B"] becomes {[1]="A", [2]="B"}.
                            LuaDLL.lua_pushnumber(L, count);
                            // Moves the key under the value: the stack goes from table, "A", 1 to
                            // table, 1, "A".
                            LuaDLL.lua_insert(L, -2);
                            // Sets table[key] = value and pops both, leaving the table at the top
                            // for the next pass and as the single result.
                            LuaDLL.lua_settable(L, -3);
#pragma warning restore 618
                        }
                    }
            // An empty list yields an empty table, not nil.
            return 1;
            }
        /// <summary>
        /// Setter for items. Replaces the whole list with the contents of the Lua array in slot 2.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_items(IntPtr L)
        {
            UIPopupList gameObj = Funcs.GetObj(L, 1) as UIPopupList;
            if (gameObj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
#pragma warning disable 618
                LuaDLL.lua_error(L);
#pragma warning restore 618
                return 1;
                }
            else
            {
                    // A fresh list is assigned before reading, so nothing from the old items
                    // survives, even when the Lua array is empty.
                    gameObj.items = new List<System.String>();
#pragma warning disable 618
                    // The raw length of slot 2 sets how many 1-based keys are read; for a Lua
                    // array, keys after the first gap may be ignored.
                    int len = LuaDLL.lua_objlen(L, 2);
#pragma warning restore 618
                    // The loop index is 0-based for C#; the matching Lua key is index + 1.
                    for (int index = 0; index < len; index++)
                    {
                        System.String item = null;
#pragma warning disable 618
                        // Pushing the key moves the table from slot -1 to slot -2.
                        LuaDLL.lua_pushinteger(L, index + 1);
                        // Index -2 names the top value from before the key was pushed. This
                        // reaches the array only when slot 2 was the top of the stack, that is,
                        // when exactly two arguments were passed.
                        LuaDLL.lua_gettable(L, -2);
                        // Non-string elements go through lua_tostring; numbers arrive as their
                        // string form.
                        item = LuaDLL.lua_tostring(L, -1);
                        // Pops the fetched element, putting the stack back to its state before
                        // this pass so the -2 lookup stays valid in the next one.
                        LuaDLL.lua_pop(L, 1);
#pragma warning restore 618
                        // Elements are appended in key order, so Lua index 1 becomes items[0].
                        gameObj.items.Add(item);
                        }
                    }
            return 0;
            }
        /// <summary>
        /// Getter for padding, a Vector2.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_padding(IntPtr L)
        {
            UIPopupList gameObj = Funcs.GetObj(L, 1) as UIPopupList;
            if (gameObj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
#pragma warning disable 618
                LuaDLL.lua_error(L);
#pragma warning restore 618
                return 1;
                }
            else
            {
                    // LuaStatic.WriteVector2ToLua decides how the two components are laid out on
                    // the Lua side.
                    LuaStatic.WriteVector2ToLua(L, gameObj.padding);
                    }
            return 1;
            }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_padding(IntPtr L)
        {
            UIPopupList gameObj = Funcs.GetObj(L, 1) as UIPopupList;
            if (gameObj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
#pragma warning disable 618
                LuaDLL.lua_error(L);
#pragma warning restore 618
                return 1;
                }
            else
            {
                    // The default vector is overwritten at once by the value read from slot 2.
                    UnityEngine.Vector2 tempValue = new UnityEngine.Vector2();
                    // Slot 2 must hold a value in the form LuaStatic.ReadVector2FromLua expects.
                    tempValue = LuaStatic.ReadVector2FromLua(L, 2);
                    gameObj.padding = tempValue;
                    }
            return 0;
            }
        /// <summary>
        /// Getter for textColor.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_textColor(IntPtr L)
        {
            UIPopupList gameObj = Funcs.GetObj(L, 1) as UIPopupList;
            if (gameObj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
#pragma warning disable 618
                LuaDLL.lua_error(L);
#pragma warning restore 618
                return 1;
                }
            else
            {
                    // The Color struct is pushed through the object path under the type name
                    // "Color", not split into numbers.
                    LuaStatic.addGameObject2Lua(L, gameObj.textColor, "Color");
                    }
            return 1;
            }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_textColor(IntPtr L)
        {
            UIPopupList gameObj = Funcs.GetObj(L, 1) as UIPopupList;
            if (gameObj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
#pragma warning disable 618
                LuaDLL.lua_error(L);
#pragma warning restore 618
                return 1;
                }
            else
            {
#pragma warning disable 618
                // Nil sets the default Color, with every component zero, rather than leaving the
                // old value; otherwise the mapped object is unboxed to Color.
                if (!LuaDLL.lua_isnil(L,2))
#pragma warning restore 618
                    gameObj.textColor = (UnityEngine.Color)Funcs.GetObj(L, 2);
                else
                    gameObj.textColor = new UnityEngine.Color();
                    }
            return 0;
            }
        /// <summary>
        /// Getter for backgroundColor.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_backgroundColor(IntPtr L)
        {
            UIPopupList gameObj = Funcs.GetObj(L, 1) as UIPopupList;
            if (gameObj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
#pragma warning disable 618
                LuaDLL.lua_error(L);
#pragma warning restore 618
                return 1;
                }
            else
            {
                    // Pushed as a "Color" object, like textColor.
                    LuaStatic.addGameObject2Lua(L, gameObj.backgroundColor, "Color");
                    }
            return 1;
            }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_backgroundColor(IntPtr L)
        {
            UIPopupList gameObj = Funcs.GetObj(L, 1) as UIPopupList;
            if (gameObj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
#pragma warning disable 618
                LuaDLL.lua_error(L);
#pragma warning restore 618
                return 1;
                }
            else
            {
#pragma warning disable 618
                // Nil resets to the all-zero default Color; any other value must map to a boxed
                // Color.
                if (!LuaDLL.lua_isnil(L,2))
#pragma warning restore 618
                    gameObj.backgroundColor = (UnityEngine.Color)Funcs.GetObj(L, 2);
                else
                    gameObj.backgroundColor = new UnityEngine.Color();
                    }
            return 0;
            }
        /// <summary>
        /// Getter for highlightColor.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_highlightColor(IntPtr L)
        {
            UIPopupList gameObj = Funcs.GetObj(L, 1) as UIPopupList;
            if (gameObj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
#pragma warning disable 618
                LuaDLL.lua_error(L);
#pragma warning restore 618
                return 1;
                }
            else
            {
                    // Pushed as a "Color" object.
                    LuaStatic.addGameObject2Lua(L, gameObj.highlightColor, "Color");
                    }
            return 1;
            }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_highlightColor(IntPtr L)
        {
            UIPopupList gameObj = Funcs.GetObj(L, 1) as UIPopupList;
            if (gameObj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
#pragma warning disable 618
                LuaDLL.lua_error(L);
#pragma warning restore 618
                return 1;
                }
            else
            {
#pragma warning disable 618
                // The same nil-to-default rule as the other color setters.
                if (!LuaDLL.lua_isnil(L,2))
#pragma warning restore 618
                    gameObj.highlightColor = (UnityEngine.Color)Funcs.GetObj(L, 2);
                else
                    gameObj.highlightColor = new UnityEngine.Color();
                    }
            return 0;
            }
        /// <summary>
        /// Getter for isAnimated.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_isAnimated(IntPtr L)
        {
            UIPopupList gameObj = Funcs.GetObj(L, 1) as UIPopupList;
            if (gameObj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
#pragma warning disable 618
                LuaDLL.lua_error(L);
#pragma warning restore 618
                return 1;
                }
            else
            {
#pragma warning disable 618
                    // Pushed as a Lua boolean.
                    LuaDLL.lua_pushboolean(L, gameObj.isAnimated);
#pragma warning restore 618
                    }
            return 1;
            }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_isAnimated(IntPtr L)
        {
            UIPopupList gameObj = Funcs.GetObj(L, 1) as UIPopupList;
            if (gameObj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
#pragma warning disable 618
                LuaDLL.lua_error(L);
#pragma warning restore 618
                return 1;
                }
            else
            {
#pragma warning disable 618
                // Lua truthiness applies: only nil and false give false, so the number 0 sets the
                // flag to true.
                gameObj.isAnimated = LuaDLL.lua_toboolean(L, 2);
#pragma warning restore 618
                    }
            return 0;
            }
        /// <summary>
        /// Getter for isLocalized.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_isLocalized(IntPtr L)
        {
            UIPopupList gameObj = Funcs.GetObj(L, 1) as UIPopupList;
            if (gameObj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
#pragma warning disable 618
                LuaDLL.lua_error(L);
#pragma warning restore 618
                return 1;
                }
            else
            {
#pragma warning disable 618
                    // Pushed as a Lua boolean.
                    LuaDLL.lua_pushboolean(L, gameObj.isLocalized);
#pragma warning restore 618
                    }
            return 1;
            }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_isLocalized(IntPtr L)
        {
            UIPopupList gameObj = Funcs.GetObj(L, 1) as UIPopupList;
            if (gameObj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
#pragma warning disable 618
                LuaDLL.lua_error(L);
#pragma warning restore 618
                return 1;
                }
            else
            {
#pragma warning disable 618
                // Read with Lua truthiness, like set_isAnimated.
                gameObj.isLocalized = LuaDLL.lua_toboolean(L, 2);
#pragma warning restore 618
                    }
            return 0;
            }
        /// <summary>
        /// Getter for onChange. Builds a new 1-based Lua array of the delegate list on each call.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_onChange(IntPtr L)
        {
            UIPopupList gameObj = Funcs.GetObj(L, 1) as UIPopupList;
            if (gameObj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
#pragma warning disable 618
                LuaDLL.lua_error(L);
#pragma warning restore 618
                return 1;
                }
            else
            {
                    List<EventDelegate> returnobjs = gameObj.onChange;
                    int count = 0;
#pragma warning disable 618
                        // Same table-building pattern as get_items: value pushed, key pushed,
                        // insert swaps them, then settable stores the pair.
                        LuaDLL.lua_newtable(L);
#pragma warning restore 618
                        foreach (EventDelegate item in returnobjs)
                        {
                                // A null entry is still pushed, with an empty type name, so it
                                // keeps its slot and the key sequence stays continuous.
                                if(item == null)
                                    LuaStatic.addGameObject2Lua(L, null, string.Empty);
                                else
                                    LuaStatic.addGameObject2Lua(L, item, "EventDelegate");
                            count++;
#pragma warning disable 618
                            // Keys start at 1: the second delegate is stored under key 2.
                            LuaDLL.lua_pushnumber(L, count);
                            LuaDLL.lua_insert(L, -2);
                            LuaDLL.lua_settable(L, -3);
#pragma warning restore 618
                        }
                    }
            return 1;
            }
        /// <summary>
        /// Setter for onChange. Replaces the delegate list with the contents of the Lua array in
        /// slot 2.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_onChange(IntPtr L)
        {
            UIPopupList gameObj = Funcs.GetObj(L, 1) as UIPopupList;
            if (gameObj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
#pragma warning disable 618
                LuaDLL.lua_error(L);
#pragma warning restore 618
                return 1;
                }
            else
            {
                    // A new list replaces the old one before reading, so the old delegates are
                    // dropped even when the array is empty.
                    gameObj.onChange = new List<EventDelegate>();
#pragma warning disable 618
                    // The raw length of slot 2 bounds the loop, as in set_items.
                    int len = LuaDLL.lua_objlen(L, 2);
#pragma warning restore 618
                    for (int index = 0; index < len; index++)
                    {
                        EventDelegate item = null;
#pragma warning disable 618
                        // Key index + 1 turns the 0-based loop into Lua's 1-based keys.
                        LuaDLL.lua_pushinteger(L, index + 1);
                        // As in set_items, the table is found at -2 only when slot 2 was the top
                        // of the stack before the key was pushed.
                        LuaDLL.lua_gettable(L, -2);
                        // Nil elements are stored as null entries rather than skipped, so
                        // positions match the Lua array.
                        if (!LuaDLL.lua_isnil(L, -1))
                        {
                            // Non-nil elements are hard-cast; a mapped object that is not an
                            // EventDelegate throws InvalidCastException.
                            item = (EventDelegate)Funcs.GetObj(L, -1);
                        }
                        else
                            item = null;
                        // Pops the element so the table is back at the top for the next key.
                        LuaDLL.lua_pop(L, 1);
#pragma warning restore 618
                        // Appends in key order, so Lua index 1 becomes onChange[0].
                        gameObj.onChange.Add(item);
                        }
                    }
            return 0;
            }
        /// <summary>
        /// Method binding, called as Close(self). It pushes nothing and returns 0.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int Close(IntPtr L)
        {
            UIPopupList gameObj = Funcs.GetObj(L, 1) as UIPopupList;
            if (gameObj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
#pragma warning disable 618
                LuaDLL.lua_error(L);
#pragma warning restore 618
                return 1;
                }
            else
            {
                    // Forwards to the component's own Close with no arguments.
                    gameObj.Close();
                    }
            return 0;
            }
        /// <summary>
        /// Reports whether slot 1 has no live mapped UIPopupList. Unlike the other callbacks it
        /// never raises a Lua error, so Lua can test a handle safely before using it.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_isnil(IntPtr L)
        {
            // The userdata's address is the key into objs.
            IntPtr p = LuaDLL.lua_touserdata(L, 1);
            UIPopupList gameObj = null;
            object o = null;
            // An address not present in the dictionary counts as nil.
            if (objs.TryGetValue(p.ToInt64(), out o))
            {
                // Hard cast: a mapped entry of another type throws InvalidCastException here
                // instead of reporting nil.
                gameObj = (UIPopupList)o;
#pragma warning disable 618
                // The comparison uses the type's == operator, so the pushed flag follows whatever
                // null semantics UIPopupList inherits.
                LuaDLL.lua_pushboolean(L, (gameObj == null));
#pragma warning restore 618
            }
            else
            {
#pragma warning disable 618
                // Unknown handles report true.
                LuaDLL.lua_pushboolean(L, true);
#pragma warning restore 618
            }
            return 1;
        }
        /// <summary>
        /// Builds the function table for this class and publishes it under two globals. It leaves
        /// the Lua stack as it found it.
        /// </summary>
        public static void Register(IntPtr L)
        {
#pragma warning disable 618
                // This table stays at the top throughout, so each lua_setfield(L, -2, ...) stores
                // the function just pushed into it.
                LuaDLL.lua_newtable(L);
#pragma warning restore 618
                
                                // Each Lua key is the same as the C# method name, so Lua code
                                // calls, for example, get_value(obj).
                                LuaDLL.lua_pushstdcallcfunction(L,get_ambigiousFont);
                                LuaDLL.lua_setfield(L, -2, "get_ambigiousFont");
                                LuaDLL.lua_pushstdcallcfunction(L,set_ambigiousFont);
                                LuaDLL.lua_setfield(L, -2, "set_ambigiousFont");
                                LuaDLL.lua_pushstdcallcfunction(L,get_isOpen);
                                LuaDLL.lua_setfield(L, -2, "get_isOpen");
                                LuaDLL.lua_pushstdcallcfunction(L,get_value);
                                LuaDLL.lua_setfield(L, -2, "get_value");
                                LuaDLL.lua_pushstdcallcfunction(L,set_value);
                                LuaDLL.lua_setfield(L, -2, "set_value");
                                LuaDLL.lua_pushstdcallcfunction(L,get_selectIndex);
                                LuaDLL.lua_setfield(L, -2, "get_selectIndex");
                                LuaDLL.lua_pushstdcallcfunction(L,set_selectIndex);
                                LuaDLL.lua_setfield(L, -2, "set_selectIndex");
                                LuaDLL.lua_pushstdcallcfunction(L,get_selection);
                                LuaDLL.lua_setfield(L, -2, "get_selection");
                                LuaDLL.lua_pushstdcallcfunction(L,set_selection);
                                LuaDLL.lua_setfield(L, -2, "set_selection");
                                LuaDLL.lua_pushstdcallcfunction(L,get_current);
                                LuaDLL.lua_setfield(L, -2, "get_current");
                                LuaDLL.lua_pushstdcallcfunction(L,set_current);
                                LuaDLL.lua_setfield(L, -2, "set_current");
                                LuaDLL.lua_pushstdcallcfunction(L,get_atlas);
                                LuaDLL.lua_setfield(L, -2, "get_atlas");
                                LuaDLL.lua_pushstdcallcfunction(L,set_atlas);
                                LuaDLL.lua_setfield(L, -2, "set_atlas");
                                LuaDLL.lua_pushstdcallcfunction(L,get_bitmapFont);
                                LuaDLL.lua_setfield(L, -2, "get_bitmapFont");
                                LuaDLL.lua_pushstdcallcfunction(L,set_bitmapFont);
                                LuaDLL.lua_setfield(L, -2, "set_bitmapFont");
                                LuaDLL.lua_pushstdcallcfunction(L,get_trueTypeFont);
                                LuaDLL.lua_setfield(L, -2, "get_trueTypeFont");
                                LuaDLL.lua_pushstdcallcfunction(L,set_trueTypeFont);
                                LuaDLL.lua_setfield(L, -2, "set_trueTypeFont");
                                LuaDLL.lua_pushstdcallcfunction(L,get_fontSize);
                                LuaDLL.lua_setfield(L, -2, "get_fontSize");
                                LuaDLL.lua_pushstdcallcfunction(L,set_fontSize);
                                LuaDLL.lua_setfield(L, -2, "set_fontSize");
                                LuaDLL.lua_pushstdcallcfunction(L,get_fontStyle);
                                LuaDLL.lua_setfield(L, -2, "get_fontStyle");
                                LuaDLL.lua_pushstdcallcfunction(L,set_fontStyle);
                                LuaDLL.lua_setfield(L, -2, "set_fontStyle");
                                LuaDLL.lua_pushstdcallcfunction(L,get_backgroundSprite);
                                LuaDLL.lua_setfield(L, -2, "get_backgroundSprite");
                                LuaDLL.lua_pushstdcallcfunction(L,set_backgroundSprite);
                                LuaDLL.lua_setfield(L, -2, "set_backgroundSprite");
                                LuaDLL.lua_pushstdcallcfunction(L,get_highlightSprite);
                                LuaDLL.lua_setfield(L, -2, "get_highlightSprite");
                                LuaDLL.lua_pushstdcallcfunction(L,set_highlightSprite);
                                LuaDLL.lua_setfield(L, -2, "set_highlightSprite");
                                LuaDLL.lua_pushstdcallcfunction(L,get_position);
                                LuaDLL.lua_setfield(L, -2, "get_position");
                                LuaDLL.lua_pushstdcallcfunction(L,set_position);
                                LuaDLL.lua_setfield(L, -2, "set_position");
                                LuaDLL.lua_pushstdcallcfunction(L,get_alignment);
                                LuaDLL.lua_setfield(L, -2, "get_alignment");
                                LuaDLL.lua_pushstdcallcfunction(L,set_alignment);
                                LuaDLL.lua_setfield(L, -2, "set_alignment");
                                LuaDLL.lua_pushstdcallcfunction(L,get_items);
                                LuaDLL.lua_setfield(L, -2, "get_items");
                                LuaDLL.lua_pushstdcallcfunction(L,set_items);
                                LuaDLL.lua_setfield(L, -2, "set_items");
                                LuaDLL.lua_pushstdcallcfunction(L,get_padding);
                                LuaDLL.lua_setfield(L, -2, "get_padding");
                                LuaDLL.lua_pushstdcallcfunction(L,set_padding);
                                LuaDLL.lua_setfield(L, -2, "set_padding");
                                LuaDLL.lua_pushstdcallcfunction(L,get_textColor);
                                LuaDLL.lua_setfield(L, -2, "get_textColor");
                                LuaDLL.lua_pushstdcallcfunction(L,set_textColor);
                                LuaDLL.lua_setfield(L, -2, "set_textColor");
                                LuaDLL.lua_pushstdcallcfunction(L,get_backgroundColor);
                                LuaDLL.lua_setfield(L, -2, "get_backgroundColor");
                                LuaDLL.lua_pushstdcallcfunction(L,set_backgroundColor);
                                LuaDLL.lua_setfield(L, -2, "set_backgroundColor");
                                LuaDLL.lua_pushstdcallcfunction(L,get_highlightColor);
                                LuaDLL.lua_setfield(L, -2, "get_highlightColor");
                                LuaDLL.lua_pushstdcallcfunction(L,set_highlightColor);
                                LuaDLL.lua_setfield(L, -2, "set_highlightColor");
                                LuaDLL.lua_pushstdcallcfunction(L,get_isAnimated);
                                LuaDLL.lua_setfield(L, -2, "get_isAnimated");
                                LuaDLL.lua_pushstdcallcfunction(L,set_isAnimated);
                                LuaDLL.lua_setfield(L, -2, "set_isAnimated");
                                LuaDLL.lua_pushstdcallcfunction(L,get_isLocalized);
                                LuaDLL.lua_setfield(L, -2, "get_isLocalized");
                                LuaDLL.lua_pushstdcallcfunction(L,set_isLocalized);
                                LuaDLL.lua_setfield(L, -2, "set_isLocalized");
                                LuaDLL.lua_pushstdcallcfunction(L,get_onChange);
                                LuaDLL.lua_setfield(L, -2, "get_onChange");
                                LuaDLL.lua_pushstdcallcfunction(L,set_onChange);
                                LuaDLL.lua_setfield(L, -2, "set_onChange");
                                LuaDLL.lua_pushstdcallcfunction(L,Close);
                                LuaDLL.lua_setfield(L, -2, "Close");
                                // get_isnil is registered under its own name, so Lua reaches it by
                                // the same call style as the property accessors.
                                LuaDLL.lua_pushstdcallcfunction(L,get_isnil);
                                LuaDLL.lua_setfield(L,-2,"get_isnil");
                                // "unbind" is mapped to the shared
                                // LuaStatic.removeGameObjectFrameCache rather than to a method of
                                // this class.
                                LuaDLL.lua_pushstdcallcfunction(L,LuaStatic.removeGameObjectFrameCache);
                                LuaDLL.lua_setfield(L, -2, "unbind");
#pragma warning disable 618
                // The duplicate is consumed by setglobal, so mtUIPopupList refers to the function
                // table while the original stays on the stack.
                LuaDLL.lua_pushvalue(L, -1);
                LuaDLL.lua_setglobal(L, "mtUIPopupList");
                // A second table is built whose __index points at the function table. Stack:
                // functions, new table.
                LuaDLL.lua_newtable(L);
                // Copies the function table to the top; setfield then stores it as __index and
                // pops it.
                LuaDLL.lua_pushvalue(L, -2);
                LuaDLL.lua_setfield(L, -2, "__index");
                // The __index table becomes mtpUIPopupList and is popped, leaving only the
                // function table.
                LuaDLL.lua_setglobal(L, "mtpUIPopupList");
                // Pops the function table so the net stack change is zero.
                LuaDLL.lua_pop(L, 1);
#pragma warning restore 618
        }
        /// <summary>
        /// Wires inheritance and creates the global class table. It depends on the globals
        /// mtUIPopupList from Register and mtpUIWidgetContainer from the base binding already being
        /// set.
        /// </summary>
        public static void SetMtLink(IntPtr L)
        {

#pragma warning disable 618
            // Stack: function table.
            LuaDLL.lua_getglobal(L, "mtUIPopupList");
#pragma warning restore 618
            
#pragma warning disable 618
            // Under standard Lua, a missing global comes back as nil and setmetatable then removes
            // the metatable instead of linking it, so the base binding must be registered first.
            LuaDLL.lua_getglobal(L, "mtpUIWidgetContainer");
            // The function table's metatable becomes the base __index table, so names missing
            // here, for example methods of UIWidgetContainer, are looked up there. Stack: function
            // table.
            LuaDLL.lua_setmetatable(L, -2);
#pragma warning restore 618
#pragma warning disable 618
            // Starts the class table that becomes the UIPopupList global. Stack: function table,
            // class table.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L,"UIPopupList");
            LuaDLL.lua_setfield(L, -2, "name");
            // GameObjectGC is installed as __gc on the class table.
            LuaDLL.lua_pushstdcallcfunction(L,LuaStatic.GameObjectGC);
            LuaDLL.lua_setfield(L,-2,"__gc");
            // A separate table is created to become the class table's metatable. Stack: functions,
            // class, meta.
            LuaDLL.lua_newtable(L);
            // Fetches the Lua-side helper createcstable. Stack: functions, class, meta, helper.
            LuaDLL.lua_getglobal(L,"createcstable");
            // Each pushvalue(-4) copies the next of the three tables, because every push shifts
            // them down by one: the three calls push functions, class and meta in that order.
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            // Calls createcstable(functions, class, meta) in protected mode with zero results
            // requested; on success the stack is back to functions, class, meta.
            LuaDLL.lua_pcall(L,3,0,0);
            // The meta table, as set up by the helper, becomes the class table's metatable. Stack:
            // functions, class.
            LuaDLL.lua_setmetatable(L, -2);
#pragma warning restore 618
#pragma warning disable 618
            // Publishes the class table as the global UIPopupList and pops it.
            LuaDLL.lua_setglobal(L, "UIPopupList");
#pragma warning restore 618
                
#pragma warning disable 618
            // Pops the function table left by the first getglobal, so SetMtLink leaves the stack
            // as it found it.
            LuaDLL.lua_pop(L, 1);
#pragma warning restore 618
        }
    }
}
