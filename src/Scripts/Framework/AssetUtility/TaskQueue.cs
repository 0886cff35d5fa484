using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace AssetUtility
{
    // Runs queued actions and coroutines in order on the main thread, from a hidden behaviour that Unity updates each
    // frame. The *InSubThread calls may come from the file loader's thread: what they queue waits in a locked list
    // until the next frame takes it. In one frame at most ActionCountLimit tasks start (0: no limit), and none once
    // the frame's tasks have taken ActionTimeLimit seconds (0: no limit); the rest wait for the next frame.
    public class TaskQueue
    {
        readonly string m_name;
        readonly Queue<object> m_tasks = new Queue<object>();
        readonly List<object> m_subThreadTasks = new List<object>();
        TaskQueueRunner m_runner;

        public int ActionCountLimit;
        public float ActionTimeLimit;

        public TaskQueue(string name)
        {
            m_name = name;
        }

        public void CheckInit()
        {
            if (m_runner)
                return;
            GameObject go = new GameObject("TaskQueue_" + m_name);
            GameObject.DontDestroyOnLoad(go);
            m_runner = go.AddComponent<TaskQueueRunner>();
            m_runner.queue = this;
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            CheckInit();
            return m_runner.StartCoroutine(routine);
        }

        public void AddActionInMainThread(Action action)
        {
            CheckInit();
            m_tasks.Enqueue(action);
        }

        public void AddCoroutineInMainThread(IEnumerator routine)
        {
            CheckInit();
            m_tasks.Enqueue(routine);
        }

        public void AddActionInSubThread(Action action)
        {
            lock (m_subThreadTasks)
                m_subThreadTasks.Add(action);
        }

        public void AddCoroutineInSubThread(IEnumerator routine)
        {
            lock (m_subThreadTasks)
                m_subThreadTasks.Add(routine);
        }

        internal void RunFrame()
        {
            lock (m_subThreadTasks)
            {
                foreach (object task in m_subThreadTasks)
                    m_tasks.Enqueue(task);
                m_subThreadTasks.Clear();
            }
            float start = Time.realtimeSinceStartup;
            int count = 0;
            while (m_tasks.Count > 0)
            {
                if (ActionCountLimit > 0 && count >= ActionCountLimit)
                    break;
                if (ActionTimeLimit > 0 && Time.realtimeSinceStartup - start >= ActionTimeLimit)
                    break;
                object task = m_tasks.Dequeue();
                ++count;
                try
                {
                    Action action = task as Action;
                    if (action != null)
                        action();
                    else
                        m_runner.StartCoroutine((IEnumerator)task);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }

    public class TaskQueueRunner : MonoBehaviour
    {
        internal TaskQueue queue;

        void Update()
        {
            queue.RunFrame();
        }
    }
}
