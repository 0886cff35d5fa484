// Stand-in for NGUI (Tasharen's UI library for Unity): called members only, written from this game's callers.
// Events: UICamera (touches and mouse turned into OnPress/OnClick/OnDrag... messages, Notify, the current objects)
// and UIEventListener (delegates fed by those messages). Hits are found from widgets' rectangles, not physics.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public enum ControlScheme
    {
        Mouse,
        Touch,
        Controller,
    }

    public enum ClickNotification
    {
        None,
        Always,
        BasedOnDelta,
    }

    public enum EventType
    {
        World_3D,
        UI_3D,
        World_2D,
        UI_2D,
    }

    public class MouseOrTouch
    {
        public Vector2 pos;
        public Vector2 lastPos;
        public Vector2 delta;
        public Vector2 totalDelta;
        public Camera pressedCam;
        public GameObject last;
        public GameObject current;
        public GameObject pressed;
        public GameObject dragged;
        public float pressTime;
        public float clickTime;
        public ClickNotification clickNotification = ClickNotification.Always;
        public bool touchBegan = true;
        public bool pressStarted;
        public bool dragStarted;
    }

    // the game's own hook: every notification also goes here
    public delegate void OnNotifyHandler(GameObject go, string funcName, object obj);
    public delegate void OnZoom(float delta);

    public static BetterList<UICamera> list = new BetterList<UICamera>();
    public static OnNotifyHandler onNotifyHandler;
    public static bool showTooltips = true;
    public static Vector2 lastTouchPosition = Vector2.zero;
    public static Vector3 lastWorldPosition = Vector3.zero;
    public static RaycastHit lastHit;
    public static UICamera current;
    public static Camera currentCamera;
    public static ControlScheme currentScheme = ControlScheme.Mouse;
    public static int currentTouchID = -1;
    public static KeyCode currentKey = KeyCode.None;
    public static MouseOrTouch currentTouch;
    public static bool inputHasFocus;
    public static GameObject genericEventHandler;
    public static GameObject fallThrough;
    public static MouseOrTouch controller = new MouseOrTouch();
    public static GameObject hoveredObject;
    public static bool isDragging;

    static readonly MouseOrTouch[] mMouse = { new MouseOrTouch(), new MouseOrTouch(), new MouseOrTouch() };
    static readonly Dictionary<int, MouseOrTouch> mTouches = new Dictionary<int, MouseOrTouch>();
    static GameObject mCurrentSelection;
    static bool mNotifying;

    public EventType eventType = EventType.UI_3D;
    public LayerMask eventReceiverMask = -1;
    public bool debug;
    public bool useMouse = true;
    public bool useTouch = true;
    public bool allowMultiTouch = true;
    public bool multiTouchMode;
    public bool useKeyboard = true;
    public bool useController = true;
    public bool stickyPress = true;
    public bool stickyTooltip = true;
    public float tooltipDelay = 1f;
    public float mouseDragThreshold = 4f;
    public float mouseClickThreshold = 10f;
    public float touchDragThreshold = 40f;
    public float touchClickThreshold = 40f;
    public float rangeDistance = -1f;
    public string scrollAxisName = "Mouse ScrollWheel";
    public string verticalAxisName = "Vertical";
    public string horizontalAxisName = "Horizontal";
    public KeyCode submitKey0 = KeyCode.Return;
    public KeyCode submitKey1 = KeyCode.JoystickButton0;
    public KeyCode cancelKey0 = KeyCode.Escape;
    public KeyCode cancelKey1 = KeyCode.JoystickButton1;
    public OnZoom onZoom;

    GameObject mTooltip;
    float mTooltipTime;
    Camera mCam;

    public Camera cachedCamera
    {
        get
        {
            if (mCam == null)
                mCam = GetComponent<Camera>();
            return mCam;
        }
    }

    public static Ray currentRay
    {
        get
        {
            return currentCamera != null && currentTouch != null ? currentCamera.ScreenPointToRay(currentTouch.pos) : new Ray();
        }
    }

    public static Camera mainCamera
    {
        get
        {
            UICamera mouse = eventHandler;
            return mouse != null ? mouse.cachedCamera : null;
        }
    }

    public static UICamera eventHandler
    {
        get
        {
            for (int i = 0; i < list.size; ++i)
            {
                UICamera cam = list.buffer[i];
                if (cam == null || !cam.enabled || !NGUITools.GetActive(cam.gameObject))
                    continue;
                return cam;
            }
            return null;
        }
    }

    public static int touchCount
    {
        get
        {
            int count = 0;
            foreach (MouseOrTouch t in mTouches.Values)
            {
                if (t.pressed != null)
                    ++count;
            }
            foreach (MouseOrTouch m in mMouse)
            {
                if (m.pressed != null)
                    ++count;
            }
            if (controller.pressed != null)
                ++count;
            return count;
        }
    }

    public static int dragCount
    {
        get
        {
            int count = 0;
            foreach (MouseOrTouch t in mTouches.Values)
            {
                if (t.dragged != null)
                    ++count;
            }
            foreach (MouseOrTouch m in mMouse)
            {
                if (m.dragged != null)
                    ++count;
            }
            if (controller.dragged != null)
                ++count;
            return count;
        }
    }

    // selecting an object sends OnSelect(false) to the one before and OnSelect(true) to it
    public static GameObject selectedObject
    {
        get { return mCurrentSelection; }
        set
        {
            if (mCurrentSelection == value)
                return;
            if (mCurrentSelection != null)
                Notify(mCurrentSelection, "OnSelect", false);
            mCurrentSelection = value;
            if (mCurrentSelection != null)
                Notify(mCurrentSelection, "OnSelect", true);
        }
    }

    public static bool IsPressed(GameObject go)
    {
        foreach (MouseOrTouch m in mMouse)
        {
            if (m.pressed == go)
                return true;
        }
        foreach (MouseOrTouch t in mTouches.Values)
        {
            if (t.pressed == go)
                return true;
        }
        return controller.pressed == go;
    }

    public static bool IsHighlighted(GameObject go)
    {
        return hoveredObject == go;
    }

    // the game's own: whether the finger's touch went down on a UI object
    public static bool isTouchHitUI(int fingerId)
    {
        MouseOrTouch t;
        if (fingerId < 0)
            return fingerId >= -3 && mMouse[-fingerId - 1].pressed != null;
        return mTouches.TryGetValue(fingerId, out t) && t.pressed != null;
    }

    public static UICamera FindCameraForLayer(int layer)
    {
        int layerMask = 1 << layer;
        for (int i = 0; i < list.size; ++i)
        {
            UICamera cam = list.buffer[i];
            Camera uc = cam.cachedCamera;
            if (uc != null && (uc.cullingMask & layerMask) != 0)
                return cam;
        }
        return null;
    }

    public static MouseOrTouch GetMouse(int button) { return mMouse[button]; }

    public static MouseOrTouch GetTouch(int id)
    {
        MouseOrTouch touch;
        if (!mTouches.TryGetValue(id, out touch))
        {
            touch = new MouseOrTouch();
            touch.pressTime = RealTime.time;
            touch.touchBegan = true;
            mTouches.Add(id, touch);
        }
        return touch;
    }

    public static void RemoveTouch(int id) { mTouches.Remove(id); }

    // the widget with a collider under the screen position, highest raycast depth first, from every UI camera
    public static bool Raycast(Vector3 inPos)
    {
        for (int i = 0; i < list.size; ++i)
        {
            UICamera cam = list.buffer[i];
            if (!cam.enabled || !NGUITools.GetActive(cam.gameObject))
                continue;
            Camera c = cam.cachedCamera;
            if (c == null)
                continue;
            Vector3 world = c.ScreenToWorldPoint(inPos);
            int mask = c.cullingMask & (int)cam.eventReceiverMask;
            UIWidget best = null;
            foreach (UIWidget w in (UIWidget[])FindObjectsOfType(typeof(UIWidget)))
            {
                if (!w.enabled || !w.gameObject.activeInHierarchy || (mask & (1 << w.gameObject.layer)) == 0)
                    continue;
                Collider col = w.GetComponent<Collider>();
                if (col == null || !col.enabled)
                    continue;
                Vector3 local = w.transform.InverseTransformPoint(world);
                Vector4 d = w.drawingDimensions;
                if (local.x < d.x || local.x > d.z || local.y < d.y || local.y > d.w)
                    continue;
                UIPanel p = w.panel;
                if (p != null && !p.IsVisible(world))
                    continue;
                if (best == null || w.raycastDepth > best.raycastDepth)
                    best = w;
            }
            if (best != null)
            {
                currentCamera = c;
                hoveredObject = best.gameObject;
                lastWorldPosition = world;
                RaycastHit hit = new RaycastHit();
                hit.point = world;
                hit.collider = best.GetComponent<Collider>();
                lastHit = hit;
                return true;
            }
        }
        hoveredObject = null;
        return false;
    }

    // sends the message to the object (and to the generic handler and the game's handler)
    public static void Notify(GameObject go, string funcName, object obj) { Notify(go, funcName, obj, false); }

    public static void Notify(GameObject go, string funcName, object obj, bool logNoReceiver)
    {
        if (mNotifying)
            return;
        mNotifying = true;
        try
        {
            if (NGUITools.GetActive(go))
            {
                go.SendMessage(funcName, obj, logNoReceiver ? SendMessageOptions.RequireReceiver : SendMessageOptions.DontRequireReceiver);
                if (genericEventHandler != null && genericEventHandler != go)
                    genericEventHandler.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
                if (onNotifyHandler != null)
                    onNotifyHandler(go, funcName, obj);
            }
        }
        finally
        {
            mNotifying = false;
        }
    }

    // as Notify, with the current camera and touch set as if the event came from input
    public static void SimulateNotify(GameObject go, string funcName, object obj)
    {
        UICamera before = current;
        MouseOrTouch touchBefore = currentTouch;
        current = eventHandler;
        currentCamera = current != null ? current.cachedCamera : null;
        if (currentTouch == null)
            currentTouch = controller;
        Notify(go, funcName, obj);
        current = before;
        currentTouch = touchBefore;
    }

    void OnEnable()
    {
        list.Add(this);
        list.Sort((a, b) =>
        {
            Camera ca = a.cachedCamera, cb = b.cachedCamera;
            float da = ca != null ? ca.depth : 0f, db = cb != null ? cb.depth : 0f;
            return db.CompareTo(da);
        });
    }

    void OnDisable() { list.Remove(this); }

    void Update()
    {
        if (list.size == 0 || list.buffer[0] != this)
            return;
        current = this;
        if (useTouch && Input.touchCount > 0)
            ProcessTouches();
        else if (useMouse)
            ProcessMouse();
        ProcessOthers();
        if (useMouse && mTooltip != null && mTooltipTime != 0f && mTooltipTime < RealTime.time)
            ShowTooltip(true);
        current = null;
        currentTouchID = -100;
    }

    public void ProcessMouse()
    {
        currentScheme = ControlScheme.Mouse;
        Vector2 pos = Input.mousePosition;
        lastTouchPosition = pos;
        for (int i = 0; i < 3; ++i)
        {
            MouseOrTouch m = mMouse[i];
            m.lastPos = m.pos;
            m.pos = pos;
            m.delta = m.pos - m.lastPos;
        }
        Raycast(pos);
        for (int i = 0; i < 3; ++i)
        {
            MouseOrTouch m = mMouse[i];
            m.current = hoveredObject;
            bool pressed = Input.GetMouseButtonDown(i);
            bool unpressed = Input.GetMouseButtonUp(i);
            if (!pressed && !unpressed && !Input.GetMouseButton(i))
                continue;
            currentTouch = m;
            currentTouchID = -1 - i;
            currentKey = KeyCode.Mouse0 + i;
            if (pressed)
                m.pressedCam = currentCamera;
            ProcessTouch(pressed, unpressed, false);
            currentKey = KeyCode.None;
        }
        float scroll = string.IsNullOrEmpty(scrollAxisName) ? 0f : Input.GetAxis(scrollAxisName);
        if (scroll != 0f && hoveredObject != null)
            Notify(hoveredObject, "OnScroll", scroll);
        currentTouch = null;
    }

    public void ProcessTouches()
    {
        currentScheme = ControlScheme.Touch;
        int count = Input.touchCount;
        for (int i = 0; i < count; ++i)
        {
            Touch touch = Input.GetTouch(i);
            currentTouchID = allowMultiTouch ? touch.fingerId : 1;
            currentTouch = GetTouch(currentTouchID);
            bool pressed = touch.phase == TouchPhase.Began || currentTouch.touchBegan;
            bool unpressed = touch.phase == TouchPhase.Canceled || touch.phase == TouchPhase.Ended;
            currentTouch.touchBegan = false;
            currentTouch.delta = pressed ? Vector2.zero : touch.position - currentTouch.pos;
            currentTouch.pos = touch.position;
            lastTouchPosition = touch.position;
            Raycast(currentTouch.pos);
            currentTouch.current = hoveredObject;
            if (pressed)
                currentTouch.pressedCam = currentCamera;
            ProcessTouch(pressed, unpressed, true);
            if (unpressed)
                RemoveTouch(currentTouchID);
            currentTouch.last = null;
            currentTouch = null;
            if (!allowMultiTouch)
                break;
        }
    }

    // the keyboard: submit and cancel keys and the arrow axes reach the selected object
    public void ProcessOthers()
    {
        currentTouchID = -100;
        currentTouch = controller;
        GameObject target = mCurrentSelection;
        if (target != null && useKeyboard)
        {
            if (Input.GetKeyDown(submitKey0) || Input.GetKeyDown(submitKey1))
            {
                currentKey = Input.GetKeyDown(submitKey0) ? submitKey0 : submitKey1;
                controller.current = target;
                ProcessTouch(true, false, false);
                ProcessTouch(false, true, false);
            }
            if (Input.GetKeyDown(cancelKey0) || Input.GetKeyDown(cancelKey1))
            {
                currentKey = Input.GetKeyDown(cancelKey0) ? cancelKey0 : cancelKey1;
                Notify(target, "OnKey", currentKey);
            }
            foreach (KeyCode key in new[] { KeyCode.UpArrow, KeyCode.DownArrow, KeyCode.LeftArrow, KeyCode.RightArrow, KeyCode.Tab })
            {
                if (Input.GetKeyDown(key))
                {
                    currentKey = key;
                    Notify(target, "OnKey", key);
                }
            }
            string typed = Input.inputString;
            if (!string.IsNullOrEmpty(typed))
                Notify(target, "OnInput", typed);
        }
        currentKey = KeyCode.None;
        currentTouch = null;
    }

    // one step of the current touch: press, drag, release with click and double-click
    public bool ProcessTouch(bool pressed, bool unpressed, bool touch)
    {
        MouseOrTouch t = currentTouch;
        if (t == null)
            return false;
        float drag = touch ? touchDragThreshold : mouseDragThreshold;
        float click = touch ? touchClickThreshold : mouseClickThreshold;
        drag *= drag;
        click *= click;
        bool handled = false;
        if (pressed)
        {
            t.pressStarted = true;
            t.pressed = t.current;
            t.dragged = t.current;
            t.clickNotification = ClickNotification.BasedOnDelta;
            t.totalDelta = Vector2.zero;
            t.dragStarted = false;
            if (t.pressed != null)
            {
                Notify(t.pressed, "OnPress", true);
                handled = true;
            }
            selectedObject = t.pressed;
        }
        else if (t.pressed != null && (t.delta.sqrMagnitude != 0f || t.current != t.last))
        {
            t.totalDelta += t.delta;
            float mag = t.totalDelta.sqrMagnitude;
            if (!t.dragStarted && mag > drag)
            {
                t.dragStarted = true;
                t.delta = t.totalDelta;
                isDragging = true;
                Notify(t.dragged, "OnDragStart", null);
                Notify(t.last, "OnDragOver", t.dragged);
            }
            if (t.dragStarted)
            {
                if (t.last != t.current)
                {
                    if (t.last != null)
                        Notify(t.last, "OnDragOut", t.dragged);
                    if (t.current != null)
                        Notify(t.current, "OnDragOver", t.dragged);
                }
                isDragging = true;
                Notify(t.dragged, "OnDrag", t.delta);
                t.last = t.current;
                isDragging = false;
                if (t.clickNotification == ClickNotification.BasedOnDelta && mag > click)
                    t.clickNotification = ClickNotification.None;
            }
            handled = true;
        }
        if (unpressed)
        {
            t.pressStarted = false;
            if (t.pressed != null)
            {
                if (t.dragStarted)
                {
                    Notify(t.last, "OnDragOut", t.dragged);
                    Notify(t.dragged, "OnDragEnd", null);
                }
                Notify(t.pressed, "OnPress", false);
                if (t.dragStarted && t.current != null && t.current != t.pressed)
                    Notify(t.current, "OnDrop", t.dragged);
                else if (t.clickNotification != ClickNotification.None && t.current == t.pressed)
                {
                    float time = RealTime.time;
                    Notify(t.pressed, "OnClick", null);
                    if (t.clickTime + 0.35f > time)
                        Notify(t.pressed, "OnDoubleClick", null);
                    t.clickTime = time;
                }
                handled = true;
            }
            t.dragStarted = false;
            t.pressed = null;
            t.dragged = null;
        }
        return handled;
    }

    // a tooltip for the hovered object: OnTooltip(true) once it has been hovered long enough
    public void ShowTooltip(bool val)
    {
        mTooltipTime = 0f;
        if (mTooltip == null)
            mTooltip = hoveredObject;
        if (mTooltip != null)
            Notify(mTooltip, "OnTooltip", val);
        if (!val)
            mTooltip = null;
    }
}

