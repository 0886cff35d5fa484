/*
 * Lets Lua scripts read and write the properties of UIRect components and call their methods.
 * Every callback except get_isnil resolves its first Lua argument to a UIRect through
 * Funcs.GetObj, converts any further stack arguments, calls the matching member and pushes the
 * result. Each callback returns how many values it pushed: 1 for getters and value-returning
 * calls, 0 for setters and void calls. Register collects the callbacks into a method table
 * published as the global mtUIRect, plus a proxy mtpUIRect whose __index is that table. SetMtLink
 * must run afterwards, once mtpMonoBehaviour exists, to chain mtUIRect onto it and to build the
 * global UIRect table through the Lua function createcstable.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LuaInterface
{
    /// <summary>
    /// Holds only static members; each callback has the LuaCSFunction shape, taking the Lua state
    /// and returning the count of values it left on the stack.
    /// </summary>
    public class LuaUIRect
    {
        /// <summary>
        /// Same dictionary instance as LuaStatic.objs, since assigning a reference-type field
        /// copies only the reference; get_isnil reads it with the userdata pointer widened to a
        /// 64-bit key.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        /// <summary>
        /// MonoPInvokeCallback marks the static method as callable from native code, which
        /// ahead-of-time compiled platforms need for delegates handed to Lua. Pushes the
        /// component's cachedGameObject wrapped for Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_cachedGameObject(System.IntPtr L)
        {
            // Slot 1 is the Lua-side self; the as-cast turns anything that is not a UIRect into
            // null instead of throwing.
            UIRect self = Funcs.GetObj(L, 1) as UIRect;

            // Guard repeated in every instance callback: report "nullobj call" with a traceback
            // and raise a Lua error rather than dereference null below.
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);

                return 1;
            }

            // UnityEngine.Object overloads ==, so a destroyed GameObject also takes the null
            // branch, which passes an empty type name instead of "GameObject".
            if (self.cachedGameObject == null)
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            else
                LuaStatic.addGameObject2Lua(L, self.cachedGameObject, "GameObject");

            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_cachedTransform(System.IntPtr L)
        {
            UIRect self = Funcs.GetObj(L, 1) as UIRect;

            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);

                return 1;
            }

            // Same null-or-wrap rule as get_cachedGameObject, with the type name "Transform"; a
            // destroyed Transform also counts as null.
            if (self.cachedTransform == null)
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            else
                LuaStatic.addGameObject2Lua(L, self.cachedTransform, "Transform");

            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_anchorCamera(System.IntPtr L)
        {
            UIRect self = Funcs.GetObj(L, 1) as UIRect;

            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);

                return 1;
            }

            // A null or destroyed Camera goes through the empty-name branch; otherwise the camera
            // is tagged "Camera".
            if (self.anchorCamera == null)
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            else
                LuaStatic.addGameObject2Lua(L, self.anchorCamera, "Camera");

            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_isFullyAnchored(System.IntPtr L)
        {
            UIRect self = Funcs.GetObj(L, 1) as UIRect;

            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);

                return 1;
            }

            // Booleans cross directly as Lua booleans, with no wrapper object pushed.
            LuaDLL.lua_pushboolean(L, self.isFullyAnchored);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_isAnchoredHorizontally(System.IntPtr L)
        {
            UIRect self = Funcs.GetObj(L, 1) as UIRect;

            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);

                return 1;
            }

            LuaDLL.lua_pushboolean(L, self.isAnchoredHorizontally);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_isAnchoredVertically(System.IntPtr L)
        {
            UIRect self = Funcs.GetObj(L, 1) as UIRect;

            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);

                return 1;
            }

            LuaDLL.lua_pushboolean(L, self.isAnchoredVertically);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_canBeAnchored(System.IntPtr L)
        {
            UIRect self = Funcs.GetObj(L, 1) as UIRect;

            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);

                return 1;
            }

            LuaDLL.lua_pushboolean(L, self.canBeAnchored);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_parent(System.IntPtr L)
        {
            UIRect self = Funcs.GetObj(L, 1) as UIRect;

            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);

                return 1;
            }

            // parent is tagged "UIRect", the same name this file registers; root below is tagged
            // "UIRoot".
            if (self.parent == null)
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            else
                LuaStatic.addGameObject2Lua(L, self.parent, "UIRect");

            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_root(System.IntPtr L)
        {
            UIRect self = Funcs.GetObj(L, 1) as UIRect;

            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);

                return 1;
            }

            if (self.root == null)
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            else
                LuaStatic.addGameObject2Lua(L, self.root, "UIRoot");

            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_isAnchored(System.IntPtr L)
        {
            UIRect self = Funcs.GetObj(L, 1) as UIRect;

            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);

                return 1;
            }

            LuaDLL.lua_pushboolean(L, self.isAnchored);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_alpha(System.IntPtr L)
        {
            UIRect self = Funcs.GetObj(L, 1) as UIRect;

            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);

                return 1;
            }

            // alpha is a float; lua_pushnumber widens it to a Lua number, so 0.5f arrives as 0.5.
            LuaDLL.lua_pushnumber(L, self.alpha);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_alpha(System.IntPtr L)
        {
            UIRect self = Funcs.GetObj(L, 1) as UIRect;

            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);

                return 1;
            }

            // lua_tonumber yields 0 for a value that is neither a number nor a numeric string, so
            // passing nil or a table sets alpha to 0; the double is narrowed back to float.
            self.alpha = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_localCorners(System.IntPtr L)
        {
            UIRect self = Funcs.GetObj(L, 1) as UIRect;

            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);

                return 1;
            }

            // Next 1-based Lua array index; counts the corners already stored.
            int ___once = 0;

            // The result table sits on top of the stack while the loop fills it.
            LuaDLL.lua_newtable(L);

            foreach (System.Object ___i in self.localCorners)
            {
                // The object-typed foreach boxes each Vector3 and this cast unboxes it; the insert
                // and settable steps below rely on WriteVector3ToLua leaving exactly one value
                // above the table.
                LuaStatic.WriteVector3ToLua(L, (UnityEngine.Vector3)___i);
                ___once++;
                // Stack is table, vector; pushing the index and calling lua_insert(-2) gives
                // table, index, vector, and lua_settable(-3) stores table[index] = vector and pops
                // both. For a four-element array the keys become 1, 2, 3, 4.
                LuaDLL.lua_pushnumber(L, ___once);
                LuaDLL.lua_insert(L, -2);
                LuaDLL.lua_settable(L, -3);
            }

            // Only the table is left above the arguments, so 1 is returned; an empty array yields
            // an empty table.
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_worldCorners(System.IntPtr L)
        {
            UIRect self = Funcs.GetObj(L, 1) as UIRect;

            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);

                return 1;
            }

            int ___once = 0;

            LuaDLL.lua_newtable(L);

            // Same 1-based table build as get_localCorners, over worldCorners.
            foreach (System.Object ___i in self.worldCorners)
            {
                LuaStatic.WriteVector3ToLua(L, (UnityEngine.Vector3)___i);
                ___once++;
                LuaDLL.lua_pushnumber(L, ___once);
                LuaDLL.lua_insert(L, -2);
                LuaDLL.lua_settable(L, -3);
            }

            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_leftAnchor(System.IntPtr L)
        {
            UIRect self = Funcs.GetObj(L, 1) as UIRect;

            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);

                return 1;
            }

            // Each of the four anchor getters applies the null-or-wrap rule with the type name
            // "AnchorPoint".
            if (self.leftAnchor == null)
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            else
                LuaStatic.addGameObject2Lua(L, self.leftAnchor, "AnchorPoint");

            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_leftAnchor(System.IntPtr L)
        {
            UIRect self = Funcs.GetObj(L, 1) as UIRect;

            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);

                return 1;
            }

            // nil in slot 2 clears the anchor; any other value is cast from Funcs.GetObj, so a
            // value that resolves to a different type throws InvalidCastException rather than
            // raising a Lua error.
            if (!LuaDLL.lua_isnil(L, 2))
                self.leftAnchor = (UIRect.AnchorPoint)Funcs.GetObj(L, 2);
            else
                self.leftAnchor = null;
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_rightAnchor(System.IntPtr L)
        {
            UIRect self = Funcs.GetObj(L, 1) as UIRect;

            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);

                return 1;
            }

            if (self.rightAnchor == null)
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            else
                LuaStatic.addGameObject2Lua(L, self.rightAnchor, "AnchorPoint");

            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_rightAnchor(System.IntPtr L)
        {
            UIRect self = Funcs.GetObj(L, 1) as UIRect;

            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);

                return 1;
            }

            // Same nil-clears rule as set_leftAnchor, for the right side.
            if (!LuaDLL.lua_isnil(L, 2))
                self.rightAnchor = (UIRect.AnchorPoint)Funcs.GetObj(L, 2);
            else
                self.rightAnchor = null;
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_bottomAnchor(System.IntPtr L)
        {
            UIRect self = Funcs.GetObj(L, 1) as UIRect;

            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);

                return 1;
            }

            if (self.bottomAnchor == null)
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            else
                LuaStatic.addGameObject2Lua(L, self.bottomAnchor, "AnchorPoint");

            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_bottomAnchor(System.IntPtr L)
        {
            UIRect self = Funcs.GetObj(L, 1) as UIRect;

            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);

                return 1;
            }

            // Same nil-clears rule as set_leftAnchor, for the bottom side.
            if (!LuaDLL.lua_isnil(L, 2))
                self.bottomAnchor = (UIRect.AnchorPoint)Funcs.GetObj(L, 2);
            else
                self.bottomAnchor = null;
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_topAnchor(System.IntPtr L)
        {
            UIRect self = Funcs.GetObj(L, 1) as UIRect;

            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);

                return 1;
            }

            if (self.topAnchor == null)
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            else
                LuaStatic.addGameObject2Lua(L, self.topAnchor, "AnchorPoint");

            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_topAnchor(System.IntPtr L)
        {
            UIRect self = Funcs.GetObj(L, 1) as UIRect;

            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);

                return 1;
            }

            // Same nil-clears rule as set_leftAnchor, for the top side.
            if (!LuaDLL.lua_isnil(L, 2))
                self.topAnchor = (UIRect.AnchorPoint)Funcs.GetObj(L, 2);
            else
                self.topAnchor = null;
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_updateAnchors(System.IntPtr L)
        {
            UIRect self = Funcs.GetObj(L, 1) as UIRect;

            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);

                return 1;
            }

            // The AnchorUpdate enum crosses as its underlying integer, so Lua scripts compare
            // against numeric values.
            LuaDLL.lua_pushinteger(L, (int)self.updateAnchors);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_updateAnchors(System.IntPtr L)
        {
            UIRect self = Funcs.GetObj(L, 1) as UIRect;

            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);

                return 1;
            }

            // No range check: any integer, including one with no named AnchorUpdate member, is
            // stored as is; a non-number reads as 0.
            self.updateAnchors = (UIRect.AnchorUpdate)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_finalAlpha(System.IntPtr L)
        {
            UIRect self = Funcs.GetObj(L, 1) as UIRect;

            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);

                return 1;
            }

            // finalAlpha crosses as a Lua number the same way alpha does.
            LuaDLL.lua_pushnumber(L, self.finalAlpha);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_finalAlpha(System.IntPtr L)
        {
            UIRect self = Funcs.GetObj(L, 1) as UIRect;

            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);

                return 1;
            }

            // As with set_alpha, a non-number argument stores 0.
            self.finalAlpha = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int CalculateFinalAlpha(System.IntPtr L)
        {
            UIRect self = Funcs.GetObj(L, 1) as UIRect;

            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);

                return 1;
            }

            // frameId comes from slot 2 and is 0 when missing or not a number.
            int frameId = 0;
            frameId = LuaDLL.lua_tointeger(L, 2);
            // The float result is pushed as a Lua number, leaving one value to return.
            float ___returnValue = (float)self.CalculateFinalAlpha(frameId);
            LuaDLL.lua_pushnumber(L, ___returnValue);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int Invalidate(System.IntPtr L)
        {
            UIRect self = Funcs.GetObj(L, 1) as UIRect;

            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);

                return 1;
            }

            bool includeChildren = false;
            // lua_toboolean treats only nil and false as false, so omitting the argument means
            // false while 0 counts as true.
            includeChildren = LuaDLL.lua_toboolean(L, 2);
            self.Invalidate(includeChildren);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int GetSides(System.IntPtr L)
        {
            UIRect self = Funcs.GetObj(L, 1) as UIRect;

            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);

                return 1;
            }

            // nil or a missing argument passes a null Transform to GetSides.
            UnityEngine.Transform relativeTo = null;
            if (!LuaDLL.lua_isnil(L, 2))
                relativeTo = (UnityEngine.Transform)Funcs.GetObj(L, 2);
            else
                relativeTo = null;
            UnityEngine.Vector3[] ___returnValue = (UnityEngine.Vector3[])self.GetSides(relativeTo);
            int ___once = 0;

            LuaDLL.lua_newtable(L);

            // Same 1-based table build as get_localCorners, applied to the array that GetSides
            // returns.
            foreach (System.Object ___i in ___returnValue)
            {
                LuaStatic.WriteVector3ToLua(L, (UnityEngine.Vector3)___i);
                ___once++;
                LuaDLL.lua_pushnumber(L, ___once);
                LuaDLL.lua_insert(L, -2);
                LuaDLL.lua_settable(L, -3);
            }

            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int Update(System.IntPtr L)
        {
            UIRect self = Funcs.GetObj(L, 1) as UIRect;

            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);

                return 1;
            }

            // Calls the component's Update directly from Lua, separately from any per-frame call
            // the engine makes.
            self.Update();
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int UpdateAnchors(System.IntPtr L)
        {
            UIRect self = Funcs.GetObj(L, 1) as UIRect;

            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);

                return 1;
            }

            // Takes no arguments beyond self and pushes nothing.
            self.UpdateAnchors();
            return 0;
        }

        /// <summary>
        /// Lua has no overloading, so the three SetAnchor overloads get separate names: SetAnchor
        /// takes a Transform, SetAnchor_2 a GameObject, SetAnchor_3 a GameObject plus four integer
        /// offsets.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int SetAnchor(System.IntPtr L)
        {
            UIRect self = Funcs.GetObj(L, 1) as UIRect;

            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);

                return 1;
            }

            UnityEngine.Transform t = null;
            // nil or a missing argument passes a null Transform to SetAnchor.
            if (!LuaDLL.lua_isnil(L, 2))
                t = (UnityEngine.Transform)Funcs.GetObj(L, 2);
            else
                t = null;
            self.SetAnchor(t);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int SetAnchor_2(System.IntPtr L)
        {
            UIRect self = Funcs.GetObj(L, 1) as UIRect;

            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);

                return 1;
            }

            UnityEngine.GameObject go = null;
            // Slot 2 must resolve to a GameObject or be nil; nil selects the GameObject overload
            // with null.
            if (!LuaDLL.lua_isnil(L, 2))
                go = (UnityEngine.GameObject)Funcs.GetObj(L, 2);
            else
                go = null;
            self.SetAnchor(go);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int SetAnchor_3(System.IntPtr L)
        {
            UIRect self = Funcs.GetObj(L, 1) as UIRect;

            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);

                return 1;
            }

            UnityEngine.GameObject go = null;
            if (!LuaDLL.lua_isnil(L, 2))
                go = (UnityEngine.GameObject)Funcs.GetObj(L, 2);
            else
                go = null;
            // Offsets come from slots 3 to 6 in left, bottom, right, top order, matching the C#
            // parameters, and a missing one becomes 0. For example SetAnchor_3(self, go, 10, 0,
            // -10, 0) passes left 10, bottom 0, right -10, top 0.
            int left = 0;
            left = LuaDLL.lua_tointeger(L, 3);
            int bottom = 0;
            bottom = LuaDLL.lua_tointeger(L, 4);
            int right = 0;
            right = LuaDLL.lua_tointeger(L, 5);
            int top = 0;
            top = LuaDLL.lua_tointeger(L, 6);
            self.SetAnchor(go, left, bottom, right, top);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int ResetAnchors(System.IntPtr L)
        {
            UIRect self = Funcs.GetObj(L, 1) as UIRect;

            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);

                return 1;
            }

            // Takes no arguments beyond self and pushes nothing.
            self.ResetAnchors();
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int SetRect(System.IntPtr L)
        {
            UIRect self = Funcs.GetObj(L, 1) as UIRect;

            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);

                return 1;
            }

            // Slots 2 to 5 give x, y, width and height, and any missing value becomes 0, so
            // SetRect(self, 5, 5) passes 5, 5, 0, 0.
            float x = 0f;
            x = (float)LuaDLL.lua_tonumber(L, 2);
            float y = 0f;
            y = (float)LuaDLL.lua_tonumber(L, 3);
            float width = 0f;
            width = (float)LuaDLL.lua_tonumber(L, 4);
            float height = 0f;
            height = (float)LuaDLL.lua_tonumber(L, 5);
            self.SetRect((float)x, (float)y, (float)width, (float)height);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int ParentHasChanged(System.IntPtr L)
        {
            UIRect self = Funcs.GetObj(L, 1) as UIRect;

            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);

                return 1;
            }

            // Takes no arguments beyond self and pushes nothing.
            self.ParentHasChanged();
            return 0;
        }

        /// <summary>
        /// Unlike the other callbacks this one skips Funcs.GetObj: it takes the raw userdata
        /// pointer from slot 1 and looks it up in objs, answering true for an unknown handle.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_isnil(System.IntPtr L)
        {
            System.IntPtr ptr = LuaDLL.lua_touserdata(L, 1);

            UIRect self = null;
            object obj = null;

            if (objs.TryGetValue(ptr.ToInt64(), out obj))
            {
                // A direct cast, not as: an entry of another type under this key throws
                // InvalidCastException. If UIRect derives from UnityEngine.Object, the == below is
                // the overloaded one and also reports a destroyed component as nil.
                self = (UIRect)obj;
                LuaDLL.lua_pushboolean(L, self == null);
            }
            else
                LuaDLL.lua_pushboolean(L, true);

            return 1;
        }

        /// <summary>
        /// Builds the method table and the proxy, leaving the Lua stack as it found it.
        /// </summary>
        public static void Register(System.IntPtr L)
        {
            // The method table sits at -1; each push and setfield pair below stores one callback
            // under its Lua name and pops it, so the table stays at -1.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, get_cachedGameObject);
            LuaDLL.lua_setfield(L, -2, "get_cachedGameObject");
            LuaDLL.lua_pushstdcallcfunction(L, get_cachedTransform);
            LuaDLL.lua_setfield(L, -2, "get_cachedTransform");
            LuaDLL.lua_pushstdcallcfunction(L, get_anchorCamera);
            LuaDLL.lua_setfield(L, -2, "get_anchorCamera");
            LuaDLL.lua_pushstdcallcfunction(L, get_isFullyAnchored);
            LuaDLL.lua_setfield(L, -2, "get_isFullyAnchored");
            LuaDLL.lua_pushstdcallcfunction(L, get_isAnchoredHorizontally);
            LuaDLL.lua_setfield(L, -2, "get_isAnchoredHorizontally");
            LuaDLL.lua_pushstdcallcfunction(L, get_isAnchoredVertically);
            LuaDLL.lua_setfield(L, -2, "get_isAnchoredVertically");
            LuaDLL.lua_pushstdcallcfunction(L, get_canBeAnchored);
            LuaDLL.lua_setfield(L, -2, "get_canBeAnchored");
            LuaDLL.lua_pushstdcallcfunction(L, get_parent);
            LuaDLL.lua_setfield(L, -2, "get_parent");
            LuaDLL.lua_pushstdcallcfunction(L, get_root);
            LuaDLL.lua_setfield(L, -2, "get_root");
            LuaDLL.lua_pushstdcallcfunction(L, get_isAnchored);
            LuaDLL.lua_setfield(L, -2, "get_isAnchored");
            LuaDLL.lua_pushstdcallcfunction(L, get_alpha);
            LuaDLL.lua_setfield(L, -2, "get_alpha");
            LuaDLL.lua_pushstdcallcfunction(L, set_alpha);
            LuaDLL.lua_setfield(L, -2, "set_alpha");
            LuaDLL.lua_pushstdcallcfunction(L, get_localCorners);
            LuaDLL.lua_setfield(L, -2, "get_localCorners");
            LuaDLL.lua_pushstdcallcfunction(L, get_worldCorners);
            LuaDLL.lua_setfield(L, -2, "get_worldCorners");
            LuaDLL.lua_pushstdcallcfunction(L, get_leftAnchor);
            LuaDLL.lua_setfield(L, -2, "get_leftAnchor");
            LuaDLL.lua_pushstdcallcfunction(L, set_leftAnchor);
            LuaDLL.lua_setfield(L, -2, "set_leftAnchor");
            LuaDLL.lua_pushstdcallcfunction(L, get_rightAnchor);
            LuaDLL.lua_setfield(L, -2, "get_rightAnchor");
            LuaDLL.lua_pushstdcallcfunction(L, set_rightAnchor);
            LuaDLL.lua_setfield(L, -2, "set_rightAnchor");
            LuaDLL.lua_pushstdcallcfunction(L, get_bottomAnchor);
            LuaDLL.lua_setfield(L, -2, "get_bottomAnchor");
            LuaDLL.lua_pushstdcallcfunction(L, set_bottomAnchor);
            LuaDLL.lua_setfield(L, -2, "set_bottomAnchor");
            LuaDLL.lua_pushstdcallcfunction(L, get_topAnchor);
            LuaDLL.lua_setfield(L, -2, "get_topAnchor");
            LuaDLL.lua_pushstdcallcfunction(L, set_topAnchor);
            LuaDLL.lua_setfield(L, -2, "set_topAnchor");
            LuaDLL.lua_pushstdcallcfunction(L, get_updateAnchors);
            LuaDLL.lua_setfield(L, -2, "get_updateAnchors");
            LuaDLL.lua_pushstdcallcfunction(L, set_updateAnchors);
            LuaDLL.lua_setfield(L, -2, "set_updateAnchors");
            LuaDLL.lua_pushstdcallcfunction(L, get_finalAlpha);
            LuaDLL.lua_setfield(L, -2, "get_finalAlpha");
            LuaDLL.lua_pushstdcallcfunction(L, set_finalAlpha);
            LuaDLL.lua_setfield(L, -2, "set_finalAlpha");
            LuaDLL.lua_pushstdcallcfunction(L, CalculateFinalAlpha);
            LuaDLL.lua_setfield(L, -2, "CalculateFinalAlpha");
            LuaDLL.lua_pushstdcallcfunction(L, Invalidate);
            LuaDLL.lua_setfield(L, -2, "Invalidate");
            LuaDLL.lua_pushstdcallcfunction(L, GetSides);
            LuaDLL.lua_setfield(L, -2, "GetSides");
            LuaDLL.lua_pushstdcallcfunction(L, Update);
            LuaDLL.lua_setfield(L, -2, "Update");
            LuaDLL.lua_pushstdcallcfunction(L, UpdateAnchors);
            LuaDLL.lua_setfield(L, -2, "UpdateAnchors");
            LuaDLL.lua_pushstdcallcfunction(L, SetAnchor);
            LuaDLL.lua_setfield(L, -2, "SetAnchor");
            LuaDLL.lua_pushstdcallcfunction(L, SetAnchor_2);
            LuaDLL.lua_setfield(L, -2, "SetAnchor_2");
            LuaDLL.lua_pushstdcallcfunction(L, SetAnchor_3);
            LuaDLL.lua_setfield(L, -2, "SetAnchor_3");
            LuaDLL.lua_pushstdcallcfunction(L, ResetAnchors);
            LuaDLL.lua_setfield(L, -2, "ResetAnchors");
            LuaDLL.lua_pushstdcallcfunction(L, SetRect);
            LuaDLL.lua_setfield(L, -2, "SetRect");
            LuaDLL.lua_pushstdcallcfunction(L, ParentHasChanged);
            LuaDLL.lua_setfield(L, -2, "ParentHasChanged");
            LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            // unbind is backed by LuaStatic.removeGameObjectFrameCache instead of a UIRect
            // callback.
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");

            // Duplicate so that setglobal consumes the copy and the method table stays on the
            // stack for the proxy.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtUIRect");

            // Proxy table: with __index set to the method table, lookups that miss in a value
            // using mtpUIRect as metatable fall through to these callbacks.
            LuaDLL.lua_newtable(L);

            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");

            // Pops the proxy into the global mtpUIRect, leaving the method table on top.
            LuaDLL.lua_setglobal(L, "mtpUIRect");

            // Pops the method table, restoring the stack height from before Register.
            LuaDLL.lua_pop(L, 1);
        }


        /// <summary>
        /// Needs Register to have run and mtpMonoBehaviour to be set already; otherwise the
        /// lua_getglobal calls push nil.
        /// </summary>
        public static void SetMtLink(System.IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtUIRect");
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");

            // Makes mtpMonoBehaviour the metatable of mtUIRect, so a name missing from the UIRect
            // method table is looked up through mtpMonoBehaviour's __index.
            LuaDLL.lua_setmetatable(L, -2);

            // Class table, which receives a name field and GameObjectGC as its __gc handler.
            LuaDLL.lua_newtable(L);

            LuaDLL.lua_pushstring(L, "UIRect");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
            LuaDLL.lua_setfield(L, -2, "__gc");

            // Metatable for the class table, filled in by createcstable before it is attached.
            LuaDLL.lua_newtable(L);

            LuaDLL.lua_getglobal(L, "createcstable");
            // Stack is mtUIRect, class table, metatable, createcstable; as the stack grows each
            // pushvalue(-4) reaches the next slot, copying mtUIRect, the class table and the
            // metatable in that order. The call is therefore createcstable(mtUIRect, classTable,
            // metatable), and no results are kept.
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);

            // Attaches the filled metatable to the class table and pops it.
            LuaDLL.lua_setmetatable(L, -2);
            // Publishes the class table as the global UIRect; when createcstable succeeds, the
            // final pop drops mtUIRect and the stack is back to where it started.
            LuaDLL.lua_setglobal(L, "UIRect");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
