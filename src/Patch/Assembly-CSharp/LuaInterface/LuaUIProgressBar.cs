/*
 * Exposes a UIProgressBar's properties and its AutoProgress and ForceUpdate methods to Lua through
 * static callbacks. Each callback reads its arguments from the Lua stack of L and returns how many
 * values it pushed. Register builds one table of these callbacks keyed by name, stores it as the
 * global mtUIProgressBar and wraps it as the __index of mtpUIProgressBar. SetMtLink must run after
 * Register, and after mtpUIWidgetContainer exists, to chain lookups to that table and to publish
 * the UIProgressBar global. Instance callbacks take the bar as argument 1 and a new value as
 * argument 2; the current pair is static and takes its value as argument 1.
 */
using System;
using System.Collections.Generic;

namespace LuaInterface
{
    #region LuaUIProgressBarGen

    /// <summary>
    /// Every member is static, so one set of callbacks serves every bar and whichever Lua state is
    /// passed in as L.
    /// </summary>
    public class LuaUIProgressBar
    {
        /// <summary>
        /// The same dictionary instance as LuaStatic.objs, not a separate one, so get_isnil sees
        /// the entries the shared binding code keeps; keys are userdata addresses widened to long.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        #region "LuaCSFunction"
        /// <summary>
        /// MonoPInvokeCallback marks each callback as one that native Lua may call back into, which
        /// ahead-of-time compiled Unity builds need for a delegate handed to the C library. Every
        /// instance callback starts the same way: argument 1 goes through Funcs.GetObj and an as
        /// cast, so anything that is not a UIProgressBar, including a null result, raises a Lua
        /// error with a traceback before the bar is touched.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_MinValue(IntPtr L)
        {
            UIProgressBar obj = Funcs.GetObj(L, 1) as UIProgressBar;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                // The error has already been raised by lua_error at this point; the return value
                // only satisfies the delegate signature.
                return 1;
            }
            // Returning 1 tells Lua that exactly one result was pushed; the float widens to the
            // number type lua_pushnumber takes.
            LuaDLL.lua_pushnumber(L, obj.MinValue);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_MinValue(IntPtr L)
        {
            UIProgressBar obj = Funcs.GetObj(L, 1) as UIProgressBar;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // lua_tonumber yields 0 for a missing or non-numeric argument, so calling
            // set_MinValue(bar) with no value sets MinValue to 0. The number is narrowed to float,
            // keeping about seven significant digits.
            obj.MinValue = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_MaxValue(IntPtr L)
        {
            UIProgressBar obj = Funcs.GetObj(L, 1) as UIProgressBar;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, obj.MaxValue);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_MaxValue(IntPtr L)
        {
            UIProgressBar obj = Funcs.GetObj(L, 1) as UIProgressBar;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Converts the same way as set_MinValue; nothing in this callback compares the new
            // maximum with MinValue.
            obj.MaxValue = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_cachedTransform(IntPtr L)
        {
            UIProgressBar obj = Funcs.GetObj(L, 1) as UIProgressBar;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            {
                // Both branches push one value, the missing case with an empty type name, so the
                // return of 1 holds either way; otherwise Transform is passed along as the Lua
                // type name.
                if (obj.cachedTransform == null)
                    LuaStatic.addGameObject2Lua(L, null, string.Empty);
                else
                    LuaStatic.addGameObject2Lua(L, obj.cachedTransform, "Transform");
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_cachedCamera(IntPtr L)
        {
            UIProgressBar obj = Funcs.GetObj(L, 1) as UIProgressBar;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            {
                // Same pattern as get_cachedTransform, with Camera as the type name.
                if (obj.cachedCamera == null)
                    LuaStatic.addGameObject2Lua(L, null, string.Empty);
                else
                    LuaStatic.addGameObject2Lua(L, obj.cachedCamera, "Camera");
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_foregroundWidget(IntPtr L)
        {
            UIProgressBar obj = Funcs.GetObj(L, 1) as UIProgressBar;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            {
                // The type name passed is UIWidget even when the widget is an instance of a
                // subclass.
                if (obj.foregroundWidget == null)
                    LuaStatic.addGameObject2Lua(L, null, string.Empty);
                else
                    LuaStatic.addGameObject2Lua(L, obj.foregroundWidget, "UIWidget");
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_foregroundWidget(IntPtr L)
        {
            UIProgressBar obj = Funcs.GetObj(L, 1) as UIProgressBar;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // A nil argument 2 clears the widget. Any other value goes through GetObj and an
            // explicit cast, and that cast throws InvalidCastException in C#, rather than raising
            // a Lua error, when the object is not a UIWidget.
            if (!LuaDLL.lua_isnil(L, 2))
                obj.foregroundWidget = (UIWidget)Funcs.GetObj (L, 2);
            else
                obj.foregroundWidget = null;
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_backgroundWidget(IntPtr L)
        {
            UIProgressBar obj = Funcs.GetObj(L, 1) as UIProgressBar;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            {
                if (obj.backgroundWidget == null)
                    LuaStatic.addGameObject2Lua(L, null, string.Empty);
                else
                    LuaStatic.addGameObject2Lua(L, obj.backgroundWidget, "UIWidget");
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_backgroundWidget(IntPtr L)
        {
            UIProgressBar obj = Funcs.GetObj(L, 1) as UIProgressBar;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Same nil-clears rule and cast as set_foregroundWidget.
            if (!LuaDLL.lua_isnil(L, 2))
                obj.backgroundWidget = (UIWidget)Funcs.GetObj (L, 2);
            else
                obj.backgroundWidget = null;
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_fillDirection(IntPtr L)
        {
            UIProgressBar obj = Funcs.GetObj(L, 1) as UIProgressBar;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The enum crosses to Lua as its integer value, so Lua code must compare against
            // FillDirection's numbers, not its names.
            LuaDLL.lua_pushinteger (L, (int) obj.fillDirection);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_fillDirection(IntPtr L)
        {
            UIProgressBar obj = Funcs.GetObj(L, 1) as UIProgressBar;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The integer is cast straight back to FillDirection. C# keeps a number with no
            // matching member as an undefined enum value instead of rejecting it, and a missing
            // argument reads as 0.
            obj.fillDirection = (UIProgressBar.FillDirection)LuaDLL.lua_tointeger (L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_value(IntPtr L)
        {
            UIProgressBar obj = Funcs.GetObj(L, 1) as UIProgressBar;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Only value has a setter registered here; normalizedValue is read separately through
            // its own getter.
            LuaDLL.lua_pushnumber(L, obj.value);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_value(IntPtr L)
        {
            UIProgressBar obj = Funcs.GetObj(L, 1) as UIProgressBar;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // A missing or non-numeric argument sets value to 0.
            obj.value = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_normalizedValue(IntPtr L)
        {
            UIProgressBar obj = Funcs.GetObj(L, 1) as UIProgressBar;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // No set_normalizedValue is registered, so from Lua this property can only be read.
            LuaDLL.lua_pushnumber(L, obj.normalizedValue);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_alpha(IntPtr L)
        {
            UIProgressBar obj = Funcs.GetObj(L, 1) as UIProgressBar;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // alpha travels as a plain number in both directions; set_alpha converts it the same
            // way set_MinValue does.
            LuaDLL.lua_pushnumber(L, obj.alpha);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_alpha(IntPtr L)
        {
            UIProgressBar obj = Funcs.GetObj(L, 1) as UIProgressBar;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.alpha = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_current(IntPtr L)
        {
            {
                // current is static on UIProgressBar, so get_current and set_current take no bar
                // as argument 1 and have no null-object check.
                if (UIProgressBar.current == null)
                    LuaStatic.addGameObject2Lua(L, null, string.Empty);
                else
                    LuaStatic.addGameObject2Lua(L, UIProgressBar.current, "UIProgressBar");
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_current(IntPtr L)
        {
            // The new value is argument 1 here, not argument 2, because there is no self argument;
            // nil clears current.
            if (!LuaDLL.lua_isnil(L, 1))
                UIProgressBar.current = (UIProgressBar)Funcs.GetObj (L, 1);
            else
                UIProgressBar.current = null;
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_thumb(IntPtr L)
        {
            UIProgressBar obj = Funcs.GetObj(L, 1) as UIProgressBar;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            {
                // The thumb is pushed with Transform as its type name, and with an empty name when
                // it is unset.
                if (obj.thumb == null)
                    LuaStatic.addGameObject2Lua(L, null, string.Empty);
                else
                    LuaStatic.addGameObject2Lua(L, obj.thumb, "Transform");
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_thumb(IntPtr L)
        {
            UIProgressBar obj = Funcs.GetObj(L, 1) as UIProgressBar;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Accepts any UnityEngine.Transform; nil clears the thumb.
            if (!LuaDLL.lua_isnil(L, 2))
                obj.thumb = (UnityEngine.Transform)Funcs.GetObj (L, 2);
            else
                obj.thumb = null;
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_numberOfSteps(IntPtr L)
        {
            UIProgressBar obj = Funcs.GetObj(L, 1) as UIProgressBar;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // numberOfSteps crosses as a Lua integer, not as a float number like the value
            // properties.
            LuaDLL.lua_pushinteger(L, obj.numberOfSteps);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_numberOfSteps(IntPtr L)
        {
            UIProgressBar obj = Funcs.GetObj(L, 1) as UIProgressBar;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // A missing argument gives 0 steps.
            obj.numberOfSteps = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_autoprogress(IntPtr L)
        {
            UIProgressBar obj = Funcs.GetObj(L, 1) as UIProgressBar;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Pushed as a real Lua boolean, not as 0 or 1.
            LuaDLL.lua_pushboolean(L, obj.autoprogress);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_autoprogress(IntPtr L)
        {
            UIProgressBar obj = Funcs.GetObj(L, 1) as UIProgressBar;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // lua_toboolean follows Lua truth rules: only nil, false or a missing argument give
            // false, so passing the number 0 turns autoprogress on.
            obj.autoprogress = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_onChange(IntPtr L)
        {
            UIProgressBar obj = Funcs.GetObj(L, 1) as UIProgressBar;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Builds a fresh Lua array on each call, so adding or removing entries in the returned
            // table leaves onChange unchanged; changes must be written back through set_onChange.
            List<EventDelegate>.Enumerator it = obj.onChange.GetEnumerator();
            int i = 0;
            // The new table stays at stack index -1 between iterations.
            LuaDLL.lua_newtable(L);
            while (it.MoveNext())
            {
                EventDelegate o = it.Current;
                if (o == null)
                    LuaStatic.addGameObject2Lua(L, null, string.Empty);
                else
                    LuaStatic.addGameObject2Lua(L, o, "EventDelegate");
                // Incrementing before the push makes the keys start at 1, following the Lua array
                // convention.
                i++;
                LuaDLL.lua_pushnumber(L, i);
                // Trace for the first delegate: the stack is table, delegate; pushing 1 and
                // inserting it at -2 gives table, 1, delegate, and settable(-3) stores table[1] =
                // delegate and pops both, leaving only the table. Two delegates therefore give {1
                // = first, 2 = second}.
                LuaDLL.lua_insert(L, -2);
                LuaDLL.lua_settable(L, -3);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_onChange(IntPtr L)
        {
            UIProgressBar obj = Funcs.GetObj(L, 1) as UIProgressBar;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The old list is replaced rather than cleared, so anything still holding the previous
            // List keeps its entries. The new list gets one entry per index from 1 to lua_objlen.
            obj.onChange = new List<EventDelegate> ();
            // The table must be argument 2 and also the top of the stack, because each lookup
            // below reaches it as -2 after pushing a key; any extra argument after the table would
            // shift -2 onto that argument.
            int len = LuaDLL.lua_objlen (L, 2);
            for (int i = 0; i < len; i++) {
                EventDelegate val = null;
                LuaDLL.lua_pushinteger (L, i + 1);
                LuaDLL.lua_gettable (L, -2);
                // A nil slot within the length is kept as a null entry instead of being skipped,
                // so list position i matches Lua index i + 1.
                if (!LuaDLL.lua_isnil (L, -1)) {
                    val = (EventDelegate)Funcs.GetObj (L, -1);
                } else {
                    val = null;
                }
                // Popping the fetched value restores the stack, so -2 reaches the table again on
                // the next pass.
                LuaDLL.lua_pop (L, 1); 
                obj.onChange.Add (val);
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int AutoProgress(IntPtr L)
        {
            UIProgressBar obj = Funcs.GetObj(L, 1) as UIProgressBar;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            {
                // Arguments 2 to 5 are read in the order AutoProgress takes them. Missing numbers
                // read as 0 and a missing flag reads as false.
                bool _sign = false;
                _sign = LuaDLL.lua_toboolean(L, 2);

                float _autostart = 0;
                _autostart = (float) LuaDLL.lua_tonumber(L, 3);

                float _progressperSecond = 0;
                _progressperSecond = (float) LuaDLL.lua_tonumber(L, 4);

                float _progressperStep = 0;
                _progressperStep = (float) LuaDLL.lua_tonumber(L, 5);

                obj.AutoProgress(_sign, _autostart, _progressperSecond, _progressperStep);
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int ForceUpdate(IntPtr L)
        {
            UIProgressBar obj = Funcs.GetObj(L, 1) as UIProgressBar;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Takes nothing beyond the bar and pushes nothing, hence the return of 0.
            obj.ForceUpdate();
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_isnil(IntPtr L)
        {
            // Unlike the other callbacks, this one skips Funcs.GetObj and looks up the raw
            // userdata address in objs, so an unknown object reports true instead of raising an
            // error.
            IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
            UIProgressBar obj = null;
            object jobj = null;
            if (objs.TryGetValue(ptr.ToInt64(), out jobj))
            {
                // A stored null also reports true. The direct cast throws if the stored entry is
                // of another type.
                obj = (UIProgressBar)jobj;
                LuaDLL.lua_pushboolean(L, obj == null);
            }
            else
                LuaDLL.lua_pushboolean(L, true);
            return 1;
        }
        #endregion

        /// <summary>
        /// Builds the method table on the stack. Each pushed function sits at -1 with the table at
        /// -2, and lua_setfield stores the function under its name and pops it, so the table is
        /// back on top after every pair.
        /// </summary>
        public static void Register(IntPtr L)
        {
            LuaDLL.lua_newtable(L);

            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_MinValue));
            LuaDLL.lua_setfield(L, -2, "get_MinValue");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_MinValue));
            LuaDLL.lua_setfield(L, -2, "set_MinValue");

            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_MaxValue));
            LuaDLL.lua_setfield(L, -2, "get_MaxValue");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_MaxValue));
            LuaDLL.lua_setfield(L, -2, "set_MaxValue");

            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_cachedTransform));
            LuaDLL.lua_setfield(L, -2, "get_cachedTransform");

            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_cachedCamera));
            LuaDLL.lua_setfield(L, -2, "get_cachedCamera");

            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_foregroundWidget));
            LuaDLL.lua_setfield(L, -2, "get_foregroundWidget");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_foregroundWidget));
            LuaDLL.lua_setfield(L, -2, "set_foregroundWidget");

            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_backgroundWidget));
            LuaDLL.lua_setfield(L, -2, "get_backgroundWidget");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_backgroundWidget));
            LuaDLL.lua_setfield(L, -2, "set_backgroundWidget");

            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_fillDirection));
            LuaDLL.lua_setfield(L, -2, "get_fillDirection");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_fillDirection));
            LuaDLL.lua_setfield(L, -2, "set_fillDirection");

            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_value));
            LuaDLL.lua_setfield(L, -2, "get_value");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_value));
            LuaDLL.lua_setfield(L, -2, "set_value");

            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_normalizedValue));
            LuaDLL.lua_setfield(L, -2, "get_normalizedValue");

            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_alpha));
            LuaDLL.lua_setfield(L, -2, "get_alpha");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_alpha));
            LuaDLL.lua_setfield(L, -2, "set_alpha");

            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_current));
            LuaDLL.lua_setfield(L, -2, "get_current");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_current));
            LuaDLL.lua_setfield(L, -2, "set_current");

            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_thumb));
            LuaDLL.lua_setfield(L, -2, "get_thumb");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_thumb));
            LuaDLL.lua_setfield(L, -2, "set_thumb");

            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_numberOfSteps));
            LuaDLL.lua_setfield(L, -2, "get_numberOfSteps");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_numberOfSteps));
            LuaDLL.lua_setfield(L, -2, "set_numberOfSteps");

            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_autoprogress));
            LuaDLL.lua_setfield(L, -2, "get_autoprogress");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_autoprogress));
            LuaDLL.lua_setfield(L, -2, "set_autoprogress");

            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_onChange));
            LuaDLL.lua_setfield(L, -2, "get_onChange");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_onChange));
            LuaDLL.lua_setfield(L, -2, "set_onChange");

            // AutoProgress and ForceUpdate are registered under their plain names, unlike the
            // property accessors, which use get_ and set_ prefixes.
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(AutoProgress));
            LuaDLL.lua_setfield(L, -2, "AutoProgress");

            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(ForceUpdate));
            LuaDLL.lua_setfield(L, -2, "ForceUpdate");

            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_isnil));
            LuaDLL.lua_setfield(L, -2, "get_isnil");

            // unbind is the only entry here backed by a LuaStatic function rather than by a
            // callback in this class.
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");

            // Duplicating the table lets setglobal pop the copy while the original stays on the
            // stack for the proxy below.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtUIProgressBar");

            // The new table's __index field points at the method table, and the table is published
            // as mtpUIProgressBar, the same kind of global that SetMtLink reads for the container
            // as mtpUIWidgetContainer.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpUIProgressBar");

            // Pops the method table, leaving the stack as Register found it.
            LuaDLL.lua_pop(L, 1);
        }

        /// <summary>
        /// Must run after Register, since it reads mtUIProgressBar, and after mtpUIWidgetContainer
        /// has been set. If that global is still nil, lua_setmetatable receives nil and clears the
        /// metatable, so inherited lookups are lost.
        /// </summary>
        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtUIProgressBar");
            LuaDLL.lua_getglobal(L, "mtpUIWidgetContainer");
            // Keys missing from the UIProgressBar method table now fall through to
            // mtpUIWidgetContainer's __index.
            LuaDLL.lua_setmetatable(L, -2);

            // This table, called T below, becomes the global UIProgressBar; it carries the name
            // field and LuaStatic.GameObjectGC as __gc.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "UIProgressBar");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");

            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");

            // Each pushvalue(-4) reaches a different slot because the previous push moved the top.
            // With mt, T, the new table U and createcstable on the stack, the three copies are mt,
            // then T, then U, so the call is createcstable(mt, T, U).
            LuaDLL.lua_pushvalue(L, -4);

            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            // Three arguments and no results are requested, so after the call the stack holds mt,
            // T, U.
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // Pops U and sets it as T's metatable.
            LuaDLL.lua_setmetatable(L, -2);

            // Publishing T pops it, and the final pop removes mt, so the stack ends as it began.
            LuaDLL.lua_setglobal(L, "UIProgressBar");
            LuaDLL.lua_pop(L, 1);
        }
    }
    #endregion

}
