/*
 * Exposes NGUITools' static properties and methods to Lua as native callbacks. Each callback reads
 * its arguments from the Lua stack by position, calls the matching NGUITools member and pushes any
 * result back. Register collects every callback in one Lua table, publishes it as the global
 * mtNGUITools, and adds a global mtpNGUITools whose __index points at that table. SetMtLink must
 * run after Register because it reads mtNGUITools back. It then builds the global NGUITools table,
 * with a name, a __gc handler and a metatable filled in by the Lua function createcstable. Objects
 * return to Lua through LuaStatic.addGameObject2Lua, vectors through LuaStatic's vector helpers,
 * and arrays as 1-based Lua tables.
 */
using System;
using System.Collections.Generic;
using LuaInterface;

namespace LuaInterface
{
    /// <summary>
    /// All members are static. Each callback receives the lua_State pointer L and returns how many
    /// values it left on the stack for Lua. The count is 0 for setters and void NGUITools calls and
    /// 1 for everything that yields a value.
    /// </summary>
    public class LuaNGUITools
    {
        /// <summary>
        /// Refers to the same Dictionary instance as LuaStatic.objs rather than a copy, so any
        /// entry added through either name is visible through both.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        /// <summary>
        /// The attribute lets ahead-of-time compiled builds hand this static method to native Lua
        /// as a C function pointer. Every callback below carries it for the same reason.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_soundVolume(IntPtr L)
        {
            // The float property is widened and pushed as a Lua number.
            LuaDLL.lua_pushnumber(L, NGUITools.soundVolume);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_soundVolume(IntPtr L)
        {
            // Slot 1 is read with lua_tonumber, which yields 0 for a non-number or a missing
            // argument, so calling set_soundVolume() with no value sets the volume to 0. The
            // double is narrowed to float, so 0.1 is stored as the nearest float value.
            NGUITools.soundVolume = (float)LuaDLL.lua_tonumber(L, 1);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_fileAccess(IntPtr L)
        {
            // Lua can only read this value: Register adds no set_fileAccess entry.
            LuaDLL.lua_pushboolean(L, NGUITools.fileAccess);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_screenSize(IntPtr L)
        {
            // The return of 1 relies on WriteVector2ToLua leaving exactly one value on the stack
            // for the two components.
            LuaStatic.WriteVector2ToLua(L, NGUITools.screenSize);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_clipboard(IntPtr L)
        {
            // The clipboard text is pushed as a Lua string.
            LuaDLL.lua_pushstring(L, NGUITools.clipboard);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_clipboard(IntPtr L)
        {
            // Replaces the clipboard with the text from slot 1. Lua's tostring rules also accept a
            // number there and turn it into its decimal text.
            NGUITools.clipboard = LuaDLL.lua_tostring(L, 1);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int get_mGlobalSoundToggle(IntPtr L)
        {
            // The flag is pushed as a Lua boolean and is paired with the setter below under the
            // Lua names get_/set_mGlobalSoundToggle.
            LuaDLL.lua_pushboolean(L, NGUITools.mGlobalSoundToggle);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int set_mGlobalSoundToggle(IntPtr L)
        {
            // lua_toboolean follows Lua truthiness: only nil and false give false. So
            // set_mGlobalSoundToggle(0) or set_mGlobalSoundToggle("") turns the toggle on, and a
            // call with no argument turns it off.
            NGUITools.mGlobalSoundToggle = LuaDLL.lua_toboolean(L, 1);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int PlaySound(IntPtr L)
        {
            UnityEngine.AudioClip arg0 = null;
            // Object arguments follow one pattern throughout the file. Nil passes null, and any
            // other value is fetched with Funcs.GetObj and cast explicitly. A Lua value that wraps
            // a different C# type therefore makes the cast throw InvalidCastException before
            // NGUITools is reached.
            if (!LuaDLL.lua_isnil(L, 1))
            {
                arg0 = (UnityEngine.AudioClip)Funcs.GetObj(L, 1);
            }
            else
            {
                arg0 = null;
            }
            // Calls the one-argument PlaySound overload with the clip, which may be null.
            UnityEngine.AudioSource res = NGUITools.PlaySound(arg0);
            // The default Lua type name is the runtime class name of the result, for example
            // "AudioSource". With no result there is no name, so it stays empty.
            string resType = (res != null) ? res.GetType().Name : String.Empty;
            // An optional string in the slot after the last real argument replaces the type name
            // passed on to Lua. lua_isstring is also true for numbers, so a 5 there becomes the
            // name "5".
            if (LuaDLL.lua_isstring(L, 2))
            {
                resType = LuaDLL.lua_tostring(L, 2);
            }
            // A null result still pushes one value through addGameObject2Lua with an empty type
            // name. This keeps the return count at 1 on both paths.
            if (res == null)
            {
                LuaStatic.addGameObject2Lua(L, null, String.Empty);
            }
            else
            {
                // Wraps the returned component for Lua under resType, so the optional name from
                // slot 2 decides how the object is labelled.
                LuaStatic.addGameObject2Lua(L, res, resType);
            }
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int PlaySoundEx(IntPtr L)
        {
            // Same clip handling as PlaySound. The extra float argument shifts the optional
            // type-name slot from 2 to 3.
            UnityEngine.AudioClip arg0 = null;
            if (!LuaDLL.lua_isnil(L, 1))
            {
                arg0 = (UnityEngine.AudioClip)Funcs.GetObj(L, 1);
            }
            else
            {
                arg0 = null;
            }
            float arg1 = 0;
            // The float comes from slot 2. A missing or non-numeric value reads as 0, so
            // PlaySoundEx(clip) calls the two-argument overload with 0.
            arg1 = (float)LuaDLL.lua_tonumber(L, 2);
            // Selects the two-argument PlaySound overload, so Lua reaches it under its own name
            // PlaySoundEx.
            UnityEngine.AudioSource res = NGUITools.PlaySound(arg0, arg1);
            string resType = (res != null) ? res.GetType().Name : String.Empty;
            // Slot 3 is checked here because slots 1 and 2 hold the clip and the float.
            if (LuaDLL.lua_isstring(L, 3))
            {
                resType = LuaDLL.lua_tostring(L, 3);
            }
            if (res == null)
            {
                LuaStatic.addGameObject2Lua(L, null, String.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, res, resType);
            }
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int PlaySoundEx2(IntPtr L)
        {
            // Lua tables cannot hold overloads under one key, so each C# overload gets a suffixed
            // Lua name. This one is the three-argument PlaySound.
            UnityEngine.AudioClip arg0 = null;
            if (!LuaDLL.lua_isnil(L, 1))
            {
                arg0 = (UnityEngine.AudioClip)Funcs.GetObj(L, 1);
            }
            else
            {
                arg0 = null;
            }
            float arg1 = 0;
            arg1 = (float)LuaDLL.lua_tonumber(L, 2);
            float arg2 = 0;
            // The second float comes from slot 3 and, like the first, falls back to 0 when absent.
            arg2 = (float)LuaDLL.lua_tonumber(L, 3);
            UnityEngine.AudioSource res = NGUITools.PlaySound(arg0, arg1, arg2);
            string resType = (res != null) ? res.GetType().Name : String.Empty;
            // With three real arguments, the optional type name moves to slot 4.
            if (LuaDLL.lua_isstring(L, 4))
            {
                resType = LuaDLL.lua_tostring(L, 4);
            }
            if (res == null)
            {
                LuaStatic.addGameObject2Lua(L, null, String.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, res, resType);
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int RandomRange(IntPtr L)
        {
            int arg0 = 0;
            // Both bounds are read with lua_tointeger. A missing or non-numeric value reads as 0,
            // so RandomRange(nil, 10) calls NGUITools.RandomRange(0, 10).
            arg0 = LuaDLL.lua_tointeger(L, 1);
            int arg1 = 0;
            arg1 = LuaDLL.lua_tointeger(L, 2);
            int res = NGUITools.RandomRange(arg0, arg1);
            // The int result is pushed as a Lua integer and is the only value returned.
            LuaDLL.lua_pushinteger(L, res);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int GetHierarchy(IntPtr L)
        {
            UnityEngine.GameObject arg0 = null;
            if (!LuaDLL.lua_isnil(L, 1))
            {
                // The GameObject argument follows the nil-or-GetObj pattern, so a nil argument
                // passes null to GetHierarchy.
                arg0 = (UnityEngine.GameObject)Funcs.GetObj(L, 1);
            }
            else
            {
                arg0 = null;
            }
            String res = NGUITools.GetHierarchy(arg0);
            // Whatever string GetHierarchy returns is pushed directly as the single result.
            LuaDLL.lua_pushstring(L, res);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int FindCameraForLayer(IntPtr L)
        {
            int arg0 = 0;
            // The layer index is read as an integer from slot 1. The optional type-name override
            // is in slot 2.
            arg0 = LuaDLL.lua_tointeger(L, 1);
            UnityEngine.Camera res = NGUITools.FindCameraForLayer(arg0);
            // A found camera gets its runtime class name as the default type name.
            string resType = (res != null) ? res.GetType().Name : String.Empty;
            if (LuaDLL.lua_isstring(L, 2))
            {
                resType = LuaDLL.lua_tostring(L, 2);
            }
            if (res == null)
            {
                // If no camera is returned, an empty-named wrapper is pushed so Lua still receives
                // one value.
                LuaStatic.addGameObject2Lua(L, null, String.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, res, resType);
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int AddWidgetCollider(IntPtr L)
        {
            UnityEngine.GameObject arg0 = null;
            if (!LuaDLL.lua_isnil(L, 1))
            {
                // The target GameObject is taken from slot 1, or null if nil is passed.
                arg0 = (UnityEngine.GameObject)Funcs.GetObj(L, 1);
            }
            else
            {
                arg0 = null;
            }
            // Nothing is pushed, so the callback returns 0 and Lua sees no results.
            NGUITools.AddWidgetCollider(arg0);
            return 0;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int AddWidgetColliderEx(IntPtr L)
        {
            UnityEngine.GameObject arg0 = null;
            if (!LuaDLL.lua_isnil(L, 1))
            {
                arg0 = (UnityEngine.GameObject)Funcs.GetObj(L, 1);
            }
            else
            {
                arg0 = null;
            }
            bool arg1 = false;
            // The boolean comes from slot 2 and uses Lua truthiness, so omitting it passes false
            // to the two-argument overload.
            arg1 = LuaDLL.lua_toboolean(L, 2);
            NGUITools.AddWidgetCollider(arg0, arg1);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int UpdateWidgetCollider(IntPtr L)
        {
            UnityEngine.GameObject arg0 = null;
            if (!LuaDLL.lua_isnil(L, 1))
            {
                arg0 = (UnityEngine.GameObject)Funcs.GetObj(L, 1);
            }
            else
            {
                arg0 = null;
            }
            // Calls the one-argument UpdateWidgetCollider overload that takes a GameObject.
            NGUITools.UpdateWidgetCollider(arg0);
            return 0;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int UpdateWidgetColliderEx(IntPtr L)
        {
            UnityEngine.GameObject arg0 = null;
            if (!LuaDLL.lua_isnil(L, 1))
            {
                arg0 = (UnityEngine.GameObject)Funcs.GetObj(L, 1);
            }
            else
            {
                arg0 = null;
            }
            bool arg1 = false;
            arg1 = LuaDLL.lua_toboolean(L, 2);
            // Calls the GameObject-and-bool overload. Only nil, false or a missing value in slot 2
            // pass false.
            NGUITools.UpdateWidgetCollider(arg0, arg1);
            return 0;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int UpdateWidgetColliderEx2(IntPtr L)
        {
            UnityEngine.BoxCollider arg0 = null;
            if (!LuaDLL.lua_isnil(L, 1))
            {
                // The cast to BoxCollider fixes, at compile time, which UpdateWidgetCollider
                // overload is called. A Lua caller must therefore choose UpdateWidgetColliderEx2
                // for a BoxCollider rather than relying on runtime dispatch.
                arg0 = (UnityEngine.BoxCollider)Funcs.GetObj(L, 1);
            }
            else
            {
                arg0 = null;
            }
            bool arg1 = false;
            arg1 = LuaDLL.lua_toboolean(L, 2);
            // Calls the BoxCollider overload with the bool from slot 2.
            NGUITools.UpdateWidgetCollider(arg0, arg1);
            return 0;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int UpdateWidgetColliderEx3(IntPtr L)
        {
            UnityEngine.BoxCollider2D arg0 = null;
            if (!LuaDLL.lua_isnil(L, 1))
            {
                // Ex3 is the BoxCollider2D variant. Passing a 3D BoxCollider here makes the cast
                // fail.
                arg0 = (UnityEngine.BoxCollider2D)Funcs.GetObj(L, 1);
            }
            else
            {
                arg0 = null;
            }
            bool arg1 = false;
            arg1 = LuaDLL.lua_toboolean(L, 2);
            // Calls the BoxCollider2D overload with the bool from slot 2.
            NGUITools.UpdateWidgetCollider(arg0, arg1);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int GetTypeName(IntPtr L)
        {
            UnityEngine.Object arg0 = null;
            if (!LuaDLL.lua_isnil(L, 1))
            {
                // Casting to UnityEngine.Object accepts any engine object, such as components,
                // GameObjects or assets.
                arg0 = (UnityEngine.Object)Funcs.GetObj(L, 1);
            }
            else
            {
                arg0 = null;
            }
            string res = NGUITools.GetTypeName(arg0);
            // The type-name string from NGUITools is pushed as the only result.
            LuaDLL.lua_pushstring(L, res);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int CalculateRaycastDepth(IntPtr L)
        {
            UnityEngine.GameObject arg0 = null;
            if (!LuaDLL.lua_isnil(L, 1))
            {
                // The GameObject whose raycast depth is wanted comes from slot 1.
                arg0 = (UnityEngine.GameObject)Funcs.GetObj(L, 1);
            }
            else
            {
                arg0 = null;
            }
            // The int depth is pushed as a Lua integer.
            int res = NGUITools.CalculateRaycastDepth(arg0);
            LuaDLL.lua_pushinteger(L, res);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int CalculateNextDepth(IntPtr L)
        {
            UnityEngine.GameObject arg0 = null;
            if (!LuaDLL.lua_isnil(L, 1))
            {
                arg0 = (UnityEngine.GameObject)Funcs.GetObj(L, 1);
            }
            else
            {
                arg0 = null;
            }
            // Calls the one-argument CalculateNextDepth, with no bool flag.
            int res = NGUITools.CalculateNextDepth(arg0);
            LuaDLL.lua_pushinteger(L, res);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int CalculateNextDepthEx(IntPtr L)
        {
            UnityEngine.GameObject arg0 = null;
            if (!LuaDLL.lua_isnil(L, 1))
            {
                arg0 = (UnityEngine.GameObject)Funcs.GetObj(L, 1);
            }
            else
            {
                arg0 = null;
            }
            bool arg1 = false;
            // CalculateNextDepthEx adds the bool from slot 2. A missing slot 2 reads as false, so
            // calling it with one argument passes false explicitly rather than using the
            // one-argument overload.
            arg1 = LuaDLL.lua_toboolean(L, 2);
            // Calls the GameObject-and-bool overload of CalculateNextDepth.
            int res = NGUITools.CalculateNextDepth(arg0, arg1);
            LuaDLL.lua_pushinteger(L, res);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int AdjustDepth(IntPtr L)
        {
            UnityEngine.GameObject arg0 = null;
            if (!LuaDLL.lua_isnil(L, 1))
            {
                arg0 = (UnityEngine.GameObject)Funcs.GetObj(L, 1);
            }
            else
            {
                arg0 = null;
            }
            int arg1 = 0;
            // The depth adjustment is read from slot 2 as an integer. Leaving it out passes 0.
            arg1 = LuaDLL.lua_tointeger(L, 2);
            int res = NGUITools.AdjustDepth(arg0, arg1);
            // The value AdjustDepth returns is pushed back as a Lua integer.
            LuaDLL.lua_pushinteger(L, res);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int BringForward(IntPtr L)
        {
            UnityEngine.GameObject arg0 = null;
            if (!LuaDLL.lua_isnil(L, 1))
            {
                arg0 = (UnityEngine.GameObject)Funcs.GetObj(L, 1);
            }
            else
            {
                arg0 = null;
            }
            // This call yields nothing, so the callback returns 0 results.
            NGUITools.BringForward(arg0);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int PushBack(IntPtr L)
        {
            UnityEngine.GameObject arg0 = null;
            if (!LuaDLL.lua_isnil(L, 1))
            {
                arg0 = (UnityEngine.GameObject)Funcs.GetObj(L, 1);
            }
            else
            {
                arg0 = null;
            }
            // Like BringForward, it takes only the GameObject in slot 1 and returns nothing to
            // Lua.
            NGUITools.PushBack(arg0);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int NormalizeDepths(IntPtr L)
        {
            // No stack slots are read, so any arguments Lua passes are ignored.
            NGUITools.NormalizeDepths();
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int NormalizeWidgetDepths(IntPtr L)
        {
            // Takes no arguments and returns no results.
            NGUITools.NormalizeWidgetDepths();
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int NormalizePanelDepths(IntPtr L)
        {
            // Takes no arguments and returns no results.
            NGUITools.NormalizePanelDepths();
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int CreateUI(IntPtr L)
        {
            bool arg0 = false;
            // The bool in slot 1 is the only real argument, so the optional type name sits in slot
            // 2.
            arg0 = LuaDLL.lua_toboolean(L, 1);
            // The returned UIPanel is passed to Lua by the shared wrapping steps below.
            UIPanel res = NGUITools.CreateUI(arg0);
            string resType = (res != null) ? res.GetType().Name : String.Empty;
            if (LuaDLL.lua_isstring(L, 2))
            {
                resType = LuaDLL.lua_tostring(L, 2);
            }
            if (res == null)
            {
                LuaStatic.addGameObject2Lua(L, null, String.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, res, resType);
            }
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int CreateUIEx(IntPtr L)
        {
            bool arg0 = false;
            arg0 = LuaDLL.lua_toboolean(L, 1);
            int arg1 = 0;
            // CreateUIEx adds an int from slot 2, which defaults to 0. The override slot therefore
            // moves to 3.
            arg1 = LuaDLL.lua_tointeger(L, 2);
            // Calls the bool-and-int overload of CreateUI.
            UIPanel res = NGUITools.CreateUI(arg0, arg1);
            string resType = (res != null) ? res.GetType().Name : String.Empty;
            if (LuaDLL.lua_isstring(L, 3))
            {
                resType = LuaDLL.lua_tostring(L, 3);
            }
            if (res == null)
            {
                LuaStatic.addGameObject2Lua(L, null, String.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, res, resType);
            }
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int CreateUIEx2(IntPtr L)
        {
            UnityEngine.Transform arg0 = null;
            if (!LuaDLL.lua_isnil(L, 1))
            {
                // CreateUIEx2 puts a Transform first, which shifts the bool to slot 2, the int to
                // slot 3 and the type-name override to slot 4.
                arg0 = (UnityEngine.Transform)Funcs.GetObj(L, 1);
            }
            else
            {
                arg0 = null;
            }
            bool arg1 = false;
            arg1 = LuaDLL.lua_toboolean(L, 2);
            int arg2 = 0;
            arg2 = LuaDLL.lua_tointeger(L, 3);
            // Calls the Transform, bool and int overload of CreateUI.
            UIPanel res = NGUITools.CreateUI(arg0, arg1, arg2);
            string resType = (res != null) ? res.GetType().Name : String.Empty;
            if (LuaDLL.lua_isstring(L, 4))
            {
                resType = LuaDLL.lua_tostring(L, 4);
            }
            if (res == null)
            {
                LuaStatic.addGameObject2Lua(L, null, String.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, res, resType);
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int SetChildLayer(IntPtr L)
        {
            UnityEngine.Transform arg0 = null;
            if (!LuaDLL.lua_isnil(L, 1))
            {
                arg0 = (UnityEngine.Transform)Funcs.GetObj(L, 1);
            }
            else
            {
                arg0 = null;
            }
            int arg1 = 0;
            // The layer is read as an integer from slot 2 and handed to SetChildLayer together
            // with the Transform from slot 1.
            arg1 = LuaDLL.lua_tointeger(L, 2);
            NGUITools.SetChildLayer(arg0, arg1);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int AddSprite(IntPtr L)
        {
            UnityEngine.GameObject arg0 = null;
            if (!LuaDLL.lua_isnil(L, 1))
            {
                arg0 = (UnityEngine.GameObject)Funcs.GetObj(L, 1);
            }
            else
            {
                arg0 = null;
            }
            UIAtlas arg1 = null;
            if (!LuaDLL.lua_isnil(L, 2))
            {
                // The UIAtlas in slot 2 goes through the same nil-or-cast handling as the
                // GameObject in slot 1. Either one may be null.
                arg1 = (UIAtlas)Funcs.GetObj(L, 2);
            }
            else
            {
                arg1 = null;
            }
            String arg2 = null;
            // The sprite name is a plain Lua string in slot 3. The optional type name for the
            // returned UISprite follows in slot 4.
            arg2 = LuaDLL.lua_tostring(L, 3);
            // The created sprite is pushed through the shared type-name and null handling below.
            UISprite res = NGUITools.AddSprite(arg0, arg1, arg2);
            string resType = (res != null) ? res.GetType().Name : String.Empty;
            if (LuaDLL.lua_isstring(L, 4))
            {
                resType = LuaDLL.lua_tostring(L, 4);
            }
            if (res == null)
            {
                LuaStatic.addGameObject2Lua(L, null, String.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, res, resType);
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int GetRoot(IntPtr L)
        {
            UnityEngine.GameObject arg0 = null;
            if (!LuaDLL.lua_isnil(L, 1))
            {
                arg0 = (UnityEngine.GameObject)Funcs.GetObj(L, 1);
            }
            else
            {
                arg0 = null;
            }
            // The root GameObject is returned to Lua as a wrapped object, or as an empty-named
            // wrapper when null.
            UnityEngine.GameObject res = NGUITools.GetRoot(arg0);
            string resType = (res != null) ? res.GetType().Name : String.Empty;
            if (LuaDLL.lua_isstring(L, 2))
            {
                resType = LuaDLL.lua_tostring(L, 2);
            }
            if (res == null)
            {
                LuaStatic.addGameObject2Lua(L, null, String.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, res, resType);
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int Destroy(IntPtr L)
        {
            UnityEngine.Object arg0 = null;
            if (!LuaDLL.lua_isnil(L, 1))
            {
                // Cast to UnityEngine.Object so that components, GameObjects and assets can all be
                // destroyed.
                arg0 = (UnityEngine.Object)Funcs.GetObj(L, 1);
            }
            else
            {
                arg0 = null;
            }
            NGUITools.Destroy(arg0);
            // After the engine object is handed to NGUITools.Destroy, the raw userdata pointer in
            // slot 1 is passed to LuaStatic.RemoveGameObject. For a nil or non-userdata argument,
            // lua_touserdata gives IntPtr.Zero.
            IntPtr obj = LuaDLL.lua_touserdata(L, 1);
            LuaStatic.RemoveGameObject(obj);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int DestroyImmediate(IntPtr L)
        {
            UnityEngine.Object arg0 = null;
            if (!LuaDLL.lua_isnil(L, 1))
            {
                arg0 = (UnityEngine.Object)Funcs.GetObj(L, 1);
            }
            else
            {
                arg0 = null;
            }
            // Unlike Destroy, this wrapper does not call LuaStatic.RemoveGameObject after
            // destroying.
            NGUITools.DestroyImmediate(arg0);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int Broadcast(IntPtr L)
        {
            String arg0 = null;
            // The message name is read with lua_tostring from slot 1.
            arg0 = LuaDLL.lua_tostring(L, 1);
            NGUITools.Broadcast(arg0);
            return 0;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int BroadcastEx(IntPtr L)
        {
            String arg0 = null;
            arg0 = LuaDLL.lua_tostring(L, 1);
            object arg1 = null;
            if (!LuaDLL.lua_isnil(L, 2))
            {
                // No cast is applied, so whatever object Funcs.GetObj returns for slot 2 is
                // forwarded as the broadcast parameter.
                arg1 = Funcs.GetObj(L, 2);
            }
            else
            {
                arg1 = null;
            }
            NGUITools.Broadcast(arg0, arg1);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int IsChild(IntPtr L)
        {
            UnityEngine.Transform arg0 = null;
            if (!LuaDLL.lua_isnil(L, 1))
            {
                // Both Transforms use the nil-or-cast pattern, so either may reach IsChild as
                // null.
                arg0 = (UnityEngine.Transform)Funcs.GetObj(L, 1);
            }
            else
            {
                arg0 = null;
            }
            UnityEngine.Transform arg1 = null;
            if (!LuaDLL.lua_isnil(L, 2))
            {
                arg1 = (UnityEngine.Transform)Funcs.GetObj(L, 2);
            }
            else
            {
                arg1 = null;
            }
            bool res = NGUITools.IsChild(arg0, arg1);
            // The comparison result becomes a Lua boolean.
            LuaDLL.lua_pushboolean(L, res);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int SetActiveEx(IntPtr L)
        {
            UnityEngine.GameObject arg0 = null;
            if (!LuaDLL.lua_isnil(L, 1))
            {
                // Lua calls the two-argument SetActive under the name SetActiveEx, because
                // Register publishes no plain SetActive key.
                arg0 = (UnityEngine.GameObject)Funcs.GetObj(L, 1);
            }
            else
            {
                arg0 = null;
            }
            bool arg1 = false;
            arg1 = LuaDLL.lua_toboolean(L, 2);
            // Calls SetActive with the GameObject and bool, where a missing slot 2 means false.
            NGUITools.SetActive(arg0, arg1);
            return 0;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int SetActiveEx2(IntPtr L)
        {
            UnityEngine.GameObject arg0 = null;
            if (!LuaDLL.lua_isnil(L, 1))
            {
                arg0 = (UnityEngine.GameObject)Funcs.GetObj(L, 1);
            }
            else
            {
                arg0 = null;
            }
            bool arg1 = false;
            arg1 = LuaDLL.lua_toboolean(L, 2);
            bool arg2 = false;
            // SetActiveEx2 reads a second bool from slot 3. Both bools follow Lua truthiness, so
            // only nil or false is false.
            arg2 = LuaDLL.lua_toboolean(L, 3);
            NGUITools.SetActive(arg0, arg1, arg2);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int SetActiveChildren(IntPtr L)
        {
            UnityEngine.GameObject arg0 = null;
            if (!LuaDLL.lua_isnil(L, 1))
            {
                arg0 = (UnityEngine.GameObject)Funcs.GetObj(L, 1);
            }
            else
            {
                arg0 = null;
            }
            bool arg1 = false;
            arg1 = LuaDLL.lua_toboolean(L, 2);
            // Applies the bool from slot 2 through SetActiveChildren to the GameObject in slot 1.
            NGUITools.SetActiveChildren(arg0, arg1);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int GetActive(IntPtr L)
        {
            UnityEngine.Behaviour arg0 = null;
            if (!LuaDLL.lua_isnil(L, 1))
            {
                // GetActive takes a Behaviour. The cast selects the Behaviour overload, so a
                // GameObject must go through GetActive2 instead.
                arg0 = (UnityEngine.Behaviour)Funcs.GetObj(L, 1);
            }
            else
            {
                arg0 = null;
            }
            bool res = NGUITools.GetActive(arg0);
            LuaDLL.lua_pushboolean(L, res);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int GetActive2(IntPtr L)
        {
            UnityEngine.GameObject arg0 = null;
            if (!LuaDLL.lua_isnil(L, 1))
            {
                // The GameObject overload of NGUITools.GetActive is reached from Lua as
                // GetActive2.
                arg0 = (UnityEngine.GameObject)Funcs.GetObj(L, 1);
            }
            else
            {
                arg0 = null;
            }
            bool res = NGUITools.GetActive(arg0);
            // Pushes the active state as a Lua boolean.
            LuaDLL.lua_pushboolean(L, res);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int SetActiveSelf(IntPtr L)
        {
            UnityEngine.GameObject arg0 = null;
            if (!LuaDLL.lua_isnil(L, 1))
            {
                arg0 = (UnityEngine.GameObject)Funcs.GetObj(L, 1);
            }
            else
            {
                arg0 = null;
            }
            bool arg1 = false;
            arg1 = LuaDLL.lua_toboolean(L, 2);
            // Passes the GameObject and the bool from slot 2 to SetActiveSelf.
            NGUITools.SetActiveSelf(arg0, arg1);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int SetLayer(IntPtr L)
        {
            UnityEngine.GameObject arg0 = null;
            if (!LuaDLL.lua_isnil(L, 1))
            {
                arg0 = (UnityEngine.GameObject)Funcs.GetObj(L, 1);
            }
            else
            {
                arg0 = null;
            }
            int arg1 = 0;
            // Passes the GameObject and the layer int from slot 2 to SetLayer. A missing layer
            // reads as 0.
            arg1 = LuaDLL.lua_tointeger(L, 2);
            NGUITools.SetLayer(arg0, arg1);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int Round(IntPtr L)
        {
            UnityEngine.Vector3 arg0 = new UnityEngine.Vector3();
            UnityEngine.Vector3 arg00 = new UnityEngine.Vector3();
            // The vector in slot 1 is decoded by LuaStatic.ReadVector3FromLua. The copy into arg0
            // only moves the same struct value across.
            arg00 = LuaStatic.ReadVector3FromLua(L, 1);
            arg0 = arg00;
            // The rounded vector is written back with WriteVector3ToLua. The return of 1 assumes
            // that helper pushes a single value.
            UnityEngine.Vector3 res = NGUITools.Round(arg0);
            LuaStatic.WriteVector3ToLua(L, res);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int MakePixelPerfect(IntPtr L)
        {
            UnityEngine.Transform arg0 = null;
            if (!LuaDLL.lua_isnil(L, 1))
            {
                arg0 = (UnityEngine.Transform)Funcs.GetObj(L, 1);
            }
            else
            {
                arg0 = null;
            }
            // Passes the Transform from slot 1, or null for nil, to MakePixelPerfect.
            NGUITools.MakePixelPerfect(arg0);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int Save(IntPtr L)
        {
            String arg0 = null;
            // Slot 1 holds the file name as a Lua string.
            arg0 = LuaDLL.lua_tostring(L, 1);
            byte[] arg1 = null;
            ByteArray arg10 = null;

            // The data slot accepts two forms. A userdata is taken to be a ByteArray wrapper and
            // its bytes field is used. A Lua string or number is taken as raw bytes through
            // lua_tolstring, so Save("f", 42) hands the two bytes of the text "42". Anything else
            // passes null.
            if (LuaDLL.lua_isuserdata(L, 2))
            {
                // The userdata test comes before the string test, so a wrapped ByteArray is never
                // read as text. A userdata of any other type fails this cast.
                arg10 = (ByteArray)Funcs.GetObj(L, 2);
                arg1 = arg10.bytes;
            }
            else if (LuaDLL.lua_isstring(L, 2))
            {
                arg1 = LuaDLL.lua_tolstring(L, 2);
            }
            else
            {
                arg1 = null;
            }
            // The success flag from NGUITools.Save becomes the single Lua boolean result.
            bool res = NGUITools.Save(arg0, arg1);
            LuaDLL.lua_pushboolean(L, res);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int Load(IntPtr L)
        {
            String arg0 = null;
            arg0 = LuaDLL.lua_tostring(L, 1);
            // Slot 1 holds the file name whose contents are loaded.
            byte[] res = NGUITools.Load(arg0);
            if (res != null)
            {
                // Loaded bytes are wrapped in a new ByteArray and labelled "ByteArray", so Lua
                // gets the same wrapper type that Save accepts in slot 2.
                ByteArray byteArray = new ByteArray(res);
                LuaStatic.addGameObject2Lua(L, byteArray, "ByteArray");
            }
            else
            {
                // With no data, an empty-named wrapper is still pushed, keeping the single result.
                LuaStatic.addGameObject2Lua(L, null, String.Empty);
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int ApplyPMA(IntPtr L)
        {
            UnityEngine.Color arg0 = new UnityEngine.Color();
            UnityEngine.Color res;
            string resType;
            if (!LuaDLL.lua_isnil(L, 1))
            {
                // The object in slot 1 is unboxed into a Color. Nil instead gives new Color(),
                // whose four channels are all 0.
                arg0 = (UnityEngine.Color)Funcs.GetObj(L, 1);
            }
            else
            {
                UnityEngine.Color col = new UnityEngine.Color();
                arg0 = col;
            }
            res = NGUITools.ApplyPMA(arg0);
            // Color is a struct and cannot be null, so the default type name is always "Color"
            // unless slot 2 supplies a string.
            resType = res.GetType().Name;
            if (LuaDLL.lua_isstring(L, 2))
            {
                resType = LuaDLL.lua_tostring(L, 2);
            }
            // The result Color is boxed into an object for addGameObject2Lua. Unlike the other
            // wrappers, there is no null branch here.
            LuaStatic.addGameObject2Lua(L, res, resType);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int MarkParentAsChanged(IntPtr L)
        {
            UnityEngine.GameObject arg0 = null;
            if (!LuaDLL.lua_isnil(L, 1))
            {
                arg0 = (UnityEngine.GameObject)Funcs.GetObj(L, 1);
            }
            else
            {
                arg0 = null;
            }
            // Passes the GameObject from slot 1, or null for nil, to MarkParentAsChanged.
            NGUITools.MarkParentAsChanged(arg0);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int GetSides(IntPtr L)
        {
            UnityEngine.Camera arg0 = null;
            if (!LuaDLL.lua_isnil(L, 1))
            {
                // Slot 1 must wrap a Camera, or be nil to pass null.
                arg0 = (UnityEngine.Camera)Funcs.GetObj(L, 1);
            }
            else
            {
                arg0 = null;
            }
            UnityEngine.Vector3[] res = NGUITools.GetSides(arg0);
            int count = 0;
            // An empty table is pushed and each vector is appended to it. One pass with count 1
            // goes like this. Writing the vector gives [table, v]. Pushing 1 gives [table, v, 1].
            // lua_insert(-2) moves the key under the value, giving [table, 1, v]. lua_settable(-3)
            // stores table[1] = v and pops both, leaving only the table. Indices start at 1 to
            // match Lua arrays, and an empty array leaves an empty table.
            LuaDLL.lua_newtable(L);
            foreach (UnityEngine.Vector3 temp in res)
            {
                // The stack steps that follow assume WriteVector3ToLua pushes exactly one value.
                LuaStatic.WriteVector3ToLua(L, temp);
                count++;
                LuaDLL.lua_pushnumber(L, count);
                LuaDLL.lua_insert(L, -2);
                LuaDLL.lua_settable(L, -3);
            }
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int GetSides2(IntPtr L)
        {
            UnityEngine.Camera arg0 = null;
            if (!LuaDLL.lua_isnil(L, 1))
            {
                arg0 = (UnityEngine.Camera)Funcs.GetObj(L, 1);
            }
            else
            {
                arg0 = null;
            }
            float arg1 = 0;
            // GetSides2 adds a float from slot 2, which reads as 0 when absent.
            arg1 = (float)LuaDLL.lua_tonumber(L, 2);
            // Calls the Camera-and-float overload. The table-building loop below matches the one
            // in GetSides.
            UnityEngine.Vector3[] res = NGUITools.GetSides(arg0, arg1);
            int count = 0;
            LuaDLL.lua_newtable(L);
            foreach (UnityEngine.Vector3 temp in res)
            {
                LuaStatic.WriteVector3ToLua(L, temp);
                count++;
                LuaDLL.lua_pushnumber(L, count);
                LuaDLL.lua_insert(L, -2);
                LuaDLL.lua_settable(L, -3);
            }
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int GetSides3(IntPtr L)
        {
            UnityEngine.Camera arg0 = null;
            if (!LuaDLL.lua_isnil(L, 1))
            {
                arg0 = (UnityEngine.Camera)Funcs.GetObj(L, 1);
            }
            else
            {
                arg0 = null;
            }
            UnityEngine.Transform arg1 = null;
            if (!LuaDLL.lua_isnil(L, 2))
            {
                // GetSides3 takes a Transform in slot 2 rather than a float, so it calls a
                // different overload than GetSides2.
                arg1 = (UnityEngine.Transform)Funcs.GetObj(L, 2);
            }
            else
            {
                arg1 = null;
            }
            // Calls the Camera-and-Transform overload of GetSides.
            UnityEngine.Vector3[] res = NGUITools.GetSides(arg0, arg1);
            int count = 0;
            LuaDLL.lua_newtable(L);
            foreach (UnityEngine.Vector3 temp in res)
            {
                LuaStatic.WriteVector3ToLua(L, temp);
                count++;
                LuaDLL.lua_pushnumber(L, count);
                LuaDLL.lua_insert(L, -2);
                LuaDLL.lua_settable(L, -3);
            }
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int GetSides4(IntPtr L)
        {
            UnityEngine.Camera arg0 = null;
            if (!LuaDLL.lua_isnil(L, 1))
            {
                arg0 = (UnityEngine.Camera)Funcs.GetObj(L, 1);
            }
            else
            {
                arg0 = null;
            }
            float arg1 = 0;
            // GetSides4 combines both: the float in slot 2 and the Transform in slot 3.
            arg1 = (float)LuaDLL.lua_tonumber(L, 2);
            UnityEngine.Transform arg2 = null;
            if (!LuaDLL.lua_isnil(L, 3))
            {
                arg2 = (UnityEngine.Transform)Funcs.GetObj(L, 3);
            }
            else
            {
                arg2 = null;
            }
            // Calls the Camera, float and Transform overload of GetSides.
            UnityEngine.Vector3[] res = NGUITools.GetSides(arg0, arg1, arg2);
            int count = 0;
            LuaDLL.lua_newtable(L);
            foreach (UnityEngine.Vector3 temp in res)
            {
                LuaStatic.WriteVector3ToLua(L, temp);
                count++;
                LuaDLL.lua_pushnumber(L, count);
                LuaDLL.lua_insert(L, -2);
                LuaDLL.lua_settable(L, -3);
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int GetWorldCorners(IntPtr L)
        {
            UnityEngine.Camera arg0 = null;
            if (!LuaDLL.lua_isnil(L, 1))
            {
                arg0 = (UnityEngine.Camera)Funcs.GetObj(L, 1);
            }
            else
            {
                arg0 = null;
            }
            // Returns the Camera-only GetWorldCorners result as a 1-based Lua table of vectors,
            // built the same way as in GetSides.
            UnityEngine.Vector3[] res = NGUITools.GetWorldCorners(arg0);
            int count = 0;
            LuaDLL.lua_newtable(L);
            foreach (UnityEngine.Vector3 temp in res)
            {
                LuaStatic.WriteVector3ToLua(L, temp);
                count++;
                LuaDLL.lua_pushnumber(L, count);
                LuaDLL.lua_insert(L, -2);
                LuaDLL.lua_settable(L, -3);
            }
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int GetWorldCorners2(IntPtr L)
        {
            UnityEngine.Camera arg0 = null;
            if (!LuaDLL.lua_isnil(L, 1))
            {
                arg0 = (UnityEngine.Camera)Funcs.GetObj(L, 1);
            }
            else
            {
                arg0 = null;
            }
            float arg1 = 0;
            // The float in slot 2 defaults to 0 when omitted.
            arg1 = (float)LuaDLL.lua_tonumber(L, 2);
            // Calls the Camera-and-float overload of GetWorldCorners.
            UnityEngine.Vector3[] res = NGUITools.GetWorldCorners(arg0, arg1);
            int count = 0;
            LuaDLL.lua_newtable(L);
            foreach (UnityEngine.Vector3 temp in res)
            {
                LuaStatic.WriteVector3ToLua(L, temp);
                count++;
                LuaDLL.lua_pushnumber(L, count);
                LuaDLL.lua_insert(L, -2);
                LuaDLL.lua_settable(L, -3);
            }
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int GetWorldCorners3(IntPtr L)
        {
            UnityEngine.Camera arg0 = null;
            if (!LuaDLL.lua_isnil(L, 1))
            {
                arg0 = (UnityEngine.Camera)Funcs.GetObj(L, 1);
            }
            else
            {
                arg0 = null;
            }
            UnityEngine.Transform arg1 = null;
            if (!LuaDLL.lua_isnil(L, 2))
            {
                // The Transform comes from slot 2 in this variant.
                arg1 = (UnityEngine.Transform)Funcs.GetObj(L, 2);
            }
            else
            {
                arg1 = null;
            }
            // Calls the Camera-and-Transform overload of GetWorldCorners.
            UnityEngine.Vector3[] res = NGUITools.GetWorldCorners(arg0, arg1);
            int count = 0;
            LuaDLL.lua_newtable(L);
            foreach (UnityEngine.Vector3 temp in res)
            {
                LuaStatic.WriteVector3ToLua(L, temp);
                count++;
                LuaDLL.lua_pushnumber(L, count);
                LuaDLL.lua_insert(L, -2);
                LuaDLL.lua_settable(L, -3);
            }
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int GetWorldCorners4(IntPtr L)
        {
            UnityEngine.Camera arg0 = null;
            if (!LuaDLL.lua_isnil(L, 1))
            {
                arg0 = (UnityEngine.Camera)Funcs.GetObj(L, 1);
            }
            else
            {
                arg0 = null;
            }
            float arg1 = 0;
            // This variant reads the float from slot 2 and the Transform from slot 3.
            arg1 = (float)LuaDLL.lua_tonumber(L, 2);
            UnityEngine.Transform arg2 = null;
            if (!LuaDLL.lua_isnil(L, 3))
            {
                arg2 = (UnityEngine.Transform)Funcs.GetObj(L, 3);
            }
            else
            {
                arg2 = null;
            }
            // Calls the Camera, float and Transform overload of GetWorldCorners.
            UnityEngine.Vector3[] res = NGUITools.GetWorldCorners(arg0, arg1, arg2);
            int count = 0;
            LuaDLL.lua_newtable(L);
            foreach (UnityEngine.Vector3 temp in res)
            {
                LuaStatic.WriteVector3ToLua(L, temp);
                count++;
                LuaDLL.lua_pushnumber(L, count);
                LuaDLL.lua_insert(L, -2);
                LuaDLL.lua_settable(L, -3);
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int GetFuncName(IntPtr L)
        {
            object arg0 = null;
            if (!LuaDLL.lua_isnil(L, 1))
            {
                // The target is forwarded as a plain object, with no cast, so any wrapped C# value
                // is accepted.
                arg0 = Funcs.GetObj(L, 1);
            }
            else
            {
                arg0 = null;
            }
            String arg1 = null;
            // The second argument is a Lua string from slot 2.
            arg1 = LuaDLL.lua_tostring(L, 2);
            // The returned name is pushed as a Lua string.
            string res = NGUITools.GetFuncName(arg0, arg1);
            LuaDLL.lua_pushstring(L, res);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        public static int ImmediatelyCreateDrawCalls(IntPtr L)
        {
            UnityEngine.GameObject arg0 = null;
            if (!LuaDLL.lua_isnil(L, 1))
            {
                arg0 = (UnityEngine.GameObject)Funcs.GetObj(L, 1);
            }
            else
            {
                arg0 = null;
            }
            // Passes the GameObject from slot 1 to ImmediatelyCreateDrawCalls and returns nothing
            // to Lua.
            NGUITools.ImmediatelyCreateDrawCalls(arg0);
            return 0;
        }

        /// <summary>
        /// Has no return count of its own. It leaves the stack as it found it: one table goes on,
        /// one copy is consumed by each of setglobal and the final lua_pop.
        /// </summary>
        public static void Register(IntPtr L)
        {

            // Each pushstdcallcfunction/setfield pair below stores one callback in this table
            // under a Lua key. setfield at -2 pops the function and leaves the table on top for
            // the next pair. A Lua name here must match the callback it points to.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, get_soundVolume);
            // Properties appear as separate get_/set_ keys, because the table holds only
            // functions.
            LuaDLL.lua_setfield(L, -2, "get_soundVolume");
            LuaDLL.lua_pushstdcallcfunction(L, set_soundVolume);
            LuaDLL.lua_setfield(L, -2, "set_soundVolume");
            LuaDLL.lua_pushstdcallcfunction(L, get_fileAccess);
            LuaDLL.lua_setfield(L, -2, "get_fileAccess");
            LuaDLL.lua_pushstdcallcfunction(L, get_screenSize);
            LuaDLL.lua_setfield(L, -2, "get_screenSize");
            LuaDLL.lua_pushstdcallcfunction(L, get_clipboard);
            LuaDLL.lua_setfield(L, -2, "get_clipboard");
            LuaDLL.lua_pushstdcallcfunction(L, set_clipboard);
            LuaDLL.lua_setfield(L, -2, "set_clipboard");
            LuaDLL.lua_pushstdcallcfunction(L, get_mGlobalSoundToggle);
            LuaDLL.lua_setfield(L, -2, "get_mGlobalSoundToggle");
            LuaDLL.lua_pushstdcallcfunction(L, set_mGlobalSoundToggle);
            LuaDLL.lua_setfield(L, -2, "set_mGlobalSoundToggle");
            LuaDLL.lua_pushstdcallcfunction(L, PlaySound);
            LuaDLL.lua_setfield(L, -2, "PlaySound");
            LuaDLL.lua_pushstdcallcfunction(L, PlaySoundEx);
            LuaDLL.lua_setfield(L, -2, "PlaySoundEx");
            LuaDLL.lua_pushstdcallcfunction(L, PlaySoundEx2);
            LuaDLL.lua_setfield(L, -2, "PlaySoundEx2");
            LuaDLL.lua_pushstdcallcfunction(L, RandomRange);
            LuaDLL.lua_setfield(L, -2, "RandomRange");
            LuaDLL.lua_pushstdcallcfunction(L, GetHierarchy);
            LuaDLL.lua_setfield(L, -2, "GetHierarchy");
            LuaDLL.lua_pushstdcallcfunction(L, FindCameraForLayer);
            LuaDLL.lua_setfield(L, -2, "FindCameraForLayer");
            LuaDLL.lua_pushstdcallcfunction(L, AddWidgetCollider);
            LuaDLL.lua_setfield(L, -2, "AddWidgetCollider");
            LuaDLL.lua_pushstdcallcfunction(L, AddWidgetColliderEx);
            LuaDLL.lua_setfield(L, -2, "AddWidgetColliderEx");
            LuaDLL.lua_pushstdcallcfunction(L, UpdateWidgetCollider);
            LuaDLL.lua_setfield(L, -2, "UpdateWidgetCollider");
            LuaDLL.lua_pushstdcallcfunction(L, UpdateWidgetColliderEx);
            LuaDLL.lua_setfield(L, -2, "UpdateWidgetColliderEx");
            LuaDLL.lua_pushstdcallcfunction(L, UpdateWidgetColliderEx2);
            LuaDLL.lua_setfield(L, -2, "UpdateWidgetColliderEx2");
            LuaDLL.lua_pushstdcallcfunction(L, UpdateWidgetColliderEx3);
            LuaDLL.lua_setfield(L, -2, "UpdateWidgetColliderEx3");
            LuaDLL.lua_pushstdcallcfunction(L, GetTypeName);
            LuaDLL.lua_setfield(L, -2, "GetTypeName");
            LuaDLL.lua_pushstdcallcfunction(L, CalculateRaycastDepth);
            LuaDLL.lua_setfield(L, -2, "CalculateRaycastDepth");
            LuaDLL.lua_pushstdcallcfunction(L, CalculateNextDepth);
            LuaDLL.lua_setfield(L, -2, "CalculateNextDepth");
            LuaDLL.lua_pushstdcallcfunction(L, CalculateNextDepthEx);
            LuaDLL.lua_setfield(L, -2, "CalculateNextDepthEx");
            LuaDLL.lua_pushstdcallcfunction(L, AdjustDepth);
            LuaDLL.lua_setfield(L, -2, "AdjustDepth");
            LuaDLL.lua_pushstdcallcfunction(L, BringForward);
            LuaDLL.lua_setfield(L, -2, "BringForward");
            LuaDLL.lua_pushstdcallcfunction(L, PushBack);
            LuaDLL.lua_setfield(L, -2, "PushBack");
            LuaDLL.lua_pushstdcallcfunction(L, NormalizeDepths);
            LuaDLL.lua_setfield(L, -2, "NormalizeDepths");
            LuaDLL.lua_pushstdcallcfunction(L, NormalizeWidgetDepths);
            LuaDLL.lua_setfield(L, -2, "NormalizeWidgetDepths");
            LuaDLL.lua_pushstdcallcfunction(L, NormalizePanelDepths);
            LuaDLL.lua_setfield(L, -2, "NormalizePanelDepths");
            LuaDLL.lua_pushstdcallcfunction(L, CreateUI);
            LuaDLL.lua_setfield(L, -2, "CreateUI");
            LuaDLL.lua_pushstdcallcfunction(L, CreateUIEx);
            LuaDLL.lua_setfield(L, -2, "CreateUIEx");
            LuaDLL.lua_pushstdcallcfunction(L, CreateUIEx2);
            LuaDLL.lua_setfield(L, -2, "CreateUIEx2");
            LuaDLL.lua_pushstdcallcfunction(L, SetChildLayer);
            LuaDLL.lua_setfield(L, -2, "SetChildLayer");
            LuaDLL.lua_pushstdcallcfunction(L, AddSprite);
            LuaDLL.lua_setfield(L, -2, "AddSprite");
            LuaDLL.lua_pushstdcallcfunction(L, GetRoot);
            LuaDLL.lua_setfield(L, -2, "GetRoot");
            LuaDLL.lua_pushstdcallcfunction(L, Destroy);
            LuaDLL.lua_setfield(L, -2, "Destroy");
            LuaDLL.lua_pushstdcallcfunction(L, DestroyImmediate);
            LuaDLL.lua_setfield(L, -2, "DestroyImmediate");
            LuaDLL.lua_pushstdcallcfunction(L, Broadcast);
            LuaDLL.lua_setfield(L, -2, "Broadcast");
            LuaDLL.lua_pushstdcallcfunction(L, BroadcastEx);
            LuaDLL.lua_setfield(L, -2, "BroadcastEx");
            LuaDLL.lua_pushstdcallcfunction(L, IsChild);
            LuaDLL.lua_setfield(L, -2, "IsChild");
            LuaDLL.lua_pushstdcallcfunction(L, SetActiveEx);
            LuaDLL.lua_setfield(L, -2, "SetActiveEx");
            LuaDLL.lua_pushstdcallcfunction(L, SetActiveEx2);
            LuaDLL.lua_setfield(L, -2, "SetActiveEx2");
            LuaDLL.lua_pushstdcallcfunction(L, SetActiveChildren);
            LuaDLL.lua_setfield(L, -2, "SetActiveChildren");
            LuaDLL.lua_pushstdcallcfunction(L, GetActive);
            LuaDLL.lua_setfield(L, -2, "GetActive");
            LuaDLL.lua_pushstdcallcfunction(L, GetActive2);
            LuaDLL.lua_setfield(L, -2, "GetActive2");
            LuaDLL.lua_pushstdcallcfunction(L, SetActiveSelf);
            LuaDLL.lua_setfield(L, -2, "SetActiveSelf");
            LuaDLL.lua_pushstdcallcfunction(L, SetLayer);
            LuaDLL.lua_setfield(L, -2, "SetLayer");
            LuaDLL.lua_pushstdcallcfunction(L, Round);
            LuaDLL.lua_setfield(L, -2, "Round");
            LuaDLL.lua_pushstdcallcfunction(L, MakePixelPerfect);
            LuaDLL.lua_setfield(L, -2, "MakePixelPerfect");
            LuaDLL.lua_pushstdcallcfunction(L, Save);
            LuaDLL.lua_setfield(L, -2, "Save");
            LuaDLL.lua_pushstdcallcfunction(L, Load);
            LuaDLL.lua_setfield(L, -2, "Load");
            LuaDLL.lua_pushstdcallcfunction(L, ApplyPMA);
            LuaDLL.lua_setfield(L, -2, "ApplyPMA");
            LuaDLL.lua_pushstdcallcfunction(L, MarkParentAsChanged);
            LuaDLL.lua_setfield(L, -2, "MarkParentAsChanged");
            LuaDLL.lua_pushstdcallcfunction(L, GetSides);
            LuaDLL.lua_setfield(L, -2, "GetSides");
            LuaDLL.lua_pushstdcallcfunction(L, GetSides2);
            LuaDLL.lua_setfield(L, -2, "GetSides2");
            LuaDLL.lua_pushstdcallcfunction(L, GetSides3);
            LuaDLL.lua_setfield(L, -2, "GetSides3");
            LuaDLL.lua_pushstdcallcfunction(L, GetSides4);
            LuaDLL.lua_setfield(L, -2, "GetSides4");
            LuaDLL.lua_pushstdcallcfunction(L, GetWorldCorners);
            LuaDLL.lua_setfield(L, -2, "GetWorldCorners");
            LuaDLL.lua_pushstdcallcfunction(L, GetWorldCorners2);
            LuaDLL.lua_setfield(L, -2, "GetWorldCorners2");
            LuaDLL.lua_pushstdcallcfunction(L, GetWorldCorners3);
            LuaDLL.lua_setfield(L, -2, "GetWorldCorners3");
            LuaDLL.lua_pushstdcallcfunction(L, GetWorldCorners4);
            LuaDLL.lua_setfield(L, -2, "GetWorldCorners4");
            LuaDLL.lua_pushstdcallcfunction(L, GetFuncName);
            LuaDLL.lua_setfield(L, -2, "GetFuncName");
            LuaDLL.lua_pushstdcallcfunction(L, ImmediatelyCreateDrawCalls);
            LuaDLL.lua_setfield(L, -2, "ImmediatelyCreateDrawCalls");
            // The Lua key "unbind" maps to LuaStatic.removeGameObjectFrameCache rather than to an
            // NGUITools member.
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");
            /**顶部拷贝mtxxx (metatable of NGUITools)入栈 */
            LuaDLL.lua_pushvalue(L, -1);
            // setglobal pops the duplicate and stores the function table as global mtNGUITools.
            // The original stays on the stack for the next steps.
            LuaDLL.lua_setglobal(L, "mtNGUITools");
            /*创建一个table, 参考解释
            * http://www.lua.org/manual/5.1/manual.html#lua_newtable
            * 此时顶部有两个值，一个是刚创建的空表(面朝上)，一个是mtxx
            **/
            LuaDLL.lua_newtable(L);
            // Pushes the function table again so it can be stored as __index of the new table.
            // With __index set, lookups on any value that uses mtpNGUITools as its metatable fall
            // through to these callbacks.
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            // Pops the new table into the global mtpNGUITools, which leaves just the function
            // table on the stack.
            LuaDLL.lua_setglobal(L, "mtpNGUITools");

            // Removes the function table. It stays reachable through mtNGUITools.
            LuaDLL.lua_pop(L, 1);
        }

        /***
         * 创建class NGUITools成功后，要做的扫尾工作，主要是关联
         * 他的public static成员，一一映射
         */
        public static void SetMtLink(IntPtr L)
        {
            // Order matters: this global exists only after Register has run, and the stack offsets
            // below assume this table sits at the bottom of the working area.
            LuaDLL.lua_getglobal(L, "mtNGUITools");
            /***创建一张空表 */
            LuaDLL.lua_newtable(L);
            // Names the new table "NGUITools". This is the table later published as the NGUITools
            // global.
            LuaDLL.lua_pushstring(L, "NGUITools");
            LuaDLL.lua_setfield(L, -2, "name");
            /** 关联GameObjectGC方法，当GameObject被Lua GC时执行*/
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
            // The GC handler is set on the same named table. It is stored under the __gc key, so
            // it acts as a finalizer only for values that use this table as their metatable.
            LuaDLL.lua_setfield(L, -2, "__gc");
            // This third table will become the metatable of the named table, once createcstable
            // has filled it.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            // Each pushvalue(-4) copies a different table because the stack grows by one each
            // time. The stack starts as [fn table, named, meta, createcstable]. The first copy is
            // the fn table, the second the named table and the third the metatable. So
            // createcstable(fnTable, named, meta) receives them in that order.
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            // pcall consumes the function and its three arguments and is asked for no results,
            // which leaves [fn table, named, meta].
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // Pops the metatable and attaches it to the named table beneath it.
            LuaDLL.lua_setmetatable(L, -2);
            // Publishes the named table, now carrying its metatable, as the global NGUITools.
            LuaDLL.lua_setglobal(L, "NGUITools");
            // Pops the fn table fetched at the start, so the stack ends where it began.
            LuaDLL.lua_pop(L, 1);
        }
    }
}
