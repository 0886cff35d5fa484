/*
 * Exposes the scroll-view component to Lua as static callbacks. Each instance callback reads its
 * receiver from Lua stack slot 1, then reads, assigns or calls the matching member and pushes back
 * any result. Receivers are resolved through Funcs.GetObj, and a missing or wrong-typed receiver
 * raises a Lua error with a traceback. Other arguments are converted with the LuaDLL readers:
 * enums as integers, vectors through the LuaStatic vector helpers, and object references with nil
 * meaning null. Register must run first: it collects every callback into a method table, publishes
 * it as mtUIScrollView and wraps it as the __index of mtpUIScrollView. SetMtLink then chains that
 * table to mtpMonoBehaviour and creates the UIScrollView global.
 */
using System;
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;
using Object = UnityEngine.Object;

namespace LuaInterface
{
	public class LuaUIScrollView
	{
		/// <summary>
		/// Refers to the same dictionary instance as LuaStatic.objs rather than a copy, so entries
		/// registered there are visible here; get_isnil uses it to map a userdata address to the
		/// tracked object.
		/// </summary>
		public static readonly Dictionary<long, object> objs = LuaStatic.objs;

		/// <summary>
		/// Every callback carries this attribute so AOT platforms can give Lua a native pointer to
		/// the static method. Getters push one value and return 1; setters and void calls push
		/// nothing and return 0. When a reference member is null, getters pass null with an empty
		/// type name to addGameObject2Lua instead of the component's type name.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_panel(IntPtr L)
		{
			// The as-cast turns both a missing receiver and one of another type into null instead
			// of throwing, so the single check below covers both cases.
			UIScrollView o = Funcs.GetObj(L, 1) as UIScrollView;

			if (o == null)
			{
				// traceback records where the call came from before lua_error raises. lua_error
				// does not return normally, so the return 1 that follows it is not reached in the
				// usual Lua runtime.
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			if(o.panel == null)
			{
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, o.panel, "UIPanel");
			}

			return 1;
		}
		/// <summary>
		/// The drag flag is read at the moment of the call, so Lua has to call again after new
		/// input to see a change.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_isDragging(IntPtr L)
		{
			UIScrollView o = Funcs.GetObj(L, 1) as UIScrollView;

			if (o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			LuaDLL.lua_pushboolean(L, o.isDragging);
			return 1;		
		}
		/// <summary>
		/// Bounds is a struct, so passing it as object boxes a copy taken now; a bounds value Lua
		/// already holds does not follow later content changes.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_bounds(IntPtr L)
		{
			UIScrollView o = Funcs.GetObj(L, 1) as UIScrollView;

			if (o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			// The type name "Bounds" is fixed here, while GetClipBounds lets the caller choose the
			// name.
			LuaStatic.addGameObject2Lua(L, o.bounds, "Bounds");
			return 1;
		}
		/// <summary>
		/// Pushes the horizontal capability flag as a Lua boolean. The vertical and "should"
		/// getters below follow the same one-result pattern.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_canMoveHorizontally(IntPtr L)
		{
			UIScrollView o = Funcs.GetObj(L, 1) as UIScrollView;

			if (o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			LuaDLL.lua_pushboolean(L, o.canMoveHorizontally);
			return 1;		
		}
		/// <summary>
		/// Vertical counterpart of get_canMoveHorizontally, with the same receiver check and a
		/// single boolean result.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_canMoveVertically(IntPtr L)
		{
			UIScrollView o = Funcs.GetObj(L, 1) as UIScrollView;

			if (o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			LuaDLL.lua_pushboolean(L, o.canMoveVertically);
			return 1;		
		}
		/// <summary>
		/// Pushes the horizontal "should move" flag as a boolean, read fresh on every call.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_shouldMoveHorizontally(IntPtr L)
		{
			UIScrollView o = Funcs.GetObj(L, 1) as UIScrollView;

			if (o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			LuaDLL.lua_pushboolean(L, o.shouldMoveHorizontally);
			return 1;		
		}
		/// <summary>
		/// Vertical counterpart of get_shouldMoveHorizontally.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_shouldMoveVertically(IntPtr L)
		{
			UIScrollView o = Funcs.GetObj(L, 1) as UIScrollView;

			if (o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			LuaDLL.lua_pushboolean(L, o.shouldMoveVertically);
			return 1;		
		}
		/// <summary>
		/// The Vector3 goes out through LuaStatic.WriteVector3ToLua, which accounts for the one
		/// result this callback reports.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_currentMomentum(IntPtr L)
		{
			UIScrollView o = Funcs.GetObj(L, 1) as UIScrollView;

			if (o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			LuaStatic.WriteVector3ToLua(L, o.currentMomentum);
			return 1;		
		}
		/// <summary>
		/// Reads a Vector3 from slot 2 with LuaStatic.ReadVector3FromLua and assigns it. The
		/// default vector built first is replaced before it is used.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_currentMomentum(IntPtr L)
		{
			UIScrollView o = Funcs.GetObj(L, 1) as UIScrollView;

			if (o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			Vector3 v = new Vector3();
			v = LuaStatic.ReadVector3FromLua(L, 2);
			o.currentMomentum = v;
			return 0;		
		}
		/// <summary>
		/// Static getter that ignores its arguments and builds a fresh 1-based table from
		/// UIScrollView.list. The index advances for null entries too, so each view keeps its list
		/// position as its key.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_list(IntPtr L)
		{
			int index = 0;
			LuaDLL.lua_newtable(L);

			foreach(UIScrollView ins in UIScrollView.list)
			{
				if(ins == null)
				{
					LuaStatic.addGameObject2Lua(L, null, string.Empty);
				}
				else
				{
					LuaStatic.addGameObject2Lua(L, ins, "UIScrollView");
				}

				// Stack trace for one element: [t, v], then pushing the index n gives [t, v, n].
				// lua_insert(-2) moves n under v to give [t, n, v], and lua_settable(-3) pops both
				// and stores t[n] = v, leaving [t] for the next element. With three views, keys 1,
				// 2 and 3 are set in list order.
				index++;
				LuaDLL.lua_pushnumber(L, index);
				LuaDLL.lua_insert(L, -2);
				LuaDLL.lua_settable(L, -3);
			}

			return 1;
		}
		/// <summary>
		/// Replaces the static list with a new BetterList built from the array at slot 1. The
		/// replacement happens before any element is read, so if a read throws partway through, the
		/// static list holds only the entries added so far.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_list(IntPtr L)
		{
			UIScrollView.list = new BetterList<UIScrollView>();
			// lua_objlen gives the array length of the table. An empty table yields 0 and leaves
			// the new list empty.
			int count = LuaDLL.lua_objlen(L, 1);

			for(int i = 0; i < count; i++)
			{
				UIScrollView ins = null;
				// lua_gettable(L, -2) reads from the slot just below the pushed key. That slot is
				// the table only when the table sits on top of the stack, so the table must be the
				// sole argument.
				LuaDLL.lua_pushinteger(L, i + 1);
				LuaDLL.lua_gettable(L, -2);

				if (!LuaDLL.lua_isnil(L, -1))
				{
					// The direct cast throws InvalidCastException if a non-nil element resolves to
					// something other than a scroll view.
					ins = (UIScrollView)Funcs.GetObj(L, -1);
				}
				else
				{
					ins = null;
				}

				// Pops the fetched element so that the table is back at -2 before the next key is
				// pushed.
				LuaDLL.lua_pop(L, 1);
				UIScrollView.list.Add(ins);
			}

			return 0;
		}
		/// <summary>
		/// Enums cross to Lua as their underlying integer values, and the setter turns them back
		/// into the enum type the same way.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_movement(IntPtr L)
		{
			UIScrollView o = Funcs.GetObj(L, 1) as UIScrollView;

			if (o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			LuaDLL.lua_pushinteger(L, (int)o.movement);
			return 1;		
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_movement(IntPtr L)
		{
			UIScrollView o = Funcs.GetObj(L, 1) as UIScrollView;

			if (o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			// C# permits casting any integer to an enum, so out-of-range numbers are stored as
			// they are. lua_tointeger gives 0 for a non-number, so an omitted argument selects the
			// member whose value is 0.
			o.movement = (UIScrollView.Movement)LuaDLL.lua_tointeger(L, 2);
			return 0;		
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_dragEffect(IntPtr L)
		{
			UIScrollView o = Funcs.GetObj(L, 1) as UIScrollView;

			if (o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			// Pushes the drag effect as its integer value, matching what set_dragEffect expects.
			LuaDLL.lua_pushinteger(L, (int)o.dragEffect);
			return 1;		
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_dragEffect(IntPtr L)
		{
			UIScrollView o = Funcs.GetObj(L, 1) as UIScrollView;

			if (o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			// Same integer-to-enum conversion as set_movement: an omitted argument gives 0, and no
			// range check is applied.
			o.dragEffect = (UIScrollView.DragEffect)LuaDLL.lua_tointeger(L, 2);
			return 0;		
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_restrictWithinPanel(IntPtr L)
		{
			UIScrollView o = Funcs.GetObj(L, 1) as UIScrollView;

			if (o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			// Boolean fields map directly to Lua booleans in both directions.
			LuaDLL.lua_pushboolean(L, o.restrictWithinPanel);
			return 1;		
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_restrictWithinPanel(IntPtr L)
		{
			UIScrollView o = Funcs.GetObj(L, 1) as UIScrollView;

			if (o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			// lua_toboolean treats only nil and false as false, so an omitted argument clears the
			// flag while the number 0 sets it to true.
			o.restrictWithinPanel = LuaDLL.lua_toboolean(L, 2);
			return 0;		
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_disableDragIfFits(IntPtr L)
		{
			UIScrollView o = Funcs.GetObj(L, 1) as UIScrollView;

			if (o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			LuaDLL.lua_pushboolean(L, o.disableDragIfFits);
			return 1;		
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_disableDragIfFits(IntPtr L)
		{
			UIScrollView o = Funcs.GetObj(L, 1) as UIScrollView;

			if (o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			// Same truthiness rule as set_restrictWithinPanel: only nil or false clear the flag.
			o.disableDragIfFits = LuaDLL.lua_toboolean(L, 2);
			return 0;		
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_smoothDragStart(IntPtr L)
		{
			UIScrollView o = Funcs.GetObj(L, 1) as UIScrollView;

			if (o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			LuaDLL.lua_pushboolean(L, o.smoothDragStart);
			return 1;		
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_smoothDragStart(IntPtr L)
		{
			UIScrollView o = Funcs.GetObj(L, 1) as UIScrollView;

			if (o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			// Any Lua value other than nil or false enables the flag.
			o.smoothDragStart = LuaDLL.lua_toboolean(L, 2);
			return 0;		
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_iOSDragEmulation(IntPtr L)
		{
			UIScrollView o = Funcs.GetObj(L, 1) as UIScrollView;

			if (o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			LuaDLL.lua_pushboolean(L, o.iOSDragEmulation);
			return 1;		
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_iOSDragEmulation(IntPtr L)
		{
			UIScrollView o = Funcs.GetObj(L, 1) as UIScrollView;

			if (o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			// An omitted argument disables the flag, because a missing slot reads as nil.
			o.iOSDragEmulation = LuaDLL.lua_toboolean(L, 2);
			return 0;		
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_scrollWheelFactor(IntPtr L)
		{
			UIScrollView o = Funcs.GetObj(L, 1) as UIScrollView;

			if (o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			// The float is pushed as a Lua number, which is a double by default. The setter
			// narrows it back to float, so a value of 0.1 comes back as about 0.100000001.
			LuaDLL.lua_pushnumber(L, o.scrollWheelFactor);
			return 1;		
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_scrollWheelFactor(IntPtr L)
		{
			UIScrollView o = Funcs.GetObj(L, 1) as UIScrollView;

			if (o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			// lua_tonumber yields 0 for a non-number, so calling without a value sets the factor
			// to 0.
			o.scrollWheelFactor = (float)LuaDLL.lua_tonumber(L, 2);
			return 0;		
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_momentumAmount(IntPtr L)
		{
			UIScrollView o = Funcs.GetObj(L, 1) as UIScrollView;

			if (o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			// Pushed as a Lua number, widened from float.
			LuaDLL.lua_pushnumber(L, o.momentumAmount);
			return 1;		
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_momentumAmount(IntPtr L)
		{
			UIScrollView o = Funcs.GetObj(L, 1) as UIScrollView;

			if (o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			// Same float narrowing and zero-on-non-number rule as set_scrollWheelFactor.
			o.momentumAmount = (float)LuaDLL.lua_tonumber(L, 2);
			return 0;		
		}
		/// <summary>
		/// Reference getter: a null scroll bar goes out with an empty type name, and a set one is
		/// tagged "UIProgressBar".
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_horizontalScrollBar(IntPtr L)
		{
			UIScrollView o = Funcs.GetObj(L, 1) as UIScrollView;

			if (o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			if(o.horizontalScrollBar == null)
			{
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, o.horizontalScrollBar, "UIProgressBar");
			}

			return 1;
		}
		/// <summary>
		/// Nil in slot 2 clears the reference. Any other value goes through Funcs.GetObj and a
		/// direct cast, which throws if it does not resolve to a UIProgressBar.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_horizontalScrollBar(IntPtr L)
		{
			UIScrollView o = Funcs.GetObj(L, 1) as UIScrollView;

			if (o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			if(!LuaDLL.lua_isnil(L, 2))
			{
				o.horizontalScrollBar = (UIProgressBar)Funcs.GetObj(L, 2);
			}
			else
			{
				o.horizontalScrollBar = null;
			}

			return 0;
		}
		/// <summary>
		/// Vertical counterpart of get_horizontalScrollBar, using the same null and type-name
		/// handling.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_verticalScrollBar(IntPtr L)
		{
			UIScrollView o = Funcs.GetObj(L, 1) as UIScrollView;

			if (o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			if(o.verticalScrollBar == null)
			{
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, o.verticalScrollBar, "UIProgressBar");
			}

			return 1;
		}
		/// <summary>
		/// Nil clears the vertical scroll bar; any other value must resolve to a UIProgressBar, or
		/// the cast throws.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_verticalScrollBar(IntPtr L)
		{
			UIScrollView o = Funcs.GetObj(L, 1) as UIScrollView;

			if (o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			if(!LuaDLL.lua_isnil(L, 2))
			{
				o.verticalScrollBar = (UIProgressBar)Funcs.GetObj(L, 2);
			}
			else
			{
				o.verticalScrollBar = null;
			}

			return 0;
		}
		/// <summary>
		/// The show condition goes out as its integer enum value.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_showScrollBars(IntPtr L)
		{
			UIScrollView o = Funcs.GetObj(L, 1) as UIScrollView;

			if (o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			LuaDLL.lua_pushinteger(L, (int)o.showScrollBars);
			return 1;		
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_showScrollBars(IntPtr L)
		{
			UIScrollView o = Funcs.GetObj(L, 1) as UIScrollView;

			if (o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			// Integer-to-enum cast without a range check; an omitted argument gives 0.
			o.showScrollBars = (UIScrollView.ShowCondition)LuaDLL.lua_tointeger(L, 2);
			return 0;		
		}
		/// <summary>
		/// Writes the Vector2 through LuaStatic.WriteVector2ToLua, which accounts for the one
		/// result reported.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_customMovement(IntPtr L)
		{
			UIScrollView o = Funcs.GetObj(L, 1) as UIScrollView;

			if (o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			LuaStatic.WriteVector2ToLua(L, o.customMovement);
			return 1;		
		}
		/// <summary>
		/// Reads a Vector2 from slot 2 and stores it, replacing the default vector built first.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_customMovement(IntPtr L)
		{
			UIScrollView o = Funcs.GetObj(L, 1) as UIScrollView;

			if (o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			Vector2 v = new Vector2();
			v = LuaStatic.ReadVector2FromLua(L, 2);
			o.customMovement = v;
			return 0;		
		}
		/// <summary>
		/// The pivot is a UIWidget.Pivot enum and goes out as its integer value.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_contentPivot(IntPtr L)
		{
			UIScrollView o = Funcs.GetObj(L, 1) as UIScrollView;

			if (o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			LuaDLL.lua_pushinteger(L, (int)o.contentPivot);
			return 1;		
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_contentPivot(IntPtr L)
		{
			UIScrollView o = Funcs.GetObj(L, 1) as UIScrollView;

			if (o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			// Any integer is accepted and cast to UIWidget.Pivot; a non-number gives 0.
			o.contentPivot = (UIWidget.Pivot)LuaDLL.lua_tointeger(L, 2);
			return 0;		
		}
		/// <summary>
		/// Tip objects are GameObjects, so non-null values are tagged "GameObject".
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_verticalTipTop(IntPtr L)
		{
			UIScrollView o = Funcs.GetObj(L, 1) as UIScrollView;

			if (o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			if(o.verticalTipTop == null)
			{
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, o.verticalTipTop, "GameObject");
			}

			return 1;
		}
		/// <summary>
		/// Nil clears the tip. Any other value must resolve to a GameObject, or the direct cast
		/// throws.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_verticalTipTop(IntPtr L)
		{
			UIScrollView o = Funcs.GetObj(L, 1) as UIScrollView;

			if (o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			if(!LuaDLL.lua_isnil(L, 2))
			{
				o.verticalTipTop = (GameObject)Funcs.GetObj(L, 2);
			}
			else
			{
				o.verticalTipTop = null;
			}

			return 0;
		}
		/// <summary>
		/// Same null and type-name handling as get_verticalTipTop.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_verticalTipBottom(IntPtr L)
		{
			UIScrollView o = Funcs.GetObj(L, 1) as UIScrollView;

			if (o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			if(o.verticalTipBottom == null)
			{
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, o.verticalTipBottom, "GameObject");
			}

			return 1;
		}
		/// <summary>
		/// Nil clears the tip; non-nil values are cast to GameObject.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_verticalTipBottom(IntPtr L)
		{
			UIScrollView o = Funcs.GetObj(L, 1) as UIScrollView;

			if (o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			if(!LuaDLL.lua_isnil(L, 2))
			{
				o.verticalTipBottom = (GameObject)Funcs.GetObj(L, 2);
			}
			else
			{
				o.verticalTipBottom = null;
			}

			return 0;
		}
		/// <summary>
		/// Returns the left tip object, or null with an empty type name when unset.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_horizontalTipLeft(IntPtr L)
		{
			UIScrollView o = Funcs.GetObj(L, 1) as UIScrollView;

			if (o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			if(o.horizontalTipLeft == null)
			{
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, o.horizontalTipLeft, "GameObject");
			}

			return 1;
		}
		/// <summary>
		/// Nil clears the reference; any other value must resolve to a GameObject.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_horizontalTipLeft(IntPtr L)
		{
			UIScrollView o = Funcs.GetObj(L, 1) as UIScrollView;

			if (o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			if(!LuaDLL.lua_isnil(L, 2))
			{
				o.horizontalTipLeft = (GameObject)Funcs.GetObj(L, 2);
			}
			else
			{
				o.horizontalTipLeft = null;
			}

			return 0;
		}
		/// <summary>
		/// Returns the right tip object, using the same null handling as the other tip getters.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_horizontalTipRight(IntPtr L)
		{
			UIScrollView o = Funcs.GetObj(L, 1) as UIScrollView;

			if (o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			if(o.horizontalTipRight == null)
			{
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, o.horizontalTipRight, "GameObject");
			}

			return 1;
		}
		/// <summary>
		/// Nil clears the reference; any other value is cast directly to GameObject.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_horizontalTipRight(IntPtr L)
		{
			UIScrollView o = Funcs.GetObj(L, 1) as UIScrollView;

			if (o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			if(!LuaDLL.lua_isnil(L, 2))
			{
				o.horizontalTipRight = (GameObject)Funcs.GetObj(L, 2);
			}
			else
			{
				o.horizontalTipRight = null;
			}

			return 0;
		}
		/// <summary>
		/// Passes slot 2 as the instant flag, which is false when omitted, and pushes the
		/// component's bool result as the single return value.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int RestrictWithinBounds(IntPtr L)
		{
			UIScrollView o = Funcs.GetObj(L, 1) as UIScrollView;

			if (o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			bool instant = false;
			instant = LuaDLL.lua_toboolean(L, 2);

			bool returnValue = o.RestrictWithinBounds(instant);
			LuaDLL.lua_pushboolean(L, returnValue);
			return 1;	
		}
		/// <summary>
		/// The _2 suffix keeps the three-flag overload apart from the one-flag one, because a Lua
		/// table key can hold only one function. Lua callers must pick the name that matches the
		/// arguments they pass. Flags in slots 2 to 4 default to false when omitted.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int RestrictWithinBounds_2(IntPtr L)
		{
			UIScrollView o = Funcs.GetObj(L, 1) as UIScrollView;

			if (o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			bool instant = false;
			instant = LuaDLL.lua_toboolean(L, 2);

			bool horizontal = false;
			horizontal = LuaDLL.lua_toboolean(L, 3);

			bool vertical = false;
			vertical = LuaDLL.lua_toboolean(L, 4);

			bool returnValue = o.RestrictWithinBounds(instant, horizontal, vertical);
			LuaDLL.lua_pushboolean(L, returnValue);
			return 1;	
		}
		/// <summary>
		/// Void call with no arguments beyond the receiver, so nothing is pushed.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int DisableSpring(IntPtr L)
		{
			UIScrollView o = Funcs.GetObj(L, 1) as UIScrollView;

			if (o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			o.DisableSpring();
			return 0;	
		}
		/// <summary>
		/// No-argument overload of UpdateScrollbars; UpdateScrollbars_2 carries the recalculate
		/// flag.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int UpdateScrollbars(IntPtr L)
		{
			UIScrollView o = Funcs.GetObj(L, 1) as UIScrollView;

			if (o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			o.UpdateScrollbars();
			return 0;	
		}
		/// <summary>
		/// Slot 2 becomes recalculateBounds, which is false when omitted. It is registered under
		/// its own key because it overloads UpdateScrollbars.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int UpdateScrollbars_2(IntPtr L)
		{
			UIScrollView o = Funcs.GetObj(L, 1) as UIScrollView;

			if (o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			bool recalculateBounds = false;
			recalculateBounds = LuaDLL.lua_toboolean(L, 2);

			o.UpdateScrollbars(recalculateBounds);
			return 0;	
		}
		/// <summary>
		/// Reads x and y from slots 2 and 3, with 0 for non-numbers, and the update flag from slot
		/// 4, with false when omitted. A call with only the receiver therefore applies (0, 0,
		/// false).
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int SetDragAmount(IntPtr L)
		{
			UIScrollView o = Funcs.GetObj(L, 1) as UIScrollView;

			if (o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			float x = 0f;
			x = (float)LuaDLL.lua_tonumber(L, 2);

			float y = 0f;
			y = (float)LuaDLL.lua_tonumber(L, 3);

			bool updateScrollbars = false;
			updateScrollbars = LuaDLL.lua_toboolean(L, 4);

			o.SetDragAmount(x,y,updateScrollbars);
			return 0;	
		}
		/// <summary>
		/// Same x and y reading as SetDragAmount, but it returns the computed Vector3 to Lua
		/// instead of applying it.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int CalcPosByDragAmount(IntPtr L)
		{
			UIScrollView o = Funcs.GetObj(L, 1) as UIScrollView;

			if (o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			float x = 0f;
			x = (float)LuaDLL.lua_tonumber(L, 2);

			float y = 0f;
			y = (float)LuaDLL.lua_tonumber(L, 3);

			Vector3 returnValue = o.CalcPosByDragAmount(x,y);
			LuaStatic.WriteVector3ToLua(L, returnValue);
			return 1;	
		}
		/// <summary>
		/// Arguments are read like SetDragAmount: numbers in slots 2 and 3, flag in slot 4, and
		/// missing values become 0 or false.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int SetDragDistance(IntPtr L)
		{
			UIScrollView o = Funcs.GetObj(L, 1) as UIScrollView;

			if (o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			float x = 0f;
			x = (float)LuaDLL.lua_tonumber(L, 2);

			float y = 0f;
			y = (float)LuaDLL.lua_tonumber(L, 3);

			bool updateScrollbars = false;
			updateScrollbars = LuaDLL.lua_toboolean(L, 4);

			o.SetDragDistance(x,y,updateScrollbars);
			return 0;	
		}
		/// <summary>
		/// Returns the position that the given distance would produce, as one Vector3 written back
		/// to Lua.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int CalcPosByDragDistance(IntPtr L)
		{
			UIScrollView o = Funcs.GetObj(L, 1) as UIScrollView;

			if (o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			float x = 0f;
			x = (float)LuaDLL.lua_tonumber(L, 2);

			float y = 0f;
			y = (float)LuaDLL.lua_tonumber(L, 3);

			Vector3 returnValue = o.CalcPosByDragDistance(x,y);
			LuaStatic.WriteVector3ToLua(L, returnValue);
			return 1;	
		}
		/// <summary>
		/// Nil in slot 2 passes a null child. Non-nil values are cast directly to Transform, which
		/// throws on any other type. padding in slot 3 is 0 when omitted.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int DragToMakeVisible(IntPtr L)
		{
			UIScrollView o = Funcs.GetObj(L, 1) as UIScrollView;

			if (o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			Transform child = null;
			if(!LuaDLL.lua_isnil(L, 2))
			{
				child = (Transform)Funcs.GetObj(L, 2);
			}
			else
			{
				child = null;
			}

			float padding = 0f;
			padding = (float)LuaDLL.lua_tonumber(L, 3);

			o.DragToMakeVisible(child,padding);
			return 0;	
		}
		/// <summary>
		/// Unlike get_bounds, the caller can choose which metatable name the returned bounds are
		/// tagged with.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int GetClipBounds(IntPtr L)
		{
			UIScrollView o = Funcs.GetObj(L, 1) as UIScrollView;

			if (o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			Bounds returnValue = o.GetClipBounds();
			// GetType().Name on a Bounds value is "Bounds", so that name is used when no override
			// is given.
			string metaRef = returnValue.GetType().Name;

			// lua_isstring is also true for numbers, so passing 5 in slot 2 makes the name the
			// string form of 5.
			if(LuaDLL.lua_isstring(L, 2))
			{
				metaRef = LuaDLL.lua_tostring(L, 2);
			}

			LuaStatic.addGameObject2Lua(L, returnValue, metaRef);
			return 1;	
		}
		/// <summary>
		/// Forwards with no arguments and pushes nothing.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int InvalidateBounds(IntPtr L)
		{
			UIScrollView o = Funcs.GetObj(L, 1) as UIScrollView;

			if (o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			o.InvalidateBounds();
			return 0;	
		}
		/// <summary>
		/// Void forward to the component; only the receiver is read.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int ResetPosition(IntPtr L)
		{
			UIScrollView o = Funcs.GetObj(L, 1) as UIScrollView;

			if (o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			o.ResetPosition();
			return 0;	
		}
		/// <summary>
		/// Void forward with no extra arguments.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int UpdatePosition(IntPtr L)
		{
			UIScrollView o = Funcs.GetObj(L, 1) as UIScrollView;

			if (o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			o.UpdatePosition();
			return 0;	
		}
		/// <summary>
		/// Calls the component's scroll-bar handler directly, just as the void forwards above do.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int OnScrollBar(IntPtr L)
		{
			UIScrollView o = Funcs.GetObj(L, 1) as UIScrollView;

			if (o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			o.OnScrollBar();
			return 0;	
		}
		/// <summary>
		/// Reads the offset from slot 2 as a Vector3. The extra temporary only copies the value
		/// before the call.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int MoveRelative(IntPtr L)
		{
			UIScrollView o = Funcs.GetObj(L, 1) as UIScrollView;

			if (o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			Vector3 relative = new Vector3();
			Vector3 relative_temp = new Vector3();
			relative_temp = LuaStatic.ReadVector3FromLua(L, 2);
			relative = relative_temp;

			o.MoveRelative(relative);
			return 0;	
		}
		/// <summary>
		/// Reads the target from slot 2 as a Vector3 and forwards it unchanged.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int MoveAbsolute(IntPtr L)
		{
			UIScrollView o = Funcs.GetObj(L, 1) as UIScrollView;

			if (o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			Vector3 absolute = new Vector3();
			Vector3 absolute_temp = new Vector3();
			absolute_temp = LuaStatic.ReadVector3FromLua(L, 2);
			absolute = absolute_temp;

			o.MoveAbsolute(absolute);
			return 0;	
		}
		/// <summary>
		/// Slot 2 becomes the pressed flag, so omitting it forwards false.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int Press(IntPtr L)
		{
			UIScrollView o = Funcs.GetObj(L, 1) as UIScrollView;

			if (o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			bool pressed = false;
			pressed = LuaDLL.lua_toboolean(L, 2);

			o.Press(pressed);
			return 0;	
		}
		/// <summary>
		/// Takes no extra arguments.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int Drag(IntPtr L)
		{
			UIScrollView o = Funcs.GetObj(L, 1) as UIScrollView;

			if (o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			o.Drag();
			return 0;	
		}
		/// <summary>
		/// Slot 2 becomes delta, which is 0 when it is not a number.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int Scroll(IntPtr L)
		{
			UIScrollView o = Funcs.GetObj(L, 1) as UIScrollView;

			if (o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			float delta = 0f;
			delta = (float)LuaDLL.lua_tonumber(L, 2);

			o.Scroll(delta);
			return 0;	
		}
		/// <summary>
		/// Reads the centre from slot 2 and the scale from slot 3, both as Vector3, and passes them
		/// in that order.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int SetOuterBounds(IntPtr L)
		{
			UIScrollView o = Funcs.GetObj(L, 1) as UIScrollView;

			if (o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			Vector3 outerCenter = new Vector3();
			Vector3 outerCenter_temp = new Vector3();
			outerCenter_temp = LuaStatic.ReadVector3FromLua(L, 2);
			outerCenter = outerCenter_temp;

			Vector3 scale = new Vector3();
			Vector3 scale_temp = new Vector3();
			scale_temp = LuaStatic.ReadVector3FromLua(L, 3);
			scale = scale_temp;

			o.SetOuterBounds(outerCenter,scale);
			return 0;	
		}
		/// <summary>
		/// Void forward that undoes SetOuterBounds on the component side; only the receiver is
		/// read.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int ResetOuterBounds(IntPtr L)
		{
			UIScrollView o = Funcs.GetObj(L, 1) as UIScrollView;

			if (o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			o.ResetOuterBounds();
			return 0;	
		}
		/// <summary>
		/// Void forward with no extra arguments.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int stopScroll(IntPtr L)
		{
			UIScrollView o = Funcs.GetObj(L, 1) as UIScrollView;

			if (o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			o.stopScroll();
			return 0;	
		}
		/// <summary>
		/// Unlike the other callbacks, this one does not go through Funcs.GetObj and never raises.
		/// It answers whether slot 1 still refers to a live tracked instance.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_isnil(IntPtr L)
		{
			// The userdata address, widened to long, is the key into objs.
			IntPtr udata = LuaDLL.lua_touserdata(L, 1);
			UIScrollView o = null;
			object so = null;

			if (objs.TryGetValue(udata.ToInt64(), out so))
			{
				o = (UIScrollView)so;
				// Pushes true when the stored reference compares equal to null, so a tracked entry
				// that no longer holds a usable instance still reads as nil. The cast throws if
				// the entry holds a different type.
				LuaDLL.lua_pushboolean(L, o == null);
			}
			else
			{
				// An address that objs does not track is reported as nil.
				LuaDLL.lua_pushboolean(L, true);
			}

			return 1;        
		}
		/// <summary>
		/// Builds the method table that Lua-side scroll-view objects resolve members through. It
		/// must run before SetMtLink, which reads the mtUIScrollView global created here.
		/// </summary>
		public static void Register(IntPtr L)
		{
			// The method table stays on top of the stack. Each callback is pushed and then stored
			// into it by setfield(-2), which pops the function again.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_panel));
			LuaDLL.lua_setfield(L, -2, "get_panel");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_isDragging));
			LuaDLL.lua_setfield(L, -2, "get_isDragging");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_bounds));
			LuaDLL.lua_setfield(L, -2, "get_bounds");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_canMoveHorizontally));
			LuaDLL.lua_setfield(L, -2, "get_canMoveHorizontally");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_canMoveVertically));
			LuaDLL.lua_setfield(L, -2, "get_canMoveVertically");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_shouldMoveHorizontally));
			LuaDLL.lua_setfield(L, -2, "get_shouldMoveHorizontally");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_shouldMoveVertically));
			LuaDLL.lua_setfield(L, -2, "get_shouldMoveVertically");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_currentMomentum));
			LuaDLL.lua_setfield(L, -2, "get_currentMomentum");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_currentMomentum));
			LuaDLL.lua_setfield(L, -2, "set_currentMomentum");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_list));
			LuaDLL.lua_setfield(L, -2, "get_list");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_list));
			LuaDLL.lua_setfield(L, -2, "set_list");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_movement));
			LuaDLL.lua_setfield(L, -2, "get_movement");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_movement));
			LuaDLL.lua_setfield(L, -2, "set_movement");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_dragEffect));
			LuaDLL.lua_setfield(L, -2, "get_dragEffect");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_dragEffect));
			LuaDLL.lua_setfield(L, -2, "set_dragEffect");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_restrictWithinPanel));
			LuaDLL.lua_setfield(L, -2, "get_restrictWithinPanel");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_restrictWithinPanel));
			LuaDLL.lua_setfield(L, -2, "set_restrictWithinPanel");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_disableDragIfFits));
			LuaDLL.lua_setfield(L, -2, "get_disableDragIfFits");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_disableDragIfFits));
			LuaDLL.lua_setfield(L, -2, "set_disableDragIfFits");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_smoothDragStart));
			LuaDLL.lua_setfield(L, -2, "get_smoothDragStart");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_smoothDragStart));
			LuaDLL.lua_setfield(L, -2, "set_smoothDragStart");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_iOSDragEmulation));
			LuaDLL.lua_setfield(L, -2, "get_iOSDragEmulation");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_iOSDragEmulation));
			LuaDLL.lua_setfield(L, -2, "set_iOSDragEmulation");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_scrollWheelFactor));
			LuaDLL.lua_setfield(L, -2, "get_scrollWheelFactor");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_scrollWheelFactor));
			LuaDLL.lua_setfield(L, -2, "set_scrollWheelFactor");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_momentumAmount));
			LuaDLL.lua_setfield(L, -2, "get_momentumAmount");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_momentumAmount));
			LuaDLL.lua_setfield(L, -2, "set_momentumAmount");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_horizontalScrollBar));
			LuaDLL.lua_setfield(L, -2, "get_horizontalScrollBar");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_horizontalScrollBar));
			LuaDLL.lua_setfield(L, -2, "set_horizontalScrollBar");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_verticalScrollBar));
			LuaDLL.lua_setfield(L, -2, "get_verticalScrollBar");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_verticalScrollBar));
			LuaDLL.lua_setfield(L, -2, "set_verticalScrollBar");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_showScrollBars));
			LuaDLL.lua_setfield(L, -2, "get_showScrollBars");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_showScrollBars));
			LuaDLL.lua_setfield(L, -2, "set_showScrollBars");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_customMovement));
			LuaDLL.lua_setfield(L, -2, "get_customMovement");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_customMovement));
			LuaDLL.lua_setfield(L, -2, "set_customMovement");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_contentPivot));
			LuaDLL.lua_setfield(L, -2, "get_contentPivot");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_contentPivot));
			LuaDLL.lua_setfield(L, -2, "set_contentPivot");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_verticalTipTop));
			LuaDLL.lua_setfield(L, -2, "get_verticalTipTop");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_verticalTipTop));
			LuaDLL.lua_setfield(L, -2, "set_verticalTipTop");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_verticalTipBottom));
			LuaDLL.lua_setfield(L, -2, "get_verticalTipBottom");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_verticalTipBottom));
			LuaDLL.lua_setfield(L, -2, "set_verticalTipBottom");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_horizontalTipLeft));
			LuaDLL.lua_setfield(L, -2, "get_horizontalTipLeft");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_horizontalTipLeft));
			LuaDLL.lua_setfield(L, -2, "set_horizontalTipLeft");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_horizontalTipRight));
			LuaDLL.lua_setfield(L, -2, "get_horizontalTipRight");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_horizontalTipRight));
			LuaDLL.lua_setfield(L, -2, "set_horizontalTipRight");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(RestrictWithinBounds));
			LuaDLL.lua_setfield(L, -2, "RestrictWithinBounds");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(RestrictWithinBounds_2));
			LuaDLL.lua_setfield(L, -2, "RestrictWithinBounds_2");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(DisableSpring));
			LuaDLL.lua_setfield(L, -2, "DisableSpring");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(UpdateScrollbars));
			LuaDLL.lua_setfield(L, -2, "UpdateScrollbars");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(UpdateScrollbars_2));
			LuaDLL.lua_setfield(L, -2, "UpdateScrollbars_2");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(SetDragAmount));
			LuaDLL.lua_setfield(L, -2, "SetDragAmount");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(CalcPosByDragAmount));
			LuaDLL.lua_setfield(L, -2, "CalcPosByDragAmount");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(SetDragDistance));
			LuaDLL.lua_setfield(L, -2, "SetDragDistance");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(CalcPosByDragDistance));
			LuaDLL.lua_setfield(L, -2, "CalcPosByDragDistance");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(DragToMakeVisible));
			LuaDLL.lua_setfield(L, -2, "DragToMakeVisible");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(GetClipBounds));
			LuaDLL.lua_setfield(L, -2, "GetClipBounds");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(InvalidateBounds));
			LuaDLL.lua_setfield(L, -2, "InvalidateBounds");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(ResetPosition));
			LuaDLL.lua_setfield(L, -2, "ResetPosition");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(UpdatePosition));
			LuaDLL.lua_setfield(L, -2, "UpdatePosition");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(OnScrollBar));
			LuaDLL.lua_setfield(L, -2, "OnScrollBar");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(MoveRelative));
			LuaDLL.lua_setfield(L, -2, "MoveRelative");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(MoveAbsolute));
			LuaDLL.lua_setfield(L, -2, "MoveAbsolute");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(Press));
			LuaDLL.lua_setfield(L, -2, "Press");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(Drag));
			LuaDLL.lua_setfield(L, -2, "Drag");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(Scroll));
			LuaDLL.lua_setfield(L, -2, "Scroll");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(SetOuterBounds));
			LuaDLL.lua_setfield(L, -2, "SetOuterBounds");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(ResetOuterBounds));
			LuaDLL.lua_setfield(L, -2, "ResetOuterBounds");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(stopScroll));
			LuaDLL.lua_setfield(L, -2, "stopScroll");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_isnil));
			LuaDLL.lua_setfield(L, -2, "get_isnil");
			// unbind maps to the shared LuaStatic.removeGameObjectFrameCache rather than to a
			// callback defined in this class.
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.removeGameObjectFrameCache));
			LuaDLL.lua_setfield(L, -2, "unbind");
			// Duplicates the method table so that one copy stays on the stack after setglobal pops
			// the other into mtUIScrollView.
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtUIScrollView");
			// Stack trace: [m], then newtable gives [m, p]; pushvalue(-2) gives [m, p, m];
			// setfield stores p.__index = m and leaves [m, p]; setglobal pops p into
			// mtpUIScrollView, leaving [m]. The final pop empties the stack again, so Register
			// leaves it balanced.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
			LuaDLL.lua_setglobal(L, "mtpUIScrollView");
			LuaDLL.lua_pop(L, 1);
		}
		
		/// <summary>
		/// Requires that Register has already run and that mtpMonoBehaviour exists. It links the
		/// method table to the base-class table and creates the UIScrollView global.
		/// </summary>
		public static void SetMtLink(IntPtr L)
		{
			LuaDLL.lua_getglobal(L, "mtUIScrollView");
			LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
			// Pops mtpMonoBehaviour and makes it the metatable of the method table, so a key
			// missing here is then handled by mtpMonoBehaviour's metamethods.
			LuaDLL.lua_setmetatable(L, -2);
			// Starts the table that becomes the UIScrollView global, with a name field and a __gc
			// entry pointing at LuaStatic.GameObjectGC.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L, "UIScrollView");	
			LuaDLL.lua_setfield(L, -2, "name");	
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.GameObjectGC));
			LuaDLL.lua_setfield(L, -2, "__gc");
			// Stack trace: [m, g, t], then getglobal pushes createcstable to give [m, g, t, f].
			// Each pushvalue(-4) copies the slot three below the top, so m, g and t are copied in
			// that order. pcall with 3 arguments and 0 results consumes f and the copies, leaving
			// [m, g, t].
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_getglobal(L, "createcstable");
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pcall(L, 3, 0, 0);
			// Pops t and installs it as the metatable of g. setglobal then pops g into the
			// UIScrollView global, and the last pop removes m, leaving the stack as it was on
			// entry.
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_setglobal(L,"UIScrollView");
			LuaDLL.lua_pop(L, 1);
		}
	}
}
