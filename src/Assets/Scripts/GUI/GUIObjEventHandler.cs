/*
 * Routes UI events on one GameObject to Lua functions that scripts register by event name.
 * AddHandler takes a Lua function from the top of the shared Lua stack (wLua.L.L) and stores it as
 * a registry reference in the list for that event. The first registration for an event subscribes
 * a single C# handler to the event source: UIEventListener for pointer and key events, or
 * GUIKeyInputDeliver for control events. When the event fires, that handler pushes the GameObject
 * and the event data, calls each stored reference in order, and pops the arguments again.
 * RemoveHandler only marks an entry as LUA_NOREF, and the next dispatch compacts the list;
 * OnDestroy releases every reference and unsubscribes the handlers.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using LuaInterface;

/// <summary>
/// The per-instance state is the callback lists and the two cached event-source components; the
/// name table and its index map are static and shared by all instances.
/// </summary>
internal class GUIObjEventHandler : MonoBehaviour
{
	/// <summary>
	/// The position of a name in this array is its slot in m_callbackListList. A new event
	/// therefore needs a name here, a case in AttachEventHandlers(string) and a handler method.
	/// </summary>
	private static string[] s_eventNames;
	
	private static Dictionary<string, int> s_eventNameToIndexMap;
	
	/// <summary>
	/// Holds one slot per event name, null until the first AddHandler for that event. Entries are
	/// Lua registry references, and LUA_NOREF marks a removed entry that is waiting for compaction.
	/// The static constructor fills s_eventNames before any instance is built, so the length here
	/// is the full name count.
	/// </summary>
	private List<int>[] m_callbackListList = new List<int>[s_eventNames.Length];
	
	private UIEventListener uiEventListener;
	
	private GUIKeyInputDeliver kd;
	
	/// <summary>
	/// Builds the reverse lookup from the array order; for example, "onSubmit" maps to 0 and
	/// "onClick" maps to 1.
	/// </summary>
	static GUIObjEventHandler() {
		s_eventNames = new string[] {
			"onSubmit", "onClick", "onDoubleClick", "onHover", "onPress", "onSelect", "onScroll",
			"onDragStart", "onDrag", "onDragOver", "onDragOut", "onDragEnd", "onDrop", "onKey",
			"onTooltip", "onLongPress", "onInputSubmit", "onInputChange", "onToggleChange",
			"onProgressBarScroll", "onPopupListSelect", "onSpringPanelFinish", "onTweenerFinish",
			"onPlayTweenFinish"
		};
		s_eventNameToIndexMap = new Dictionary<string, int>();
		for (int i = 0; i < s_eventNames.Length; ++i) {
			s_eventNameToIndexMap[s_eventNames[i]] = i;
		}
	}
	
	private UIEventListener Listener { 
		get {
			// Unity's bool conversion treats a destroyed component as false, so in that case a
			// fresh listener is fetched through UIEventListener.Get.
			if (uiEventListener) return uiEventListener;
			return uiEventListener = UIEventListener.Get(gameObject);
		} 
	}
	/// <summary>
	/// Reuses the cached deliverer, then an existing component on the GameObject, and only adds a
	/// new component if neither exists.
	/// </summary>
	private GUIKeyInputDeliver Deliver {
		get {
			if (kd != null) return kd;
			kd = gameObject.GetComponent<GUIKeyInputDeliver>();
			if(kd == null)
			{
				kd = gameObject.AddComponent<GUIKeyInputDeliver>();
			}
			return kd;
		}
	}
	
	private void Awake() {
	}
	
	/// <summary>
	/// Releases every Lua reference and detaches all C# handlers before the object goes away.
	/// </summary>
	private void OnDestroy() {
		RemoveAllHandlers();
	}
	
	private void AttachEventHandlers(UIEventListener uiEventListener, GUIKeyInputDeliver kd) {
		if (uiEventListener != null) {
			uiEventListener.onClick += onClickHandler;
			uiEventListener.onDoubleClick += onDoubleClickHandler;
			uiEventListener.onHover += onHoverHandler;
			uiEventListener.onPress += onPressHandler;
			uiEventListener.onSelect += onSelectHandler;
			uiEventListener.onScroll += onScrollHandler;
			uiEventListener.onDragStart += onDragStartHandler;
			uiEventListener.onDrag += onDragHandler;
			uiEventListener.onDragOver += onDragOverHandler;
			uiEventListener.onDragOut += onDragOutHandler;
			uiEventListener.onDragEnd += onDragEndHandler;
			uiEventListener.onDrop += onDropHandler;
			uiEventListener.onKey += onKeyHandler;
			uiEventListener.onLongPress += onLongPressHandler;
		}
		if (kd != null) {
			kd.OnSubmitHandle += onInputSubmitHandler;
			kd.OnChangeHandle += onInputChangeHandler;
			kd.OnToggleHandle += onToggleChangeHandler;
			kd.OnToggleExHandle += onToggleExChangeHandler;
			kd.OnProgressBarHandle += onProgressBarScrollHandler;
			kd.OnPopupListHandle += onPopupListSelectHandler;
			kd.OnSpringPanelHandle += onSpringPanelFinishHandler;
			kd.OnTweenerHandle += onTweenerFinishHandler;
			kd.OnPlayTweenHandle += onPlayTweenFinishHandler;
		}
	}
	
	private void DetachEventHandlers(string eventName) {
	}
	
	/// <summary>
	/// Subscribes the C# handler for one event name, and does nothing for a name it does not list.
	/// AddHandler calls this only when the event's list did not exist yet, so each handler is
	/// subscribed once for as long as that list lives.
	/// </summary>
	private void AttachEventHandlers(string eventName) {
		switch (eventName) {
		case "onClick":
			Listener.onClick += onClickHandler;
			break;
		case "onSubmit":
			Listener.onSubmit += onSubmitHandler;
			break;
		case "onDoubleClick":
			Listener.onDoubleClick += onDoubleClickHandler;
			break;
		case "onHover":
			Listener.onHover += onHoverHandler;
			break;
		case "onPress":
			Listener.onPress += onPressHandler;
			break;
		case "onSelect":
			Listener.onSelect += onSelectHandler;
			break;
		case "onScroll":
			Listener.onScroll += onScrollHandler;
			break;
		case "onDragStart":
			Listener.onDragStart += onDragStartHandler;
			break;
		case "onDrag":
			Listener.onDrag += onDragHandler;
			break;
		case "onDragOver":
			Listener.onDragOver += onDragOverHandler;
			break;
		case "onDragOut":
			Listener.onDragOut += onDragOutHandler;
			break;
		case "onDragEnd":
			Listener.onDragEnd += onDragEndHandler;
			break;
		case "onDrop":
			Listener.onDrop += onDropHandler;
			break;
		case "onKey":
			Listener.onKey += onKeyHandler;
			break;
		case "onLongPress":
			Listener.onLongPress += onLongPressHandler;
			break;
		case "onTooltip":
			Listener.onTooltip += onTooltipHandler;
			break;
			
		case "onInputSubmit":
			Deliver.OnSubmitHandle += onInputSubmitHandler;
			break;
		case "onInputChange":
			Deliver.OnChangeHandle += onInputChangeHandler;
			break;
		// Both toggle kinds feed the single "onToggleChange" callback list.
		case "onToggleChange":
			Deliver.OnToggleHandle += onToggleChangeHandler;
			Deliver.OnToggleExHandle += onToggleExChangeHandler;
		    break;
		case "onProgressBarScroll":
			Deliver.OnProgressBarHandle += onProgressBarScrollHandler;
		    break;
		case "onPopupListSelect":
			Deliver.OnPopupListHandle += onPopupListSelectHandler;
		    break;
		case "onSpringPanelFinish":
			Deliver.OnSpringPanelHandle += onSpringPanelFinishHandler;
		    break;
		case "onTweenerFinish":
			Deliver.OnTweenerHandle += onTweenerFinishHandler;
		    break;
		case "onPlayTweenFinish":
			Deliver.OnPlayTweenHandle += onPlayTweenFinishHandler;
		    break;
		}
	}

	/// <summary>
	/// Precondition: the Lua function to register is on top of the wLua.L.L stack. It is consumed
	/// on every path, by luaL_ref or by the pop for an unknown name.
	/// </summary>
	public void AddHandler(string eventName) {
		nint l = wLua.L.L;
		// This is computed before requireCallbackList creates the list. An existing but empty list
		// still counts as attached, because its C# handler is still subscribed.
		bool attached = this.getCallbackList(eventName) != null;
		List<int> callbackList = this.requireCallbackList(eventName);
		if (callbackList == null) {
			// Pops the pending function so the Lua stack stays balanced when the name is unknown.
			LuaDLL.lua_pop(l, 1);
			Debug.LogWarning(string.Format("invalid event type: {0}", eventName));
			return;
		}
		
		if(!attached) {
			AttachEventHandlers(eventName);
		}
		
		// luaL_ref pops the function and stores it in the registry. Adding the same function twice
		// gives two references, so it then runs twice per event.
		int funcRef = LuaDLL.luaL_ref(l, LuaIndexes.LUA_REGISTRYINDEX);
		if (funcRef != LUAREF.LUA_NOREF) {
			callbackList.Add(funcRef);
		}
	}

    /// <summary>
    /// The count includes slots that RemoveHandler set to LUA_NOREF until the next dispatch
    /// compacts the list, so this can return true when no live callback remains.
    /// </summary>
    public bool HasEvent(string eventName)
    {
        List<int> callbackList = this.getCallbackList(eventName);
        if (callbackList != null && callbackList.Count > 0)
        {
            return true;
        }

        return false;
    }

	/// <summary>
	/// Precondition: the function to remove is on top of the stack. It is compared by raw identity
	/// with each stored function, and only the first match is removed.
	/// </summary>
	public bool RemoveHandler(string eventName) {
		nint l = wLua.L.L;
		int top = LuaDLL.lua_gettop(l);
		List<int> callbackList = this.getCallbackList(eventName);
		bool result = false;
		if (callbackList != null) {
			for (int i = 0; i < callbackList.Count; ++i) {
				LuaDLL.lua_rawgeti(l, LuaIndexes.LUA_REGISTRYINDEX, callbackList[i]);
				// Index -1 is the function just fetched from the registry, and -2 is the argument
				// being searched for.
				if (LuaDLL.lua_rawequal(l, -1, -2) != 0) {
					// Marking the slot instead of removing it keeps indices stable when this runs
					// inside a callback while CallCallbackList(List<int>, int) is looping; that
					// loop drops the marked slots afterwards.
					callbackList[i] = LUAREF.LUA_NOREF;
					result = true;
					break;
				}
				// A non-matching value is popped so the argument stays at -2 for the next
				// comparison.
				LuaDLL.lua_pop(l, 1);
			}
		}
		// top - 1 drops the argument and, after a match, the fetched value that is still on the
		// stack. For example, with top 3 a match leaves a value at index 4, and settop(2) removes
		// both.
		LuaDLL.lua_settop(l, top - 1);
		return result;
	}

	/// <summary>
	/// Lua references are released only while wLua.L exists. Delegate removal uses only the cached
	/// fields, so components that were never fetched are left alone; removing a delegate that was
	/// never added does nothing in C#.
	/// </summary>
	public void RemoveAllHandlers() {
		if (wLua.L != null) RemoveAllHandlers(wLua.L.L);
		
		if (uiEventListener) {
			uiEventListener.onClick -= onClickHandler;
			uiEventListener.onDoubleClick -= onDoubleClickHandler;
			uiEventListener.onHover -= onHoverHandler;
			uiEventListener.onPress -= onPressHandler;
			uiEventListener.onSelect -= onSelectHandler;
			uiEventListener.onScroll -= onScrollHandler;
			uiEventListener.onDragStart -= onDragStartHandler;
			uiEventListener.onDrag -= onDragHandler;
			uiEventListener.onDragOver -= onDragOverHandler;
			uiEventListener.onDragOut -= onDragOutHandler;
			uiEventListener.onDragEnd -= onDragEndHandler;
			uiEventListener.onDrop -= onDropHandler;
			uiEventListener.onKey -= onKeyHandler;
			uiEventListener.onLongPress -= onLongPressHandler;
			uiEventListener.onSubmit -= onSubmitHandler;
			uiEventListener.onTooltip -= onTooltipHandler;
		}
		if (kd) {
			kd.OnSubmitHandle -= onInputSubmitHandler;
			kd.OnChangeHandle -= onInputChangeHandler;
			kd.OnToggleHandle -= onToggleChangeHandler;
			kd.OnToggleExHandle -= onToggleExChangeHandler;
			kd.OnProgressBarHandle -= onProgressBarScrollHandler;
			kd.OnPopupListHandle -= onPopupListSelectHandler;
			kd.OnSpringPanelHandle -= onSpringPanelFinishHandler;
			kd.OnTweenerHandle -= onTweenerFinishHandler;
			kd.OnPlayTweenHandle -= onPlayTweenFinishHandler;
		}
	}

	/// <summary>
	/// Unreferences every live entry and nulls the list, so a later AddHandler treats the event as
	/// unattached and subscribes its handler again.
	/// </summary>
	private void RemoveAllHandlers(nint L) {
		for (int eventId = 0; eventId < m_callbackListList.Length; ++eventId) {
            List<int> callbackList = m_callbackListList[eventId];
            if (callbackList != null)
            {
                for (int i = 0; i < callbackList.Count; ++i)
                {
                    int funcRef = callbackList[i];
                    if (funcRef != LUAREF.LUA_NOREF)
                    {
                        LuaDLL.lua_unref(L, funcRef);
                    }
                }
                m_callbackListList[eventId] = null;
            }
		}
	}

    /// <summary>
    /// Returns null both for an unknown name and for a known event that has no list yet.
    /// </summary>
    private List<int> getCallbackList(string eventName)
    {
        int eventID;
        if (s_eventNameToIndexMap.TryGetValue(eventName, out eventID))
        {
            return m_callbackListList[eventID];
        }
        return null;
    }

    /// <summary>
    /// Creates the list on demand for known names and returns null for unknown ones; AddHandler
    /// relies on that null to reject a name.
    /// </summary>
    private List<int> requireCallbackList(string eventName)
    {
        nint l = wLua.L.L;

        int eventID;
        if(s_eventNameToIndexMap.TryGetValue(eventName, out eventID))
        {
            List<int> callbackList = m_callbackListList[eventID];
            if (callbackList == null)
            {
                callbackList = new List<int>();
                m_callbackListList[eventID] = callbackList;
            }
            return callbackList;
        }
        return null;
	}

	/// <summary>
	/// Handlers call this before pushing anything, so no Lua stack work happens for events without
	/// callbacks. A list holding only LUA_NOREF entries still passes, and the dispatch then
	/// compacts it.
	/// </summary>
	private bool NeedProcess(string eventName) {
		List<int> callbackList = this.getCallbackList(eventName);
		if (callbackList != null && callbackList.Count != 0) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Precondition: the caller has pushed exactly paramCount values onto the stack. They are
	/// popped here in every case, including when the list is null.
	/// </summary>
	private void CallCallbackList(string eventName, int paramCount) {
		List<int> callbackList =  this.getCallbackList(eventName);
		// function p1 p2
		if (callbackList != null) {
			CallCallbackList(callbackList, paramCount);
		}
		LuaDLL.lua_pop(wLua.L.L, paramCount);
	}
	
	private void CallCallbackList(List<int> callbackList, int paramCount) {
		nint l = wLua.L.L;
		bool removed = false;
		// Count is read again on each pass, so a callback added during dispatch also runs in the
		// same pass; slots marked during the loop are removed only after it finishes.
		for (int i = 0; i < callbackList.Count; ++i) {
			int callbackRef = callbackList[i];
			if (callbackRef != LUAREF.LUA_NOREF) {
				CallCallbackList(callbackRef, paramCount);
			} else {
				removed = true;
			}
		}
		if (removed) {
			callbackList.RemoveAll(v => v == LUAREF.LUA_NOREF);
		}
	}

    /// <summary>
    /// Each callback receives its own copies of the event arguments, which stay below oldTop and
    /// are reused by the next callback.
    /// </summary>
    private void CallCallbackList(int callbackRef, int paramCount) {
        nint l = wLua.L.L;

        int oldTop = LuaDLL.lua_gettop(l);

        // Makes room for two copies of the function plus paramCount copied arguments.
        LuaDLL.lua_checkstack(l, paramCount + 2);
        LuaDLL.lua_rawgeti(l, LuaIndexes.LUA_REGISTRYINDEX, callbackRef); // function
        // The function now sits twice on the stack, below the copied arguments. The settop at the
        // end discards whatever the call leaves above oldTop.
        LuaDLL.lua_pushvalue(l, -1);
        for (int i = 0; i < paramCount; ++i) {
            // Copies the original arguments in order. For example, with paramCount 2 and oldTop 5
            // the arguments sit at 4 and 5, the function copies at 6 and 7, and the copies of 4
            // and 5 are pushed to 8 and 9.
            LuaDLL.lua_pushvalue(l, oldTop - paramCount + i + 1); // p1 p2 ...
        }
        // On failure the error message is on top; it is read, popped and logged, and the remaining
        // callbacks still run.
        if (!wLua.L.PCallWithFunctionInfo(paramCount, 0)) {
            string errStr = LuaDLL.lua_tostring(l, -1);
            LuaDLL.lua_pop(l, 1);
            Debug.LogError("GUIObjEventHandler failed to call callback: " + errStr);
        }

        // Restores the stack so the next callback finds the same arguments at the same indices.
        LuaDLL.lua_settop(l, oldTop);
    }

    #region 事件处理回调
	/// <summary>
	/// Every handler follows this pattern: a NeedProcess check, the GameObject pushed first, then
	/// the event values, with paramCount equal to the number of values pushed.
	/// </summary>
	private void onSubmitHandler(GameObject go) {
		string eventName = "onSubmit";
		if (!NeedProcess(eventName)) return;
		
		// process lua callback
		nint l = wLua.L.L;
		LuaStatic.addGameObject2Lua(l, go, "GameObject");
		
		CallCallbackList(eventName, 1);		
	}

	private void onClickHandler(GameObject go) {
		string eventName = "onClick";
		if (!NeedProcess(eventName)) return;
		
		// process lua callback
		nint l = wLua.L.L;
		LuaStatic.addGameObject2Lua(l, go, "GameObject");
		
		CallCallbackList(eventName, 1);		
	}
	
	private void onDoubleClickHandler(GameObject go) {
		string eventName = "onDoubleClick";
		if (!NeedProcess(eventName)) return;
		
		// process lua callback
		nint l = wLua.L.L;
		LuaStatic.addGameObject2Lua(l, go, "GameObject");
		
		CallCallbackList(eventName, 1);		
	}
	
	private void onHoverHandler(GameObject go, bool state) {
		string eventName = "onHover";
		if (!NeedProcess(eventName)) return;
		
		// process lua callback
		nint l = wLua.L.L;
		LuaStatic.addGameObject2Lua(l, go, "GameObject");
		LuaDLL.lua_pushboolean(l, state);
		
		CallCallbackList(eventName, 2);
	}

	private void onPressHandler(GameObject go, bool state) {
		string eventName = "onPress";
		if (!NeedProcess(eventName)) return;
		
		// process lua callback
		nint l = wLua.L.L;
		LuaStatic.addGameObject2Lua(l, go, "GameObject");
		LuaDLL.lua_pushboolean(l, state);
		
		CallCallbackList(eventName, 2);
	}

	private void onSelectHandler(GameObject go, bool state) {
		string eventName = "onSelect";
		if (!NeedProcess(eventName)) return;
		
		// process lua callback
		nint l = wLua.L.L;
		LuaStatic.addGameObject2Lua(l, go, "GameObject");
		LuaDLL.lua_pushboolean(l, state);
		
		CallCallbackList(eventName, 2);
	}

	private void onScrollHandler(GameObject go, float delta) {
		string eventName = "onScroll";
		if (!NeedProcess(eventName)) return;
		
		// process lua callback
		nint l = wLua.L.L;
		LuaStatic.addGameObject2Lua(l, go, "GameObject");
		LuaDLL.lua_pushnumber(l, delta);
		
		CallCallbackList(eventName, 2);		
	}

	private void onDragStartHandler(GameObject go) {
		string eventName = "onDragStart";
		if (!NeedProcess(eventName)) return;
		
		// process lua callback
		nint l = wLua.L.L;
		LuaStatic.addGameObject2Lua(l, go, "GameObject");
		
		CallCallbackList(eventName, 1);		
	}

	/// <summary>
	/// The drag delta is passed as two numbers, x then y, which makes three arguments.
	/// </summary>
	private void onDragHandler(GameObject go, Vector2 delta) {
		string eventName = "onDrag";
		if (!NeedProcess(eventName)) return;
		
		// process lua callback
		nint l = wLua.L.L;
		LuaStatic.addGameObject2Lua(l, go, "GameObject");
		LuaDLL.lua_pushnumber(l, delta.x);
		LuaDLL.lua_pushnumber(l, delta.y);
		
		CallCallbackList(eventName, 3);		
	}

	private void onDragOverHandler(GameObject go, GameObject obj) {
		string eventName = "onDragOver";
		if (!NeedProcess(eventName)) return;
		
		// process lua callback
		nint l = wLua.L.L;
		LuaStatic.addGameObject2Lua(l, go, "GameObject");
		LuaStatic.addGameObject2Lua(l, obj, "GameObject");
		
		CallCallbackList(eventName, 2);		
	}

	private void onDragOutHandler(GameObject go, GameObject obj) {
		string eventName = "onDragOut";
		if (!NeedProcess(eventName)) return;
		
		// process lua callback
		nint l = wLua.L.L;
		LuaStatic.addGameObject2Lua(l, go, "GameObject");
		LuaStatic.addGameObject2Lua(l, obj, "GameObject");
		
		CallCallbackList(eventName, 2);		
	}

	private void onDragEndHandler(GameObject go) {
		string eventName = "onDragEnd";
		if (!NeedProcess(eventName)) return;
		
		// process lua callback
		nint l = wLua.L.L;
		LuaStatic.addGameObject2Lua(l, go, "GameObject");
		
		CallCallbackList(eventName, 1);		
	}

	private void onDropHandler(GameObject go, GameObject obj) {
		string eventName = "onDrop";
		if (!NeedProcess(eventName)) return;
		
		// process lua callback
		nint l = wLua.L.L;
		LuaStatic.addGameObject2Lua(l, go, "GameObject");
		LuaStatic.addGameObject2Lua(l, obj, "GameObject");
		
		CallCallbackList(eventName, 2);		
	}

	/// <summary>
	/// The KeyCode is passed to Lua as its integer value.
	/// </summary>
	private void onKeyHandler(GameObject go, KeyCode key) {
		string eventName = "onKey";
		if (!NeedProcess(eventName)) return;
		
		// process lua callback
		nint l = wLua.L.L;
		LuaStatic.addGameObject2Lua(l, go, "GameObject");
		LuaDLL.lua_pushinteger(l, (int)key);
		
		CallCallbackList(eventName, 2);
	}

	private void onTooltipHandler(GameObject go, bool state) {
		string eventName = "onTooltip";
		if (!NeedProcess(eventName)) return;
		
		// process lua callback
		nint l = wLua.L.L;
		LuaStatic.addGameObject2Lua(l, go, "GameObject");
		LuaDLL.lua_pushboolean(l, state);
		
		CallCallbackList(eventName, 2);
	}

	private void onLongPressHandler(GameObject go, bool state) {
		string eventName = "onLongPress";
		if (!NeedProcess(eventName)) return;
		
		// process lua callback
		nint l = wLua.L.L;
		LuaStatic.addGameObject2Lua(l, go, "GameObject");
		LuaDLL.lua_pushboolean(l, state);
		
		CallCallbackList(eventName, 2);
    }

    /// <summary>
    /// Passes the control's GameObject and then the UIInput component itself.
    /// </summary>
    private void onInputSubmitHandler(UIInput textControl)
    {
        string eventName = "onInputSubmit";
        if (!NeedProcess(eventName)) return;

        // process lua callback
        nint l = wLua.L.L;
        LuaStatic.addGameObject2Lua(l, textControl.gameObject, "GameObject");
        LuaStatic.addGameObject2Lua(l, textControl, "UIInput");

        CallCallbackList(eventName, 2);
    }

    private void onInputChangeHandler(UIInput textControl)
    {
        string eventName = "onInputChange";
        if (!NeedProcess(eventName)) return;

        // process lua callback
        nint l = wLua.L.L;
        LuaStatic.addGameObject2Lua(l, textControl.gameObject, "GameObject");
        LuaStatic.addGameObject2Lua(l, textControl, "UIInput");
        // The current text follows the GameObject and the UIInput, which makes three arguments.
        LuaDLL.lua_pushstring(l, textControl.value);

        CallCallbackList(eventName, 3);
    }

    private void onToggleChangeHandler(UIToggle toggle)
    {
        string eventName = "onToggleChange";
        if (!NeedProcess(eventName)) return;

        // process lua callback
        nint l = wLua.L.L;
        LuaStatic.addGameObject2Lua(l, toggle.gameObject, "GameObject");
        LuaStatic.addGameObject2Lua(l, toggle, "UIToggle");
        LuaDLL.lua_pushboolean(l, toggle.value);

        CallCallbackList(eventName, 3);
    }

    /// <summary>
    /// Shares the "onToggleChange" list with onToggleChangeHandler, so those callbacks get a
    /// UIToggle or a UIToggleEx as their second argument, depending on the source.
    /// </summary>
    private void onToggleExChangeHandler(UIToggleEx toggle)
    {
        string eventName = "onToggleChange";
        if (!NeedProcess(eventName)) return;

        // process lua callback
        nint l = wLua.L.L;
        LuaStatic.addGameObject2Lua(l, toggle.gameObject, "GameObject");
        LuaStatic.addGameObject2Lua(l, toggle, "UIToggleEx");
        LuaDLL.lua_pushboolean(l, toggle.value);

        CallCallbackList(eventName, 3);
    }

    private void onProgressBarScrollHandler(UIProgressBar progressBar)
    {
        string eventName = "onProgressBarScroll";
        if (!NeedProcess(eventName)) return;

        // process lua callback
        nint l = wLua.L.L;
        LuaStatic.addGameObject2Lua(l, progressBar.gameObject, "GameObject");
        LuaStatic.addGameObject2Lua(l, progressBar, "UIProgressBar");
        LuaDLL.lua_pushnumber(l, progressBar.value);

        CallCallbackList(eventName, 3);
    }

    /// <summary>
    /// The selected index is pushed as a Lua number.
    /// </summary>
    private void onPopupListSelectHandler(UIPopupList list)
    {
        string eventName = "onPopupListSelect";
        if (!NeedProcess(eventName)) return;

        // process lua callback
        nint l = wLua.L.L;
        LuaStatic.addGameObject2Lua(l, list.gameObject, "GameObject");
        LuaStatic.addGameObject2Lua(l, list, "UIPopupList");
        LuaDLL.lua_pushnumber(l, list.selectIndex);

        CallCallbackList(eventName, 3);
    }

    /// <summary>
    /// The count of 4 relies on WriteVector3ToLua pushing exactly one value after the GameObject,
    /// the SpringPanel and the type.
    /// </summary>
    private void onSpringPanelFinishHandler(SpringPanel spring, int type, Vector3 pos)
    {
        string eventName = "onSpringPanelFinish";
        if (!NeedProcess(eventName)) return;

        nint l = wLua.L.L;
        LuaStatic.addGameObject2Lua(l, spring.gameObject, "GameObject");
        LuaStatic.addGameObject2Lua(l, spring, "SpringPanel");
        LuaDLL.lua_pushnumber(l, type);
        LuaStatic.WriteVector3ToLua(l, pos);

        CallCallbackList(eventName, 4);
    }

    private void onTweenerFinishHandler(UITweener tweener)
    {
        string eventName = "onTweenerFinish";
        if (!NeedProcess(eventName)) return;

        nint l = wLua.L.L;
        LuaStatic.addGameObject2Lua(l, tweener.gameObject, "GameObject");
        LuaStatic.addGameObject2Lua(l, tweener, "UITweener");
        // The tweener's identity string lets a callback tell tweeners on the same object apart.
        LuaDLL.lua_pushstring(l, tweener.identity);

        CallCallbackList(eventName, 3);
    }

    private void onPlayTweenFinishHandler(UIPlayTween playTween)
    {
        string eventName = "onPlayTweenFinish";
        if (!NeedProcess(eventName)) return;

        nint l = wLua.L.L;
        LuaStatic.addGameObject2Lua(l, playTween.gameObject, "GameObject");
        LuaStatic.addGameObject2Lua(l, playTween, "UIPlayTween");

        CallCallbackList(eventName, 2);
    }
    #endregion
	
}
