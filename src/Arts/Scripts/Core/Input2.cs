using UnityEngine;

// the game's input queries
public static class Input2
{
    public static int touchCount
    {
        get { return Input.touchCount; }
    }

    public static bool GetKeyDown(KeyCode key)
    {
        return Input.GetKeyDown(key);
    }

    public static bool GetMouseButton(int button)
    {
        return Input.GetMouseButton(button);
    }
}
