// Stand-in for Unity's engine API (UnityEngine): Unity is the host and is not rebuilt here.
// FrameDriver plays Unity's player loop: the host (player/ or a test) calls Step once a frame, and it runs
// Start, Update, coroutines and Invoke calls, LateUpdate, end-of-frame coroutines and deferred Destroy,
// advancing Time as it goes. Coroutines follow Unity's rules for yield null, WaitForSeconds,
// WaitForEndOfFrame, a nested IEnumerator, another Coroutine and anything with isDone.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_owner;
        internal readonly IEnumerator m_root;
        internal string m_methodName;
        readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        internal bool m_done;
        object m_wait;
        float m_resumeTime;
        bool m_waitEndOfFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_owner = owner;
            m_root = routine;
            m_stack.Push(routine);
        }

        internal bool isDone { get { return m_done; } }

        internal void Stop()
        {
            m_done = true;
            m_owner.m_coroutines.Remove(this);
        }

        // whether what the coroutine waits for lets it go on now
        internal bool Ready(bool endOfFrame)
        {
            if (m_done)
                return false;
            if (m_waitEndOfFrame)
                return endOfFrame;
            if (endOfFrame)
                return false;
            if (m_wait == null)
                return true;
            if (m_wait is WaitForSeconds)
                return Time.time >= m_resumeTime;
            Coroutine other = m_wait as Coroutine;
            if (other != null)
                return other.m_done;
            System.Reflection.PropertyInfo isDoneProp = m_wait.GetType().GetProperty("isDone");
            if (isDoneProp != null)
                return (bool)isDoneProp.GetValue(m_wait, null);
            return true;
        }

        // runs the coroutine up to its next yield
        internal void Step()
        {
            m_wait = null;
            m_waitEndOfFrame = false;
            while (m_stack.Count > 0)
            {
                IEnumerator top = m_stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Stop();
                    return;
                }
                if (m_done)
                    return;
                if (!more)
                {
                    m_stack.Pop();
                    continue;
                }
                object y = top.Current;
                IEnumerator nested = y as IEnumerator;
                if (nested != null && !(y is CustomYieldInstruction))
                {
                    m_stack.Push(nested);
                    continue;
                }
                CustomYieldInstruction custom = y as CustomYieldInstruction;
                if (custom != null)
                {
                    if (!custom.keepWaiting)
                        continue;
                    m_wait = new CustomWait(custom);
                    return;
                }
                if (y is WaitForEndOfFrame)
                {
                    m_waitEndOfFrame = true;
                    return;
                }
                WaitForSeconds seconds = y as WaitForSeconds;
                if (seconds != null)
                    m_resumeTime = Time.time + seconds.m_Seconds;
                m_wait = y;
                return;
            }
            Stop();
        }

        sealed class CustomWait
        {
            readonly CustomYieldInstruction m_instruction;
            public CustomWait(CustomYieldInstruction instruction) { m_instruction = instruction; }
            public bool isDone { get { return !m_instruction.keepWaiting; } }
        }
    }

    public static class FrameDriver
    {
        internal sealed class InvokeCall
        {
            public readonly string methodName;
            public float time;
            public readonly float repeatRate;

            public InvokeCall(string methodName, float time, float repeatRate)
            {
                this.methodName = methodName;
                this.time = time;
                this.repeatRate = repeatRate;
            }
        }

        static readonly List<Behaviour> s_behaviours = new List<Behaviour>();
        static readonly List<KeyValuePair<Object, float>> s_destroyQueue = new List<KeyValuePair<Object, float>>();

        // seconds that one frame advances Time by
        public static float FrameTime = 1f / 30f;

        internal static void Register(Behaviour b)
        {
            s_behaviours.Add(b);
        }

        internal static void ScheduleDestroy(Object obj, float time)
        {
            s_destroyQueue.Add(new KeyValuePair<Object, float>(obj, time));
        }

        static bool Runs(Behaviour b)
        {
            return b && b.enabled && b.gameObject.activeInHierarchy;
        }

        // one frame of the player loop
        public static void Step()
        {
            Step(FrameTime);
        }

        public static void Step(float deltaTime)
        {
            Time.BeginFrame(deltaTime);
            Behaviour[] list = s_behaviours.ToArray();

            foreach (Behaviour b in list)
            {
                if (!b.m_started && Runs(b))
                {
                    b.m_started = true;
                    b.Message("Start");
                }
            }
            foreach (Behaviour b in list)
            {
                if (b.m_started && Runs(b))
                    b.Message("Update");
            }
            foreach (Behaviour b in list)
            {
                MonoBehaviour mb = b as MonoBehaviour;
                if (mb == null || !mb || !mb.gameObject.activeInHierarchy)
                    continue;
                RunInvokes(mb);
                foreach (Coroutine co in mb.m_coroutines.ToArray())
                {
                    if (co.Ready(false))
                        co.Step();
                }
            }
            foreach (Behaviour b in list)
            {
                if (b.m_started && Runs(b))
                    b.Message("LateUpdate");
            }
            foreach (Behaviour b in list)
            {
                MonoBehaviour mb = b as MonoBehaviour;
                if (mb == null || !mb || !mb.gameObject.activeInHierarchy)
                    continue;
                foreach (Coroutine co in mb.m_coroutines.ToArray())
                {
                    if (co.Ready(true))
                        co.Step();
                }
            }
            ProcessDestroyQueue();
            s_behaviours.RemoveAll(b => !b);
        }

        static void RunInvokes(MonoBehaviour mb)
        {
            foreach (InvokeCall call in mb.m_invokes.ToArray())
            {
                if (Time.time < call.time || !mb.m_invokes.Contains(call))
                    continue;
                if (call.repeatRate > 0f)
                    call.time += call.repeatRate;
                else
                    mb.m_invokes.Remove(call);
                MonoBehaviour.CallMethod(mb, call.methodName, null);
            }
        }

        static void ProcessDestroyQueue()
        {
            float now = Time.time;
            foreach (KeyValuePair<Object, float> entry in s_destroyQueue.ToArray())
            {
                if (entry.Value <= now)
                {
                    s_destroyQueue.Remove(entry);
                    entry.Key.DestroyNow();
                }
            }
        }

        // steps frames until the condition holds or maxFrames have run; true when it holds
        public static bool RunUntil(Func<bool> condition, int maxFrames)
        {
            for (int i = 0; i < maxFrames; ++i)
            {
                if (condition())
                    return true;
                Step();
            }
            return condition();
        }

        // destroys every object of the scene and starts the clock anew, for a host that plays several runs
        public static void Reset()
        {
            foreach (GameObject go in GameObject.s_all.ToArray())
            {
                if (ReferenceEquals(go.transform.parent, null))
                    go.DestroyNow();
            }
            s_behaviours.Clear();
            s_destroyQueue.Clear();
            Time.Reset();
        }
    }
}
