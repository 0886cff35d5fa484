/*
 * Lets Lua scripts read and write the members of a UIWidget and call its methods, through static
 * callbacks that take the Lua state, read arguments from stack slots and push results back. Each
 * instance callback resolves slot 1 to a UIWidget through Funcs.GetObj and raises a Lua error with
 * a traceback when that fails; later slots carry the arguments, and the int returned is the count
 * of values pushed. Register gathers the callbacks into a method table published as the global
 * mtUIWidget, plus a prototype mtpUIWidget whose __index points at it. SetMtLink must run after
 * that, and after the global mtpUIRect exists, to chain the method table onto it and publish the
 * UIWidget global. Lua handles are matched to C# objects through the dictionary shared with
 * LuaStatic.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Object = UnityEngine.Object;
namespace LuaInterface
{
    /// <summary>
    /// Static bridge class with no instances; its methods are handed to Lua as function values by
    /// Register, so their names and signatures must stay as LuaCSFunction expects.
    /// </summary>
    public class LuaUIWidget
    {
        /// <summary>
        /// Holds the same Dictionary instance as LuaStatic.objs, because assigning a reference-type
        /// field copies the reference. Entries added or removed elsewhere in the binding are
        /// therefore visible here, and get_isnil uses it to map a userdata address to the C# object
        /// behind it.
        /// </summary>
        public static readonly Dictionary<long, System.Object> objs = LuaStatic.objs;
        /// <summary>
        /// The MonoPInvokeCallback attribute lets this static method be called from native Lua code
        /// under ahead-of-time compilation. Getter pattern used throughout: slot 1 is the widget,
        /// the property value is pushed, and the return value 1 tells Lua one result is on the
        /// stack.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int get_drawRegion(IntPtr L)
        {
            // Using "as" means a nil argument, a missing slot and an object of another type all
            // become null, so the single check below covers all three cases.
            UIWidget self = Funcs.GetObj(L, 1) as UIWidget;
            if (self == null)
            {
                // The traceback is built before lua_error, so the Lua-side error carries the call
                // stack that led to a call on a missing or wrong-typed object.
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                // Stays consistent with the result count used on the success path, so every path
                // through the method returns a value.
                return 1;
            }
            // The Vector4 is turned into its Lua form by the LuaStatic helper and is not pushed as
            // an object handle, so Lua code receives a value and changing it does not alter the
            // widget.
            LuaStatic.WriteVector4ToLua(L, self.drawRegion);
            return 1;
        }
        /// <summary>
        /// Setter pattern: slot 1 is the widget and slot 2 the new value; returning 0 tells Lua
        /// nothing was pushed.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int set_drawRegion(IntPtr L)
        {
            UIWidget self = Funcs.GetObj(L, 1) as UIWidget;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            Vector4 arg0 = default (Vector4);
            // The default assignment above is overwritten right away; the helper decides how a
            // slot 2 that is not a vector is read.
            arg0 = LuaStatic.ReadVector4FromLua(L, 2);
            self.drawRegion = arg0;
            return 0;
        }
        /// <summary>
        /// Registered with no matching setter, so pivotOffset is read-only from Lua; the same holds
        /// for isVisible, hasVertices, IsLayerChanglable, raycastDepth, the corner, size and center
        /// getters, drawingDimensions, relativeSize, hasBoxCollider, minWidth and minHeight.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int get_pivotOffset(IntPtr L)
        {
            UIWidget self = Funcs.GetObj(L, 1) as UIWidget;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaStatic.WriteVector2ToLua(L, self.pivotOffset);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int get_width(IntPtr L)
        {
            UIWidget self = Funcs.GetObj(L, 1) as UIWidget;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Widths travel to Lua as integers, matching the int property, with no float
            // conversion.
            LuaDLL.lua_pushinteger(L, self.width);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int set_width(IntPtr L)
        {
            UIWidget self = Funcs.GetObj(L, 1) as UIWidget;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Under the Lua C API rule a slot 2 that is not a number, or is missing, reads as 0,
            // so calling the setter with no value sets the width to 0 and does not raise an error.
            self.width = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int get_height(IntPtr L)
        {
            UIWidget self = Funcs.GetObj(L, 1) as UIWidget;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, self.height);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int set_height(IntPtr L)
        {
            UIWidget self = Funcs.GetObj(L, 1) as UIWidget;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Same integer read as set_width: a non-numeric or missing slot 2 sets the height to
            // 0.
            self.height = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int get_color(IntPtr L)
        {
            UIWidget self = Funcs.GetObj(L, 1) as UIWidget;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Color goes to Lua as an object handle tagged "Color", unlike the vector properties,
            // which are written as values; set_color expects the same kind of handle back in slot
            // 2.
            LuaStatic.addGameObject2Lua(L, self.color, "Color");
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int set_color(IntPtr L)
        {
            UIWidget self = Funcs.GetObj(L, 1) as UIWidget;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Passing nil resets the color to default(Color), which is all components 0, so
            // clearing it in Lua also makes it fully transparent.
            if (!LuaDLL.lua_isnil(L, 2))
            {
                // Unboxes whatever object the handle in slot 2 maps to; the cast succeeds only
                // when that object is a Color.
                self.color = (Color)Funcs.GetObj(L, 2);
            }
            else
            {
                self.color = default (Color);
            }
            return 0;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int get_alpha(IntPtr L)
        {
            UIWidget self = Funcs.GetObj(L, 1) as UIWidget;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The float alpha is widened to a Lua number, so it comes back as a double with the
            // float's exact value.
            LuaDLL.lua_pushnumber(L, self.alpha);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int set_alpha(IntPtr L)
        {
            UIWidget self = Funcs.GetObj(L, 1) as UIWidget;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // lua_tonumber gives 0 for a slot that is not a number, so a missing argument sets
            // alpha to 0; the cast to float drops precision beyond single precision, for example
            // 0.1 becomes 0.1f.
            self.alpha = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int get_isVisible(IntPtr L)
        {
            UIWidget self = Funcs.GetObj(L, 1) as UIWidget;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Pushed as a Lua boolean, so Lua code can test the result directly with no number
            // comparison.
            LuaDLL.lua_pushboolean(L, self.isVisible);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int get_hasVertices(IntPtr L)
        {
            UIWidget self = Funcs.GetObj(L, 1) as UIWidget;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, self.hasVertices);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int get_modelGameObject(IntPtr L)
        {
            UIWidget self = Funcs.GetObj(L, 1) as UIWidget;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // modelGameObject is a UnityEngine.Object, so this comparison uses Unity's overloaded
            // equality, which also reports a destroyed GameObject as null; such an object is sent
            // as the empty handle and not as a stale reference.
            if (self.modelGameObject == null)
            {
                // A null object is sent with an empty type name, which is how every object getter
                // in this file reports "no object" to Lua.
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                // The type name "GameObject" tells the LuaStatic helper which Lua type to attach
                // to the handle, and so which methods Lua code can call on it.
                LuaStatic.addGameObject2Lua(L, self.modelGameObject, "GameObject");
            }
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int set_modelGameObject(IntPtr L)
        {
            UIWidget self = Funcs.GetObj(L, 1) as UIWidget;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // A nil argument clears the reference; any other value is looked up through
            // Funcs.GetObj and cast, so it must map to a GameObject.
            if (!LuaDLL.lua_isnil(L, 2))
            {
                self.modelGameObject = (GameObject)Funcs.GetObj(L, 2);
            }
            else
            {
                self.modelGameObject = null;
            }
            return 0;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int get_IsLayerChanglable(IntPtr L)
        {
            UIWidget self = Funcs.GetObj(L, 1) as UIWidget;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Read-only flag; no setter is registered for it in Register.
            LuaDLL.lua_pushboolean(L, self.IsLayerChanglable);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int get_rawPivot(IntPtr L)
        {
            UIWidget self = Funcs.GetObj(L, 1) as UIWidget;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Enums cross into Lua as their underlying integers, so Lua code compares against
            // numeric constants and not names.
            LuaDLL.lua_pushinteger(L, (int)self.rawPivot);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int set_rawPivot(IntPtr L)
        {
            UIWidget self = Funcs.GetObj(L, 1) as UIWidget;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The integer is cast straight to the enum with no range check, so a value such as 99
            // is stored even though no Pivot member has it; a non-numeric slot 2 reads as 0, the
            // enum's first value.
            self.rawPivot = (UIWidget.Pivot)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int get_pivot(IntPtr L)
        {
            UIWidget self = Funcs.GetObj(L, 1) as UIWidget;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Read through the pivot property and not rawPivot, so the value comes from that
            // property's getter; both are exposed separately.
            LuaDLL.lua_pushinteger(L, (int)self.pivot);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int set_pivot(IntPtr L)
        {
            UIWidget self = Funcs.GetObj(L, 1) as UIWidget;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Same unchecked integer-to-enum cast as set_rawPivot, but assigned through the pivot
            // property, so whatever that setter does happens here too.
            self.pivot = (UIWidget.Pivot)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int get_depth(IntPtr L)
        {
            UIWidget self = Funcs.GetObj(L, 1) as UIWidget;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // depth is sent as an integer, and comparison results from FullCompareFunc or
            // PanelCompareFunc come back as integers in the same way.
            LuaDLL.lua_pushinteger(L, self.depth);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int set_depth(IntPtr L)
        {
            UIWidget self = Funcs.GetObj(L, 1) as UIWidget;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // A non-numeric or missing slot 2 sets depth to 0 under the Lua C API conversion rule.
            self.depth = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int get_raycastDepth(IntPtr L)
        {
            UIWidget self = Funcs.GetObj(L, 1) as UIWidget;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Integer result; no setter is registered for raycastDepth.
            LuaDLL.lua_pushinteger(L, self.raycastDepth);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int get_localCorners(IntPtr L)
        {
            UIWidget self = Funcs.GetObj(L, 1) as UIWidget;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Builds a 1-based Lua array from the corner array. Tracing one step: the stack is
            // [table, vec]; pushing 1 gives [table, vec, 1]; lua_insert(-2) moves the key below
            // the value to give [table, 1, vec]; lua_settable(-3) stores table[1] = vec and pops
            // both. With four corners the keys end up as 1 to 4 and only the table is left.
            int __count = 0;
            LuaDLL.lua_newtable(L);
            foreach (var __item in self.localCorners)
            {
                LuaStatic.WriteVector3ToLua(L, __item);
                __count++;
                // The key is pushed after __count is incremented, which is what makes the first
                // key 1 and not 0, in line with Lua array convention.
                LuaDLL.lua_pushnumber(L, __count);
                LuaDLL.lua_insert(L, -2);
                LuaDLL.lua_settable(L, -3);
            }
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int get_localSize(IntPtr L)
        {
            UIWidget self = Funcs.GetObj(L, 1) as UIWidget;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Written as a Vector2 value, so Lua receives a copy of the size.
            LuaStatic.WriteVector2ToLua(L, self.localSize);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int get_localCenter(IntPtr L)
        {
            UIWidget self = Funcs.GetObj(L, 1) as UIWidget;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Same value conversion as the other vector getters, here with three components.
            LuaStatic.WriteVector3ToLua(L, self.localCenter);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int get_worldCorners(IntPtr L)
        {
            UIWidget self = Funcs.GetObj(L, 1) as UIWidget;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Same key-and-value sequence as get_localCorners, applied to the world-space corner
            // array.
            int __count = 0;
            LuaDLL.lua_newtable(L);
            foreach (var __item in self.worldCorners)
            {
                LuaStatic.WriteVector3ToLua(L, __item);
                __count++;
                LuaDLL.lua_pushnumber(L, __count);
                LuaDLL.lua_insert(L, -2);
                LuaDLL.lua_settable(L, -3);
            }
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int get_worldCenter(IntPtr L)
        {
            UIWidget self = Funcs.GetObj(L, 1) as UIWidget;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaStatic.WriteVector3ToLua(L, self.worldCenter);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int get_drawingDimensions(IntPtr L)
        {
            UIWidget self = Funcs.GetObj(L, 1) as UIWidget;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The four components come straight from drawingDimensions, and no setter exists for
            // it.
            LuaStatic.WriteVector4ToLua(L, self.drawingDimensions);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int get_material(IntPtr L)
        {
            UIWidget self = Funcs.GetObj(L, 1) as UIWidget;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Unity's overloaded equality treats a destroyed Material as null here, so Lua gets
            // the empty handle in that case.
            if (self.material == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, self.material, "Material");
            }
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int set_material(IntPtr L)
        {
            UIWidget self = Funcs.GetObj(L, 1) as UIWidget;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (!LuaDLL.lua_isnil(L, 2))
            {
                // Slot 2 must map to a Material; nil clears the widget's material instead.
                self.material = (Material)Funcs.GetObj(L, 2);
            }
            else
            {
                self.material = null;
            }
            return 0;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int get_mainTexture(IntPtr L)
        {
            UIWidget self = Funcs.GetObj(L, 1) as UIWidget;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Same null-to-empty-handle rule as get_material, with "Texture" as the type name when
            // a texture exists.
            if (self.mainTexture == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, self.mainTexture, "Texture");
            }
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int set_mainTexture(IntPtr L)
        {
            UIWidget self = Funcs.GetObj(L, 1) as UIWidget;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (!LuaDLL.lua_isnil(L, 2))
            {
                // A non-nil slot 2 is cast to Texture, so any object that is a Texture or derives
                // from it is accepted.
                self.mainTexture = (Texture)Funcs.GetObj(L, 2);
            }
            else
            {
                self.mainTexture = null;
            }
            return 0;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int get_shader(IntPtr L)
        {
            UIWidget self = Funcs.GetObj(L, 1) as UIWidget;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Shader follows the same get and set pattern as material and mainTexture.
            if (self.shader == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, self.shader, "Shader");
            }
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int set_shader(IntPtr L)
        {
            UIWidget self = Funcs.GetObj(L, 1) as UIWidget;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (!LuaDLL.lua_isnil(L, 2))
            {
                self.shader = (Shader)Funcs.GetObj(L, 2);
            }
            else
            {
                self.shader = null;
            }
            return 0;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int get_relativeSize(IntPtr L)
        {
            UIWidget self = Funcs.GetObj(L, 1) as UIWidget;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Value copy of the relativeSize vector; read-only from Lua.
            LuaStatic.WriteVector2ToLua(L, self.relativeSize);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int get_hasBoxCollider(IntPtr L)
        {
            UIWidget self = Funcs.GetObj(L, 1) as UIWidget;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, self.hasBoxCollider);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int get_minWidth(IntPtr L)
        {
            UIWidget self = Funcs.GetObj(L, 1) as UIWidget;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Integer result; minWidth and minHeight have getters only.
            LuaDLL.lua_pushinteger(L, self.minWidth);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int get_minHeight(IntPtr L)
        {
            UIWidget self = Funcs.GetObj(L, 1) as UIWidget;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, self.minHeight);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int get_border(IntPtr L)
        {
            UIWidget self = Funcs.GetObj(L, 1) as UIWidget;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The border is passed as a four-component value in both directions, the same as
            // drawRegion.
            LuaStatic.WriteVector4ToLua(L, self.border);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int set_border(IntPtr L)
        {
            UIWidget self = Funcs.GetObj(L, 1) as UIWidget;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            Vector4 arg0 = default (Vector4);
            arg0 = LuaStatic.ReadVector4FromLua(L, 2);
            // The vector read from slot 2 replaces the whole border; there is no form that updates
            // a single side.
            self.border = arg0;
            return 0;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int get_autoResizeBoxCollider(IntPtr L)
        {
            UIWidget self = Funcs.GetObj(L, 1) as UIWidget;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, self.autoResizeBoxCollider);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int set_autoResizeBoxCollider(IntPtr L)
        {
            UIWidget self = Funcs.GetObj(L, 1) as UIWidget;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Lua truthiness applies: only nil and false turn the flag off, so passing 0 or an
            // empty string turns it on.
            self.autoResizeBoxCollider = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int get_hideIfOffScreen(IntPtr L)
        {
            UIWidget self = Funcs.GetObj(L, 1) as UIWidget;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, self.hideIfOffScreen);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int set_hideIfOffScreen(IntPtr L)
        {
            UIWidget self = Funcs.GetObj(L, 1) as UIWidget;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // A missing slot 2 reads as nil and so switches hideIfOffScreen off.
            self.hideIfOffScreen = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int get_keepAspectRatio(IntPtr L)
        {
            UIWidget self = Funcs.GetObj(L, 1) as UIWidget;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The aspect-ratio source enum is exposed as its integer value, like the pivot enums.
            LuaDLL.lua_pushinteger(L, (int)self.keepAspectRatio);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int set_keepAspectRatio(IntPtr L)
        {
            UIWidget self = Funcs.GetObj(L, 1) as UIWidget;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Any integer is accepted without checking it against the members of
            // AspectRatioSource.
            self.keepAspectRatio = (UIWidget.AspectRatioSource)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int get_aspectRatio(IntPtr L)
        {
            UIWidget self = Funcs.GetObj(L, 1) as UIWidget;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // aspectRatio is a float, widened to a Lua number.
            LuaDLL.lua_pushnumber(L, self.aspectRatio);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int set_aspectRatio(IntPtr L)
        {
            UIWidget self = Funcs.GetObj(L, 1) as UIWidget;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Narrowed back to float; a non-numeric slot 2 sets the ratio to 0.
            self.aspectRatio = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int get_panel(IntPtr L)
        {
            UIWidget self = Funcs.GetObj(L, 1) as UIWidget;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The panel is sent as a handle tagged "UIPanel", or as the empty handle when none is
            // set.
            if (self.panel == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, self.panel, "UIPanel");
            }
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int set_panel(IntPtr L)
        {
            UIWidget self = Funcs.GetObj(L, 1) as UIWidget;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (!LuaDLL.lua_isnil(L, 2))
            {
                // Slot 2 must map to a UIPanel; nil detaches the widget from its panel reference.
                self.panel = (UIPanel)Funcs.GetObj(L, 2);
            }
            else
            {
                self.panel = null;
            }
            return 0;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int get_geometry(IntPtr L)
        {
            UIWidget self = Funcs.GetObj(L, 1) as UIWidget;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The null test uses whatever equality UIGeometry has; the empty handle is sent when
            // it is null.
            if (self.geometry == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, self.geometry, "UIGeometry");
            }
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int set_geometry(IntPtr L)
        {
            UIWidget self = Funcs.GetObj(L, 1) as UIWidget;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (!LuaDLL.lua_isnil(L, 2))
            {
                // Assigns the geometry object found for slot 2, so the widget then points at that
                // same instance and Lua code may share it between widgets.
                self.geometry = (UIGeometry)Funcs.GetObj(L, 2);
            }
            else
            {
                self.geometry = null;
            }
            return 0;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int get_fillGeometry(IntPtr L)
        {
            UIWidget self = Funcs.GetObj(L, 1) as UIWidget;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Boolean getter and setter pair; the setter follows the same Lua truthiness rule as
            // the other boolean setters.
            LuaDLL.lua_pushboolean(L, self.fillGeometry);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int set_fillGeometry(IntPtr L)
        {
            UIWidget self = Funcs.GetObj(L, 1) as UIWidget;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            self.fillGeometry = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int get_drawCall(IntPtr L)
        {
            UIWidget self = Funcs.GetObj(L, 1) as UIWidget;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Same pattern as the other reference getters, with the "UIDrawCall" type name.
            if (self.drawCall == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, self.drawCall, "UIDrawCall");
            }
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int set_drawCall(IntPtr L)
        {
            UIWidget self = Funcs.GetObj(L, 1) as UIWidget;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (!LuaDLL.lua_isnil(L, 2))
            {
                // A nil slot 2 clears the draw call; any other value must map to a UIDrawCall.
                self.drawCall = (UIDrawCall)Funcs.GetObj(L, 2);
            }
            else
            {
                self.drawCall = null;
            }
            return 0;
        }
        /// <summary>
        /// Method wrappers follow the same self check as the property callbacks and then read the
        /// method's parameters from slot 2 onwards in declaration order: width from slot 2, height
        /// from slot 3, each 0 when not numeric.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int SetDimensions(IntPtr L)
        {
            UIWidget self = Funcs.GetObj(L, 1) as UIWidget;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            int arg0 = 0;
            arg0 = LuaDLL.lua_tointeger(L, 2);
            int arg1 = 0;
            arg1 = LuaDLL.lua_tointeger(L, 3);
            self.SetDimensions(arg0, arg1);
            return 0;
        }
        /// <summary>
        /// Returns the widget's sides as a 1-based Lua array of vectors. Slot 2 is an optional
        /// Transform, so nil is passed through as null to UIWidget.GetSides.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int GetSides(IntPtr L)
        {
            UIWidget self = Funcs.GetObj(L, 1) as UIWidget;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            Transform arg0 = null;
            if (!LuaDLL.lua_isnil(L, 2))
            {
                arg0 = (Transform)Funcs.GetObj(L, 2);
            }
            else
            {
                arg0 = null;
            }
            Vector3[] returnValue = self.GetSides(arg0);
            int __count = 0;
            LuaDLL.lua_newtable(L);
            // Converts the returned array with the same key-and-value stack sequence as
            // get_localCorners; an empty array yields an empty table.
            foreach (var __item in returnValue)
            {
                LuaStatic.WriteVector3ToLua(L, __item);
                __count++;
                LuaDLL.lua_pushnumber(L, __count);
                LuaDLL.lua_insert(L, -2);
                LuaDLL.lua_settable(L, -3);
            }
            return 1;
        }
        /// <summary>
        /// The integer in slot 2 is passed to CalculateFinalAlpha, and the float result is pushed
        /// as a single Lua number.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int CalculateFinalAlpha(IntPtr L)
        {
            UIWidget self = Funcs.GetObj(L, 1) as UIWidget;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            int arg0 = 0;
            arg0 = LuaDLL.lua_tointeger(L, 2);
            float returnValue = self.CalculateFinalAlpha(arg0);
            LuaDLL.lua_pushnumber(L, returnValue);
            return 1;
        }
        /// <summary>
        /// Slot 2 is read with Lua truthiness, so calling Invalidate from Lua with no argument
        /// passes false.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int Invalidate(IntPtr L)
        {
            UIWidget self = Funcs.GetObj(L, 1) as UIWidget;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            bool arg0 = false;
            arg0 = LuaDLL.lua_toboolean(L, 2);
            self.Invalidate(arg0);
            return 0;
        }
        /// <summary>
        /// Same shape as CalculateFinalAlpha: an integer in, one number out.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int CalculateCumulativeAlpha(IntPtr L)
        {
            UIWidget self = Funcs.GetObj(L, 1) as UIWidget;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            int arg0 = 0;
            arg0 = LuaDLL.lua_tointeger(L, 2);
            float returnValue = self.CalculateCumulativeAlpha(arg0);
            LuaDLL.lua_pushnumber(L, returnValue);
            return 1;
        }
        /// <summary>
        /// The four numbers come from slots 2 to 5 in order and are narrowed to float; any missing
        /// or non-numeric slot reads as 0, so SetRect(w, x, y) passes 0 as the last value.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int SetRect(IntPtr L)
        {
            UIWidget self = Funcs.GetObj(L, 1) as UIWidget;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            float arg0 = 0;
            arg0 =  (float)LuaDLL.lua_tonumber(L,2);
            float arg1 = 0;
            arg1 =  (float)LuaDLL.lua_tonumber(L,3);
            float arg2 = 0;
            arg2 =  (float)LuaDLL.lua_tonumber(L,4);
            float arg3 = 0;
            arg3 =  (float)LuaDLL.lua_tonumber(L,5);
            self.SetRect(arg0, arg1, arg2, arg3);
            return 0;
        }
        /// <summary>
        /// No arguments beyond the widget and no results; Lua receives nothing back.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int ResizeCollider(IntPtr L)
        {
            UIWidget self = Funcs.GetObj(L, 1) as UIWidget;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            self.ResizeCollider();
            return 0;
        }
        /// <summary>
        /// Static comparer binding: there is no self, so slots 1 and 2 are the two widgets and no
        /// nullobj check is made; nil in either slot reaches UIWidget.FullCompareFunc as null.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int FullCompareFunc(IntPtr L)
        {
            UIWidget arg0 = null;
            if (!LuaDLL.lua_isnil(L, 1))
            {
                // A non-nil slot is cast straight to UIWidget, so it must map to a widget.
                arg0 = (UIWidget)Funcs.GetObj(L, 1);
            }
            else
            {
                arg0 = null;
            }
            UIWidget arg1 = null;
            if (!LuaDLL.lua_isnil(L, 2))
            {
                arg1 = (UIWidget)Funcs.GetObj(L, 2);
            }
            else
            {
                arg1 = null;
            }
            // The int result is pushed unchanged, so Lua code sorting widgets can test its sign
            // the same way the C# comparer is used.
            int returnValue = UIWidget.FullCompareFunc((UIWidget)arg0, (UIWidget)arg1);
            LuaDLL.lua_pushinteger(L, returnValue);
            return 1;
        }
        /// <summary>
        /// Same argument handling as FullCompareFunc, delegating to UIWidget.PanelCompareFunc.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int PanelCompareFunc(IntPtr L)
        {
            UIWidget arg0 = null;
            if (!LuaDLL.lua_isnil(L, 1))
            {
                arg0 = (UIWidget)Funcs.GetObj(L, 1);
            }
            else
            {
                arg0 = null;
            }
            UIWidget arg1 = null;
            if (!LuaDLL.lua_isnil(L, 2))
            {
                arg1 = (UIWidget)Funcs.GetObj(L, 2);
            }
            else
            {
                arg1 = null;
            }
            int returnValue = UIWidget.PanelCompareFunc((UIWidget)arg0, (UIWidget)arg1);
            LuaDLL.lua_pushinteger(L, returnValue);
            return 1;
        }
        /// <summary>
        /// Computes bounds with no Transform argument. The Bounds struct is sent as an object
        /// handle, and its Lua type name defaults to the struct's runtime name.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int CalculateBounds(IntPtr L)
        {
            UIWidget self = Funcs.GetObj(L, 1) as UIWidget;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            Bounds returnValue = self.CalculateBounds();
            // GetType().Name on a Bounds value gives "Bounds", so that is the type name used
            // unless Lua passes one.
            string luaTypeName = returnValue.GetType().Name;
            // An optional slot 2 string overrides the type name attached to the handle; under the
            // Lua C API lua_isstring is also true for numbers, so a numeric slot 2 is taken as a
            // name as well.
            if (LuaDLL.lua_isstring(L, 2))
            {
                luaTypeName = LuaDLL.lua_tostring(L, 2);
            }
            LuaStatic.addGameObject2Lua(L, returnValue, luaTypeName);
            return 1;
        }
        /// <summary>
        /// The overload of CalculateBounds that takes a Transform, registered under a separate name
        /// because Lua tables cannot hold two functions under one key.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int CalculateBounds_2(IntPtr L)
        {
            UIWidget self = Funcs.GetObj(L, 1) as UIWidget;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            Transform arg0 = null;
            if (!LuaDLL.lua_isnil(L, 2))
            {
                // Slot 2 is the Transform passed to CalculateBounds, or null when nil; because of
                // this the optional type name moves to slot 3.
                arg0 = (Transform)Funcs.GetObj(L, 2);
            }
            else
            {
                arg0 = null;
            }
            Bounds returnValue = self.CalculateBounds(arg0);
            string luaTypeName = returnValue.GetType().Name;
            // Same optional type-name override as CalculateBounds, read from slot 3 here.
            if (LuaDLL.lua_isstring(L, 3))
            {
                luaTypeName = LuaDLL.lua_tostring(L, 3);
            }
            LuaStatic.addGameObject2Lua(L, returnValue, luaTypeName);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int SetDirty(IntPtr L)
        {
            UIWidget self = Funcs.GetObj(L, 1) as UIWidget;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Forwards to the widget with no arguments and returns no results to Lua.
            self.SetDirty();
            return 0;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int MarkAsChanged(IntPtr L)
        {
            UIWidget self = Funcs.GetObj(L, 1) as UIWidget;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Like SetDirty, this is a plain forward with nothing pushed.
            self.MarkAsChanged();
            return 0;
        }
        /// <summary>
        /// Forwards to CreatePanel and returns the resulting panel handle, or the empty handle when
        /// the call yields null.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int CreatePanel(IntPtr L)
        {
            UIWidget self = Funcs.GetObj(L, 1) as UIWidget;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            UIPanel returnValue = self.CreatePanel();
            // The runtime type name is used when a panel exists, so a subclass of UIPanel is
            // tagged with its own name; a null result gets an empty name.
            string luaTypeName = returnValue != null ? returnValue.GetType().Name : string.Empty;
            // As in CalculateBounds, a string in slot 2 overrides the type name; it only matters
            // when a panel was returned.
            if (LuaDLL.lua_isstring(L, 2))
            {
                luaTypeName = LuaDLL.lua_tostring(L, 2);
            }
            // A null result is sent as the empty handle whatever name was chosen above.
            if (returnValue == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, returnValue, luaTypeName);
            }
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int CheckLayer(IntPtr L)
        {
            UIWidget self = Funcs.GetObj(L, 1) as UIWidget;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // No arguments and no results; the effect is whatever CheckLayer does on the widget.
            self.CheckLayer();
            return 0;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int ParentHasChanged(IntPtr L)
        {
            UIWidget self = Funcs.GetObj(L, 1) as UIWidget;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Plain forward with no arguments and no results.
            self.ParentHasChanged();
            return 0;
        }
        /// <summary>
        /// Two booleans from slots 2 and 3 with Lua truthiness, so omitted arguments become false;
        /// the boolean result is pushed.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int UpdateVisibility(IntPtr L)
        {
            UIWidget self = Funcs.GetObj(L, 1) as UIWidget;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            bool arg0 = false;
            arg0 = LuaDLL.lua_toboolean(L, 2);
            bool arg1 = false;
            arg1 = LuaDLL.lua_toboolean(L, 3);
            bool returnValue = self.UpdateVisibility(arg0, arg1);
            LuaDLL.lua_pushboolean(L, returnValue);
            return 1;
        }
        /// <summary>
        /// The integer in slot 2 is passed through, 0 when missing, and the boolean result goes
        /// back to Lua.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int UpdateTransform(IntPtr L)
        {
            UIWidget self = Funcs.GetObj(L, 1) as UIWidget;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            int arg0 = 0;
            arg0 = LuaDLL.lua_tointeger(L, 2);
            bool returnValue = self.UpdateTransform(arg0);
            LuaDLL.lua_pushboolean(L, returnValue);
            return 1;
        }
        /// <summary>
        /// Same argument and result handling as UpdateTransform, calling UpdateGeometry instead.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int UpdateGeometry(IntPtr L)
        {
            UIWidget self = Funcs.GetObj(L, 1) as UIWidget;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            int arg0 = 0;
            arg0 = LuaDLL.lua_tointeger(L, 2);
            bool returnValue = self.UpdateGeometry(arg0);
            LuaDLL.lua_pushboolean(L, returnValue);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int MakePixelPerfect(IntPtr L)
        {
            UIWidget self = Funcs.GetObj(L, 1) as UIWidget;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // No arguments and no results are passed across.
            self.MakePixelPerfect();
            return 0;
        }
        /// <summary>
        /// Reports whether the userdata in slot 1 no longer stands for a live widget, without the
        /// nullobj error the other callbacks raise.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static public int get_isnil(IntPtr L)
        {
            // The userdata's address is the key: ToInt64 turns the pointer into the long used by
            // the shared objs dictionary.
            IntPtr udata = LuaDLL.lua_touserdata(L, 1);
            UIWidget self = null;
            object com = null;
            // An address not present in the dictionary counts as nil, so a handle already unbound
            // or never registered reports true.
            if (objs.TryGetValue(udata.ToInt64(), out com)) {
                self = (UIWidget)com;
                // The comparison uses Unity's overloaded equality, so a widget that was destroyed
                // on the Unity side but is still in the dictionary also reports true.
                LuaDLL.lua_pushboolean(L, self == null);
            }
            else {
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }
        /// <summary>
        /// Builds the Lua method table for UIWidget, publishes it as mtUIWidget and creates the
        /// prototype mtpUIWidget that points at it. The stack is left as it was found; SetMtLink
        /// depends on both globals existing.
        /// </summary>
        public static void Register(IntPtr L)
        {
            // The new table stays at the top of the stack while it is filled, which is why every
            // setfield below targets index -2.
            LuaDLL.lua_newtable(L);
            // Each pair pushes a callback and stores it in the table under its own name; setfield
            // pops the function, so the table returns to the top after every pair.
            LuaDLL.lua_pushstdcallcfunction(L, get_drawRegion);
            LuaDLL.lua_setfield(L, -2, "get_drawRegion");
            LuaDLL.lua_pushstdcallcfunction(L, set_drawRegion);
            LuaDLL.lua_setfield(L, -2, "set_drawRegion");
            LuaDLL.lua_pushstdcallcfunction(L, get_pivotOffset);
            LuaDLL.lua_setfield(L, -2, "get_pivotOffset");
            LuaDLL.lua_pushstdcallcfunction(L, get_width);
            LuaDLL.lua_setfield(L, -2, "get_width");
            LuaDLL.lua_pushstdcallcfunction(L, set_width);
            LuaDLL.lua_setfield(L, -2, "set_width");
            LuaDLL.lua_pushstdcallcfunction(L, get_height);
            LuaDLL.lua_setfield(L, -2, "get_height");
            LuaDLL.lua_pushstdcallcfunction(L, set_height);
            LuaDLL.lua_setfield(L, -2, "set_height");
            LuaDLL.lua_pushstdcallcfunction(L, get_color);
            LuaDLL.lua_setfield(L, -2, "get_color");
            LuaDLL.lua_pushstdcallcfunction(L, set_color);
            LuaDLL.lua_setfield(L, -2, "set_color");
            LuaDLL.lua_pushstdcallcfunction(L, get_alpha);
            LuaDLL.lua_setfield(L, -2, "get_alpha");
            LuaDLL.lua_pushstdcallcfunction(L, set_alpha);
            LuaDLL.lua_setfield(L, -2, "set_alpha");
            LuaDLL.lua_pushstdcallcfunction(L, get_isVisible);
            LuaDLL.lua_setfield(L, -2, "get_isVisible");
            LuaDLL.lua_pushstdcallcfunction(L, get_hasVertices);
            LuaDLL.lua_setfield(L, -2, "get_hasVertices");
            LuaDLL.lua_pushstdcallcfunction(L, get_modelGameObject);
            LuaDLL.lua_setfield(L, -2, "get_modelGameObject");
            LuaDLL.lua_pushstdcallcfunction(L, set_modelGameObject);
            LuaDLL.lua_setfield(L, -2, "set_modelGameObject");
            LuaDLL.lua_pushstdcallcfunction(L, get_IsLayerChanglable);
            LuaDLL.lua_setfield(L, -2, "get_IsLayerChanglable");
            LuaDLL.lua_pushstdcallcfunction(L, get_rawPivot);
            LuaDLL.lua_setfield(L, -2, "get_rawPivot");
            LuaDLL.lua_pushstdcallcfunction(L, set_rawPivot);
            LuaDLL.lua_setfield(L, -2, "set_rawPivot");
            LuaDLL.lua_pushstdcallcfunction(L, get_pivot);
            LuaDLL.lua_setfield(L, -2, "get_pivot");
            LuaDLL.lua_pushstdcallcfunction(L, set_pivot);
            LuaDLL.lua_setfield(L, -2, "set_pivot");
            LuaDLL.lua_pushstdcallcfunction(L, get_depth);
            LuaDLL.lua_setfield(L, -2, "get_depth");
            LuaDLL.lua_pushstdcallcfunction(L, set_depth);
            LuaDLL.lua_setfield(L, -2, "set_depth");
            LuaDLL.lua_pushstdcallcfunction(L, get_raycastDepth);
            LuaDLL.lua_setfield(L, -2, "get_raycastDepth");
            LuaDLL.lua_pushstdcallcfunction(L, get_localCorners);
            LuaDLL.lua_setfield(L, -2, "get_localCorners");
            LuaDLL.lua_pushstdcallcfunction(L, get_localSize);
            LuaDLL.lua_setfield(L, -2, "get_localSize");
            LuaDLL.lua_pushstdcallcfunction(L, get_localCenter);
            LuaDLL.lua_setfield(L, -2, "get_localCenter");
            LuaDLL.lua_pushstdcallcfunction(L, get_worldCorners);
            LuaDLL.lua_setfield(L, -2, "get_worldCorners");
            LuaDLL.lua_pushstdcallcfunction(L, get_worldCenter);
            LuaDLL.lua_setfield(L, -2, "get_worldCenter");
            LuaDLL.lua_pushstdcallcfunction(L, get_drawingDimensions);
            LuaDLL.lua_setfield(L, -2, "get_drawingDimensions");
            LuaDLL.lua_pushstdcallcfunction(L, get_material);
            LuaDLL.lua_setfield(L, -2, "get_material");
            LuaDLL.lua_pushstdcallcfunction(L, set_material);
            LuaDLL.lua_setfield(L, -2, "set_material");
            LuaDLL.lua_pushstdcallcfunction(L, get_mainTexture);
            LuaDLL.lua_setfield(L, -2, "get_mainTexture");
            LuaDLL.lua_pushstdcallcfunction(L, set_mainTexture);
            LuaDLL.lua_setfield(L, -2, "set_mainTexture");
            LuaDLL.lua_pushstdcallcfunction(L, get_shader);
            LuaDLL.lua_setfield(L, -2, "get_shader");
            LuaDLL.lua_pushstdcallcfunction(L, set_shader);
            LuaDLL.lua_setfield(L, -2, "set_shader");
            LuaDLL.lua_pushstdcallcfunction(L, get_relativeSize);
            LuaDLL.lua_setfield(L, -2, "get_relativeSize");
            LuaDLL.lua_pushstdcallcfunction(L, get_hasBoxCollider);
            LuaDLL.lua_setfield(L, -2, "get_hasBoxCollider");
            LuaDLL.lua_pushstdcallcfunction(L, get_minWidth);
            LuaDLL.lua_setfield(L, -2, "get_minWidth");
            LuaDLL.lua_pushstdcallcfunction(L, get_minHeight);
            LuaDLL.lua_setfield(L, -2, "get_minHeight");
            LuaDLL.lua_pushstdcallcfunction(L, get_border);
            LuaDLL.lua_setfield(L, -2, "get_border");
            LuaDLL.lua_pushstdcallcfunction(L, set_border);
            LuaDLL.lua_setfield(L, -2, "set_border");
            LuaDLL.lua_pushstdcallcfunction(L, get_autoResizeBoxCollider);
            LuaDLL.lua_setfield(L, -2, "get_autoResizeBoxCollider");
            LuaDLL.lua_pushstdcallcfunction(L, set_autoResizeBoxCollider);
            LuaDLL.lua_setfield(L, -2, "set_autoResizeBoxCollider");
            LuaDLL.lua_pushstdcallcfunction(L, get_hideIfOffScreen);
            LuaDLL.lua_setfield(L, -2, "get_hideIfOffScreen");
            LuaDLL.lua_pushstdcallcfunction(L, set_hideIfOffScreen);
            LuaDLL.lua_setfield(L, -2, "set_hideIfOffScreen");
            LuaDLL.lua_pushstdcallcfunction(L, get_keepAspectRatio);
            LuaDLL.lua_setfield(L, -2, "get_keepAspectRatio");
            LuaDLL.lua_pushstdcallcfunction(L, set_keepAspectRatio);
            LuaDLL.lua_setfield(L, -2, "set_keepAspectRatio");
            LuaDLL.lua_pushstdcallcfunction(L, get_aspectRatio);
            LuaDLL.lua_setfield(L, -2, "get_aspectRatio");
            LuaDLL.lua_pushstdcallcfunction(L, set_aspectRatio);
            LuaDLL.lua_setfield(L, -2, "set_aspectRatio");
            LuaDLL.lua_pushstdcallcfunction(L, get_panel);
            LuaDLL.lua_setfield(L, -2, "get_panel");
            LuaDLL.lua_pushstdcallcfunction(L, set_panel);
            LuaDLL.lua_setfield(L, -2, "set_panel");
            LuaDLL.lua_pushstdcallcfunction(L, get_geometry);
            LuaDLL.lua_setfield(L, -2, "get_geometry");
            LuaDLL.lua_pushstdcallcfunction(L, set_geometry);
            LuaDLL.lua_setfield(L, -2, "set_geometry");
            LuaDLL.lua_pushstdcallcfunction(L, get_fillGeometry);
            LuaDLL.lua_setfield(L, -2, "get_fillGeometry");
            LuaDLL.lua_pushstdcallcfunction(L, set_fillGeometry);
            LuaDLL.lua_setfield(L, -2, "set_fillGeometry");
            LuaDLL.lua_pushstdcallcfunction(L, get_drawCall);
            LuaDLL.lua_setfield(L, -2, "get_drawCall");
            LuaDLL.lua_pushstdcallcfunction(L, set_drawCall);
            LuaDLL.lua_setfield(L, -2, "set_drawCall");
            LuaDLL.lua_pushstdcallcfunction(L, SetDimensions);
            LuaDLL.lua_setfield(L, -2, "SetDimensions");
            LuaDLL.lua_pushstdcallcfunction(L, GetSides);
            LuaDLL.lua_setfield(L, -2, "GetSides");
            LuaDLL.lua_pushstdcallcfunction(L, CalculateFinalAlpha);
            LuaDLL.lua_setfield(L, -2, "CalculateFinalAlpha");
            LuaDLL.lua_pushstdcallcfunction(L, Invalidate);
            LuaDLL.lua_setfield(L, -2, "Invalidate");
            LuaDLL.lua_pushstdcallcfunction(L, CalculateCumulativeAlpha);
            LuaDLL.lua_setfield(L, -2, "CalculateCumulativeAlpha");
            LuaDLL.lua_pushstdcallcfunction(L, SetRect);
            LuaDLL.lua_setfield(L, -2, "SetRect");
            LuaDLL.lua_pushstdcallcfunction(L, ResizeCollider);
            LuaDLL.lua_setfield(L, -2, "ResizeCollider");
            LuaDLL.lua_pushstdcallcfunction(L, FullCompareFunc);
            LuaDLL.lua_setfield(L, -2, "FullCompareFunc");
            LuaDLL.lua_pushstdcallcfunction(L, PanelCompareFunc);
            LuaDLL.lua_setfield(L, -2, "PanelCompareFunc");
            LuaDLL.lua_pushstdcallcfunction(L, CalculateBounds);
            LuaDLL.lua_setfield(L, -2, "CalculateBounds");
            LuaDLL.lua_pushstdcallcfunction(L, CalculateBounds_2);
            LuaDLL.lua_setfield(L, -2, "CalculateBounds_2");
            LuaDLL.lua_pushstdcallcfunction(L, SetDirty);
            LuaDLL.lua_setfield(L, -2, "SetDirty");
            LuaDLL.lua_pushstdcallcfunction(L, MarkAsChanged);
            LuaDLL.lua_setfield(L, -2, "MarkAsChanged");
            LuaDLL.lua_pushstdcallcfunction(L, CreatePanel);
            LuaDLL.lua_setfield(L, -2, "CreatePanel");
            LuaDLL.lua_pushstdcallcfunction(L, CheckLayer);
            LuaDLL.lua_setfield(L, -2, "CheckLayer");
            LuaDLL.lua_pushstdcallcfunction(L, ParentHasChanged);
            LuaDLL.lua_setfield(L, -2, "ParentHasChanged");
            LuaDLL.lua_pushstdcallcfunction(L, UpdateVisibility);
            LuaDLL.lua_setfield(L, -2, "UpdateVisibility");
            LuaDLL.lua_pushstdcallcfunction(L, UpdateTransform);
            LuaDLL.lua_setfield(L, -2, "UpdateTransform");
            LuaDLL.lua_pushstdcallcfunction(L, UpdateGeometry);
            LuaDLL.lua_setfield(L, -2, "UpdateGeometry");
            LuaDLL.lua_pushstdcallcfunction(L, MakePixelPerfect);
            LuaDLL.lua_setfield(L, -2, "MakePixelPerfect");
            LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            // The unbind entry is shared LuaStatic code, not a UIWidget member; Lua calls it to
            // drop the handle's cached object.
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");
            // The table is copied first because setglobal pops its value: mtUIWidget gets the copy
            // and the original stays for building the prototype.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtUIWidget");
            // Stack trace: [methods] becomes [methods, proto], the push of -2 gives [methods,
            // proto, methods], setfield stores proto.__index = methods, and setglobal pops proto
            // into mtpUIWidget, leaving [methods] for the final pop.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpUIWidget");
            LuaDLL.lua_pop(L, 1);
        }
        /// <summary>
        /// Links UIWidget's method table to UIRect's prototype and creates the global UIWidget
        /// table. It must run after this class's Register and after the global mtpUIRect has been
        /// set; if mtpUIRect is still nil the method table gets no parent to fall back on.
        /// </summary>
        public static void SetMtLink(IntPtr L)
        {
            // Stack [mtUIWidget, mtpUIRect]; setmetatable pops the prototype and makes it the
            // method table's metatable, so a name missing from mtUIWidget is looked up through
            // mtpUIRect.__index.
            LuaDLL.lua_getglobal(L, "mtUIWidget");
            LuaDLL.lua_getglobal(L, "mtpUIRect");
            LuaDLL.lua_setmetatable(L, -2);
            // Creates the table that becomes the UIWidget global, with its name field and a __gc
            // entry that routes to LuaStatic.GameObjectGC.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "UIWidget");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
            LuaDLL.lua_setfield(L, -2, "__gc");
            // Stack now [mt, t1, t2, createcstable]. Each push of -4 reaches one slot deeper as
            // the stack grows, copying mt, t1 and t2 in that order, so createcstable receives them
            // as its three arguments.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            // Three arguments and no results: after the call the stack is back to [mt, t1, t2].
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // Pops t2 and makes it the metatable of t1, the table that is about to become the
            // global.
            LuaDLL.lua_setmetatable(L, -2);
            // setglobal pops t1 into the global UIWidget, and the final pop removes the method
            // table fetched at the start, leaving the stack as it was found.
            LuaDLL.lua_setglobal(L, "UIWidget");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
