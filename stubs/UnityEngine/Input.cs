// Stand-in for Unity's engine API (UnityEngine): Unity is the host and is not rebuilt here.
// Input answers from the state the host gives it (keys, mouse buttons, mouse position, touches); GUI draws nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        Delete = 127,
        KeypadEnter = 271,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        Home = 278,
        End = 279,
        PageUp = 280,
        PageDown = 281,
        Mouse0 = 323,
        Mouse1 = 324,
        Mouse2 = 325,
        JoystickButton0 = 330,
        JoystickButton1 = 331
    }

    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
    }

    public struct AccelerationEvent
    {
        public Vector3 acceleration { get; set; }
        public float deltaTime { get; set; }
    }

    public enum IMECompositionMode
    {
        Auto = 0,
        On = 1,
        Off = 2
    }

    public enum DeviceOrientation
    {
        Unknown = 0,
        Portrait = 1,
        PortraitUpsideDown = 2,
        LandscapeLeft = 3,
        LandscapeRight = 4,
        FaceUp = 5,
        FaceDown = 6
    }

    public class Gyroscope
    {
        public bool enabled { get; set; }
    }

    public class Compass
    {
        public bool enabled { get; set; }
    }

    public static class Input
    {
        // frame of the last press and release of each key (mouse buttons are Mouse0..)
        static readonly Dictionary<KeyCode, int> s_pressed = new Dictionary<KeyCode, int>();
        static readonly Dictionary<KeyCode, int> s_released = new Dictionary<KeyCode, int>();
        static readonly HashSet<KeyCode> s_held = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> s_axes = new Dictionary<string, float>();

        // the host's side: press and release keys, move the mouse, set touches and axes
        public static void SetKey(KeyCode key, bool down)
        {
            if (down == s_held.Contains(key))
                return;
            if (down)
            {
                s_held.Add(key);
                s_pressed[key] = Time.frameCount;
            }
            else
            {
                s_held.Remove(key);
                s_released[key] = Time.frameCount;
            }
        }

        public static void SetAxis(string axisName, float value) { s_axes[axisName] = value; }
        public static List<Touch> touchList { get; } = new List<Touch>();
        public static List<AccelerationEvent> accelerationEventList { get; } = new List<AccelerationEvent>();

        public static Vector3 mousePosition { get; set; }
        public static Vector2 mouseScrollDelta { get; set; }
        public static bool mousePresent { get; set; } = true;
        public static string inputString { get; set; } = string.Empty;
        public static Vector3 acceleration { get; set; }
        public static DeviceOrientation deviceOrientation { get; set; }
        public static bool simulateMouseWithTouches { get; set; } = true;
        public static bool multiTouchEnabled { get; set; } = true;
        public static bool compensateSensors { get; set; } = true;
        public static bool eatKeyPressOnTextFieldFocus { get; set; } = true;
        public static bool touchSupported { get; set; }
        public static bool isGyroAvailable { get { return false; } }
        public static Gyroscope gyro { get; } = new Gyroscope();
        public static Compass compass { get; } = new Compass();
        public static IMECompositionMode imeCompositionMode { get; set; }
        public static string compositionString { get; set; } = string.Empty;
        public static Vector2 compositionCursorPos { get; set; }
        public static bool imeIsSelected { get; set; }

        public static Touch[] touches { get { return touchList.ToArray(); } }
        public static int touchCount { get { return touchList.Count; } }
        public static Touch GetTouch(int index) { return touchList[index]; }
        public static AccelerationEvent[] accelerationEvents { get { return accelerationEventList.ToArray(); } }
        public static int accelerationEventCount { get { return accelerationEventList.Count; } }
        public static AccelerationEvent GetAccelerationEvent(int index) { return accelerationEventList[index]; }

        public static bool anyKey { get { return s_held.Count > 0; } }

        public static bool anyKeyDown
        {
            get
            {
                foreach (int frame in s_pressed.Values)
                {
                    if (frame == Time.frameCount)
                        return true;
                }
                return false;
            }
        }

        public static bool GetKey(KeyCode key) { return s_held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { int f; return s_pressed.TryGetValue(key, out f) && f == Time.frameCount; }
        public static bool GetKeyUp(KeyCode key) { int f; return s_released.TryGetValue(key, out f) && f == Time.frameCount; }
        public static bool GetKey(string name) { return GetKey(KeyByName(name)); }
        public static bool GetKeyDown(string name) { return GetKeyDown(KeyByName(name)); }
        public static bool GetKeyUp(string name) { return GetKeyUp(KeyByName(name)); }
        public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }
        public static bool GetButton(string buttonName) { return GetAxisRaw(buttonName) != 0f; }
        public static bool GetButtonDown(string buttonName) { return false; }
        public static bool GetButtonUp(string buttonName) { return false; }
        public static float GetAxis(string axisName) { return GetAxisRaw(axisName); }
        public static float GetAxisRaw(string axisName) { float v; return s_axes.TryGetValue(axisName, out v) ? v : 0f; }
        public static string[] GetJoystickNames() { return new string[0]; }

        public static void ResetInputAxes()
        {
            s_axes.Clear();
            s_held.Clear();
        }

        static KeyCode KeyByName(string name)
        {
            KeyCode key;
            if (name != null && name.Length == 1 && char.IsLetterOrDigit(name[0]))
                return (KeyCode)char.ToLowerInvariant(name[0]);
            return System.Enum.TryParse(name.Replace(" ", ""), true, out key) ? key : KeyCode.None;
        }
    }

    public enum FontStyle
    {
        Normal = 0,
        Bold = 1,
        Italic = 2,
        BoldAndItalic = 3
    }

    public class GUIStyle
    {
        public int fontSize { get; set; }
    }

    public class GUISkin
    {
        public GUIStyle label { get; } = new GUIStyle();
    }

    public static class GUI
    {
        public static GUISkin skin { get; set; } = new GUISkin();
        public static Color contentColor { get; set; } = Color.white;

        public static void Label(Rect position, string text) { }
        public static void Label(Rect position, string text, GUIStyle style) { }
    }
}
