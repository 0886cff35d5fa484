using System;
using System.Collections.Concurrent;
using UnityEngine;

// runs on the main thread, once a frame, the actions other threads hand it
public class MainThreadTask : MonoBehaviour
{
    static readonly ConcurrentQueue<Action> s_queue = new ConcurrentQueue<Action>();
    static MainThreadTask s_runner;

    public static void Init()
    {
        if (s_runner != null)
        {
            return;
        }
        GameObject go = new GameObject("MainThreadTask");
        DontDestroyOnLoad(go);
        s_runner = go.AddComponent<MainThreadTask>();
    }

    public static void Run(Action action)
    {
        s_queue.Enqueue(action);
    }

    void Update()
    {
        Action action;
        while (s_queue.TryDequeue(out action))
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }
}
