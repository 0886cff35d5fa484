/*
 * Exposes a UIInput component's properties and methods to Lua as native-callable functions. Each
 * function reads the component from stack slot 1 and rejects a missing one, then either pushes a
 * value or assigns one taken from slot 2. Register gathers every callback into one method table
 * and publishes it as the global mtUIInput. It also builds a global mtpUIInput whose __index
 * points at that table. SetMtLink must run after Register: it chains mtUIInput to mtpMonoBehaviour
 * and creates the global UIInput table through the Lua function createcstable. Getters return 1
 * for their single pushed result, and setters and actions return 0.
 */
using System;
using System.Collections.Generic;

namespace LuaInterface
{
    /// <summary>
    /// Holds only static callbacks and no instance state, so every call works purely from the Lua
    /// stack it is handed. The constructor below does nothing.
    /// </summary>
    public class LuaUIInput
    {
         public LuaUIInput()
         {
             
         }
         
        /// <summary>
        /// Refers to the same dictionary object as LuaStatic.objs, so entries added or removed
        /// there are seen here. get_isnil uses it, keyed by a userdata address converted to long.
        /// </summary>
        public readonly static Dictionary<long, object> objs = LuaStatic.objs;
        /// <summary>
        /// MonoPInvokeCallback lets the method be passed to native code as a LuaCSFunction
        /// delegate. Every callback in this class carries it and has the signature int(IntPtr).
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_defaultText(System.IntPtr L)
        {
                        
             // Slot 1 holds the Lua-side self. The as-cast turns a missing or non-UIInput object
             // into null rather than throwing, so the null check below covers both cases.
             UIInput o = Funcs.GetObj(L, 1) as UIInput;
			if(o == null)
			{
				// traceback runs with the message first, then lua_error raises a Lua error. The
				// return after it is reached only if lua_error comes back.
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
               
            // Pushes exactly one value, which is why the method returns 1.
            LuaDLL.lua_pushstring(L, o.defaultText);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
       public static int set_defaultText(System.IntPtr L)
       {
                
             UIInput o = Funcs.GetObj(L, 1) as UIInput;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
               
           // Argument 2 is the new value. A setter pushes nothing, hence the return of 0.
           o.defaultText = LuaDLL.lua_tostring(L, 2);
           return 0;
       }
       [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_inputShouldBeHidden(System.IntPtr L)
        {
                        
             UIInput o = Funcs.GetObj(L, 1) as UIInput;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
               
            // This property is read-only from Lua: Register binds get_inputShouldBeHidden but no
            // setter for it.
            LuaDLL.lua_pushboolean(L, o.inputShouldBeHidden);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_text(System.IntPtr L)
        {
                        
             UIInput o = Funcs.GetObj(L, 1) as UIInput;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
               
            LuaDLL.lua_pushstring(L, o.text);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
       public static int set_text(System.IntPtr L)
       {
                
             UIInput o = Funcs.GetObj(L, 1) as UIInput;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
               
           // Follows the set_defaultText pattern: the string in slot 2 replaces the text.
           o.text = LuaDLL.lua_tostring(L, 2);
           return 0;
       }
       [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_value(System.IntPtr L)
        {
                        
             UIInput o = Funcs.GetObj(L, 1) as UIInput;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
               
            LuaDLL.lua_pushstring(L, o.value);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
       public static int set_value(System.IntPtr L)
       {
                
             UIInput o = Funcs.GetObj(L, 1) as UIInput;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
               
           // value is written straight from slot 2 with no validation step in between.
           o.value = LuaDLL.lua_tostring(L, 2);
           return 0;
       }
       [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_selected(System.IntPtr L)
        {
                        
             UIInput o = Funcs.GetObj(L, 1) as UIInput;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
               
            LuaDLL.lua_pushboolean(L, o.selected);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
       public static int set_selected(System.IntPtr L)
       {
                
             UIInput o = Funcs.GetObj(L, 1) as UIInput;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
               
           // lua_toboolean follows Lua truthiness: only nil and false give false, so passing 0 or
           // an empty string assigns true.
           o.selected = LuaDLL.lua_toboolean(L, 2);
           return 0;
       }
       [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_isSelected(System.IntPtr L)
        {
                        
             UIInput o = Funcs.GetObj(L, 1) as UIInput;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
               
            LuaDLL.lua_pushboolean(L, o.isSelected);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
       public static int set_isSelected(System.IntPtr L)
       {
                
             UIInput o = Funcs.GetObj(L, 1) as UIInput;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
               
           // A missing second argument reads as nil and therefore assigns false rather than
           // raising.
           o.isSelected = LuaDLL.lua_toboolean(L, 2);
           return 0;
       }
       [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_cursorPosition(System.IntPtr L)
        {
                        
             UIInput o = Funcs.GetObj(L, 1) as UIInput;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
               
            // Integer properties go out through lua_pushinteger with no conversion.
            LuaDLL.lua_pushinteger(L, o.cursorPosition);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
       public static int set_cursorPosition(System.IntPtr L)
       {
                
             UIInput o = Funcs.GetObj(L, 1) as UIInput;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
               
           // lua_tointeger yields 0 when slot 2 is not a number or a numeric string, so a bad
           // argument sets the position to 0 instead of raising.
           o.cursorPosition = LuaDLL.lua_tointeger(L, 2);
           return 0;
       }
       [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_selectionStart(System.IntPtr L)
        {
                        
             UIInput o = Funcs.GetObj(L, 1) as UIInput;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
               
            LuaDLL.lua_pushinteger(L, o.selectionStart);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
       public static int set_selectionStart(System.IntPtr L)
       {
                
             UIInput o = Funcs.GetObj(L, 1) as UIInput;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
               
           // Start and end are assigned independently. Nothing here orders them or keeps them
           // within the text length.
           o.selectionStart = LuaDLL.lua_tointeger(L, 2);
           return 0;
       }
       [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_selectionEnd(System.IntPtr L)
        {
                        
             UIInput o = Funcs.GetObj(L, 1) as UIInput;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
               
            LuaDLL.lua_pushinteger(L, o.selectionEnd);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
       public static int set_selectionEnd(System.IntPtr L)
       {
                
             UIInput o = Funcs.GetObj(L, 1) as UIInput;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
               
           // Same unchecked integer assignment as set_selectionStart.
           o.selectionEnd = LuaDLL.lua_tointeger(L, 2);
           return 0;
       }
       [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_caret(System.IntPtr L)
        {
                        
             UIInput o = Funcs.GetObj(L, 1) as UIInput;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
               
            // A null caret is still pushed, via addGameObject2Lua with an empty type name, so Lua
            // always receives one result. Otherwise the value is pushed under the type name
            // UITexture. No setter for caret is registered.
            if(o.caret == null)
             {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
             }
             else
             {
                LuaStatic.addGameObject2Lua(L, o.caret, "UITexture");
             }
             return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_current(System.IntPtr L)
        {
            
             // current is static on UIInput, so this getter takes no self argument and reads
             // nothing from the stack.
             if(UIInput.current == null)
             {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
             }
             else
             {
                LuaStatic.addGameObject2Lua(L, UIInput.current, "UIInput");
             }
             return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_current(System.IntPtr L)
        {
            
             // The new value sits in slot 1, not slot 2, because there is no instance argument.
             // Nil clears the static field. The direct cast throws InvalidCastException if slot 1
             // holds a non-UIInput object, unlike the as-casts used for self.
             if(!LuaDLL.lua_isnil(L, 1))
             {
                UIInput.current = (UIInput)Funcs.GetObj(L, 1);
             }
             else
             {
                UIInput.current = null;
             }
             return 0;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_selection(System.IntPtr L)
        {
            
             // Mirrors get_current for the static selection field, pushing it under the UIInput
             // type name.
             if(UIInput.selection == null)
             {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
             }
             else
             {
                LuaStatic.addGameObject2Lua(L, UIInput.selection, "UIInput");
             }
             return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_selection(System.IntPtr L)
        {
            
             // Uses the same slot-1 convention as set_current; slot 2 is never read here.
             if(!LuaDLL.lua_isnil(L, 1))
             {
                UIInput.selection = (UIInput)Funcs.GetObj(L, 1);
             }
             else
             {
                UIInput.selection = null;
             }
             return 0;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_label(System.IntPtr L)
        {
                        
             UIInput o = Funcs.GetObj(L, 1) as UIInput;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
               
            // A null label is pushed with an empty type name; a real one is pushed under UILabel.
            if(o.label == null)
             {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
             }
             else
             {
                LuaStatic.addGameObject2Lua(L, o.label, "UILabel");
             }
             return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_label(System.IntPtr L)
        {
                        
             UIInput o = Funcs.GetObj(L, 1) as UIInput;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
               
            // Nil in slot 2 clears the label. Any other value is fetched with Funcs.GetObj and
            // hard-cast, so a non-UILabel object raises InvalidCastException on the C# side.
            if(!LuaDLL.lua_isnil(L, 2))
             {
                o.label = (UILabel)Funcs.GetObj(L, 2);
             }
             else
             {
                o.label = null;
             }
             return 0;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_inputType(System.IntPtr L)
        {
                        
             UIInput o = Funcs.GetObj(L, 1) as UIInput;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
               
            // Enums cross to Lua as their underlying integer, so Lua code compares against
            // numbers, not member names.
            LuaDLL.lua_pushinteger(L, (int)o.inputType);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
       public static int set_inputType(System.IntPtr L)
       {
                
             UIInput o = Funcs.GetObj(L, 1) as UIInput;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
               
           // The integer is cast straight to the enum without a range check. C# allows any int
           // here, so a value matching no member is stored as is.
           o.inputType = (UIInput.InputType)LuaDLL.lua_tointeger(L, 2);
           return 0;
       }
       [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_onReturnKey(System.IntPtr L)
        {
                        
             UIInput o = Funcs.GetObj(L, 1) as UIInput;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
               
            // Pushed as its integer value, like inputType.
            LuaDLL.lua_pushinteger(L, (int)o.onReturnKey);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
       public static int set_onReturnKey(System.IntPtr L)
       {
                
             UIInput o = Funcs.GetObj(L, 1) as UIInput;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
               
           // Same unchecked integer-to-enum cast as set_inputType.
           o.onReturnKey = (UIInput.OnReturnKey)LuaDLL.lua_tointeger(L, 2);
           return 0;
       }
       [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_keyboardType(System.IntPtr L)
        {
                        
             UIInput o = Funcs.GetObj(L, 1) as UIInput;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
               
            LuaDLL.lua_pushinteger(L, (int)o.keyboardType);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
       public static int set_keyboardType(System.IntPtr L)
       {
                
             UIInput o = Funcs.GetObj(L, 1) as UIInput;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
               
           // Lua must pass the numeric member value. For example, 0 stores whichever member has
           // underlying value 0.
           o.keyboardType = (UIInput.KeyboardType)LuaDLL.lua_tointeger(L, 2);
           return 0;
       }
       [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_hideInput(System.IntPtr L)
        {
                        
             UIInput o = Funcs.GetObj(L, 1) as UIInput;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
               
            LuaDLL.lua_pushboolean(L, o.hideInput);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
       public static int set_hideInput(System.IntPtr L)
       {
                
             UIInput o = Funcs.GetObj(L, 1) as UIInput;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
               
           // The Lua truthiness rule described at set_selected applies to argument 2 here too.
           o.hideInput = LuaDLL.lua_toboolean(L, 2);
           return 0;
       }
       [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_validation(System.IntPtr L)
        {
                        
             UIInput o = Funcs.GetObj(L, 1) as UIInput;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
               
            LuaDLL.lua_pushinteger(L, (int)o.validation);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
       public static int set_validation(System.IntPtr L)
       {
                
             UIInput o = Funcs.GetObj(L, 1) as UIInput;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
               
           // Same unchecked integer-to-enum cast as set_inputType.
           o.validation = (UIInput.Validation)LuaDLL.lua_tointeger(L, 2);
           return 0;
       }
       [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_characterLimit(System.IntPtr L)
        {
                        
             UIInput o = Funcs.GetObj(L, 1) as UIInput;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
               
            LuaDLL.lua_pushinteger(L, o.characterLimit);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
       public static int set_characterLimit(System.IntPtr L)
       {
                
             UIInput o = Funcs.GetObj(L, 1) as UIInput;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
               
           // No bound is applied. A zero or negative integer is stored as given, and its effect is
           // left to UIInput.
           o.characterLimit = LuaDLL.lua_tointeger(L, 2);
           return 0;
       }
       [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_savedAs(System.IntPtr L)
        {
                        
             UIInput o = Funcs.GetObj(L, 1) as UIInput;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
               
            LuaDLL.lua_pushstring(L, o.savedAs);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
       public static int set_savedAs(System.IntPtr L)
       {
                
             UIInput o = Funcs.GetObj(L, 1) as UIInput;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
               
           // The string from slot 2 is assigned as is.
           o.savedAs = LuaDLL.lua_tostring(L, 2);
           return 0;
       }
       [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_selectOnTab(System.IntPtr L)
        {
                        
             UIInput o = Funcs.GetObj(L, 1) as UIInput;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
               
            // Pushed under the type name GameObject, or with an empty type name when the field is
            // null.
            if(o.selectOnTab == null)
             {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
             }
             else
             {
                LuaStatic.addGameObject2Lua(L, o.selectOnTab, "GameObject");
             }
             return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_selectOnTab(System.IntPtr L)
        {
                        
             UIInput o = Funcs.GetObj(L, 1) as UIInput;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
               
            if(!LuaDLL.lua_isnil(L, 2))
             {
                // The type is written as UnityEngine.GameObject because this file imports only
                // System namespaces. Nil clears the link.
                o.selectOnTab = (UnityEngine.GameObject)Funcs.GetObj(L, 2);
             }
             else
             {
                o.selectOnTab = null;
             }
             return 0;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_activeTextColor(System.IntPtr L)
        {
                        
             UIInput o = Funcs.GetObj(L, 1) as UIInput;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
               
            // Color is a struct, so it is boxed when passed to addGameObject2Lua under the type
            // name Color. There is no null branch because a struct value is never null.
            LuaStatic.addGameObject2Lua(L, o.activeTextColor, "Color");
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_activeTextColor(System.IntPtr L)
        {
                        
             UIInput o = Funcs.GetObj(L, 1) as UIInput;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
               
            if(!LuaDLL.lua_isnil(L, 2))
             {
                // The unboxing cast needs slot 2 to hold exactly a boxed UnityEngine.Color. Any
                // other object throws InvalidCastException.
                o.activeTextColor = (UnityEngine.Color)Funcs.GetObj(L, 2);
             }
             else
             {
                // Nil resets the field to default(Color), whose four components are all 0, that
                // is, fully transparent black. The old color is not kept.
                o.activeTextColor = default(UnityEngine.Color);
             }
             return 0;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_caretColor(System.IntPtr L)
        {
                        
             UIInput o = Funcs.GetObj(L, 1) as UIInput;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
               
            LuaStatic.addGameObject2Lua(L, o.caretColor, "Color");
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_caretColor(System.IntPtr L)
        {
                        
             UIInput o = Funcs.GetObj(L, 1) as UIInput;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
               
            if(!LuaDLL.lua_isnil(L, 2))
             {
                // Same unboxing rule as set_activeTextColor.
                o.caretColor = (UnityEngine.Color)Funcs.GetObj(L, 2);
             }
             else
             {
                // Nil again means default(Color) with all components 0.
                o.caretColor = default(UnityEngine.Color);
             }
             return 0;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_selectionColor(System.IntPtr L)
        {
                        
             UIInput o = Funcs.GetObj(L, 1) as UIInput;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
               
            LuaStatic.addGameObject2Lua(L, o.selectionColor, "Color");
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_selectionColor(System.IntPtr L)
        {
                        
             UIInput o = Funcs.GetObj(L, 1) as UIInput;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
               
            if(!LuaDLL.lua_isnil(L, 2))
             {
                // Same boxed-Color requirement and nil-to-default handling as the other two color
                // setters.
                o.selectionColor = (UnityEngine.Color)Funcs.GetObj(L, 2);
             }
             else
             {
                o.selectionColor = default(UnityEngine.Color);
             }
             return 0;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_onSubmit(System.IntPtr L)
        {
                        
             UIInput o = Funcs.GetObj(L, 1) as UIInput;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
               
            // index starts at 0 and is bumped before use, so the first delegate lands at key 1 and
            // the table forms a Lua sequence.
            int index = 0;
            // The result table is pushed first and every entry added below is popped again by
            // settable, so the table is the single value returned.
            LuaDLL.lua_newtable(L);
            foreach (var el in o.onSubmit)
            {
                 
                if(el == null)
                {
                    LuaStatic.addGameObject2Lua(L, null, string.Empty);
                }
                else
                {
                    LuaStatic.addGameObject2Lua(L, el, "EventDelegate");
                }
                ++index;
                // Before this push the stack ends with table, element. Pushing the key and calling
                // lua_insert(-2) reorders it to table, key, element, so lua_settable(-3) stores
                // table[key] = element and pops both. Two delegates give {[1]=first, [2]=second}.
                LuaDLL.lua_pushnumber(L, index);
                LuaDLL.lua_insert(L, -2);
                LuaDLL.lua_settable(L, -3);
            }
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_onSubmit(System.IntPtr L)
        {
                        
             UIInput o = Funcs.GetObj(L, 1) as UIInput;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
               
            // The existing list is replaced, not appended to. An empty table leaves onSubmit empty
            // and drops earlier delegates.
            o.onSubmit = new System.Collections.Generic.List<EventDelegate>();
            // lua_objlen follows Lua's length operator, so for a table with holes the count is
            // whatever border Lua reports.
            int len = LuaDLL.lua_objlen(L, 2);
            for (int i =0;i<len ;++i )
            {
               EventDelegate ret = null;
               // lua_gettable(-2) reaches the table only while it sits directly below the pushed
               // key. That holds only when slot 2 is the top of the stack, so the table must be
               // the last argument.
               LuaDLL.lua_pushinteger(L, i+1);
               LuaDLL.lua_gettable(L, -2);
               // Nil elements become null entries, so list position i matches Lua index i+1.
               if(!LuaDLL.lua_isnil(L, -1))
               {
                    ret = (EventDelegate)Funcs.GetObj(L, -1);
               }
               else
               {
                    ret = null;
               }
               // Popping the element puts the table back at the top for the next iteration.
               LuaDLL.lua_pop(L, 1);
               o.onSubmit.Add(ret);
            }
            return 0;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_onChange(System.IntPtr L)
        {
                        
             UIInput o = Funcs.GetObj(L, 1) as UIInput;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
               
            // Built the same way as get_onSubmit: a 1-based Lua sequence of the onChange
            // delegates.
            int index = 0;
            LuaDLL.lua_newtable(L);
            foreach (var el in o.onChange)
            {
                 
                if(el == null)
                {
                    LuaStatic.addGameObject2Lua(L, null, string.Empty);
                }
                else
                {
                    LuaStatic.addGameObject2Lua(L, el, "EventDelegate");
                }
                ++index;
                LuaDLL.lua_pushnumber(L, index);
                LuaDLL.lua_insert(L, -2);
                LuaDLL.lua_settable(L, -3);
            }
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_onChange(System.IntPtr L)
        {
                        
             UIInput o = Funcs.GetObj(L, 1) as UIInput;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
               
            // The whole list is rebuilt from the table in slot 2, with the same requirement as
            // set_onSubmit that the table be the last argument.
            o.onChange = new System.Collections.Generic.List<EventDelegate>();
            int len = LuaDLL.lua_objlen(L, 2);
            for (int i =0;i<len ;++i )
            {
               EventDelegate ret = null;
               LuaDLL.lua_pushinteger(L, i+1);
               LuaDLL.lua_gettable(L, -2);
               if(!LuaDLL.lua_isnil(L, -1))
               {
                    ret = (EventDelegate)Funcs.GetObj(L, -1);
               }
               else
               {
                    ret = null;
               }
               LuaDLL.lua_pop(L, 1);
               o.onChange.Add(ret);
            }
            return 0;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_isFull(System.IntPtr L)
        {
                        
             UIInput o = Funcs.GetObj(L, 1) as UIInput;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
               
            // Boolean pushed directly; set_isFull below writes it with Lua truthiness.
            LuaDLL.lua_pushboolean(L, o.isFull);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
       public static int set_isFull(System.IntPtr L)
       {
                
             UIInput o = Funcs.GetObj(L, 1) as UIInput;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
               
           o.isFull = LuaDLL.lua_toboolean(L, 2);
           return 0;
       }
       [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int Validate(System.IntPtr L)
        {
                        
             UIInput o = Funcs.GetObj(L, 1) as UIInput;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// arg0 starts null and is overwritten at once, so the value passed on is whatever
			// lua_tostring returns for slot 2.
			string arg0 = null;
			
			arg0 = LuaDLL.lua_tostring(L, 2);
			// The returned string becomes the method's single Lua result.
			string o0 = o.Validate(arg0);
            LuaDLL.lua_pushstring(L, o0);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int Submit(System.IntPtr L)
        {
                        
             UIInput o = Funcs.GetObj(L, 1) as UIInput;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
               
			// Takes nothing beyond self and returns nothing to Lua.
			o.Submit();
            return 0;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int UpdateLabel(System.IntPtr L)
        {
                        
             UIInput o = Funcs.GetObj(L, 1) as UIInput;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
               
			// Another action with no arguments and no result.
			o.UpdateLabel();
            return 0;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int RemoveFocus(System.IntPtr L)
        {
                        
             UIInput o = Funcs.GetObj(L, 1) as UIInput;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
               
			// Like Submit, this forwards the call once self has been checked.
			o.RemoveFocus();
            return 0;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int SaveValue(System.IntPtr L)
        {
                        
             UIInput o = Funcs.GetObj(L, 1) as UIInput;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
               
			// SaveValue and LoadValue are bound separately and neither calls the other here, so
			// Lua code decides their order.
			o.SaveValue();
            return 0;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int LoadValue(System.IntPtr L)
        {
                        
             UIInput o = Funcs.GetObj(L, 1) as UIInput;
			if(o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
               
			// Has no parameters beyond self and pushes no result.
			o.LoadValue();
            return 0;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_isnil(IntPtr L)
        {
            // Unlike the other callbacks, this one skips Funcs.GetObj: it reads slot 1's userdata
            // address and looks it up in objs directly.
            IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
            UIInput o = null;
            object obj = null;
            // ptr.ToInt64 turns the address into the dictionary key. A userdata whose address was
            // never stored finds no entry and reports true.
            if(objs.TryGetValue(ptr.ToInt64(), out obj))
            {
                // The direct cast throws if the stored object is not a UIInput. o == null uses
                // UIInput's equality, so a stored object that compares equal to null also reports
                // true.
                o = (UIInput)obj;
                LuaDLL.lua_pushboolean(L, o == null);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }
        
        /// <summary>
        /// Must run before SetMtLink, which reads the global mtUIInput created here. The method
        /// leaves the Lua stack as it found it.
        /// </summary>
        public static void Register(System.IntPtr L)
        {
            // This becomes the method table. Each push/setfield pair below stores one callback
            // under the same name as its C# method, keeping the table at -1 throughout.
            LuaDLL.lua_newtable(L);
                
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_defaultText));
            LuaDLL.lua_setfield(L, -2, "get_defaultText");
                
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_defaultText));
            LuaDLL.lua_setfield(L, -2, "set_defaultText");
                
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_inputShouldBeHidden));
            LuaDLL.lua_setfield(L, -2, "get_inputShouldBeHidden");
                
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_text));
            LuaDLL.lua_setfield(L, -2, "get_text");
                
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_text));
            LuaDLL.lua_setfield(L, -2, "set_text");
                
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_value));
            LuaDLL.lua_setfield(L, -2, "get_value");
                
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_value));
            LuaDLL.lua_setfield(L, -2, "set_value");
                
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_selected));
            LuaDLL.lua_setfield(L, -2, "get_selected");
                
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_selected));
            LuaDLL.lua_setfield(L, -2, "set_selected");
                
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_isSelected));
            LuaDLL.lua_setfield(L, -2, "get_isSelected");
                
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_isSelected));
            LuaDLL.lua_setfield(L, -2, "set_isSelected");
                
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_cursorPosition));
            LuaDLL.lua_setfield(L, -2, "get_cursorPosition");
                
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_cursorPosition));
            LuaDLL.lua_setfield(L, -2, "set_cursorPosition");
                
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_selectionStart));
            LuaDLL.lua_setfield(L, -2, "get_selectionStart");
                
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_selectionStart));
            LuaDLL.lua_setfield(L, -2, "set_selectionStart");
                
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_selectionEnd));
            LuaDLL.lua_setfield(L, -2, "get_selectionEnd");
                
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_selectionEnd));
            LuaDLL.lua_setfield(L, -2, "set_selectionEnd");
                
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_caret));
            LuaDLL.lua_setfield(L, -2, "get_caret");
                
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_current));
            LuaDLL.lua_setfield(L, -2, "get_current");
                
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_current));
            LuaDLL.lua_setfield(L, -2, "set_current");
                
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_selection));
            LuaDLL.lua_setfield(L, -2, "get_selection");
                
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_selection));
            LuaDLL.lua_setfield(L, -2, "set_selection");
                
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_label));
            LuaDLL.lua_setfield(L, -2, "get_label");
                
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_label));
            LuaDLL.lua_setfield(L, -2, "set_label");
                
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_inputType));
            LuaDLL.lua_setfield(L, -2, "get_inputType");
                
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_inputType));
            LuaDLL.lua_setfield(L, -2, "set_inputType");
                
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_onReturnKey));
            LuaDLL.lua_setfield(L, -2, "get_onReturnKey");
                
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_onReturnKey));
            LuaDLL.lua_setfield(L, -2, "set_onReturnKey");
                
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_keyboardType));
            LuaDLL.lua_setfield(L, -2, "get_keyboardType");
                
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_keyboardType));
            LuaDLL.lua_setfield(L, -2, "set_keyboardType");
                
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_hideInput));
            LuaDLL.lua_setfield(L, -2, "get_hideInput");
                
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_hideInput));
            LuaDLL.lua_setfield(L, -2, "set_hideInput");
                
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_validation));
            LuaDLL.lua_setfield(L, -2, "get_validation");
                
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_validation));
            LuaDLL.lua_setfield(L, -2, "set_validation");
                
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_characterLimit));
            LuaDLL.lua_setfield(L, -2, "get_characterLimit");
                
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_characterLimit));
            LuaDLL.lua_setfield(L, -2, "set_characterLimit");
                
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_savedAs));
            LuaDLL.lua_setfield(L, -2, "get_savedAs");
                
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_savedAs));
            LuaDLL.lua_setfield(L, -2, "set_savedAs");
                
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_selectOnTab));
            LuaDLL.lua_setfield(L, -2, "get_selectOnTab");
                
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_selectOnTab));
            LuaDLL.lua_setfield(L, -2, "set_selectOnTab");
                
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_activeTextColor));
            LuaDLL.lua_setfield(L, -2, "get_activeTextColor");
                
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_activeTextColor));
            LuaDLL.lua_setfield(L, -2, "set_activeTextColor");
                
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_caretColor));
            LuaDLL.lua_setfield(L, -2, "get_caretColor");
                
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_caretColor));
            LuaDLL.lua_setfield(L, -2, "set_caretColor");
                
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_selectionColor));
            LuaDLL.lua_setfield(L, -2, "get_selectionColor");
                
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_selectionColor));
            LuaDLL.lua_setfield(L, -2, "set_selectionColor");
                
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_onSubmit));
            LuaDLL.lua_setfield(L, -2, "get_onSubmit");
                
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_onSubmit));
            LuaDLL.lua_setfield(L, -2, "set_onSubmit");
                
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_onChange));
            LuaDLL.lua_setfield(L, -2, "get_onChange");
                
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_onChange));
            LuaDLL.lua_setfield(L, -2, "set_onChange");
                
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_isFull));
            LuaDLL.lua_setfield(L, -2, "get_isFull");
                
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_isFull));
            LuaDLL.lua_setfield(L, -2, "set_isFull");
                
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(Validate));
            LuaDLL.lua_setfield(L, -2, "Validate");
                
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(Submit));
            LuaDLL.lua_setfield(L, -2, "Submit");
                
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(UpdateLabel));
            LuaDLL.lua_setfield(L, -2, "UpdateLabel");
                
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(RemoveFocus));
            LuaDLL.lua_setfield(L, -2, "RemoveFocus");
                
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(SaveValue));
            LuaDLL.lua_setfield(L, -2, "SaveValue");
                
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LoadValue));
            LuaDLL.lua_setfield(L, -2, "LoadValue");
            
            // get_isnil is bound in the same table, so Lua can test an instance without triggering
            // the nullobj error.
            LuaDLL.lua_pushstdcallcfunction(L,new LuaCSFunction(get_isnil));
            LuaDLL.lua_setfield(L, -2, "get_isnil");

            // The Lua name unbind maps to LuaStatic.removeGameObjectFrameCache, not to a method of
            // this class.
            LuaDLL.lua_pushstdcallcfunction(L,new LuaCSFunction(LuaStatic.removeGameObjectFrameCache));
			LuaDLL.lua_setfield(L,-2,"unbind");

            // Pushing a copy before setglobal keeps the method table on the stack for the next
            // step while the global also refers to it.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtUIInput");
            
            
            // The stack now holds methods, proxy. pushvalue(-2) copies the method table, so
            // setfield stores proxy.__index = methods. This lets mtpUIInput act as a metatable
            // that forwards lookups to mtUIInput.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            
            // setglobal pops the proxy and the final pop removes the method table, balancing the
            // two tables this method pushed.
            LuaDLL.lua_setglobal(L, "mtpUIInput");   
            LuaDLL.lua_pop(L,1);         
        }
        
        /// <summary>
        /// Expects Register to have set mtUIInput and mtpMonoBehaviour to exist as a global. The
        /// method leaves the stack balanced.
        /// </summary>
        public static void SetMtLink(System.IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtUIInput");
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            // Sets mtpMonoBehaviour as the metatable of mtUIInput and pops it. A name missing from
            // the UIInput method table is then looked up through mtpMonoBehaviour's own __index.
            LuaDLL.lua_setmetatable(L, -2);
            // This new table, T, becomes the global UIInput. It receives name and __gc fields
            // before being handed to createcstable.
            LuaDLL.lua_newtable(L);

             LuaDLL.lua_pushstring(L,"UIInput");
             LuaDLL.lua_setfield(L, -2, "name");  
             // Stores LuaStatic.GameObjectGC under __gc in T. Per Lua's rules, that entry acts
             // only where T is the metatable of a userdata.
             LuaDLL.lua_pushstdcallcfunction(L,new LuaCSFunction(LuaStatic.GameObjectGC));
			 LuaDLL.lua_setfield(L,-2,"__gc");  
			 // After this push the stack is mtUIInput, T, U, where U will become T's metatable.
			 LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            // Each pushvalue(-4) reaches three slots below the growing top, so the three calls
            // copy mtUIInput, T and U in that order. The call is therefore
            // createcstable(mtUIInput, T, U).
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            
            // pcall with 3 arguments and 0 results consumes the function and its three copies,
            // returning the stack to mtUIInput, T, U.
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // Makes U the metatable of T and pops U. setglobal then publishes T as UIInput, and
            // the last pop removes mtUIInput.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "UIInput");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
