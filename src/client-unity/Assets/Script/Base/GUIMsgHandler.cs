/*
 * Routes UI input events to functions of a Lua message table held in the Lua registry. SetMsgTable
 * takes registry references to that table and to an instance value. _TouchOne subscribes this
 * component's handlers to a child's UIEventListener and GUIKeyInputDeliver, and records itself in
 * the child's GUITouch so the next subscriber can detach it. Each handler calls CallLuaBegin to
 * push the named Lua function and its leading arguments, pushes any extra arguments, then calls
 * CallLuaEnd to make the call. Update drives an optional "tick" function, and OnDestroy releases
 * both references.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LuaInterface;

public class GUIMsgHandler : MonoBehaviour {

	/// <summary>
	/// Registry references owned by this component; LUA_NOREF means unset. Both may hold the same
	/// reference, so every release checks for that before freeing the instance one.
	/// </summary>
	private int m_luaTableRef = LUAREF.LUA_NOREF;
	private int m_luaInstanceRef = LUAREF.LUA_NOREF;
	public string m_LuaFile;

	/// <summary>
	/// Tick period in frames. Both 0 and the default -1 tick every frame: 0 short-circuits the test
	/// in Update, and any frame count % -1 is 0. With 3, only frames 3, 6, 9 and so on tick.
	/// </summary>
	private int m_tickCount = -1;

	private class FUNCMASK
	{
		public static int ONTICK = 1;
	};
	/// <summary>
	/// Starts with every bit set, so Update tries to tick until SetMsgTable finds no "tick"
	/// function and clears ONTICK.
	/// </summary>
	private int m_funcmask = int.MaxValue;

	//OnNotify = OnClick=0, DoubleClick=1, OnPress=2, OnKey=3, DragStart=4, OnDrag=5, DragOver=6, DragOut=7, DragEnd=8, LongPress=9
	static Dictionary<string, int> gt = new Dictionary<string, int>(10) { { "OnClick", 0 }, { "OnDoubleClick", 1 },
	{ "OnPress", 2 }, { "OnKey", 3 }, { "OnDragStart", 4 }, { "OnDrag", 5 }, { "OnDragOver", 6 }, { "OnDragOut", 7 },
	{ "OnDragEnd", 8 }, { "OnLongPress", 9 } };

	/// <summary>
	/// Looks on go and its ancestors for the nearest handler; if none is found, the event is
	/// dropped.
	/// </summary>
	public static void OnNotify( GameObject go, string funcName, object obj )
	{
		GUIMsgHandler handler = go.GetComponentInParent<GUIMsgHandler>();
		if ( handler != null ) {
			handler._OnNotify( go, funcName, obj );
		}
	}

	private void _OnNotify(GameObject go, string funcName, object obj)
	{
		int action;
		// Unknown or null names are ignored. obj must box exactly the type the matching case casts
		// to (bool, int, Vector2 or GameObject), or the cast throws.
		if ( funcName == null || !gt.TryGetValue( funcName, out action ) )
			return;

		switch (action) {
			case 0:
				OnClickHandle( go );
				break;
			case 1:
				OnDoubleClickHandle( go );
				break;
			case 2:
				OnPressHandle( go, (bool)obj );
				break;
			case 3:
				OnKeyHandle( go, (KeyCode)(int)obj );
				break;
			case 4:
				OnDragStartHandle( go );
				break;
			case 5:
				OnDragHandle( go, (Vector2)obj );
				break;
			case 6:
				OnDragOverHandle( go, (GameObject)obj );
				break;
			case 7:
				OnDragOutHandle( go, (GameObject)obj );
				break;
			case 8:
				OnDragEndHandle( go );
				break;
			case 9:
				OnLongPressHandle( go, (bool)obj );
				break;
		}
	}

	/// <summary>
	/// Takes ownership of both new references after releasing the old ones. If the Lua state is
	/// absent, it returns early and keeps neither new reference.
	/// </summary>
	public void SetMsgTable(int msgTableRef, int instanceRef)
	{
		if (wLua.L == null) {
			return;
		}

		IntPtr l = wLua.L.L;

		if ( m_luaTableRef != LUAREF.LUA_NOREF )
			LuaDLL.luaL_unref(l, LuaIndexes.LUA_REGISTRYINDEX, m_luaTableRef);

		// Skipped when the instance shares the table's reference, so one registry slot is never
		// freed twice.
		if ( m_luaInstanceRef != m_luaTableRef && m_luaInstanceRef != LUAREF.LUA_NOREF )
			LuaDLL.luaL_unref(l, LuaIndexes.LUA_REGISTRYINDEX, m_luaInstanceRef);

		m_luaTableRef = msgTableRef;
		m_luaInstanceRef = instanceRef;

		// Reset before probing so a new table that has "tick" turns ticking back on after an
		// earlier table without it.
		m_funcmask = int.MaxValue;

		LuaDLL.lua_rawgeti(l, LuaIndexes.LUA_REGISTRYINDEX, m_luaTableRef);
		LuaDLL.lua_getfield(l, -1, "tick");
		if ( !LuaDLL.lua_isfunction(l, -1) )
			m_funcmask &= ~FUNCMASK.ONTICK;
		// Pops the field and the table, leaving the stack as it was.
		LuaDLL.lua_pop(l, 2);
	}

	public void Touch( GameObject go )
	{
		//do nothing on touch in UGUI system
	}

	void TouchOrNot( GameObject go, bool isTouch )
	{
		// The true argument includes inactive children.
		Component[] cs = go.GetComponentsInChildren<Component>( true );
		int count = cs.Length;
		for ( int i = 0; i < count; ++i ) {
			Component c = cs[i];
			// Only objects carrying one of these component types are affected. An object with
			// several of them is visited once per matching component; repeat removal is harmless
			// because removing a delegate that is absent does nothing.
			if ( c as BoxCollider == null && c as UIProgressBar == null && c as SpringPanel == null && c as UIPlayTween == null ) {
				continue;
			}

			if ( isTouch ) {
				_TouchOne( c.gameObject );
			}
			else {
				_UnTouchOne( c.gameObject );
			}
		}
	}

	public void UnTouch( GameObject go )
	{
		TouchOrNot( go, false );
	}

	/// <summary>
	/// If the object's GUITouch already names a handler, that handler's subscriptions are removed
	/// first, so events are not delivered twice. This holds even when the named handler is this
	/// one.
	/// </summary>
	protected void _TouchOne( GameObject go )
	{
		UIEventListener eventListener = UIEventListener.Get( go );
		GUITouch touch = go.GetComponent<GUITouch>();
		if ( touch != null ) {
			if ( touch.msgHandler != null)
				touch.msgHandler._RemoveHandler( eventListener );
		}
		else {
			touch = go.AddComponent<GUITouch>();
		}

		touch.msgHandler = this;

		_AddHandler( eventListener );
	}

	/// <summary>
	/// Detaches whatever handler the GUITouch names and clears the link, but leaves the GUITouch
	/// and GUIKeyInputDeliver components in place.
	/// </summary>
	protected void _UnTouchOne( GameObject go )
	{
		UIEventListener eventListener = UIEventListener.Get( go );
		GUITouch touch = go.GetComponent<GUITouch>();
		if ( touch != null ) {
			if ( touch.msgHandler != null)
				touch.msgHandler._RemoveHandler( eventListener );
			
			touch.msgHandler = null;
		}
	}

	protected void _AddHandler( UIEventListener eventListener )
	{
		eventListener.onClick += OnClickHandle;
		eventListener.onDoubleClick += OnDoubleClickHandle;
		eventListener.onPress += OnPressHandle;
		eventListener.onKey += OnKeyHandle;
		eventListener.onDragStart += OnDragStartHandle;
		eventListener.onDrag += OnDragHandle;
		eventListener.onDragOver += OnDragOverHandle;
		eventListener.onDragOut += OnDragOutHandle;
		eventListener.onDragEnd += OnDragEndHandle;
		eventListener.onLongPress += OnLongPressHandle;

		// Created on demand so the submit, change, toggle and similar events have a source to
		// subscribe to.
		GUIKeyInputDeliver deliver = eventListener.gameObject.GetComponent<GUIKeyInputDeliver>();
		if ( deliver == null ) {
			deliver = eventListener.gameObject.AddComponent<GUIKeyInputDeliver>();
		}

		deliver.OnSubmitHandle += OnSubmitHandle;
		deliver.OnChangeHandle += OnTextChangeHandle;
		deliver.OnToggleHandle += OnToggleHandle;
		deliver.OnToggleExHandle += OnToggleExHandle;
		deliver.OnProgressBarHandle += OnProgressBarHandle;
		deliver.OnPopupListHandle += OnPopupListHandle;
		deliver.OnSpringPanelHandle += OnSpringPanelHandle;
		deliver.OnTweenerHandle += OnTweenerFinishHandle;
		deliver.OnPlayTweenHandle += OnPlayTweenFinishHandle;
	}

	protected void _RemoveHandler( UIEventListener eventListener )
	{
		eventListener.onClick -= OnClickHandle;
		eventListener.onDoubleClick -= OnDoubleClickHandle;
		eventListener.onPress -= OnPressHandle;
		eventListener.onKey -= OnKeyHandle;
		eventListener.onDragStart -= OnDragStartHandle;
		eventListener.onDrag -= OnDragHandle;
		eventListener.onDragOver -= OnDragOverHandle;
		eventListener.onDragOut -= OnDragOutHandle;
		eventListener.onDragEnd -= OnDragEndHandle;
		eventListener.onLongPress -= OnLongPressHandle;

		GUIKeyInputDeliver deliver = eventListener.gameObject.GetComponent<GUIKeyInputDeliver>();
		if ( deliver != null ) {
			deliver.OnSubmitHandle -= OnSubmitHandle;
			deliver.OnChangeHandle -= OnTextChangeHandle;
			deliver.OnToggleHandle -= OnToggleHandle;
			deliver.OnToggleExHandle -= OnToggleExHandle;
			deliver.OnProgressBarHandle -= OnProgressBarHandle;
			deliver.OnPopupListHandle -= OnPopupListHandle;
			deliver.OnSpringPanelHandle -= OnSpringPanelHandle;
			deliver.OnTweenerHandle -= OnTweenerFinishHandle;
			deliver.OnPlayTweenHandle -= OnPlayTweenFinishHandle;
		}
	}

	void Start()
	{

	}

	void Update()
	{
		if ((m_funcmask & FUNCMASK.ONTICK) == 0)
			return;
		// Example: with m_tickCount 5, frame 12 gives 12 % 5 = 2, so tick is skipped, while frame
		// 15 calls it.
		if ( (m_tickCount != 0 && Time.frameCount % m_tickCount != 0 ) || !CallLuaBegin(gameObject, "tick" ) )
			return;

		CallLuaEnd(0);
	}

	void OnDestroy()
	{
		if (wLua.L == null) {
			return;
		}

		IntPtr l = wLua.L.L;

		if ( m_luaTableRef != LUAREF.LUA_NOREF )
			LuaDLL.luaL_unref(l, LuaIndexes.LUA_REGISTRYINDEX, m_luaTableRef);
		if ( m_luaInstanceRef != m_luaTableRef && m_luaInstanceRef != LUAREF.LUA_NOREF )
			LuaDLL.luaL_unref(l, LuaIndexes.LUA_REGISTRYINDEX, m_luaInstanceRef);
		m_luaInstanceRef = m_luaTableRef = LUAREF.LUA_NOREF;
	}

	/// <summary>
	/// On success, leaves on the stack the message table, the function, the instance, and either
	/// the object's name or the GameObject. On failure it restores the stack top and returns false.
	/// </summary>
	bool CallLuaBegin(GameObject go, string luafunc, bool checkObjFunc = false)
	{
		if (wLua.L == null) {
			return false;
		}

		if ( m_luaTableRef == LUAREF.LUA_NOREF || m_luaInstanceRef == LUAREF.LUA_NOREF)
			return false;

		IntPtr l = wLua.L.L;

		bool fullArgs = checkObjFunc;
		int top = LuaDLL.lua_gettop(l);
		LuaDLL.lua_rawgeti(l, LuaIndexes.LUA_REGISTRYINDEX, m_luaTableRef);
		// With checkObjFunc, it first looks up luafunc + "Obj" (for example "onClickObj"), which
		// receives the GameObject itself. Otherwise it uses the plain name, which receives
		// go.name.
		LuaDLL.lua_getfield(l, -1, checkObjFunc ? luafunc + "Obj": luafunc);
		// Only nil counts as missing; a non-nil field that is not a function is still pushed and
		// called.
		if ( LuaDLL.lua_isnil(l, -1) ) {
			if ( !checkObjFunc ) {
				LuaDLL.lua_settop(l, top);
				return false;
			}

			fullArgs = false;
			LuaDLL.lua_pop(l, 1);
			LuaDLL.lua_getfield(l, -1, luafunc);
			if ( LuaDLL.lua_isnil(l, -1) ) {
				LuaDLL.lua_settop(l, top);
				return false;
			}
		}

		LuaDLL.lua_rawgeti(l, LuaIndexes.LUA_REGISTRYINDEX, m_luaInstanceRef);

		if ( !fullArgs ) {
			LuaDLL.lua_pushstring(l, go.name );
		}
		else {
			LuaStatic.addGameObject2Lua(l, go, "GameObject");
		}

		return true;
	}

	/// <summary>
	/// extraParamCount must equal the values pushed after CallLuaBegin. For example,
	/// OnPopupListHandle pushes two, so the call gets 4 arguments: instance, name, value and index.
	/// lua_pop then removes one more slot.
	/// </summary>
	void CallLuaEnd(int extraParamCount)
	{
		IntPtr l = wLua.L.L;

		wLua.L.Call(2 + extraParamCount);
		LuaDLL.lua_pop(l, 1);
	}

	public void OnClickHandle( GameObject go )
	{
		// onClick, onPress and onLongPress pass checkObjFunc, so each can be answered by an
		// "...Obj" variant that receives the GameObject.
		if ( !CallLuaBegin( go, "onClick", true /*fullagruments*/ ) )
			return;

		CallLuaEnd(0);
	}

	public void OnDoubleClickHandle( GameObject go )
	{
		if ( !CallLuaBegin( go, "onDoubleClick" ) )
			return;

		CallLuaEnd(0);
	}

	public void OnPressHandle( GameObject go, bool state )
	{
		if ( !CallLuaBegin( go, "onPress", true ) )
			return;

		IntPtr l = wLua.L.L;

		LuaDLL.lua_pushboolean(l, state);
		CallLuaEnd(1);
	}

	public void OnLongPressHandle( GameObject go, bool isFinished )
	{
		if ( !CallLuaBegin( go, "onLongPress", true ) )
			return;

		IntPtr l = wLua.L.L;
		
		LuaDLL.lua_pushboolean(l, isFinished);
		CallLuaEnd(1);
	}

	public void OnKeyHandle( GameObject go, KeyCode key )
	{
		if ( !CallLuaBegin( go, "onKey" ) )
			return;

		IntPtr l = wLua.L.L;

		// The key is passed as the integer value of the KeyCode.
		LuaDLL.lua_pushnumber(l, (int)key);
		CallLuaEnd(1);
	}

	void OnSubmitHandle( UIInput textControl )
	{
		GameObject go = textControl.gameObject;
		if ( !CallLuaBegin( go , "onSubmit" ) )
			return;

		IntPtr l = wLua.L.L;

		// Lua receives the object's name and then the UIInput component itself.
		LuaStatic.addGameObject2Lua(l, textControl, "UIInput");
		CallLuaEnd(1);
	}

	void OnTextChangeHandle( UIInput textControl )
	{
		GameObject go = textControl.gameObject;
		if ( !CallLuaBegin( go , "onTextChange" ) )
			return;
		
		IntPtr l = wLua.L.L;

		LuaDLL.lua_pushstring(l, textControl.value);
		CallLuaEnd(1);
	}

	void OnToggleHandle( UIToggle toggle )
	{
		GameObject go = toggle.gameObject;
		if ( !CallLuaBegin( go , "onToggle" ) )
			return;

		IntPtr l = wLua.L.L;
		
		LuaDLL.lua_pushboolean(l, toggle.value);
		CallLuaEnd(1);
	}

	void OnToggleExHandle( UIToggleEx toggle )
	{
		GameObject go = toggle.gameObject;
		// UIToggle and UIToggleEx both call the same "onToggle" function with the same argument
		// shape.
		if ( !CallLuaBegin( go , "onToggle" ) )
			return;
		
		IntPtr l = wLua.L.L;
		
		LuaDLL.lua_pushboolean(l, toggle.value);
		CallLuaEnd(1);
	}

	void OnProgressBarHandle( UIProgressBar progressBar )
	{
		GameObject go = progressBar.gameObject;
		if ( !CallLuaBegin( go , "onScroll" ) )
			return;

		IntPtr l = wLua.L.L;

		LuaDLL.lua_pushnumber(l, progressBar.value);
		CallLuaEnd(1);
	}

	void OnPopupListHandle(UIPopupList list)
	{
		GameObject go = list.gameObject;
		if ( !CallLuaBegin( go, "onSelect" ) )
			return;

		IntPtr l = wLua.L.L;

		LuaDLL.lua_pushstring(l, list.value);
		// The selected text comes before its index.
		LuaDLL.lua_pushinteger(l, list.selectIndex);
		CallLuaEnd(2);
	}

	void OnSpringPanelHandle( SpringPanel spring, int type, Vector3 pos)
	{
		GameObject go = spring.gameObject;
		if ( !CallLuaBegin( go, "onSpringFinish" ) )
			return;

		IntPtr l = wLua.L.L;

		// The GameObject is pushed again here, so onSpringFinish gets instance, name, GameObject,
		// type and position: five arguments in all.
		LuaStatic.addGameObject2Lua(l, go, "GameObject");
		LuaDLL.lua_pushnumber(l, type);
		LuaStatic.WriteVector3ToLua(l, pos);
		CallLuaEnd(3);
	}

	void OnDragStartHandle( GameObject go )
	{
		if ( !CallLuaBegin( go , "onDragStart" ) )
			return;
		
		CallLuaEnd(0);
	}

	void OnDragHandle( GameObject go, Vector2 delta )
	{
		if ( !CallLuaBegin( go , "onDrag" ) )
			return;
		
		IntPtr l = wLua.L.L;

		LuaDLL.lua_pushnumber(l, delta.x);
		LuaDLL.lua_pushnumber(l, delta.y);
		CallLuaEnd(2);
	}

	void OnDragOverHandle( GameObject go, GameObject draggedGo )
	{
		if ( !CallLuaBegin( go , "onDragOver" ) )
			return;

		IntPtr l = wLua.L.L;

		LuaStatic.addGameObject2Lua(l, draggedGo, "GameObject");
		CallLuaEnd(1);
	}
	
	void OnDragOutHandle( GameObject go, GameObject draggedGo )
	{
		if ( !CallLuaBegin( go , "onDragOut" ) )
			return;
		
		IntPtr l = wLua.L.L;
		
		LuaStatic.addGameObject2Lua(l, draggedGo, "GameObject");
		CallLuaEnd(1);
	}

	void OnDragEndHandle( GameObject go )
	{
		if ( !CallLuaBegin( go , "onDragEnd" ) )
			return;
		
		CallLuaEnd(0);
	}

	void OnTweenerFinishHandle( UITweener tweener )
	{
		if ( !CallLuaBegin( tweener.gameObject , "onTweenerFinish" ) )
			return;

		IntPtr l = wLua.L.L;

		// The tweener's identity string lets one Lua function tell apart several tweeners on the
		// same object.
		LuaDLL.lua_pushstring(l, tweener.identity);
		CallLuaEnd(1);
	}

	void OnPlayTweenFinishHandle( UIPlayTween playTween )
	{
		// Only the instance and the object's name are passed.
		if ( !CallLuaBegin( playTween.gameObject , "onPlayTweenFinish" ) )
			return;
		
		CallLuaEnd(0);
	}

}
