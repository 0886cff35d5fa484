/*
 * Exposes a UIPanel's properties and methods to Lua as static callbacks that each receive the Lua
 * state, read their arguments from fixed stack slots, call the matching UIPanel member and push
 * any result. Instance callbacks find the panel at slot 1 through Funcs.GetObj and raise a Lua
 * error when that slot does not resolve to a UIPanel. Static ones (get_nextUnusedDepth, Find,
 * FindEx, FindByLayer, CompareFunc) skip that check and read their own arguments from slot 1
 * onward. Register must run first: it gathers the callbacks into a table published as the global
 * mtUIPanel and wraps it in mtpUIPanel. SetMtLink then reads those globals, chains mtUIPanel to
 * mtpUIRect, and builds the global UIPanel table through the Lua function createcstable.
 */
using System;
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;
using Object = UnityEngine.Object;
namespace LuaInterface
{
    /// <summary>
    /// Holds nothing but static callbacks and the shared object map. Lua reaches the callbacks only
    /// through the table that Register fills, where each one is stored under its own name.
    /// </summary>
    public class LuaUIPanel
    {
        public LuaUIPanel(){}

        /// <summary>
        /// Holds the same dictionary instance as LuaStatic.objs, not a copy, so entries LuaStatic
        /// adds or removes are seen here at once. get_isnil looks up userdata pointers in it, keyed
        /// by the pointer's 64-bit value.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        /// <summary>
        /// This is the getter pattern used throughout: slot 1 holds the object, and the return
        /// value of 1 tells Lua that exactly one result was pushed. The `as` cast turns both a
        /// missing object and an object of another type into null, so both cases take the error
        /// branch.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_showInPanelTool(IntPtr L)
        {
            UIPanel self = Funcs.GetObj(L, 1) as UIPanel;
            if (self == null)
            {
                // traceback records where the bad call came from before lua_error raises the Lua
                // error. In standard Lua, lua_error does not return, so the return below only
                // gives C# a value on every path.
                LuaStatic.traceback(L, @"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, self.showInPanelTool);
            return 1;
        }
        /// <summary>
        /// This is the setter pattern: slot 1 is the panel and slot 2 the new value. Returning 0
        /// tells Lua that nothing was pushed, so the assignment gives no result in Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_showInPanelTool(IntPtr L)
        {
            UIPanel self = Funcs.GetObj(L, 1) as UIPanel;
            if (self == null)
            {
                LuaStatic.traceback(L, @"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // lua_toboolean follows Lua truthiness: only nil and false give false. A value of 0 or
            // an empty string therefore sets the flag to true, and calling with no slot 2 reads
            // nil and clears the flag.
            self.showInPanelTool = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_generateNormals(IntPtr L)
        {
            UIPanel self = Funcs.GetObj(L, 1) as UIPanel;
            if (self == null)
            {
                LuaStatic.traceback(L, @"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, self.generateNormals);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_generateNormals(IntPtr L)
        {
            UIPanel self = Funcs.GetObj(L, 1) as UIPanel;
            if (self == null)
            {
                LuaStatic.traceback(L, @"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Uses the same truthiness rule as set_showInPanelTool; a missing value turns
            // generateNormals off rather than leaving it unchanged.
            self.generateNormals = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_widgetsAreStatic(IntPtr L)
        {
            UIPanel self = Funcs.GetObj(L, 1) as UIPanel;
            if (self == null)
            {
                LuaStatic.traceback(L, @"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, self.widgetsAreStatic);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_widgetsAreStatic(IntPtr L)
        {
            UIPanel self = Funcs.GetObj(L, 1) as UIPanel;
            if (self == null)
            {
                LuaStatic.traceback(L, @"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The flag is overwritten whatever it held before. Passing any non-false, non-nil
            // value marks the panel's widgets as static.
            self.widgetsAreStatic = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_cullWhileDragging(IntPtr L)
        {
            UIPanel self = Funcs.GetObj(L, 1) as UIPanel;
            if (self == null)
            {
                LuaStatic.traceback(L, @"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, self.cullWhileDragging);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_cullWhileDragging(IntPtr L)
        {
            UIPanel self = Funcs.GetObj(L, 1) as UIPanel;
            if (self == null)
            {
                LuaStatic.traceback(L, @"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            self.cullWhileDragging = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_alwaysOnScreen(IntPtr L)
        {
            UIPanel self = Funcs.GetObj(L, 1) as UIPanel;
            if (self == null)
            {
                LuaStatic.traceback(L, @"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, self.alwaysOnScreen);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_alwaysOnScreen(IntPtr L)
        {
            UIPanel self = Funcs.GetObj(L, 1) as UIPanel;
            if (self == null)
            {
                LuaStatic.traceback(L, @"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            self.alwaysOnScreen = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_anchorOffset(IntPtr L)
        {
            UIPanel self = Funcs.GetObj(L, 1) as UIPanel;
            if (self == null)
            {
                LuaStatic.traceback(L, @"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // anchorOffset crosses the boundary as a Lua boolean in both directions, like the
            // other flag properties above.
            LuaDLL.lua_pushboolean(L, self.anchorOffset);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_anchorOffset(IntPtr L)
        {
            UIPanel self = Funcs.GetObj(L, 1) as UIPanel;
            if (self == null)
            {
                LuaStatic.traceback(L, @"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            self.anchorOffset = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_renderQueue(IntPtr L)
        {
            UIPanel self = Funcs.GetObj(L, 1) as UIPanel;
            if (self == null)
            {
                LuaStatic.traceback(L, @"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The enum goes out as its underlying number, so Lua code compares render queue modes
            // as integers, not as names.
            LuaDLL.lua_pushinteger(L, (Int32)(self.renderQueue));
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_renderQueue(IntPtr L)
        {
            UIPanel self = Funcs.GetObj(L, 1) as UIPanel;
            if (self == null)
            {
                LuaStatic.traceback(L, @"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Any integer is cast to the enum without a range check, so a value outside the
            // declared members is stored as it is. A non-number in slot 2 makes lua_tointeger
            // return 0, which becomes the enum's zero value.
            self.renderQueue = (UIPanel.RenderQueue)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_startingRenderQueue(IntPtr L)
        {
            UIPanel self = Funcs.GetObj(L, 1) as UIPanel;
            if (self == null)
            {
                LuaStatic.traceback(L, @"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, self.startingRenderQueue);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_startingRenderQueue(IntPtr L)
        {
            UIPanel self = Funcs.GetObj(L, 1) as UIPanel;
            if (self == null)
            {
                LuaStatic.traceback(L, @"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // This is stored as a plain int. A missing or non-numeric slot 2 gives 0 instead of an
            // error.
            self.startingRenderQueue = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_nextUnusedDepth(IntPtr L)
        {
            // This is a static property. Slot 1 is never read, so Lua may call it with or without
            // a panel and no null check applies.
            LuaDLL.lua_pushinteger(L, UIPanel.nextUnusedDepth);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_canBeAnchored(IntPtr L)
        {
            UIPanel self = Funcs.GetObj(L, 1) as UIPanel;
            if (self == null)
            {
                LuaStatic.traceback(L, @"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // This property is read-only from Lua: Register stores no set_canBeAnchored.
            LuaDLL.lua_pushboolean(L, self.canBeAnchored);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_alpha(IntPtr L)
        {
            UIPanel self = Funcs.GetObj(L, 1) as UIPanel;
            if (self == null)
            {
                LuaStatic.traceback(L, @"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // lua_pushnumber widens the float alpha to a Lua number, so the value Lua sees is the
            // exact float value, for example 0.100000001 rather than 0.1.
            LuaDLL.lua_pushnumber(L, self.alpha);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_alpha(IntPtr L)
        {
            UIPanel self = Funcs.GetObj(L, 1) as UIPanel;
            if (self == null)
            {
                LuaStatic.traceback(L, @"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The Lua number in slot 2 is narrowed to float, and nothing here clamps it. Setting
            // 0.1 and reading it back through get_alpha therefore gives 0.100000001.
            self.alpha = (float)(LuaDLL.lua_tonumber(L, 2));
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_depth(IntPtr L)
        {
            UIPanel self = Funcs.GetObj(L, 1) as UIPanel;
            if (self == null)
            {
                LuaStatic.traceback(L, @"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, self.depth);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_depth(IntPtr L)
        {
            UIPanel self = Funcs.GetObj(L, 1) as UIPanel;
            if (self == null)
            {
                LuaStatic.traceback(L, @"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // A missing or non-numeric slot 2 sets depth to 0 rather than raising an error. Any
            // range rules are left to the UIPanel property.
            self.depth = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_sortingOrder(IntPtr L)
        {
            UIPanel self = Funcs.GetObj(L, 1) as UIPanel;
            if (self == null)
            {
                LuaStatic.traceback(L, @"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, self.sortingOrder);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_sortingOrder(IntPtr L)
        {
            UIPanel self = Funcs.GetObj(L, 1) as UIPanel;
            if (self == null)
            {
                LuaStatic.traceback(L, @"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // This uses the same integer conversion as set_depth, so sortingOrder becomes 0 when
            // slot 2 is not a number.
            self.sortingOrder = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }
        /// <summary>
        /// width and height have getters only. Each float is pushed as a Lua number; Lua code has
        /// to size the panel through SetRect or the clip region.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_width(IntPtr L)
        {
            UIPanel self = Funcs.GetObj(L, 1) as UIPanel;
            if (self == null)
            {
                LuaStatic.traceback(L, @"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, self.width);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_height(IntPtr L)
        {
            UIPanel self = Funcs.GetObj(L, 1) as UIPanel;
            if (self == null)
            {
                LuaStatic.traceback(L, @"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, self.height);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_halfPixelOffset(IntPtr L)
        {
            UIPanel self = Funcs.GetObj(L, 1) as UIPanel;
            if (self == null)
            {
                LuaStatic.traceback(L, @"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, self.halfPixelOffset);
            return 1;
        }
        /// <summary>
        /// usedForUI and halfPixelOffset are read-only flags pushed straight from the panel's
        /// properties.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_usedForUI(IntPtr L)
        {
            UIPanel self = Funcs.GetObj(L, 1) as UIPanel;
            if (self == null)
            {
                LuaStatic.traceback(L, @"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, self.usedForUI);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_drawCallOffset(IntPtr L)
        {
            UIPanel self = Funcs.GetObj(L, 1) as UIPanel;
            if (self == null)
            {
                LuaStatic.traceback(L, @"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // LuaStatic.WriteVector3ToLua produces the vector's Lua form, and the return of 1
            // counts on it leaving one value on the stack.
            LuaStatic.WriteVector3ToLua(L, self.drawCallOffset);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_clipping(IntPtr L)
        {
            UIPanel self = Funcs.GetObj(L, 1) as UIPanel;
            if (self == null)
            {
                LuaStatic.traceback(L, @"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The clipping mode goes out as an integer. set_clipping expects the same numeric form
            // back, so Lua code round-trips the number unchanged.
            LuaDLL.lua_pushinteger(L, (Int32)(self.clipping));
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_clipping(IntPtr L)
        {
            UIPanel self = Funcs.GetObj(L, 1) as UIPanel;
            if (self == null)
            {
                LuaStatic.traceback(L, @"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The integer is cast to UIDrawCall.Clipping without validation. A non-number in slot
            // 2 reads as 0 and selects the enum's zero value.
            self.clipping = (UIDrawCall.Clipping)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_parentPanel(IntPtr L)
        {
            UIPanel self = Funcs.GetObj(L, 1) as UIPanel;
            if (self == null)
            {
                LuaStatic.traceback(L, @"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // A null parent still goes through addGameObject2Lua, with a null object and an empty
            // type name, so Lua always receives one result.
            if(self.parentPanel==null)
            {
                //接口返回值为空
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                // The type name is fixed to UIPanel here instead of coming from the object's
                // runtime type. FindDrawCall and the Find callbacks use the runtime type by
                // default and accept an override.
                LuaStatic.addGameObject2Lua(L, self.parentPanel, "UIPanel");
            }
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_clipCount(IntPtr L)
        {
            UIPanel self = Funcs.GetObj(L, 1) as UIPanel;
            if (self == null)
            {
                LuaStatic.traceback(L, @"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // clipCount, hasClipping and hasCumulativeClipping are read-only; Register stores
            // getters only for them.
            LuaDLL.lua_pushinteger(L, self.clipCount);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_hasClipping(IntPtr L)
        {
            UIPanel self = Funcs.GetObj(L, 1) as UIPanel;
            if (self == null)
            {
                LuaStatic.traceback(L, @"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, self.hasClipping);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_hasCumulativeClipping(IntPtr L)
        {
            UIPanel self = Funcs.GetObj(L, 1) as UIPanel;
            if (self == null)
            {
                LuaStatic.traceback(L, @"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, self.hasCumulativeClipping);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_clipOffset(IntPtr L)
        {
            UIPanel self = Funcs.GetObj(L, 1) as UIPanel;
            if (self == null)
            {
                LuaStatic.traceback(L, @"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaStatic.WriteVector2ToLua(L, self.clipOffset);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_clipOffset(IntPtr L)
        {
            UIPanel self = Funcs.GetObj(L, 1) as UIPanel;
            if (self == null)
            {
                LuaStatic.traceback(L, @"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The default value is overwritten at once, so the Vector2 comes wholly from
            // ReadVector2FromLua on slot 2. clipOffset is assigned as one whole struct.
            UnityEngine.Vector2 v = default(UnityEngine.Vector2);
            v = LuaStatic.ReadVector2FromLua(L, 2);
            self.clipOffset = v;
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_baseClipRegion(IntPtr L)
        {
            UIPanel self = Funcs.GetObj(L, 1) as UIPanel;
            if (self == null)
            {
                LuaStatic.traceback(L, @"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The base clip region is a Vector4 and reaches Lua as one value through
            // WriteVector4ToLua. set_baseClipRegion reads the same form back.
            LuaStatic.WriteVector4ToLua(L, self.baseClipRegion);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_baseClipRegion(IntPtr L)
        {
            UIPanel self = Funcs.GetObj(L, 1) as UIPanel;
            if (self == null)
            {
                LuaStatic.traceback(L, @"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            UnityEngine.Vector4 v = default(UnityEngine.Vector4);
            v = LuaStatic.ReadVector4FromLua(L, 2);
            self.baseClipRegion = v;
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_finalClipRegion(IntPtr L)
        {
            UIPanel self = Funcs.GetObj(L, 1) as UIPanel;
            if (self == null)
            {
                LuaStatic.traceback(L, @"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // finalClipRegion is read-only from Lua. Only baseClipRegion can be assigned, so Lua
            // code changes this value through the base region or the clip offset.
            LuaStatic.WriteVector4ToLua(L, self.finalClipRegion);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_clipSoftness(IntPtr L)
        {
            UIPanel self = Funcs.GetObj(L, 1) as UIPanel;
            if (self == null)
            {
                LuaStatic.traceback(L, @"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaStatic.WriteVector2ToLua(L, self.clipSoftness);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_clipSoftness(IntPtr L)
        {
            UIPanel self = Funcs.GetObj(L, 1) as UIPanel;
            if (self == null)
            {
                LuaStatic.traceback(L, @"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // clipSoftness follows the same Vector2 read-and-assign steps as set_clipOffset.
            UnityEngine.Vector2 v = default(UnityEngine.Vector2);
            v = LuaStatic.ReadVector2FromLua(L, 2);
            self.clipSoftness = v;
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_localCorners(IntPtr L)
        {
            UIPanel self = Funcs.GetObj(L, 1) as UIPanel;
            if (self == null)
            {
                LuaStatic.traceback(L, @"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Builds a 1-based Lua array. With four corners the result is {1=c0, 2=c1, 3=c2,
            // 4=c3}, and i1 counts up to supply each key.
            int i1 = 0; LuaDLL.lua_newtable(L);
            foreach (UnityEngine.Vector3 v in self.localCorners)
            {
                LuaStatic.WriteVector3ToLua(L, v);
                i1++;
                LuaDLL.lua_pushnumber(L, i1);
                // After the vector and then its index are pushed, the stack is [table, vector,
                // index]. lua_insert moves the index below the vector, giving [table, index,
                // vector], so settable at -3 stores table[index] = vector and pops both, leaving
                // only the table.
                LuaDLL.lua_insert(L, -2);
                LuaDLL.lua_settable(L, -3);
            }
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_worldCorners(IntPtr L)
        {
            UIPanel self = Funcs.GetObj(L, 1) as UIPanel;
            if (self == null)
            {
                LuaStatic.traceback(L, @"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            int i1 = 0; LuaDLL.lua_newtable(L);
            // This builds the same 1-based array as get_localCorners, over worldCorners instead.
            foreach (UnityEngine.Vector3 v in self.worldCorners)
            {
                LuaStatic.WriteVector3ToLua(L, v);
                i1++;
                LuaDLL.lua_pushnumber(L, i1);
                LuaDLL.lua_insert(L, -2);
                LuaDLL.lua_settable(L, -3);
            }
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_root(IntPtr L)
        {
            UIPanel self = Funcs.GetObj(L, 1) as UIPanel;
            if (self == null)
            {
                LuaStatic.traceback(L, @"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if(self.root==null)
            {
                //接口返回值为空
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, self.root, "UIRoot");
            }
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int GetSides(IntPtr L)
        {
            UIPanel self = Funcs.GetObj(L, 1) as UIPanel;
            if (self == null)
            {
                LuaStatic.traceback(L, @"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            UnityEngine.Transform relativeTo = null;
            // Lua nil maps to a null Transform, which is passed on to UIPanel.GetSides unchanged.
            if (!LuaDLL.lua_isnil(L, 2))
            {
                // This is a direct cast, unlike the `as` used for slot 1. A non-Transform object
                // in slot 2 raises InvalidCastException instead of becoming null.
                relativeTo = (UnityEngine.Transform)Funcs.GetObj(L, 2);
            }
            else { relativeTo = null; }
            // The array returned by UIPanel.GetSides is copied element by element into a fresh Lua
            // table. An empty array yields an empty table.
            UnityEngine.Vector3[] v = self.GetSides(relativeTo);
            int i1 = 0; LuaDLL.lua_newtable(L);
            foreach (UnityEngine.Vector3 arg_v in v)
            {
                LuaStatic.WriteVector3ToLua(L, arg_v);
                i1++;
                LuaDLL.lua_pushnumber(L, i1);
                LuaDLL.lua_insert(L, -2);
                LuaDLL.lua_settable(L, -3);
            }
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int Invalidate(IntPtr L)
        {
            UIPanel self = Funcs.GetObj(L, 1) as UIPanel;
            if (self == null)
            {
                LuaStatic.traceback(L, @"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            Boolean _includeChildren = false;
            // A missing slot 2 reads as nil, so Invalidate(panel) passes includeChildren = false.
            _includeChildren = LuaDLL.lua_toboolean(L, 2);
            self.Invalidate(_includeChildren);
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int CalculateFinalAlpha(IntPtr L)
        {
            UIPanel self = Funcs.GetObj(L, 1) as UIPanel;
            if (self == null)
            {
                LuaStatic.traceback(L, @"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            int frameID = 0;
            // A missing or non-numeric frame ID reads as 0. The float result is pushed as a Lua
            // number.
            frameID = LuaDLL.lua_tointeger(L, 2);
            Single d = self.CalculateFinalAlpha(frameID);
            LuaDLL.lua_pushnumber(L, d);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int SetRect(IntPtr L)
        {
            UIPanel self = Funcs.GetObj(L, 1) as UIPanel;
            if (self == null)
            {
                LuaStatic.traceback(L, @"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The four numbers come from slots 2 to 5, and any missing one reads as 0. For
            // example, SetRect(panel, 10, 20) calls SetRect(10, 20, 0, 0).
            Single x = 0;
            x = (Single)(LuaDLL.lua_tonumber(L, 2));
            Single y = 0;
            y = (Single)(LuaDLL.lua_tonumber(L, 3));
            Single width = 0;
            width = (Single)(LuaDLL.lua_tonumber(L, 4));
            Single height = 0;
            height = (Single)(LuaDLL.lua_tonumber(L, 5));
            self.SetRect(x, y, width, height);
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int IsVisibleRect(IntPtr L)
        {
            UIPanel self = Funcs.GetObj(L, 1) as UIPanel;
            if (self == null)
            {
                LuaStatic.traceback(L, @"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Each pair of locals ends with the even-numbered one holding the vector read from the
            // Lua stack. _corner0, _corner2, _corner4 and _corner6 hold slots 2, 3, 4 and 5.
            UnityEngine.Vector3 _corner0 = default(UnityEngine.Vector3);
            UnityEngine.Vector3 _corner1 = _corner0;
            _corner1 = LuaStatic.ReadVector3FromLua(L, 2);
            _corner0 = _corner1;
            UnityEngine.Vector3 _corner2 = default(UnityEngine.Vector3);
            UnityEngine.Vector3 _corner3 = _corner2;
            _corner3 = LuaStatic.ReadVector3FromLua(L, 3);
            _corner2 = _corner3;
            UnityEngine.Vector3 _corner4 = default(UnityEngine.Vector3);
            UnityEngine.Vector3 _corner5 = _corner4;
            _corner5 = LuaStatic.ReadVector3FromLua(L, 4);
            _corner4 = _corner5;
            UnityEngine.Vector3 _corner6 = default(UnityEngine.Vector3);
            UnityEngine.Vector3 _corner7 = _corner6;
            _corner7 = LuaStatic.ReadVector3FromLua(L, 5);
            _corner6 = _corner7;
            // Only the even-numbered locals are passed, so the four corners reach IsVisible in
            // slot order 2 to 5. The odd-numbered locals serve only as intermediates.
            Boolean b = self.IsVisible(_corner0, _corner2, _corner4, _corner6);
            LuaDLL.lua_pushboolean(L, b);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int IsVisiblePoint(IntPtr L)
        {
            UIPanel self = Funcs.GetObj(L, 1) as UIPanel;
            if (self == null)
            {
                LuaStatic.traceback(L, @"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            UnityEngine.Vector3 worldPos = default(UnityEngine.Vector3);
            UnityEngine.Vector3 v3 = default(UnityEngine.Vector3);
            // This overload takes a single world position, read as a Vector3 from slot 2.
            v3 = LuaStatic.ReadVector3FromLua(L, 2);
            worldPos = v3;
            Boolean b = self.IsVisible(worldPos);
            LuaDLL.lua_pushboolean(L, b);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int IsVisibleWidget(IntPtr L)
        {
            UIPanel self = Funcs.GetObj(L, 1) as UIPanel;
            if (self == null)
            {
                LuaStatic.traceback(L, @"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            UIWidget w = null;
            // Lua nil becomes a null widget, which goes straight to UIPanel.IsVisible(UIWidget).
            // Any other object goes through the direct cast below and throws if it is not a
            // UIWidget.
            if (!LuaDLL.lua_isnil(L, 2))
            {
                w = (UIWidget)Funcs.GetObj(L, 2);
            }
            else { w = null; }
            Boolean b = self.IsVisible(w);
            LuaDLL.lua_pushboolean(L, b);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int Affects(IntPtr L)
        {
            UIPanel self = Funcs.GetObj(L, 1) as UIPanel;
            if (self == null)
            {
                LuaStatic.traceback(L, @"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            UIWidget w = null;
            if (!LuaDLL.lua_isnil(L, 2))
            {
                w = (UIWidget)Funcs.GetObj(L, 2);
            }
            else { w = null; }
            // The widget follows the same nil-or-cast rule as IsVisibleWidget. The boolean answer
            // from UIPanel.Affects is pushed unchanged.
            Boolean b = self.Affects(w);
            LuaDLL.lua_pushboolean(L, b);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int SetDirty(IntPtr L)
        {
            UIPanel self = Funcs.GetObj(L, 1) as UIPanel;
            if (self == null)
            {
                LuaStatic.traceback(L, @"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Only slot 1 is read. Nothing is pushed, so Lua gets no result.
            self.SetDirty();
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int ParentHasChanged(IntPtr L)
        {
            UIPanel self = Funcs.GetObj(L, 1) as UIPanel;
            if (self == null)
            {
                LuaStatic.traceback(L, @"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Like SetDirty, this takes no arguments beyond the panel and returns nothing to Lua.
            self.ParentHasChanged();
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int SortWidgets(IntPtr L)
        {
            UIPanel self = Funcs.GetObj(L, 1) as UIPanel;
            if (self == null)
            {
                LuaStatic.traceback(L, @"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The sort runs on the panel's own widget list. No arguments beyond the panel are
            // read.
            self.SortWidgets();
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int FindDrawCall(IntPtr L)
        {
            UIPanel self = Funcs.GetObj(L, 1) as UIPanel;
            if (self == null)
            {
                LuaStatic.traceback(L, @"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            UIWidget w = null;
            if (!LuaDLL.lua_isnil(L, 2))
            {
                w = (UIWidget)Funcs.GetObj(L, 2);
            }
            else { w = null; }
            UIDrawCall a = self.FindDrawCall(w);
            // The name handed to addGameObject2Lua defaults to the draw call's runtime type name.
            // It stays empty when no draw call is found.
            String typename = a != null ? a.GetType().Name : string.Empty;
            // An optional slot 3 overrides that name. lua_isstring is also true for numbers, so
            // passing 5 sets the name to "5".
            if(LuaDLL.lua_isstring(L, 3))
            {
                typename = LuaDLL.lua_tostring(L, 3);
            }
            // When no draw call matches, a null object with an empty name is still pushed, so Lua
            // always gets one result.
            if(a==null)
            {
                //接口返回值为空
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, a, typename);
            }
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int AddWidget(IntPtr L)
        {
            UIPanel self = Funcs.GetObj(L, 1) as UIPanel;
            if (self == null)
            {
                LuaStatic.traceback(L, @"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            UIWidget w = null;
            if (!LuaDLL.lua_isnil(L, 2))
            {
                w = (UIWidget)Funcs.GetObj(L, 2);
            }
            else { w = null; }
            // A nil widget is passed to UIPanel.AddWidget as null. Nothing is returned to Lua.
            self.AddWidget(w);
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int RemoveWidget(IntPtr L)
        {
            UIPanel self = Funcs.GetObj(L, 1) as UIPanel;
            if (self == null)
            {
                LuaStatic.traceback(L, @"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            UIWidget w = null;
            if (!LuaDLL.lua_isnil(L, 2))
            {
                w = (UIWidget)Funcs.GetObj(L, 2);
            }
            else { w = null; }
            // Uses the same nil-to-null rule as AddWidget, and the panel's RemoveWidget decides
            // what removal means.
            self.RemoveWidget(w);
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int Refresh(IntPtr L)
        {
            UIPanel self = Funcs.GetObj(L, 1) as UIPanel;
            if (self == null)
            {
                LuaStatic.traceback(L, @"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // This refresh is triggered directly from Lua and takes no further arguments.
            self.Refresh();
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int CalculateConstrainOffset(IntPtr L)
        {
            UIPanel self = Funcs.GetObj(L, 1) as UIPanel;
            if (self == null)
            {
                LuaStatic.traceback(L, @"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            UnityEngine.Vector2 min = default(UnityEngine.Vector2);
            UnityEngine.Vector2 v2 = default(UnityEngine.Vector2);
            // min comes from slot 2 and max from slot 3, each read as a Vector2.
            v2 = LuaStatic.ReadVector2FromLua(L, 2);
            min = v2;
            UnityEngine.Vector2 max = default(UnityEngine.Vector2);
            UnityEngine.Vector2 v3 = default(UnityEngine.Vector2);
            v3 = LuaStatic.ReadVector2FromLua(L, 3);
            max = v3;
            UnityEngine.Vector3 a = self.CalculateConstrainOffset(min, max);
            // The Vector3 offset from CalculateConstrainOffset is pushed as the single result.
            LuaStatic.WriteVector3ToLua(L, a);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int ConstrainTargetToBounds(IntPtr L)
        {
            UIPanel self = Funcs.GetObj(L, 1) as UIPanel;
            if (self == null)
            {
                LuaStatic.traceback(L, @"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            UnityEngine.Transform target = null;
            if (!LuaDLL.lua_isnil(L, 2))
            {
                target = (UnityEngine.Transform)Funcs.GetObj(L, 2);
            }
            else { target = null; }
            Boolean immediate = false;
            // A missing slot 3 reads as nil, so immediate is false.
            immediate = LuaDLL.lua_toboolean(L, 3);
            // A nil target reaches ConstrainTargetToBounds as null, and its boolean result is
            // pushed to Lua.
            Boolean b = self.ConstrainTargetToBounds(target, immediate);
            LuaDLL.lua_pushboolean(L, b);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int Find(IntPtr L)
        {
            // This is a static lookup with no panel in slot 1. The Transform to search from is the
            // first argument, and nil is passed on as null.
            UnityEngine.Transform trans = null;
            if (!LuaDLL.lua_isnil(L, 1))
            {
                trans = (UnityEngine.Transform)Funcs.GetObj(L, 1);
            }
            else { trans = null; }
            // This calls the one-argument UIPanel.Find overload. FindEx and FindByLayer call the
            // two- and three-argument overloads, since each Lua name can hold only one callback.
            UIPanel a = UIPanel.Find(trans);
            String typename = a != null ? a.GetType().Name : string.Empty;
            // An optional slot 2 overrides the type name handed to addGameObject2Lua. A number
            // there also counts as a string.
            if(LuaDLL.lua_isstring(L, 2))
            {
                typename = LuaDLL.lua_tostring(L, 2);
            }
            if(a==null)
            {
                //接口返回值为空
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, a, typename);
            }
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int FindEx(IntPtr L)
        {
            UnityEngine.Transform trans = null;
            if (!LuaDLL.lua_isnil(L, 1))
            {
                trans = (UnityEngine.Transform)Funcs.GetObj(L, 1);
            }
            else { trans = null; }
            Boolean createIfMissing = false;
            // createIfMissing reads Lua truthiness from slot 2. The optional type name then moves
            // to slot 3.
            createIfMissing = LuaDLL.lua_toboolean(L, 2);
            UIPanel a = UIPanel.Find(trans, createIfMissing);
            String typename = a != null ? a.GetType().Name : string.Empty;
            if(LuaDLL.lua_isstring(L, 3))
            {
                typename = LuaDLL.lua_tostring(L, 3);
            }
            if(a==null)
            {
                //接口返回值为空
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, a, typename);
            }
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int FindByLayer(IntPtr L)
        {
            UnityEngine.Transform trans = null;
            if (!LuaDLL.lua_isnil(L, 1))
            {
                trans = (UnityEngine.Transform)Funcs.GetObj(L, 1);
            }
            else { trans = null; }
            Boolean createIfMissing = false;
            createIfMissing = LuaDLL.lua_toboolean(L, 2);
            Int32 layer = 0;
            // The layer comes from slot 3, and the optional type name shifts to slot 4. A missing
            // layer reads as 0.
            layer = LuaDLL.lua_tointeger(L, 3);
            UIPanel a = UIPanel.Find(trans, createIfMissing, layer);
            String typename = a != null ? a.GetType().Name : string.Empty;
            if(LuaDLL.lua_isstring(L, 4))
            {
                typename = LuaDLL.lua_tostring(L, 4);
            }
            if(a==null)
            {
                //接口返回值为空
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, a, typename);
            }
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int GetViewSize(IntPtr L)
        {
            UIPanel self = Funcs.GetObj(L, 1) as UIPanel;
            if (self == null)
            {
                LuaStatic.traceback(L, @"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The Vector2 from GetViewSize is pushed as one value through WriteVector2ToLua.
            UnityEngine.Vector2 result = self.GetViewSize();
            LuaStatic.WriteVector2ToLua(L, result);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int CompareFunc(IntPtr L)
        {
            // Either side may be nil and is then passed to UIPanel.CompareFunc as null. Non-nil
            // values are cast directly to UIPanel.
            UIPanel left = null;
            if (!LuaDLL.lua_isnil(L, 1))
            {
                left = (UIPanel)Funcs.GetObj(L, 1);
            }
            else { left = null; }
            UIPanel right = null;
            if (!LuaDLL.lua_isnil(L, 2))
            {
                right = (UIPanel)Funcs.GetObj(L, 2);
            }
            else { right = null; }
            // The integer comparison result is pushed as it is, so Lua code can read its sign as
            // the ordering.
            Int32 i = UIPanel.CompareFunc(left, right);
            LuaDLL.lua_pushinteger(L, i);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_isnil(IntPtr L)
        {
            // The raw userdata pointer from slot 1 is the lookup key. Funcs.GetObj is not used, so
            // this check does not raise the nullobj error.
            IntPtr p = LuaDLL.lua_touserdata(L, 1);
            UIPanel self=null;
            object o = null;
            // A pointer with no entry in the shared map means the Lua value no longer refers to a
            // live object, so the else branch reports true.
            if(objs.TryGetValue(p.ToInt64(), out o))
            {
                // An entry that is not a UIPanel makes this cast throw. A stored UIPanel is then
                // compared with null, which decides the pushed flag.
                self = (UIPanel)o;
                LuaDLL.lua_pushboolean(L, self ==null);
            }
            else
            {
                LuaDLL.lua_pushboolean(L,true );
            }
            return 1;
        }
        public static void Register(IntPtr L)
        {
            // The method table stays at the top of the stack while each callback is pushed and
            // stored under its name. lua_setfield at -2 pops the function, so the table is back on
            // top after every pair.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, get_showInPanelTool);
            LuaDLL.lua_setfield(L, -2, "get_showInPanelTool");
            LuaDLL.lua_pushstdcallcfunction(L, set_showInPanelTool);
            LuaDLL.lua_setfield(L, -2, "set_showInPanelTool");
            LuaDLL.lua_pushstdcallcfunction(L, get_generateNormals);
            LuaDLL.lua_setfield(L, -2, "get_generateNormals");
            LuaDLL.lua_pushstdcallcfunction(L, set_generateNormals);
            LuaDLL.lua_setfield(L, -2, "set_generateNormals");
            LuaDLL.lua_pushstdcallcfunction(L, get_widgetsAreStatic);
            LuaDLL.lua_setfield(L, -2, "get_widgetsAreStatic");
            LuaDLL.lua_pushstdcallcfunction(L, set_widgetsAreStatic);
            LuaDLL.lua_setfield(L, -2, "set_widgetsAreStatic");
            LuaDLL.lua_pushstdcallcfunction(L, get_cullWhileDragging);
            LuaDLL.lua_setfield(L, -2, "get_cullWhileDragging");
            LuaDLL.lua_pushstdcallcfunction(L, set_cullWhileDragging);
            LuaDLL.lua_setfield(L, -2, "set_cullWhileDragging");
            LuaDLL.lua_pushstdcallcfunction(L, get_alwaysOnScreen);
            LuaDLL.lua_setfield(L, -2, "get_alwaysOnScreen");
            LuaDLL.lua_pushstdcallcfunction(L, set_alwaysOnScreen);
            LuaDLL.lua_setfield(L, -2, "set_alwaysOnScreen");
            LuaDLL.lua_pushstdcallcfunction(L, get_anchorOffset);
            LuaDLL.lua_setfield(L, -2, "get_anchorOffset");
            LuaDLL.lua_pushstdcallcfunction(L, set_anchorOffset);
            LuaDLL.lua_setfield(L, -2, "set_anchorOffset");
            LuaDLL.lua_pushstdcallcfunction(L, get_renderQueue);
            LuaDLL.lua_setfield(L, -2, "get_renderQueue");
            LuaDLL.lua_pushstdcallcfunction(L, set_renderQueue);
            LuaDLL.lua_setfield(L, -2, "set_renderQueue");
            LuaDLL.lua_pushstdcallcfunction(L, get_startingRenderQueue);
            LuaDLL.lua_setfield(L, -2, "get_startingRenderQueue");
            LuaDLL.lua_pushstdcallcfunction(L, set_startingRenderQueue);
            LuaDLL.lua_setfield(L, -2, "set_startingRenderQueue");
            LuaDLL.lua_pushstdcallcfunction(L, get_nextUnusedDepth);
            LuaDLL.lua_setfield(L, -2, "get_nextUnusedDepth");
            LuaDLL.lua_pushstdcallcfunction(L, get_canBeAnchored);
            LuaDLL.lua_setfield(L, -2, "get_canBeAnchored");
            LuaDLL.lua_pushstdcallcfunction(L, get_alpha);
            LuaDLL.lua_setfield(L, -2, "get_alpha");
            LuaDLL.lua_pushstdcallcfunction(L, set_alpha);
            LuaDLL.lua_setfield(L, -2, "set_alpha");
            LuaDLL.lua_pushstdcallcfunction(L, get_depth);
            LuaDLL.lua_setfield(L, -2, "get_depth");
            LuaDLL.lua_pushstdcallcfunction(L, set_depth);
            LuaDLL.lua_setfield(L, -2, "set_depth");
            LuaDLL.lua_pushstdcallcfunction(L, get_sortingOrder);
            LuaDLL.lua_setfield(L, -2, "get_sortingOrder");
            LuaDLL.lua_pushstdcallcfunction(L, set_sortingOrder);
            LuaDLL.lua_setfield(L, -2, "set_sortingOrder");
            LuaDLL.lua_pushstdcallcfunction(L, get_width);
            LuaDLL.lua_setfield(L, -2, "get_width");
            LuaDLL.lua_pushstdcallcfunction(L, get_height);
            LuaDLL.lua_setfield(L, -2, "get_height");
            LuaDLL.lua_pushstdcallcfunction(L, get_halfPixelOffset);
            LuaDLL.lua_setfield(L, -2, "get_halfPixelOffset");
            LuaDLL.lua_pushstdcallcfunction(L, get_usedForUI);
            LuaDLL.lua_setfield(L, -2, "get_usedForUI");
            LuaDLL.lua_pushstdcallcfunction(L, get_drawCallOffset);
            LuaDLL.lua_setfield(L, -2, "get_drawCallOffset");
            LuaDLL.lua_pushstdcallcfunction(L, get_clipping);
            LuaDLL.lua_setfield(L, -2, "get_clipping");
            LuaDLL.lua_pushstdcallcfunction(L, set_clipping);
            LuaDLL.lua_setfield(L, -2, "set_clipping");
            LuaDLL.lua_pushstdcallcfunction(L, get_parentPanel);
            LuaDLL.lua_setfield(L, -2, "get_parentPanel");
            LuaDLL.lua_pushstdcallcfunction(L, get_clipCount);
            LuaDLL.lua_setfield(L, -2, "get_clipCount");
            LuaDLL.lua_pushstdcallcfunction(L, get_hasClipping);
            LuaDLL.lua_setfield(L, -2, "get_hasClipping");
            LuaDLL.lua_pushstdcallcfunction(L, get_hasCumulativeClipping);
            LuaDLL.lua_setfield(L, -2, "get_hasCumulativeClipping");
            LuaDLL.lua_pushstdcallcfunction(L, get_clipOffset);
            LuaDLL.lua_setfield(L, -2, "get_clipOffset");
            LuaDLL.lua_pushstdcallcfunction(L, set_clipOffset);
            LuaDLL.lua_setfield(L, -2, "set_clipOffset");
            LuaDLL.lua_pushstdcallcfunction(L, get_baseClipRegion);
            LuaDLL.lua_setfield(L, -2, "get_baseClipRegion");
            LuaDLL.lua_pushstdcallcfunction(L, set_baseClipRegion);
            LuaDLL.lua_setfield(L, -2, "set_baseClipRegion");
            LuaDLL.lua_pushstdcallcfunction(L, get_finalClipRegion);
            LuaDLL.lua_setfield(L, -2, "get_finalClipRegion");
            LuaDLL.lua_pushstdcallcfunction(L, get_clipSoftness);
            LuaDLL.lua_setfield(L, -2, "get_clipSoftness");
            LuaDLL.lua_pushstdcallcfunction(L, set_clipSoftness);
            LuaDLL.lua_setfield(L, -2, "set_clipSoftness");
            LuaDLL.lua_pushstdcallcfunction(L, get_localCorners);
            LuaDLL.lua_setfield(L, -2, "get_localCorners");
            LuaDLL.lua_pushstdcallcfunction(L, get_worldCorners);
            LuaDLL.lua_setfield(L, -2, "get_worldCorners");
            LuaDLL.lua_pushstdcallcfunction(L, get_root);
            LuaDLL.lua_setfield(L, -2, "get_root");
            LuaDLL.lua_pushstdcallcfunction(L, GetSides);
            LuaDLL.lua_setfield(L, -2, "GetSides");
            LuaDLL.lua_pushstdcallcfunction(L, Invalidate);
            LuaDLL.lua_setfield(L, -2, "Invalidate");
            LuaDLL.lua_pushstdcallcfunction(L, CalculateFinalAlpha);
            LuaDLL.lua_setfield(L, -2, "CalculateFinalAlpha");
            LuaDLL.lua_pushstdcallcfunction(L, SetRect);
            LuaDLL.lua_setfield(L, -2, "SetRect");
            LuaDLL.lua_pushstdcallcfunction(L, IsVisibleRect);
            LuaDLL.lua_setfield(L, -2, "IsVisibleRect");
            LuaDLL.lua_pushstdcallcfunction(L, IsVisiblePoint);
            LuaDLL.lua_setfield(L, -2, "IsVisiblePoint");
            LuaDLL.lua_pushstdcallcfunction(L, IsVisibleWidget);
            LuaDLL.lua_setfield(L, -2, "IsVisibleWidget");
            LuaDLL.lua_pushstdcallcfunction(L, Affects);
            LuaDLL.lua_setfield(L, -2, "Affects");
            LuaDLL.lua_pushstdcallcfunction(L, SetDirty);
            LuaDLL.lua_setfield(L, -2, "SetDirty");
            LuaDLL.lua_pushstdcallcfunction(L, ParentHasChanged);
            LuaDLL.lua_setfield(L, -2, "ParentHasChanged");
            LuaDLL.lua_pushstdcallcfunction(L, SortWidgets);
            LuaDLL.lua_setfield(L, -2, "SortWidgets");
            LuaDLL.lua_pushstdcallcfunction(L, FindDrawCall);
            LuaDLL.lua_setfield(L, -2, "FindDrawCall");
            LuaDLL.lua_pushstdcallcfunction(L, AddWidget);
            LuaDLL.lua_setfield(L, -2, "AddWidget");
            LuaDLL.lua_pushstdcallcfunction(L, RemoveWidget);
            LuaDLL.lua_setfield(L, -2, "RemoveWidget");
            LuaDLL.lua_pushstdcallcfunction(L, Refresh);
            LuaDLL.lua_setfield(L, -2, "Refresh");
            LuaDLL.lua_pushstdcallcfunction(L, CalculateConstrainOffset);
            LuaDLL.lua_setfield(L, -2, "CalculateConstrainOffset");
            LuaDLL.lua_pushstdcallcfunction(L, ConstrainTargetToBounds);
            LuaDLL.lua_setfield(L, -2, "ConstrainTargetToBounds");
            LuaDLL.lua_pushstdcallcfunction(L, Find);
            LuaDLL.lua_setfield(L, -2, "Find");
            LuaDLL.lua_pushstdcallcfunction(L, FindEx);
            LuaDLL.lua_setfield(L, -2, "FindEx");
            LuaDLL.lua_pushstdcallcfunction(L, FindByLayer);
            LuaDLL.lua_setfield(L, -2, "FindByLayer");
            LuaDLL.lua_pushstdcallcfunction(L, GetViewSize);
            LuaDLL.lua_setfield(L, -2, "GetViewSize");
            LuaDLL.lua_pushstdcallcfunction(L, CompareFunc);
            LuaDLL.lua_setfield(L, -2, "CompareFunc");
            LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            // The Lua name unbind maps to a LuaStatic callback rather than to one defined in this
            // class.
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");
            // The duplicate is consumed by lua_setglobal, so mtUIPanel is set while the original
            // table stays on the stack for the next step.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtUIPanel");
            // This builds the table {__index = mtUIPanel} and publishes it as mtpUIPanel. Using it
            // as a metatable sends missing keys to the method table.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpUIPanel");
            // This pops the method table, so Register leaves the stack as it found it.
            LuaDLL.lua_pop(L, 1);
        }
        public static void SetMtLink(IntPtr L)
        {
            // mtpUIRect becomes the metatable of mtUIPanel, so names not found in mtUIPanel are
            // looked up through its __index. This needs the UIRect registration to have run first;
            // a nil there removes the metatable instead.
            LuaDLL.lua_getglobal(L, "mtUIPanel");
            LuaDLL.lua_getglobal(L, "mtpUIRect");
            LuaDLL.lua_setmetatable(L, -2);
            // The stack is now [mtUIPanel, info], and the info table gets the type name UIPanel
            // and a __gc handler from LuaStatic.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "UIPanel");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
            LuaDLL.lua_setfield(L, -2, "__gc");
            // The stack is [mtUIPanel, info, new, createcstable]. Each pushvalue at -4 copies the
            // next item along, so the three pushes produce mtUIPanel, info and new as the
            // arguments. pcall runs createcstable with them and keeps no results.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // The table built by createcstable becomes the metatable of the info table. The info
            // table is then stored as the global UIPanel, and the pop removes mtUIPanel, leaving
            // the stack as SetMtLink found it.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "UIPanel");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