// forwards NGUI's event messages on its object to delegates
public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void FloatDelegate(GameObject go, float delta);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);
    public delegate void ObjectDelegate(GameObject go, GameObject obj);
    public delegate void KeyCodeDelegate(GameObject go, KeyCode key);

    public object parameter;
    public VoidDelegate onSubmit;
    public VoidDelegate onClick;
    public VoidDelegate onDoubleClick;
    public BoolDelegate onHover;
    public BoolDelegate onPress;
    public BoolDelegate onSelect;
    public FloatDelegate onScroll;
    public VoidDelegate onDragStart;
    public VectorDelegate onDrag;
    public ObjectDelegate onDragOver;
    public ObjectDelegate onDragOut;
    public VoidDelegate onDragEnd;
    public ObjectDelegate onDrop;
    public KeyCodeDelegate onKey;
    public BoolDelegate onLongPress;
    public BoolDelegate onTooltip;

    public float longPressTime = 0.5f;
    bool mPressed;
    bool mLongPressed;
    float mPressTime;

    void OnSubmit() { if (onSubmit != null) onSubmit(gameObject); }
    void OnClick() { if (onClick != null && !mLongPressed) onClick(gameObject); }
    void OnDoubleClick() { if (onDoubleClick != null) onDoubleClick(gameObject); }
    void OnHover(bool isOver) { if (onHover != null) onHover(gameObject, isOver); }
    void OnSelect(bool selected) { if (onSelect != null) onSelect(gameObject, selected); }
    void OnScroll(float delta) { if (onScroll != null) onScroll(gameObject, delta); }
    void OnDragStart() { if (onDragStart != null) onDragStart(gameObject); }
    void OnDrag(Vector2 delta) { if (onDrag != null) onDrag(gameObject, delta); }
    void OnDragOver(GameObject dragged) { if (onDragOver != null) onDragOver(gameObject, dragged); }
    void OnDragOut(GameObject dragged) { if (onDragOut != null) onDragOut(gameObject, dragged); }
    void OnDragEnd() { if (onDragEnd != null) onDragEnd(gameObject); }
    void OnDrop(GameObject go) { if (onDrop != null) onDrop(gameObject, go); }
    void OnKey(KeyCode key) { if (onKey != null) onKey(gameObject, key); }
    void OnTooltip(bool show) { if (onTooltip != null) onTooltip(gameObject, show); }

    // a press held for longPressTime is a long press: onLongPress(false) then, onLongPress(true) on release
    void OnPress(bool isPressed)
    {
        if (onPress != null)
            onPress(gameObject, isPressed);
        if (isPressed)
        {
            mPressed = true;
            mLongPressed = false;
            mPressTime = RealTime.time;
        }
        else
        {
            mPressed = false;
            if (mLongPressed && onLongPress != null)
                onLongPress(gameObject, true);
        }
    }

    void Update()
    {
        if (mPressed && !mLongPressed && RealTime.time - mPressTime >= longPressTime)
        {
            mLongPressed = true;
            if (onLongPress != null)
                onLongPress(gameObject, false);
        }
    }

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null)
            listener = go.AddComponent<UIEventListener>();
        return listener;
    }
}
