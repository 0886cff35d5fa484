/*
 * Exposes the UICamera input component to Lua as native callbacks that read arguments from the Lua
 * stack, read or write one UICamera member or call one of its methods, and push at most one
 * result. Instance members expect the UICamera userdata at stack index 1 and any value at index 2.
 * Static members take their value at index 1. Register gathers the callbacks into a table and
 * publishes it as the globals mtUICamera and mtpUICamera. SetMtLink runs later, once
 * mtpMonoBehaviour and createcstable exist, to chain lookups to the MonoBehaviour table and create
 * the global UICamera. get_isnil checks the shared object map to report whether a userdata still
 * holds a live camera.
 */
namespace LuaInterface
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// Has only static members, so it is never instantiated. On a normal exit each callback returns
    /// how many values it leaves for Lua: 1 for getters and queries, 0 for setters and void calls.
    /// </summary>
    public class LuaUICamera
    {
        /// <summary>
        /// Captured once when the class initializes, so it holds the same Dictionary instance as
        /// LuaStatic.objs and sees entries that other code adds or removes. If LuaStatic.objs is
        /// later assigned a new dictionary, this field keeps the old one. Keys are userdata
        /// addresses converted to long, and get_isnil is the only reader in this class.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        /// <summary>
        /// The attribute lets this static method be passed to native Lua as a function pointer
        /// under ahead-of-time compilation, and every callback here carries it. Funcs.GetObj
        /// resolves argument 1 to its managed object. The as-cast gives null both for a missing
        /// object and for an object of another type, and either case raises a Lua error with a
        /// traceback labelled nullobj call instead of reading the field. Every instance member
        /// below opens with this same guard.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_stickyPress(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Register has no set_stickyPress, so Lua can only read this flag. The same holds for
            // currentRay, cachedCamera, touchCount, dragCount, mainCamera and eventHandler.
            LuaDLL.lua_pushboolean(L, obj.stickyPress);
            return 1;
        }

        /// <summary>
        /// Reads a static member, so it ignores all Lua arguments. The ray goes to
        /// addGameObject2Lua tagged with the Ray metatable name, with no null branch, unlike the
        /// reference-typed getters that follow.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_currentRay(IntPtr L)
        {
            LuaStatic.addGameObject2Lua(L, UICamera.currentRay, "Ray");
            return 1;
        }

        /// <summary>
        /// A null camera takes the addGameObject2Lua path with an empty metatable name, and the
        /// method still returns 1, so Lua always gets a result slot. A non-null camera is tagged
        /// Camera so Lua resolves its members through that type's table. Every getter below that
        /// returns an object reference splits the same way.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_cachedCamera(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (obj.cachedCamera == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, obj.cachedCamera, "Camera");
            }
            return 1;
        }

        /// <summary>
        /// Static getter, so the stack holds no UICamera instance. The value is tagged GameObject.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_selectedObject(IntPtr L)
        {
            if (UICamera.selectedObject == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, UICamera.selectedObject, "GameObject");
            }
            return 1;
        }

        /// <summary>
        /// In a static setter the new value is argument 1, not argument 2, because no UICamera
        /// instance is passed. nil clears the selection. Any other value is cast directly to
        /// GameObject, so a bound object of another type throws InvalidCastException inside the
        /// callback.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_selectedObject(IntPtr L)
        {
            if (!LuaDLL.lua_isnil(L, 1))
            {
                UICamera.selectedObject = (GameObject) Funcs.GetObj(L, 1);
            }
            else
            {
                UICamera.selectedObject = null;
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_touchCount(IntPtr L)
        {
            // The integer is pushed with lua_pushinteger, so Lua receives it as a number.
            LuaDLL.lua_pushinteger(L, UICamera.touchCount);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_dragCount(IntPtr L)
        {
            LuaDLL.lua_pushinteger(L, UICamera.dragCount);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_mainCamera(IntPtr L)
        {
            // Same null split as get_cachedCamera, but it reads the static camera and needs no
            // instance argument.
            if (UICamera.mainCamera == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, UICamera.mainCamera, "Camera");
            }
            return 1;
        }

        /// <summary>
        /// The handler is tagged with the UICamera metatable name, so Lua can call this class's
        /// functions on the result.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_eventHandler(IntPtr L)
        {
            if (UICamera.eventHandler == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, UICamera.eventHandler, "UICamera");
            }
            return 1;
        }

        /// <summary>
        /// Copies UICamera.list into a new Lua array table. For a list [a, null, b] the keys are 1,
        /// 2 and 3. A null entry still takes its slot and advances the counter, so Lua positions
        /// match list positions.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_list(IntPtr L)
        {
            int num = 0;
            // The result table is the first value pushed here. After a value and a key are pushed
            // on top of it, it sits at -3.
            LuaDLL.lua_newtable(L);
            // The using block disposes the enumerator even if one of the pushes throws partway
            // through the loop.
            using (IEnumerator<UICamera> enumerator = UICamera.list.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    UICamera current = enumerator.Current;
                    if (current == null)
                    {
                        LuaStatic.addGameObject2Lua(L, null, string.Empty);
                    }
                    else
                    {
                        LuaStatic.addGameObject2Lua(L, current, "UICamera");
                    }
                    // Incrementing before the push makes the keys 1-based, which is the Lua array
                    // convention. The first camera lands at key 1.
                    num++;
                    LuaDLL.lua_pushnumber(L, (double) num);
                    // The stack is table, value, key at this point. Moving the key beneath the
                    // value gives table, key, value, the order lua_settable needs. lua_settable
                    // then pops both, so only the table remains for the next pass and for the
                    // return.
                    LuaDLL.lua_insert(L, -2);
                    LuaDLL.lua_settable(L, -3);
                }
            }
            return 1;
        }

        /// <summary>
        /// Builds a new BetterList from the Lua array in argument 1 and assigns it to
        /// UICamera.list. The previous list object is only dropped, not cleared. The table must be
        /// the only argument: its length is read at index 1, but each element is read at -2, which
        /// is that table only while it is the top value before the key is pushed.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_list(IntPtr L)
        {
            UICamera.list = new BetterList<UICamera>();
            // The array length sets how many keys are read. For {a, b, c} it is 3, so keys 1, 2
            // and 3 are fetched. With nil holes, Lua's border rule may report a shorter length,
            // and trailing elements are then skipped.
            int num = LuaDLL.lua_objlen(L, 1);
            for (int i = 0; i < num; i++)
            {
                UICamera item = null;
                LuaDLL.lua_pushinteger(L, i + 1);
                LuaDLL.lua_gettable(L, -2);
                // A nil element becomes a null entry, so the list keeps the same length and order
                // as the Lua array.
                if (!LuaDLL.lua_isnil(L, -1))
                {
                    item = (UICamera) Funcs.GetObj(L, -1);
                }
                else
                {
                    item = null;
                }
                // Popping the fetched element leaves only the table on the stack, so -2 still
                // refers to it when the next key is pushed.
                LuaDLL.lua_pop(L, 1);
                UICamera.list.Add(item);
            }
            return 0;
        }

        /// <summary>
        /// The enum goes to Lua as its underlying integer, so scripts compare it against numbers,
        /// not names.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_eventType(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, (int) obj.eventType);
            return 1;
        }

        /// <summary>
        /// The integer is cast to UICamera.EventType without a range check. C# accepts any integer
        /// in an enum cast, so an undefined number is stored unchanged.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_eventType(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.eventType = (UICamera.EventType) LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        /// <summary>
        /// addGameObject2Lua receives the LayerMask as an object. The struct is boxed, so Lua holds
        /// a copy, and changing that copy does not change the camera until it is written back
        /// through set_eventReceiverMask.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_eventReceiverMask(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaStatic.addGameObject2Lua(L, obj.eventReceiverMask, "LayerMask");
            return 1;
        }

        /// <summary>
        /// nil resets the mask to a default LayerMask. Any other value is unboxed, and unboxing
        /// requires the stored object to be exactly a LayerMask, so any other type throws
        /// InvalidCastException.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_eventReceiverMask(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (!LuaDLL.lua_isnil(L, 2))
            {
                obj.eventReceiverMask = (LayerMask) Funcs.GetObj(L, 2);
            }
            else
            {
                obj.eventReceiverMask = new LayerMask();
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_debug(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, obj.debug);
            return 1;
        }

        /// <summary>
        /// lua_toboolean follows Lua truthiness: only nil and false give false. The number 0 or an
        /// empty string turns debug on, and an omitted argument 2 turns it off. The other boolean
        /// setters here read their flag the same way.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_debug(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.debug = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_useMouse(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, obj.useMouse);
            return 1;
        }

        /// <summary>
        /// The flag is written directly to the instance and nothing else is changed.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_useMouse(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.useMouse = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_useTouch(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, obj.useTouch);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_useTouch(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.useTouch = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_allowMultiTouch(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, obj.allowMultiTouch);
            return 1;
        }

        /// <summary>
        /// Only the stored flag changes. This callback updates no other camera state.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_allowMultiTouch(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.allowMultiTouch = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_useKeyboard(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, obj.useKeyboard);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_useKeyboard(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.useKeyboard = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_useController(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, obj.useController);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_useController(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.useController = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_stickyTooltip(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, obj.stickyTooltip);
            return 1;
        }

        /// <summary>
        /// Writes one instance flag. The tooltip is not shown or hidden here; ShowTooltip is a
        /// separate call.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_stickyTooltip(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.stickyTooltip = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        /// <summary>
        /// Float fields are widened to double for Lua, so a stored 0.1f reads back as
        /// 0.100000001490116..., not 0.1. Every float getter here behaves this way.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_tooltipDelay(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, (double) obj.tooltipDelay);
            return 1;
        }

        /// <summary>
        /// The Lua double is narrowed to float. Fractions lose precision, so 0.1 is stored as 0.1f,
        /// and values beyond float range become infinity. The threshold and distance setters below
        /// narrow the same way.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_tooltipDelay(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.tooltipDelay = (float) LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_mouseDragThreshold(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, (double) obj.mouseDragThreshold);
            return 1;
        }

        /// <summary>
        /// Any number is accepted, including negatives and zero. No clamping happens in this
        /// binding.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_mouseDragThreshold(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.mouseDragThreshold = (float) LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_mouseClickThreshold(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, (double) obj.mouseClickThreshold);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_mouseClickThreshold(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.mouseClickThreshold = (float) LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_touchDragThreshold(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, (double) obj.touchDragThreshold);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_touchDragThreshold(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.touchDragThreshold = (float) LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_touchClickThreshold(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, (double) obj.touchClickThreshold);
            return 1;
        }

        /// <summary>
        /// Like the other thresholds, the value is stored exactly as narrowed, with no check that
        /// it is positive.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_touchClickThreshold(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.touchClickThreshold = (float) LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_rangeDistance(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, (double) obj.rangeDistance);
            return 1;
        }

        /// <summary>
        /// rangeDistance is written with the same unchecked float narrowing as the thresholds.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_rangeDistance(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.rangeDistance = (float) LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        /// <summary>
        /// The string is pushed with lua_pushstring, so Lua gets a value copy. Changing it in Lua
        /// does not affect the camera.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_scrollAxisName(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushstring(L, obj.scrollAxisName);
            return 1;
        }

        /// <summary>
        /// Argument 2 is read with lua_tostring and stored without checking it against any input
        /// axis list.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_scrollAxisName(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.scrollAxisName = LuaDLL.lua_tostring(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_verticalAxisName(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushstring(L, obj.verticalAxisName);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_verticalAxisName(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Same as the scroll axis setter: the text is stored unchecked.
            obj.verticalAxisName = LuaDLL.lua_tostring(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_horizontalAxisName(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushstring(L, obj.horizontalAxisName);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_horizontalAxisName(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.horizontalAxisName = LuaDLL.lua_tostring(L, 2);
            return 0;
        }

        /// <summary>
        /// KeyCode travels to Lua as its integer value, so scripts deal in numbers, not key names.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_submitKey0(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, (int) obj.submitKey0);
            return 1;
        }

        /// <summary>
        /// Scripts must pass the numeric KeyCode value, because no name-to-key conversion exists
        /// here. The value is cast unchecked, as in set_eventType, and the other key setters below
        /// read the same way.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_submitKey0(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.submitKey0 = (KeyCode) LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_submitKey1(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, (int) obj.submitKey1);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_submitKey1(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.submitKey1 = (KeyCode) LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_cancelKey0(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, (int) obj.cancelKey0);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_cancelKey0(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.cancelKey0 = (KeyCode) LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_cancelKey1(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, (int) obj.cancelKey1);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_cancelKey1(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.cancelKey1 = (KeyCode) LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        /// <summary>
        /// Static member: no instance argument is expected or checked.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_showTooltips(IntPtr L)
        {
            LuaDLL.lua_pushboolean(L, UICamera.showTooltips);
            return 1;
        }

        /// <summary>
        /// Static setter: the flag is argument 1, and the same truthiness rule as set_debug
        /// applies.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_showTooltips(IntPtr L)
        {
            UICamera.showTooltips = LuaDLL.lua_toboolean(L, 1);
            return 0;
        }

        /// <summary>
        /// A Vector2 is written through the LuaStatic vector helper, not wrapped as a tagged object
        /// like Ray or RaycastHit, so Lua gets whatever vector form that helper produces.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_lastTouchPosition(IntPtr L)
        {
            LuaStatic.WriteVector2ToLua(L, UICamera.lastTouchPosition);
            return 1;
        }

        /// <summary>
        /// The default vector is overwritten at once by the value read from argument 1, so it never
        /// reaches UICamera.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_lastTouchPosition(IntPtr L)
        {
            Vector2 vector = new Vector2();
            vector = LuaStatic.ReadVector2FromLua(L, 1);
            UICamera.lastTouchPosition = vector;
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_lastWorldPosition(IntPtr L)
        {
            // Vector3 counterpart of get_lastTouchPosition, using the matching LuaStatic helper.
            LuaStatic.WriteVector3ToLua(L, UICamera.lastWorldPosition);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_lastWorldPosition(IntPtr L)
        {
            // The value comes from argument 1 through ReadVector3FromLua, and the default is
            // discarded as in set_lastTouchPosition.
            Vector3 vector = new Vector3();
            vector = LuaStatic.ReadVector3FromLua(L, 1);
            UICamera.lastWorldPosition = vector;
            return 0;
        }

        /// <summary>
        /// The hit is boxed when passed as an object, so Lua receives a snapshot tagged RaycastHit.
        /// It does not change when UICamera.lastHit changes later.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_lastHit(IntPtr L)
        {
            LuaStatic.addGameObject2Lua(L, UICamera.lastHit, "RaycastHit");
            return 1;
        }

        /// <summary>
        /// nil resets the field to a default RaycastHit. Any other value must unbox as exactly
        /// RaycastHit, or the cast throws.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_lastHit(IntPtr L)
        {
            if (!LuaDLL.lua_isnil(L, 1))
            {
                UICamera.lastHit = (RaycastHit) Funcs.GetObj(L, 1);
            }
            else
            {
                UICamera.lastHit = new RaycastHit();
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_current(IntPtr L)
        {
            // A null current camera takes the null path with an empty metatable name. Otherwise
            // the result is tagged UICamera.
            if (UICamera.current == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, UICamera.current, "UICamera");
            }
            return 1;
        }

        /// <summary>
        /// Static setter reading argument 1. nil clears the field, and anything else is cast to
        /// UICamera, throwing on another type.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_current(IntPtr L)
        {
            if (!LuaDLL.lua_isnil(L, 1))
            {
                UICamera.current = (UICamera) Funcs.GetObj(L, 1);
            }
            else
            {
                UICamera.current = null;
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_currentCamera(IntPtr L)
        {
            // Same null split as get_mainCamera, applied to the static currentCamera.
            if (UICamera.currentCamera == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, UICamera.currentCamera, "Camera");
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_currentCamera(IntPtr L)
        {
            // A non-nil argument must resolve to a Camera, or the explicit cast throws.
            if (!LuaDLL.lua_isnil(L, 1))
            {
                UICamera.currentCamera = (Camera) Funcs.GetObj(L, 1);
            }
            else
            {
                UICamera.currentCamera = null;
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_currentScheme(IntPtr L)
        {
            // The control scheme goes to Lua as an integer, like the other enum getters here.
            LuaDLL.lua_pushinteger(L, (int) UICamera.currentScheme);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_currentScheme(IntPtr L)
        {
            // Unchecked enum cast from argument 1, so any integer becomes a ControlScheme value.
            UICamera.currentScheme = (UICamera.ControlScheme) LuaDLL.lua_tointeger(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_currentTouchID(IntPtr L)
        {
            // currentTouchID is a plain integer and is pushed unchanged.
            LuaDLL.lua_pushinteger(L, UICamera.currentTouchID);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_currentTouchID(IntPtr L)
        {
            // Argument 1 is written directly to the static field. No touch lookup happens here.
            UICamera.currentTouchID = LuaDLL.lua_tointeger(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_currentKey(IntPtr L)
        {
            // KeyCode as an integer, matching the submit and cancel key getters.
            LuaDLL.lua_pushinteger(L, (int) UICamera.currentKey);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_currentKey(IntPtr L)
        {
            // Static counterpart of set_submitKey0, reading argument 1 instead of argument 2.
            UICamera.currentKey = (KeyCode) LuaDLL.lua_tointeger(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_currentTouch(IntPtr L)
        {
            // The nested MouseOrTouch record is tagged MouseOrTouch, the simple type name with no
            // outer class.
            if (UICamera.currentTouch == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, UICamera.currentTouch, "MouseOrTouch");
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_currentTouch(IntPtr L)
        {
            // The cast targets the nested type UICamera.MouseOrTouch, so the Lua value must wrap
            // that exact class.
            if (!LuaDLL.lua_isnil(L, 1))
            {
                UICamera.currentTouch = (UICamera.MouseOrTouch) Funcs.GetObj(L, 1);
            }
            else
            {
                UICamera.currentTouch = null;
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_inputHasFocus(IntPtr L)
        {
            // Static flag and no instance argument.
            LuaDLL.lua_pushboolean(L, UICamera.inputHasFocus);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_inputHasFocus(IntPtr L)
        {
            // Truthiness rule as in set_debug, reading argument 1.
            UICamera.inputHasFocus = LuaDLL.lua_toboolean(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_genericEventHandler(IntPtr L)
        {
            // Tagged GameObject, as are selectedObject, fallThrough and hoveredObject.
            if (UICamera.genericEventHandler == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, UICamera.genericEventHandler, "GameObject");
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_genericEventHandler(IntPtr L)
        {
            // nil clears the static handler. Other values are cast to GameObject.
            if (!LuaDLL.lua_isnil(L, 1))
            {
                UICamera.genericEventHandler = (GameObject) Funcs.GetObj(L, 1);
            }
            else
            {
                UICamera.genericEventHandler = null;
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_fallThrough(IntPtr L)
        {
            // Same null split as the other GameObject getters, applied to fallThrough.
            if (UICamera.fallThrough == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, UICamera.fallThrough, "GameObject");
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_fallThrough(IntPtr L)
        {
            // Static setter, argument 1. nil clears the field.
            if (!LuaDLL.lua_isnil(L, 1))
            {
                UICamera.fallThrough = (GameObject) Funcs.GetObj(L, 1);
            }
            else
            {
                UICamera.fallThrough = null;
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_controller(IntPtr L)
        {
            // Returns the static controller record tagged MouseOrTouch, or the null path when it
            // is unset.
            if (UICamera.controller == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, UICamera.controller, "MouseOrTouch");
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_controller(IntPtr L)
        {
            // Argument 1 must wrap a UICamera.MouseOrTouch unless it is nil.
            if (!LuaDLL.lua_isnil(L, 1))
            {
                UICamera.controller = (UICamera.MouseOrTouch) Funcs.GetObj(L, 1);
            }
            else
            {
                UICamera.controller = null;
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_isDragging(IntPtr L)
        {
            // Static flag pushed as a Lua boolean.
            LuaDLL.lua_pushboolean(L, UICamera.isDragging);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_isDragging(IntPtr L)
        {
            // Overwrites the static dragging flag directly. No drag events are raised by this
            // call.
            UICamera.isDragging = LuaDLL.lua_toboolean(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_hoveredObject(IntPtr L)
        {
            // Tagged GameObject when set. Otherwise the null path runs.
            if (UICamera.hoveredObject == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, UICamera.hoveredObject, "GameObject");
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_hoveredObject(IntPtr L)
        {
            // nil clears the hovered object. Other values are cast to GameObject.
            if (!LuaDLL.lua_isnil(L, 1))
            {
                UICamera.hoveredObject = (GameObject) Funcs.GetObj(L, 1);
            }
            else
            {
                UICamera.hoveredObject = null;
            }
            return 0;
        }

        /// <summary>
        /// A nil argument 1 is passed on as a null GameObject, so UICamera.IsPressed decides what
        /// null means. Only the boolean result goes back to Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int IsPressed(IntPtr L)
        {
            GameObject go = null;
            if (!LuaDLL.lua_isnil(L, 1))
            {
                go = (GameObject) Funcs.GetObj(L, 1);
            }
            else
            {
                go = null;
            }
            bool flag = UICamera.IsPressed(go);
            LuaDLL.lua_pushboolean(L, flag);
            return 1;
        }

        /// <summary>
        /// Argument 1 is read as a Vector3 through the LuaStatic helper. Only the boolean result of
        /// UICamera.Raycast crosses back to Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int Raycast(IntPtr L)
        {
            Vector3 inPos = LuaStatic.ReadVector3FromLua(L, 1);
            bool flag = UICamera.Raycast(inPos);
            LuaDLL.lua_pushboolean(L, flag);
            return 1;
        }

        /// <summary>
        /// Same argument handling as IsPressed: nil becomes null before the call.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int IsHighlighted(IntPtr L)
        {
            GameObject go = null;
            if (!LuaDLL.lua_isnil(L, 1))
            {
                go = (GameObject) Funcs.GetObj(L, 1);
            }
            else
            {
                go = null;
            }
            bool flag = UICamera.IsHighlighted(go);
            LuaDLL.lua_pushboolean(L, flag);
            return 1;
        }

        /// <summary>
        /// Looks up the camera for an integer layer from argument 1 and returns it with a chosen
        /// metatable name. For example, FindCameraForLayer(5) with no second argument tags a found
        /// camera with its runtime class name, and FindCameraForLayer(5, "X") tags it X.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int FindCameraForLayer(IntPtr L)
        {
            int layer = 0;
            layer = LuaDLL.lua_tointeger(L, 1);
            UICamera camera = UICamera.FindCameraForLayer(layer);
            // GetType().Name gives the runtime class name, so a subclass of UICamera would be
            // tagged with its own name, not UICamera.
            string metaName = (camera == null) ? string.Empty : camera.GetType().Name;
            // lua_isstring is also true for numbers under the Lua C API, so a number in argument 2
            // is used as a name too.
            if (LuaDLL.lua_isstring(L, 2))
            {
                metaName = LuaDLL.lua_tostring(L, 2);
            }
            // When no camera is found the override is ignored, and the null path runs with an
            // empty name.
            if (camera == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, camera, metaName);
            }
            return 1;
        }

        /// <summary>
        /// Forwards to UICamera.Notify with target, method name, one payload object and a logging
        /// flag read from arguments 1 to 4. A nil target or payload is passed as null. Nothing is
        /// returned to Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int Notify(IntPtr L)
        {
            GameObject obj2 = null;
            if (!LuaDLL.lua_isnil(L, 1))
            {
                obj2 = (GameObject) Funcs.GetObj(L, 1);
            }
            else
            {
                obj2 = null;
            }
            string funcName = null;
            // The method name is read as given. No check is made here that it is non-null or names
            // a real method.
            funcName = LuaDLL.lua_tostring(L, 2);
            object arg0 = null;
            if (!LuaDLL.lua_isnil(L, 3))
            {
                // The payload is taken as an untyped object, so any value Funcs.GetObj can resolve
                // is passed through.
                arg0 = Funcs.GetObj(L, 3);
            }
            else
            {
                arg0 = null;
            }
            bool logNoReceiver = false;
            // An omitted argument 4 reads as false, so by default no missing-receiver log is
            // requested.
            logNoReceiver = LuaDLL.lua_toboolean(L, 4);
            UICamera.Notify(obj2, funcName, arg0, logNoReceiver);
            return 0;
        }

        /// <summary>
        /// Same argument handling as Notify for the first three arguments, with no logging flag.
        /// The call goes to UICamera.SimulateNotify.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int SimulateNotify(IntPtr L)
        {
            GameObject obj2 = null;
            if (!LuaDLL.lua_isnil(L, 1))
            {
                obj2 = (GameObject) Funcs.GetObj(L, 1);
            }
            else
            {
                obj2 = null;
            }
            string funcName = null;
            funcName = LuaDLL.lua_tostring(L, 2);
            object arg0 = null;
            if (!LuaDLL.lua_isnil(L, 3))
            {
                arg0 = Funcs.GetObj(L, 3);
            }
            else
            {
                arg0 = null;
            }
            UICamera.SimulateNotify(obj2, funcName, arg0);
            return 0;
        }

        /// <summary>
        /// Reads the button index from argument 1. The optional argument 2 overrides the metatable
        /// name, as in FindCameraForLayer. The default tag for a found record is MouseOrTouch, the
        /// nested type's simple name.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int GetMouse(IntPtr L)
        {
            int button = 0;
            button = LuaDLL.lua_tointeger(L, 1);
            UICamera.MouseOrTouch mouse = UICamera.GetMouse(button);
            string metaName = (mouse == null) ? string.Empty : mouse.GetType().Name;
            if (LuaDLL.lua_isstring(L, 2))
            {
                metaName = LuaDLL.lua_tostring(L, 2);
            }
            if (mouse == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, mouse, metaName);
            }
            return 1;
        }

        /// <summary>
        /// Same pattern as GetMouse, keyed by the finger id in argument 1.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int GetTouch(IntPtr L)
        {
            int fingerId = 0;
            fingerId = LuaDLL.lua_tointeger(L, 1);
            UICamera.MouseOrTouch touch = UICamera.GetTouch(fingerId);
            string metaName = (touch == null) ? string.Empty : touch.GetType().Name;
            if (LuaDLL.lua_isstring(L, 2))
            {
                metaName = LuaDLL.lua_tostring(L, 2);
            }
            if (touch == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, touch, metaName);
            }
            return 1;
        }

        /// <summary>
        /// Static call with the finger id in argument 1. Nothing is pushed, so Lua receives no
        /// result.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int RemoveTouch(IntPtr L)
        {
            int fingerId = 0;
            fingerId = LuaDLL.lua_tointeger(L, 1);
            UICamera.RemoveTouch(fingerId);
            return 0;
        }

        /// <summary>
        /// Runs the instance's mouse processing once on demand, guarded by the instance check. It
        /// returns no value.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int ProcessMouse(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.ProcessMouse();
            return 0;
        }

        /// <summary>
        /// Instance counterpart for touch processing. It returns no value.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int ProcessTouches(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.ProcessTouches();
            return 0;
        }

        /// <summary>
        /// Static query keyed by the finger id in argument 1. The boolean result is pushed for Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int isTouchHitUI(IntPtr L)
        {
            int fingerId = 0;
            fingerId = LuaDLL.lua_tointeger(L, 1);
            bool flag = UICamera.isTouchHitUI(fingerId);
            LuaDLL.lua_pushboolean(L, flag);
            return 1;
        }

        /// <summary>
        /// Runs the instance's remaining input processing, with the same guard and no result.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int ProcessOthers(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.ProcessOthers();
            return 0;
        }

        /// <summary>
        /// Reads three flags from arguments 2 to 4 and passes them in that order to ProcessTouch,
        /// whose boolean result is pushed. Omitted flags read as false.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int ProcessTouch(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            bool pressed = false;
            pressed = LuaDLL.lua_toboolean(L, 2);
            bool unpressed = false;
            unpressed = LuaDLL.lua_toboolean(L, 3);
            bool touch = false;
            touch = LuaDLL.lua_toboolean(L, 4);
            bool flag = obj.ProcessTouch(pressed, unpressed, touch);
            LuaDLL.lua_pushboolean(L, flag);
            return 1;
        }

        /// <summary>
        /// Argument 2 selects instant display. When it is omitted, the value is false.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int ShowTooltip(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            bool instant = false;
            instant = LuaDLL.lua_toboolean(L, 2);
            obj.ShowTooltip(instant);
            return 0;
        }

        /// <summary>
        /// Reports to Lua whether the userdata in argument 1 still refers to a camera. Unknown
        /// userdata counts as nil, so scripts can test liveness without calling into the camera.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_isnil(IntPtr L)
        {
            // The address of the userdata block is the lookup key. It must match the key used when
            // the object was stored in LuaStatic.objs.
            IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
            UICamera target = null;
            object obj2 = null;
            // A missing key means the userdata is no longer, or never was, mapped to a managed
            // object, and the callback pushes true.
            if (objs.TryGetValue(ptr.ToInt64(), out obj2))
            {
                target = (UICamera) obj2;
                // The comparison uses the UICamera static type. If that type derives from
                // UnityEngine.Object, Unity's overloaded equality also reports a destroyed
                // component as null.
                LuaDLL.lua_pushboolean(L, null == target);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }

        /// <summary>
        /// Builds the method table for UICamera and publishes it twice. Directly, it becomes
        /// mtUICamera; through the __index field of a second table, it becomes mtpUICamera. The
        /// stack is left as it was on entry. SetMtLink depends on mtUICamera existing, so Register
        /// must run first.
        /// </summary>
        public static void Register(IntPtr L)
        {
            // Every pushstdcallcfunction and setfield pair below stores one callback under its
            // Lua-visible name and pops it, so only this table remains between pairs.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.get_stickyPress));
            LuaDLL.lua_setfield(L, -2, "get_stickyPress");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.get_currentRay));
            LuaDLL.lua_setfield(L, -2, "get_currentRay");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.get_cachedCamera));
            LuaDLL.lua_setfield(L, -2, "get_cachedCamera");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.get_selectedObject));
            LuaDLL.lua_setfield(L, -2, "get_selectedObject");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.set_selectedObject));
            LuaDLL.lua_setfield(L, -2, "set_selectedObject");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.get_touchCount));
            LuaDLL.lua_setfield(L, -2, "get_touchCount");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.get_dragCount));
            LuaDLL.lua_setfield(L, -2, "get_dragCount");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.get_mainCamera));
            LuaDLL.lua_setfield(L, -2, "get_mainCamera");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.get_eventHandler));
            LuaDLL.lua_setfield(L, -2, "get_eventHandler");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.get_list));
            LuaDLL.lua_setfield(L, -2, "get_list");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.set_list));
            LuaDLL.lua_setfield(L, -2, "set_list");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.get_eventType));
            LuaDLL.lua_setfield(L, -2, "get_eventType");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.set_eventType));
            LuaDLL.lua_setfield(L, -2, "set_eventType");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.get_eventReceiverMask));
            LuaDLL.lua_setfield(L, -2, "get_eventReceiverMask");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.set_eventReceiverMask));
            LuaDLL.lua_setfield(L, -2, "set_eventReceiverMask");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.get_debug));
            LuaDLL.lua_setfield(L, -2, "get_debug");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.set_debug));
            LuaDLL.lua_setfield(L, -2, "set_debug");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.get_useMouse));
            LuaDLL.lua_setfield(L, -2, "get_useMouse");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.set_useMouse));
            LuaDLL.lua_setfield(L, -2, "set_useMouse");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.get_useTouch));
            LuaDLL.lua_setfield(L, -2, "get_useTouch");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.set_useTouch));
            LuaDLL.lua_setfield(L, -2, "set_useTouch");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.get_allowMultiTouch));
            LuaDLL.lua_setfield(L, -2, "get_allowMultiTouch");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.set_allowMultiTouch));
            LuaDLL.lua_setfield(L, -2, "set_allowMultiTouch");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.get_useKeyboard));
            LuaDLL.lua_setfield(L, -2, "get_useKeyboard");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.set_useKeyboard));
            LuaDLL.lua_setfield(L, -2, "set_useKeyboard");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.get_useController));
            LuaDLL.lua_setfield(L, -2, "get_useController");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.set_useController));
            LuaDLL.lua_setfield(L, -2, "set_useController");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.get_stickyTooltip));
            LuaDLL.lua_setfield(L, -2, "get_stickyTooltip");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.set_stickyTooltip));
            LuaDLL.lua_setfield(L, -2, "set_stickyTooltip");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.get_tooltipDelay));
            LuaDLL.lua_setfield(L, -2, "get_tooltipDelay");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.set_tooltipDelay));
            LuaDLL.lua_setfield(L, -2, "set_tooltipDelay");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.get_mouseDragThreshold));
            LuaDLL.lua_setfield(L, -2, "get_mouseDragThreshold");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.set_mouseDragThreshold));
            LuaDLL.lua_setfield(L, -2, "set_mouseDragThreshold");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.get_mouseClickThreshold));
            LuaDLL.lua_setfield(L, -2, "get_mouseClickThreshold");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.set_mouseClickThreshold));
            LuaDLL.lua_setfield(L, -2, "set_mouseClickThreshold");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.get_touchDragThreshold));
            LuaDLL.lua_setfield(L, -2, "get_touchDragThreshold");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.set_touchDragThreshold));
            LuaDLL.lua_setfield(L, -2, "set_touchDragThreshold");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.get_touchClickThreshold));
            LuaDLL.lua_setfield(L, -2, "get_touchClickThreshold");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.set_touchClickThreshold));
            LuaDLL.lua_setfield(L, -2, "set_touchClickThreshold");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.get_rangeDistance));
            LuaDLL.lua_setfield(L, -2, "get_rangeDistance");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.set_rangeDistance));
            LuaDLL.lua_setfield(L, -2, "set_rangeDistance");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.get_scrollAxisName));
            LuaDLL.lua_setfield(L, -2, "get_scrollAxisName");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.set_scrollAxisName));
            LuaDLL.lua_setfield(L, -2, "set_scrollAxisName");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.get_verticalAxisName));
            LuaDLL.lua_setfield(L, -2, "get_verticalAxisName");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.set_verticalAxisName));
            LuaDLL.lua_setfield(L, -2, "set_verticalAxisName");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.get_horizontalAxisName));
            LuaDLL.lua_setfield(L, -2, "get_horizontalAxisName");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.set_horizontalAxisName));
            LuaDLL.lua_setfield(L, -2, "set_horizontalAxisName");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.get_submitKey0));
            LuaDLL.lua_setfield(L, -2, "get_submitKey0");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.set_submitKey0));
            LuaDLL.lua_setfield(L, -2, "set_submitKey0");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.get_submitKey1));
            LuaDLL.lua_setfield(L, -2, "get_submitKey1");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.set_submitKey1));
            LuaDLL.lua_setfield(L, -2, "set_submitKey1");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.get_cancelKey0));
            LuaDLL.lua_setfield(L, -2, "get_cancelKey0");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.set_cancelKey0));
            LuaDLL.lua_setfield(L, -2, "set_cancelKey0");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.get_cancelKey1));
            LuaDLL.lua_setfield(L, -2, "get_cancelKey1");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.set_cancelKey1));
            LuaDLL.lua_setfield(L, -2, "set_cancelKey1");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.get_showTooltips));
            LuaDLL.lua_setfield(L, -2, "get_showTooltips");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.set_showTooltips));
            LuaDLL.lua_setfield(L, -2, "set_showTooltips");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.get_lastTouchPosition));
            LuaDLL.lua_setfield(L, -2, "get_lastTouchPosition");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.set_lastTouchPosition));
            LuaDLL.lua_setfield(L, -2, "set_lastTouchPosition");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.get_lastWorldPosition));
            LuaDLL.lua_setfield(L, -2, "get_lastWorldPosition");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.set_lastWorldPosition));
            LuaDLL.lua_setfield(L, -2, "set_lastWorldPosition");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.get_lastHit));
            LuaDLL.lua_setfield(L, -2, "get_lastHit");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.set_lastHit));
            LuaDLL.lua_setfield(L, -2, "set_lastHit");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.get_current));
            LuaDLL.lua_setfield(L, -2, "get_current");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.set_current));
            LuaDLL.lua_setfield(L, -2, "set_current");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.get_currentCamera));
            LuaDLL.lua_setfield(L, -2, "get_currentCamera");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.set_currentCamera));
            LuaDLL.lua_setfield(L, -2, "set_currentCamera");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.get_currentScheme));
            LuaDLL.lua_setfield(L, -2, "get_currentScheme");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.set_currentScheme));
            LuaDLL.lua_setfield(L, -2, "set_currentScheme");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.get_currentTouchID));
            LuaDLL.lua_setfield(L, -2, "get_currentTouchID");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.set_currentTouchID));
            LuaDLL.lua_setfield(L, -2, "set_currentTouchID");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.get_currentKey));
            LuaDLL.lua_setfield(L, -2, "get_currentKey");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.set_currentKey));
            LuaDLL.lua_setfield(L, -2, "set_currentKey");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.get_currentTouch));
            LuaDLL.lua_setfield(L, -2, "get_currentTouch");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.set_currentTouch));
            LuaDLL.lua_setfield(L, -2, "set_currentTouch");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.get_inputHasFocus));
            LuaDLL.lua_setfield(L, -2, "get_inputHasFocus");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.set_inputHasFocus));
            LuaDLL.lua_setfield(L, -2, "set_inputHasFocus");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.get_genericEventHandler));
            LuaDLL.lua_setfield(L, -2, "get_genericEventHandler");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.set_genericEventHandler));
            LuaDLL.lua_setfield(L, -2, "set_genericEventHandler");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.get_fallThrough));
            LuaDLL.lua_setfield(L, -2, "get_fallThrough");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.set_fallThrough));
            LuaDLL.lua_setfield(L, -2, "set_fallThrough");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.get_controller));
            LuaDLL.lua_setfield(L, -2, "get_controller");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.set_controller));
            LuaDLL.lua_setfield(L, -2, "set_controller");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.get_isDragging));
            LuaDLL.lua_setfield(L, -2, "get_isDragging");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.set_isDragging));
            LuaDLL.lua_setfield(L, -2, "set_isDragging");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.get_hoveredObject));
            LuaDLL.lua_setfield(L, -2, "get_hoveredObject");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.set_hoveredObject));
            LuaDLL.lua_setfield(L, -2, "set_hoveredObject");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.IsPressed));
            LuaDLL.lua_setfield(L, -2, "IsPressed");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.Raycast));
            LuaDLL.lua_setfield(L, -2, "Raycast");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.IsHighlighted));
            LuaDLL.lua_setfield(L, -2, "IsHighlighted");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.FindCameraForLayer));
            LuaDLL.lua_setfield(L, -2, "FindCameraForLayer");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.Notify));
            LuaDLL.lua_setfield(L, -2, "Notify");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.SimulateNotify));
            LuaDLL.lua_setfield(L, -2, "SimulateNotify");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.GetMouse));
            LuaDLL.lua_setfield(L, -2, "GetMouse");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.GetTouch));
            LuaDLL.lua_setfield(L, -2, "GetTouch");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.RemoveTouch));
            LuaDLL.lua_setfield(L, -2, "RemoveTouch");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.ProcessMouse));
            LuaDLL.lua_setfield(L, -2, "ProcessMouse");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.ProcessTouches));
            LuaDLL.lua_setfield(L, -2, "ProcessTouches");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.isTouchHitUI));
            LuaDLL.lua_setfield(L, -2, "isTouchHitUI");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.ProcessOthers));
            LuaDLL.lua_setfield(L, -2, "ProcessOthers");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.ProcessTouch));
            LuaDLL.lua_setfield(L, -2, "ProcessTouch");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.ShowTooltip));
            LuaDLL.lua_setfield(L, -2, "ShowTooltip");
            // get_isnil is stored as a field like the accessors, so Lua code looks it up through
            // the same table.
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaUICamera.get_isnil));
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            // unbind points at a shared LuaStatic helper, not at a UICamera member, so unbinding
            // behaves the same as for other bound types using it.
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
            // The copy is for setglobal to consume, which keeps the original table on the stack
            // for the __index link below.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtUICamera");
            // The second table gets __index set to the method table, so a value using it as a
            // metatable resolves missing names there.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            // setglobal pops the second table. The final pop removes the method table, so the
            // callback leaves the stack balanced.
            LuaDLL.lua_setglobal(L, "mtpUICamera");
            LuaDLL.lua_pop(L, 1);
        }

        /// <summary>
        /// Links the UICamera tables into the inheritance chain and creates the global UICamera. It
        /// requires globals mtUICamera from Register, mtpMonoBehaviour and createcstable. The stack
        /// is balanced on return.
        /// </summary>
        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtUICamera");
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            // mtpMonoBehaviour becomes the metatable of mtUICamera, so a name missing from
            // mtUICamera is resolved through mtpMonoBehaviour's __index, which exposes base
            // members.
            LuaDLL.lua_setmetatable(L, -2);
            // This new table becomes the global UICamera. Its name field holds UICamera and its
            // __gc field holds LuaStatic.GameObjectGC.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "UICamera");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");
            // An empty third table is created, passed to createcstable and then set as the
            // metatable of the UICamera table.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            // The stack is mtUICamera, class table, empty table, function. Each pushvalue of -4
            // copies the value three slots under the function, so the three pushes append
            // mtUICamera, the class table and the empty table in that order.
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            // Calls createcstable(mtUICamera, class table, empty table) with no results kept. The
            // call consumes the function and its three copies and leaves the three originals.
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // The empty table, now processed by createcstable, is popped and set as the metatable
            // of the class table beneath it.
            LuaDLL.lua_setmetatable(L, -2);
            // The class table is popped into the global UICamera. The pop after it removes
            // mtUICamera, restoring the stack.
            LuaDLL.lua_setglobal(L, "UICamera");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
