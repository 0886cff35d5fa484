/*
 * Exposes the fields and static members of UITooltip to Lua as C callbacks. Each instance accessor
 * takes its target from stack slot 1 through Funcs.GetObj. If that target is missing, it raises a
 * Lua error with a traceback; otherwise it pushes or assigns one field. Register collects the
 * callbacks into a method table and publishes it as global mtUITooltip, plus a wrapper
 * mtpUITooltip whose __index points at it. SetMtLink relies on mtUITooltip from Register and on
 * mtpMonoBehaviour: it chains the two and builds the global UITooltip table through the Lua
 * function createcstable.
 */
namespace LuaInterface
{
	using System;
    using System.Collections.Generic;
	
	public class LuaUITooltip
	{
        public LuaUITooltip()
        {
        }

        /// <summary>
        /// Holds the same dictionary instance as LuaStatic.objs, keyed by a userdata pointer
        /// converted to long; get_isnil looks wrappers up in it.
        /// </summary>
        public static readonly Dictionary<long, System.Object>  objs = LuaStatic.objs;

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int get_uiCamera(IntPtr L)
        {
            UITooltip self = Funcs.GetObj(L, 1) as UITooltip;
            // The negation uses the object's bool conversion, so a Unity object that is destroyed
            // but still referenced is rejected as well as a plain null.
            if( !self ) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                // lua_error does not return normally in Lua, so this return value is never seen by
                // Lua and only completes the method.
                return 1;
            }
            // Unity's overloaded == also treats a destroyed camera as null, so it takes the
            // empty-type branch.
            if(null == self.uiCamera)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else //Set the defualt GameObject to string.Empty, not return nil.
            {
                LuaStatic.addGameObject2Lua(L, self.uiCamera, "Camera");
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int set_uiCamera(IntPtr L)
        {
            UITooltip self = Funcs.GetObj(L, 1) as UITooltip;
            if( !self ) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // A nil argument clears the field; any other value goes through an explicit cast,
            // which throws InvalidCastException if Funcs.GetObj yields an object that is not a
            // Camera.
            if(!LuaDLL.lua_isnil(L, 2))
            {
                self.uiCamera = (UnityEngine.Camera)Funcs.GetObj(L,2);
            }
            else
            {
                self.uiCamera = null;
            }
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int get_text(IntPtr L)
        {
            UITooltip self = Funcs.GetObj(L, 1) as UITooltip;
            if( !self ) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Like get_uiCamera, a null or destroyed label is pushed with an empty type name, so
            // the getter always leaves exactly one value on the stack.
            if(null == self.text)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else //Set the defualt GameObject to string.Empty, not return nil.
            {
                LuaStatic.addGameObject2Lua(L, self.text, "UILabel");
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int set_text(IntPtr L)
        {
            UITooltip self = Funcs.GetObj(L, 1) as UITooltip;
            if( !self ) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The explicit UILabel cast throws if slot 2 holds an object of another type; nil sets
            // the field to null.
            if(!LuaDLL.lua_isnil(L, 2))
            {
                self.text = (UILabel)Funcs.GetObj(L,2);
            }
            else
            {
                self.text = null;
            }
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int get_background(IntPtr L)
        {
            UITooltip self = Funcs.GetObj(L, 1) as UITooltip;
            if( !self ) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if(null == self.background)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else //Set the defualt GameObject to string.Empty, not return nil.
            {
                LuaStatic.addGameObject2Lua(L, self.background, "UISprite");
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int set_background(IntPtr L)
        {
            UITooltip self = Funcs.GetObj(L, 1) as UITooltip;
            if( !self ) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if(!LuaDLL.lua_isnil(L, 2))
            {
                // A UISprite cast follows the same rules as set_text and set_uiCamera.
                self.background = (UISprite)Funcs.GetObj(L,2);
            }
            else
            {
                self.background = null;
            }
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int get_appearSpeed(IntPtr L)
        {
            UITooltip self = Funcs.GetObj(L, 1) as UITooltip;
            if( !self ) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // appearSpeed is a float and widens to a Lua number without loss.
            LuaDLL.lua_pushnumber(L,  self.appearSpeed);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int set_appearSpeed(IntPtr L)
        {
            UITooltip self = Funcs.GetObj(L, 1) as UITooltip;
            if( !self ) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // lua_tonumber gives 0 for a value that is not a number or numeric string, so passing
            // a table sets appearSpeed to 0. The double is narrowed to float here.
            self.appearSpeed = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int get_scalingTransitions(IntPtr L)
        {
            UITooltip self = Funcs.GetObj(L, 1) as UITooltip;
            if( !self ) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L,  self.scalingTransitions);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int set_scalingTransitions(IntPtr L)
        {
            UITooltip self = Funcs.GetObj(L, 1) as UITooltip;
            if( !self ) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Lua truthiness applies: only nil and false give false, so passing 0 or "" sets
            // scalingTransitions to true.
            self.scalingTransitions = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int get_isVisible(IntPtr L)
        {
            // isVisible is static, so no instance is read from slot 1 and any arguments are
            // ignored.
            LuaDLL.lua_pushboolean(L,  UITooltip.isVisible);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int ShowText(IntPtr L)
        {
            System.String varStr;

            // ShowText is static, so the string comes from slot 1 and not slot 2 as in the
            // instance setters.
            varStr = LuaDLL.lua_tostring(L, 1);
            UITooltip.ShowText( varStr );
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int get_isnil(IntPtr L)
        {
            // The key is the address of the userdata in slot 1, matching how objs is indexed.
            System.IntPtr pointer = LuaDLL.lua_touserdata(L, 1);
            UITooltip self = null;
            System.Object obj = null;
            if (objs.TryGetValue(pointer.ToInt64(), out obj))
            {
                self = (UITooltip)obj;
                // This pushes true when the registered object has since been destroyed, using the
                // same bool conversion as the accessors.
                LuaDLL.lua_pushboolean(L, !self );   
            }
            else
            {
                // A pointer with no entry in objs is reported as nil.
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }

        public static void Register(IntPtr L)
        {
            // The method table stays at stack index -1 while each lua_setfield pops one function
            // into it.
            LuaDLL.lua_newtable(L);                
            LuaDLL.lua_pushstdcallcfunction(L, get_uiCamera);
            LuaDLL.lua_setfield(L, -2, "get_uiCamera");

            LuaDLL.lua_pushstdcallcfunction(L, set_uiCamera);
            LuaDLL.lua_setfield(L, -2, "set_uiCamera");

            LuaDLL.lua_pushstdcallcfunction(L, get_text);
            LuaDLL.lua_setfield(L, -2, "get_text");

            LuaDLL.lua_pushstdcallcfunction(L, set_text);
            LuaDLL.lua_setfield(L, -2, "set_text");

            LuaDLL.lua_pushstdcallcfunction(L, get_background);
            LuaDLL.lua_setfield(L, -2, "get_background");

            LuaDLL.lua_pushstdcallcfunction(L, set_background);
            LuaDLL.lua_setfield(L, -2, "set_background");

            LuaDLL.lua_pushstdcallcfunction(L, get_appearSpeed);
            LuaDLL.lua_setfield(L, -2, "get_appearSpeed");

            LuaDLL.lua_pushstdcallcfunction(L, set_appearSpeed);
            LuaDLL.lua_setfield(L, -2, "set_appearSpeed");

            LuaDLL.lua_pushstdcallcfunction(L, get_scalingTransitions);
            LuaDLL.lua_setfield(L, -2, "get_scalingTransitions");

            LuaDLL.lua_pushstdcallcfunction(L, set_scalingTransitions);
            LuaDLL.lua_setfield(L, -2, "set_scalingTransitions");

            LuaDLL.lua_pushstdcallcfunction(L, get_isVisible);
            LuaDLL.lua_setfield(L, -2, "get_isVisible");

            LuaDLL.lua_pushstdcallcfunction(L, ShowText);
            LuaDLL.lua_setfield(L, -2, "ShowText");                                        

            LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
            LuaDLL.lua_setfield(L, -2, "get_isnil");

            // unbind maps to LuaStatic.removeGameObjectFrameCache and has no UITooltip-specific
            // wrapper.
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");

            // This pushes a copy so setglobal consumes the copy and the method table stays on the
            // stack for the __index wrapper.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtUITooltip");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpUITooltip");
            // This pops the original method table, leaving the stack as it was before Register.
            LuaDLL.lua_pop(L, 1);
		}

        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtUITooltip");
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            // After this, mtUITooltip's own metatable is mtpMonoBehaviour, so keys missing here
            // fall through its __index to the MonoBehaviour methods. The call pops
            // mtpMonoBehaviour, leaving mtUITooltip on the stack.
            LuaDLL.lua_setmetatable(L, -2);                
            // This starts the table that becomes global UITooltip. It carries the type name and
            // the __gc hook LuaStatic.GameObjectGC.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "UITooltip");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            // Stack is now mt, T1, T2, createcstable. Each pushvalue -4 copies the next item
            // because the stack grows by one each time: first mt, then T1, then T2.
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            // This calls createcstable(mt, T1, T2) with no results, popping the function and its
            // three arguments so that mt, T1 and T2 remain.
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // This pops T2 and installs it as the metatable of T1.
            LuaDLL.lua_setmetatable(L, -2);                
            LuaDLL.lua_setglobal(L, "UITooltip");
            // This pops mtUITooltip, the last item left from the start of the method, so the stack
            // is balanced.
            LuaDLL.lua_pop(L, 1);

        }
	}
}
