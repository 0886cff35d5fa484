/*
 * Exposes a UIGrid component's properties and methods to Lua as static callbacks that read their
 * arguments from the Lua stack and push their results back onto it. Each instance callback takes
 * the grid at stack index 1 and resolves it through Funcs.GetObj. If it resolves to null, the
 * callback raises a Lua error with a traceback. The three sort callbacks are static and take two
 * transforms instead. Register must run before SetMtLink: Register builds the method table and
 * publishes it as mtUIGrid and, through an __index wrapper, as mtpUIGrid. SetMtLink then chains
 * that table to mtpUIWidgetContainer and creates the global UIGrid class table through the Lua
 * function createcstable.
 */
using System;
using LuaInterface;
using UnityEngine;
using System.Collections.Generic;

namespace LuaInterface
{
    /// <summary>
    /// Static holder for the callbacks; its only state is the shared objs dictionary below.
    /// </summary>
    public class LuaUIGrid
    {
        /// <summary>
        /// Same dictionary instance as LuaStatic.objs, keyed by the 64-bit value of a Lua userdata
        /// pointer. readonly fixes only the reference, so entries that LuaStatic adds or removes
        /// are visible here.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        /// <summary>
        /// Setters return 0 because they push nothing back to Lua; getters return 1 for the single
        /// value they push.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_repositionNow(IntPtr L)
        {
            // The as-cast turns any non-grid object into null. The == check below goes through
            // Unity's overloaded equality for UnityEngine.Object types, so a destroyed component
            // also takes the error branch.
            UIGrid obj = Funcs.GetObj(L, 1) as UIGrid;
            if (obj == null) 
            {
                LuaStatic.traceback(L, "nullobj call");
                // The return after lua_error only satisfies C#'s need for a return value in case
                // control comes back. The same guard is repeated in every instance callback.
                LuaDLL.lua_error(L);
                return 1;
            }
            // lua_toboolean follows Lua truthiness: nil and false give false, and every other
            // value, including 0 and the empty string, gives true.
            obj.repositionNow = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_arrangement(IntPtr L)
        {
            UIGrid obj = Funcs.GetObj(L, 1) as UIGrid;
            if (obj == null) 
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Enums cross to Lua as their underlying integer, so scripts compare against numbers
            // rather than member names.
            LuaDLL.lua_pushinteger(L, (int)obj.arrangement);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_arrangement(IntPtr L)
        {
            UIGrid obj = Funcs.GetObj(L, 1) as UIGrid;
            if (obj == null) 
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The integer is cast straight to the enum with no range check, so a number that
            // matches no named member is stored as is. Under the standard C API, a non-numeric
            // argument reads as 0.
            obj.arrangement = (global::UIGrid.Arrangement)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_sorting(IntPtr L)
        {
            UIGrid obj = Funcs.GetObj(L, 1) as UIGrid;
            if (obj == null) 
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Pushed as the enum's integer value, the same encoding set_sorting expects back.
            LuaDLL.lua_pushinteger(L, (int)obj.sorting);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_sorting(IntPtr L)
        {
            UIGrid obj = Funcs.GetObj(L, 1) as UIGrid;
            if (obj == null) 
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Same unchecked integer-to-enum cast as set_arrangement.
            obj.sorting = (global::UIGrid.Sorting)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_pivot(IntPtr L)
        {
            UIGrid obj = Funcs.GetObj(L, 1) as UIGrid;
            if (obj == null) 
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The pivot enum comes from UIWidget, not from a type nested in UIGrid.
            LuaDLL.lua_pushinteger(L, (int)obj.pivot);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_pivot(IntPtr L)
        {
            UIGrid obj = Funcs.GetObj(L, 1) as UIGrid;
            if (obj == null) 
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Cast to UIWidget.Pivot with no range check.
            obj.pivot = (UIWidget.Pivot)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_maxPerLine(IntPtr L)
        {
            UIGrid obj = Funcs.GetObj(L, 1) as UIGrid;
            if (obj == null) 
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, (int)obj.maxPerLine);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_maxPerLine(IntPtr L)
        {
            UIGrid obj = Funcs.GetObj(L, 1) as UIGrid;
            if (obj == null) 
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Stored unchanged; zero or negative values are not filtered here.
            obj.maxPerLine = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_cellWidth(IntPtr L)
        {
            UIGrid obj = Funcs.GetObj(L, 1) as UIGrid;
            if (obj == null) 
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The float is widened to a Lua number (double) on the way out.
            LuaDLL.lua_pushnumber(L, obj.cellWidth);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_cellWidth(IntPtr L)
        {
            UIGrid obj = Funcs.GetObj(L, 1) as UIGrid;
            if (obj == null) 
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // lua_tonumber yields a double that is narrowed to float, so a script that sets 0.1
            // reads back 0.100000001490116.
            obj.cellWidth = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_cellHeight(IntPtr L)
        {
            UIGrid obj = Funcs.GetObj(L, 1) as UIGrid;
            if (obj == null) 
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, obj.cellHeight);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_cellHeight(IntPtr L)
        {
            UIGrid obj = Funcs.GetObj(L, 1) as UIGrid;
            if (obj == null) 
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Same double-to-float narrowing as set_cellWidth.
            obj.cellHeight = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_animateSmoothly(IntPtr L)
        {
            UIGrid obj = Funcs.GetObj(L, 1) as UIGrid;
            if (obj == null) 
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Pushed as a real Lua boolean, not as 0 or 1.
            LuaDLL.lua_pushboolean(L, obj.animateSmoothly);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_animateSmoothly(IntPtr L)
        {
            UIGrid obj = Funcs.GetObj(L, 1) as UIGrid;
            if (obj == null) 
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Truthiness rules apply, so passing 0 turns the flag on.
            obj.animateSmoothly = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_hideInactive(IntPtr L)
        {
            UIGrid obj = Funcs.GetObj(L, 1) as UIGrid;
            if (obj == null) 
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, obj.hideInactive);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_hideInactive(IntPtr L)
        {
            UIGrid obj = Funcs.GetObj(L, 1) as UIGrid;
            if (obj == null) 
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Any non-nil, non-false argument sets the flag.
            obj.hideInactive = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_keepWithinPanel(IntPtr L)
        {
            UIGrid obj = Funcs.GetObj(L, 1) as UIGrid;
            if (obj == null) 
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, obj.keepWithinPanel);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_keepWithinPanel(IntPtr L)
        {
            UIGrid obj = Funcs.GetObj(L, 1) as UIGrid;
            if (obj == null) 
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Omitting the argument reads as nil and clears the flag.
            obj.keepWithinPanel = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int GetChildList(IntPtr L)
        {
            UIGrid obj = Funcs.GetObj(L, 1) as UIGrid;
            if (obj == null) 
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The child list is read once; the loop below copies it into a new Lua table.
            BetterList<Transform> v = obj.GetChildList();
            
            int i = 0;
            // The result table stays on top of the stack for the whole loop. Each pass leaves the
            // stack exactly as it found it, so index -3 below always addresses this table.
            LuaDLL.lua_newtable(L);
            foreach(Transform trans in v)
            {
                if (trans == null)
                {
                    // A null entry is still pushed, with an empty type name, so it consumes a key
                    // like any other entry.
                    LuaStatic.addGameObject2Lua(L, null, string.Empty);
                }
                else
                {
                    // Every non-null entry is bound with the fixed type name "Transform", whatever
                    // its runtime subclass.
                    LuaStatic.addGameObject2Lua(L, trans, "Transform");
                }
                
                
                // Keys start at 1, following Lua's array convention: the first child is stored
                // under key 1, not 0.
                i++;
                LuaDLL.lua_pushnumber(L, i);
                // With the stack [t, v, i], lua_insert moves i below v to give [t, i, v].
                // lua_settable(-3) then stores t[i] = v and pops both, leaving [t].
                LuaDLL.lua_insert(L, -2);
                LuaDLL.lua_settable(L, -3);
            }
            // Only the table is returned; an empty child list yields an empty table, not nil.
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int GetChildListCount(IntPtr L)
        {
            UIGrid obj = Funcs.GetObj(L, 1) as UIGrid;
            if (obj == null) 
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            
            // Pushes the grid's own count.
            int n = obj.GetChildListCount();
            LuaDLL.lua_pushinteger(L, n);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int GetChild(IntPtr L)
        {
            UIGrid obj = Funcs.GetObj(L, 1) as UIGrid;
            if (obj == null) 
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            int index = 0;
            // The index is passed to UIGrid.GetChild unchanged, with no conversion between Lua's
            // 1-based and C#'s 0-based counting.
            index = LuaDLL.lua_tointeger(L, 2);
            Transform gameObjChild = obj.GetChild(index);

            // The default type name is the child's runtime class, for example "Transform", or
            // "RectTransform" for a rect-based child. An optional argument at index 3 overrides
            // it; lua_isstring also accepts numbers, so 5 would become the name "5".
            string childname = gameObjChild != null ? gameObjChild.GetType().Name : string.Empty;
            if (LuaDLL.lua_isstring(L, 3))
            {
                childname = LuaDLL.lua_tostring(L, 3);
            }

            if (gameObjChild == null)
            {
                // A missing child is pushed the same way as a null entry in GetChildList.
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, gameObjChild, childname);
            }

            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int GetIndex(IntPtr L)
        {
            UIGrid obj = Funcs.GetObj(L, 1) as UIGrid;
            if (obj == null) 
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            Transform obj_0 = null;
            // nil at index 2 becomes a null Transform that is handed to GetIndex as is. Any other
            // value is resolved through Funcs.GetObj and cast to Transform.
            if (!LuaDLL.lua_isnil(L, 2)) 
            {
                obj_0 = (Transform)Funcs.GetObj(L, 2);
            }
            else 
            {
                obj_0 = null;
            }
            
            // The grid's result is pushed unchanged, without the index shift that the 1-based
            // table from GetChildList would suggest.
            int n = obj.GetIndex(obj_0);
            LuaDLL.lua_pushinteger(L, n);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int AddChild(IntPtr L)
        {
            UIGrid obj = Funcs.GetObj(L, 1) as UIGrid;
            if (obj == null) 
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            Transform obj_0 = null;
			// Same nil-to-null argument handling as GetIndex. Nothing is pushed, so the callback
			// returns 0.
			if (!LuaDLL.lua_isnil(L, 2)) 
            {
                obj_0 = (Transform)Funcs.GetObj(L, 2);
            }
            else 
            {
				obj_0 = null;
			}

			obj.AddChild(obj_0);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int AddChild_2(IntPtr L)
        {
            UIGrid obj = Funcs.GetObj(L, 1) as UIGrid;
            if (obj == null) 
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            Transform obj_0 = null;
			if (!LuaDLL.lua_isnil(L, 2)) 
            {
                obj_0 = (Transform)Funcs.GetObj(L, 2);
            }
            else 
            {
				obj_0 = null;
			}


            // Lua cannot overload by argument count, so the two-argument form of UIGrid.AddChild
            // is registered under its own name. The flag at index 3 follows truthiness, so
            // omitting it passes false.
            Boolean bool_1 = false;
		    bool_1 = LuaDLL.lua_toboolean(L, 3);
			obj.AddChild(obj_0, bool_1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int RemoveChild(IntPtr L)
        {
            UIGrid obj = Funcs.GetObj(L, 1) as UIGrid;
            if (obj == null) 
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            Transform obj_0 = null;
			if (!LuaDLL.lua_isnil(L, 2)) 
            {
                obj_0 = (Transform)Funcs.GetObj(L, 2);
            }
            else 
            {
				obj_0 = null;
			}

            
            // RemoveChild's boolean result is the single value returned to Lua.
            Boolean bool_0 = obj.RemoveChild(obj_0);
			LuaDLL.lua_pushboolean(L, bool_0);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int SortByName(IntPtr L)
        {
            // Static comparer: index 1 holds a transform rather than a grid, so the null-object
            // guard does not apply. nil in either slot becomes null.
            Transform p1 = null;
			if (!LuaDLL.lua_isnil(L, 1)) 
            {
                p1 = (Transform)Funcs.GetObj(L, 1);
            }
            else 
            {
				p1 = null;
			}

            Transform p2 = null;
			if (!LuaDLL.lua_isnil(L, 2)) 
            {
                p2 = (Transform)Funcs.GetObj(L, 2);
            }
            else 
            {
				p2 = null;
			}

			// The comparer's integer result is pushed unchanged, so a script sees the same
			// ordering value the grid would use.
			int n = UIGrid.SortByName(p1, p2);
			LuaDLL.lua_pushinteger(L, n);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int SortHorizontal(IntPtr L)
        {
            // Same argument handling as SortByName, delegating to UIGrid.SortHorizontal.
            Transform p1 = null;
			if (!LuaDLL.lua_isnil(L, 1)) 
            {
                p1 = (Transform)Funcs.GetObj(L, 1);
            }
            else 
            {
				p1 = null;
			}

            Transform p2 = null;
			if (!LuaDLL.lua_isnil(L, 2)) 
            {
                p2 = (Transform)Funcs.GetObj(L, 2);
            }
            else 
            {
				p2 = null;
			}

			int n = UIGrid.SortHorizontal(p1, p2);
			LuaDLL.lua_pushinteger(L, n);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int SortVertical(IntPtr L)
        {
            // Same argument handling as SortByName, delegating to UIGrid.SortVertical.
            Transform p1 = null;
			if (!LuaDLL.lua_isnil(L, 1)) 
            {
                p1 = (Transform)Funcs.GetObj(L, 1);
            }
            else 
            {
				p1 = null;
			}

            Transform p2 = null;
			if (!LuaDLL.lua_isnil(L, 2)) 
            {
                p2 = (Transform)Funcs.GetObj(L, 2);
            }
            else 
            {
				p2 = null;
			}

			int n = UIGrid.SortVertical(p1, p2);
			LuaDLL.lua_pushinteger(L, n);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int Reposition(IntPtr L)
        {
            UIGrid obj = Funcs.GetObj(L, 1) as UIGrid;
            if (obj == null) 
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // Nothing is pushed, so the callback returns 0.
            obj.Reposition();
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int ConstrainWithinPanel(IntPtr L)
        {
            UIGrid obj = Funcs.GetObj(L, 1) as UIGrid;
            if (obj == null) 
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // Takes no arguments beyond the grid itself.
            obj.ConstrainWithinPanel();
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int DragToMakeVisible(IntPtr L)
        {
            UIGrid obj = Funcs.GetObj(L, 1) as UIGrid;
            if (obj == null) 
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // An integer at index 2 and a number at index 3, narrowed from double to float, are
            // passed straight through with no range check.
            int obj_0 = 0;
		    obj_0 = LuaDLL.lua_tointeger(L, 2);
            float obj_1 = 0;
		    obj_1 = (float)LuaDLL.lua_tonumber(L, 3);
			obj.DragToMakeVisible(obj_0, obj_1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_isnil(IntPtr L)
        {
            // Reads the raw userdata address instead of calling Funcs.GetObj, so this callback
            // never raises the null-object error.
            IntPtr objptr = LuaDLL.lua_touserdata(L, 1);
            UIGrid obj = null;
            object objtemp = null;
            // A pointer with no entry in objs reports true.
            if (objs.TryGetValue(objptr.ToInt64(), out objtemp) == true)
            {
                obj = (UIGrid)objtemp;
                // For a found entry, the check uses Unity's overloaded equality, so a component
                // destroyed on the C# side reports true while its entry remains.
                LuaDLL.lua_pushboolean(L, obj == null);    
            }
            else
            {
                LuaDLL.lua_pushboolean(L, true);    
            }
            
            return 1;
        }

        public static void Register(IntPtr L)
        {
            // Method table M is created on an empty working area and stays at index -1 while the
            // callbacks are added.
            LuaDLL.lua_newtable(L);
            // Each push/setfield pair stores one callback under its Lua name in the table at -2
            // and leaves the stack depth unchanged.
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_repositionNow)); 
            LuaDLL.lua_setfield(L, -2, "set_repositionNow"); 
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_arrangement)); 
            LuaDLL.lua_setfield(L, -2, "get_arrangement"); 
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_arrangement)); 
            LuaDLL.lua_setfield(L, -2, "set_arrangement"); 
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_sorting)); 
            LuaDLL.lua_setfield(L, -2, "get_sorting"); 
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_sorting)); 
            LuaDLL.lua_setfield(L, -2, "set_sorting"); 
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_pivot)); 
            LuaDLL.lua_setfield(L, -2, "get_pivot"); 
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_pivot)); 
            LuaDLL.lua_setfield(L, -2, "set_pivot"); 
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_maxPerLine)); 
            LuaDLL.lua_setfield(L, -2, "get_maxPerLine"); 
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_maxPerLine)); 
            LuaDLL.lua_setfield(L, -2, "set_maxPerLine"); 
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_cellWidth)); 
            LuaDLL.lua_setfield(L, -2, "get_cellWidth"); 
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_cellWidth)); 
            LuaDLL.lua_setfield(L, -2, "set_cellWidth"); 
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_cellHeight)); 
            LuaDLL.lua_setfield(L, -2, "get_cellHeight"); 
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_cellHeight)); 
            LuaDLL.lua_setfield(L, -2, "set_cellHeight"); 
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_animateSmoothly)); 
            LuaDLL.lua_setfield(L, -2, "get_animateSmoothly"); 
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_animateSmoothly)); 
            LuaDLL.lua_setfield(L, -2, "set_animateSmoothly"); 
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_hideInactive)); 
            LuaDLL.lua_setfield(L, -2, "get_hideInactive"); 
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_hideInactive)); 
            LuaDLL.lua_setfield(L, -2, "set_hideInactive"); 
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_keepWithinPanel)); 
            LuaDLL.lua_setfield(L, -2, "get_keepWithinPanel"); 
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_keepWithinPanel)); 
            LuaDLL.lua_setfield(L, -2, "set_keepWithinPanel");

            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(GetChildList)); 
            LuaDLL.lua_setfield(L, -2, "GetChildList"); 
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(GetChildListCount)); 
            LuaDLL.lua_setfield(L, -2, "GetChildListCount"); 
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(GetChild)); 
            LuaDLL.lua_setfield(L, -2, "GetChild"); 
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(GetIndex)); 
            LuaDLL.lua_setfield(L, -2, "GetIndex"); 
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(AddChild)); 
            LuaDLL.lua_setfield(L, -2, "AddChild"); 
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(AddChild_2)); 
            LuaDLL.lua_setfield(L, -2, "AddChild_2"); 
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(RemoveChild)); 
            LuaDLL.lua_setfield(L, -2, "RemoveChild"); 
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(SortByName)); 
            LuaDLL.lua_setfield(L, -2, "SortByName"); 
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(SortHorizontal)); 
            LuaDLL.lua_setfield(L, -2, "SortHorizontal"); 
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(SortVertical)); 
            LuaDLL.lua_setfield(L, -2, "SortVertical"); 
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(Reposition)); 
            LuaDLL.lua_setfield(L, -2, "Reposition"); 
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(ConstrainWithinPanel)); 
            LuaDLL.lua_setfield(L, -2, "ConstrainWithinPanel"); 
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(DragToMakeVisible)); 
            LuaDLL.lua_setfield(L, -2, "DragToMakeVisible");  

            // get_isnil is reached through the same table, so scripts call it like any other
            // member.
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_isnil));
            LuaDLL.lua_setfield(L, -2, "get_isnil");

            // unbind reuses the shared LuaStatic.removeGameObjectFrameCache rather than a
            // grid-specific callback.
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");  
            

            // The copy keeps M on the stack, because lua_setglobal pops the value it stores.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtUIGrid");

            // With the stack [M, P], P gets __index = M, so any value with P as its metatable
            // looks up missing keys in M. setglobal then pops P.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpUIGrid");

            // Pops M, leaving the stack as it was on entry.
            LuaDLL.lua_pop(L, 1);
        }

        public static void SetMtLink(IntPtr L)
        {
            // Reads mtUIGrid, so Register must have run first. Making mtpUIWidgetContainer the
            // metatable of M sends lookups that M lacks on to the container's methods, provided
            // that global exists.
            LuaDLL.lua_getglobal(L, "mtUIGrid");
            LuaDLL.lua_getglobal(L, "mtpUIWidgetContainer");
            LuaDLL.lua_setmetatable(L, -2);
            // Table T carries the class name and the __gc metamethod LuaStatic.GameObjectGC; the
            // stack is now [M, T].
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "UIGrid");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");


            // After createcstable is fetched, the stack is [M, T, G, f]. Each pushvalue(-4) copies
            // the next of M, T and G in turn because every push shifts the indices by one, so the
            // call is f(M, T, G).
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            // A successful pcall with 3 arguments and 0 results removes f and its arguments,
            // leaving [M, T, G].
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // T becomes G's metatable, leaving [M, G].
            LuaDLL.lua_setmetatable(L, -2);

            // G is published as the global UIGrid, the class table that scripts see.
            LuaDLL.lua_setglobal(L, "UIGrid");

            // Pops M, restoring the stack depth found on entry.
            LuaDLL.lua_pop(L, 1);
        }
    }
}
