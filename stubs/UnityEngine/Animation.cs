// Stand-in for Unity's engine API (UnityEngine): Unity is the host and is not rebuilt here.
// Animation plays its states by the clock (time, wrap mode, queues, events sent as messages); no curve moves
// anything. AnimationClip, AnimationState, AnimationEvent, AnimationCurve (evaluated) and Animator parameters.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode
    {
        Default = 0,
        Once = 1,
        Clamp = 1,
        Loop = 2,
        PingPong = 4,
        ClampForever = 8
    }

    public enum AnimationBlendMode
    {
        Blend = 0,
        Additive = 1
    }

    public enum AnimationCullingType
    {
        AlwaysAnimate = 0,
        BasedOnRenderers = 1,
        BasedOnClipBounds = 2,
        BasedOnUserBounds = 3
    }

    public enum PlayMode
    {
        StopSameLayer = 0,
        StopAll = 4
    }

    public enum QueueMode
    {
        CompleteOthers = 0,
        PlayNow = 2
    }

    public enum AnimationPlayMode
    {
        Stop = 0,
        Queue = 1,
        Mix = 2
    }

    public struct Keyframe
    {
        public Keyframe(float time, float value) : this(time, value, 0f, 0f)
        {
        }

        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time;
            this.value = value;
            this.inTangent = inTangent;
            this.outTangent = outTangent;
        }

        public float time { get; set; }
        public float value { get; set; }
        public float inTangent { get; set; }
        public float outTangent { get; set; }
    }

    public sealed class AnimationCurve
    {
        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys;
        }

        Keyframe[] m_keys = new Keyframe[0];

        public Keyframe[] keys
        {
            get { return (Keyframe[])m_keys.Clone(); }
            set
            {
                m_keys = value == null ? new Keyframe[0] : (Keyframe[])value.Clone();
                Array.Sort(m_keys, (a, b) => a.time.CompareTo(b.time));
            }
        }

        public int length { get { return m_keys.Length; } }

        // Hermite interpolation between the keys, clamped outside them
        public float Evaluate(float time)
        {
            if (m_keys.Length == 0)
                return 0f;
            if (time <= m_keys[0].time)
                return m_keys[0].value;
            Keyframe last = m_keys[m_keys.Length - 1];
            if (time >= last.time)
                return last.value;
            int i = 1;
            while (m_keys[i].time < time)
                ++i;
            Keyframe k0 = m_keys[i - 1], k1 = m_keys[i];
            float dt = k1.time - k0.time;
            float t = (time - k0.time) / dt, t2 = t * t, t3 = t2 * t;
            return (2f * t3 - 3f * t2 + 1f) * k0.value + (t3 - 2f * t2 + t) * dt * k0.outTangent
                + (-2f * t3 + 3f * t2) * k1.value + (t3 - t2) * dt * k1.inTangent;
        }

    }

    public sealed class AnimationEvent
    {
        public string functionName { get; set; } = string.Empty;
        public string stringParameter { get; set; } = string.Empty;
        public float floatParameter { get; set; }
        public int intParameter { get; set; }
        public Object objectReferenceParameter { get; set; }
        public SendMessageOptions messageOptions { get; set; }
        public float time { get; set; }
        public AnimationState animationState { get; internal set; }
    }

    public sealed class AnimationClip : Object
    {
        readonly List<AnimationEvent> m_events = new List<AnimationEvent>();
        readonly Dictionary<string, AnimationCurve> m_curves = new Dictionary<string, AnimationCurve>();
        float m_length;

        public float frameRate { get; set; } = 60f;
        public WrapMode wrapMode { get; set; }
        public Bounds localBounds { get; set; }

        // the last key of the curves, or the span the clip was cut to
        public float length
        {
            get
            {
                float l = m_length;
                foreach (AnimationCurve c in m_curves.Values)
                {
                    if (c.length > 0)
                        l = Math.Max(l, c.keys[c.length - 1].time);
                }
                return l;
            }
        }

        internal AnimationEvent[] events { get { return m_events.ToArray(); } }

        public void AddEvent(AnimationEvent evt)
        {
            m_events.Add(evt);
            m_events.Sort((a, b) => a.time.CompareTo(b.time));
        }

        public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve)
        {
            string key = relativePath + "/" + type + "." + propertyName;
            if (curve == null)
                m_curves.Remove(key);
            else
                m_curves[key] = curve;
        }

        public void ClearCurves() { m_curves.Clear(); }
        public void EnsureQuaternionContinuity() { }
        public void SampleAnimation(GameObject go, float time) { }

        internal AnimationClip Cut(float firstFrame, float lastFrame)
        {
            AnimationClip c = new AnimationClip { frameRate = frameRate, wrapMode = wrapMode, localBounds = localBounds };
            c.m_length = Math.Max(0f, (lastFrame - firstFrame) / frameRate);
            foreach (AnimationEvent e in m_events)
            {
                float t = e.time - firstFrame / frameRate;
                if (t >= 0f && t <= c.m_length)
                    c.m_events.Add(new AnimationEvent { functionName = e.functionName, stringParameter = e.stringParameter, floatParameter = e.floatParameter, intParameter = e.intParameter, objectReferenceParameter = e.objectReferenceParameter, messageOptions = e.messageOptions, time = t });
            }
            return c;
        }
    }

    public struct AnimationInfo
    {
        public AnimationClip clip { get; internal set; }
        public float weight { get; internal set; }
    }

    public sealed class AnimationState
    {
        internal readonly List<Transform> m_mixing = new List<Transform>();
        bool m_enabled;

        internal AnimationState(string name, AnimationClip clip)
        {
            this.name = name;
            this.clip = clip;
            wrapMode = clip.wrapMode;
        }

        public string name { get; set; }
        public AnimationClip clip { get; private set; }
        public float time { get; set; }
        public float speed { get; set; } = 1f;
        public float weight { get; set; }
        public int layer { get; set; }
        public WrapMode wrapMode { get; set; }
        public AnimationBlendMode blendMode { get; set; }
        public float length { get { return clip.length; } }
        internal bool queuedCopy { get; set; }

        public bool enabled
        {
            get { return m_enabled; }
            set { m_enabled = value; }
        }

        public float normalizedTime
        {
            get { return length > 0f ? time / length : 0f; }
            set { time = value * length; }
        }

        public float normalizedSpeed
        {
            get { return length > 0f ? speed / length : 0f; }
            set { speed = value * length; }
        }

        public void AddMixingTransform(Transform mix) { AddMixingTransform(mix, true); }
        public void AddMixingTransform(Transform mix, bool recursive) { m_mixing.Add(mix); }
        public void RemoveMixingTransform(Transform mix) { m_mixing.Remove(mix); }
    }

    public sealed class Animation : Behaviour, IEnumerable
    {
        readonly List<AnimationState> m_states = new List<AnimationState>();
        readonly List<AnimationState> m_queue = new List<AnimationState>();

        public AnimationClip clip { get; set; }
        public bool playAutomatically { get; set; } = true;
        public WrapMode wrapMode { get; set; }
        public bool animatePhysics { get; set; }
        public bool animateOnlyIfVisible { get; set; } = true;
        public AnimationCullingType cullingType { get; set; }
        public Bounds localBounds { get; set; }

        public AnimationState this[string name]
        {
            get { return m_states.Find(s => s.name == name); }
        }

        public bool isPlaying { get { return m_states.Exists(s => s.enabled); } }

        public IEnumerator GetEnumerator() { return m_states.ToArray().GetEnumerator(); }
        public int GetClipCount() { return m_states.Count; }
        public AnimationClip GetClip(string name) { AnimationState s = this[name]; return s == null ? null : s.clip; }
        public bool IsPlaying(string name) { return m_states.Exists(s => s.enabled && (s.name == name || s.queuedCopy && s.clip == GetClip(name))); }

        public void AddClip(AnimationClip clip, string newName)
        {
            RemoveClip(newName);
            AnimationState state = new AnimationState(newName, clip);
            if (state.wrapMode == WrapMode.Default)
                state.wrapMode = wrapMode;
            m_states.Add(state);
        }

        public void AddClip(AnimationClip clip, string newName, int firstFrame, int lastFrame)
        {
            AddClip(clip, newName, firstFrame, lastFrame, false);
        }

        public void AddClip(AnimationClip clip, string newName, int firstFrame, int lastFrame, bool addLoopFrame)
        {
            AddClip(clip.Cut(firstFrame, lastFrame + (addLoopFrame ? 1 : 0)), newName);
        }

        public void RemoveClip(AnimationClip clip) { m_states.RemoveAll(s => s.clip == clip); }
        public void RemoveClip(string clipName) { m_states.RemoveAll(s => s.name == clipName); }

        AnimationState DefaultState()
        {
            if (clip == null)
                return null;
            AnimationState s = m_states.Find(x => x.clip == clip);
            if (s == null)
            {
                AddClip(clip, clip.name);
                s = m_states[m_states.Count - 1];
            }
            return s;
        }

        void Start(AnimationState state, PlayMode mode, float weight)
        {
            foreach (AnimationState other in m_states)
            {
                if (other != state && (mode == PlayMode.StopAll || other.layer == state.layer))
                    StopState(other);
            }
            m_queue.Clear();
            if (!state.enabled)
                state.time = 0f;
            state.enabled = true;
            state.weight = weight;
        }

        static void StopState(AnimationState s)
        {
            s.enabled = false;
            s.time = 0f;
        }

        public bool Play() { return Play(PlayMode.StopSameLayer); }

        public bool Play(PlayMode mode)
        {
            AnimationState s = DefaultState();
            if (s == null)
                return false;
            Start(s, mode, 1f);
            return true;
        }

        public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }

        public bool Play(string animation, PlayMode mode)
        {
            AnimationState s = this[animation];
            if (s == null)
            {
                Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
                return false;
            }
            Start(s, mode, 1f);
            return true;
        }

        // the old play modes: Mix blends the state in, Queue queues it, Stop plays it alone in its layer
        public bool Play(AnimationPlayMode mode)
        {
            AnimationState s = DefaultState();
            return s != null && Play(s.name, mode);
        }

        public bool Play(string animation, AnimationPlayMode mode)
        {
            if (mode == AnimationPlayMode.Queue)
                return PlayQueued(animation) != null;
            if (mode == AnimationPlayMode.Mix && this[animation] != null)
            {
                Blend(animation, 1f, 0f);
                return true;
            }
            return Play(animation);
        }

        // no fading is computed: the state takes over at once
        public void CrossFade(string animation) { CrossFade(animation, 0.3f, PlayMode.StopSameLayer); }
        public void CrossFade(string animation, float fadeLength) { CrossFade(animation, fadeLength, PlayMode.StopSameLayer); }
        public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation, mode); }

        public void Blend(string animation) { Blend(animation, 1f, 0.3f); }
        public void Blend(string animation, float targetWeight) { Blend(animation, targetWeight, 0.3f); }

        public void Blend(string animation, float targetWeight, float fadeLength)
        {
            AnimationState s = this[animation];
            if (s == null)
                return;
            s.enabled = true;
            s.weight = targetWeight;
        }

        public AnimationState PlayQueued(string animation) { return PlayQueued(animation, QueueMode.CompleteOthers, PlayMode.StopSameLayer); }
        public AnimationState PlayQueued(string animation, QueueMode queue) { return PlayQueued(animation, queue, PlayMode.StopSameLayer); }

        // a copy of the state that starts when the others have ended (or at once with PlayNow)
        public AnimationState PlayQueued(string animation, QueueMode queue, PlayMode mode)
        {
            AnimationState source = this[animation];
            if (source == null)
                return null;
            AnimationState copy = new AnimationState(animation + " - Queued Clone", source.clip)
            {
                wrapMode = source.wrapMode,
                speed = source.speed,
                layer = source.layer,
                queuedCopy = true
            };
            m_states.Add(copy);
            if (queue == QueueMode.PlayNow || !isPlaying)
                Start(copy, mode, 1f);
            else
                m_queue.Add(copy);
            return copy;
        }

        public AnimationState CrossFadeQueued(string animation) { return PlayQueued(animation); }
        public AnimationState CrossFadeQueued(string animation, float fadeLength) { return PlayQueued(animation); }
        public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue) { return PlayQueued(animation, queue); }
        public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue, PlayMode mode) { return PlayQueued(animation, queue, mode); }

        public void Stop()
        {
            foreach (AnimationState s in m_states)
                StopState(s);
            m_queue.Clear();
        }

        public void Stop(string name)
        {
            AnimationState s = this[name];
            if (s != null)
                StopState(s);
        }

        public void Rewind()
        {
            foreach (AnimationState s in m_states)
                s.time = 0f;
        }

        public void Rewind(string name)
        {
            AnimationState s = this[name];
            if (s != null)
                s.time = 0f;
        }

        public void Sample() { }
        public void SyncLayer(int layer) { }

        internal override void Message(string name)
        {
            if (name == "Start" && playAutomatically && clip != null && !isPlaying)
                Play();
            else if (name == "Update")
                Advance(Time.deltaTime);
        }

        void Advance(float dt)
        {
            foreach (AnimationState s in m_states.ToArray())
            {
                if (!s.enabled)
                    continue;
                float from = s.time;
                s.time += dt * s.speed;
                float len = s.length;
                WrapMode mode = s.wrapMode;
                FireEvents(s, from, s.time);
                if (len <= 0f || s.time < len || mode == WrapMode.ClampForever)
                    continue;
                if (mode == WrapMode.Loop || mode == WrapMode.PingPong)
                {
                    s.time %= len;
                    FireEvents(s, -1e-6f, s.time);
                }
                else
                {
                    StopState(s);
                    if (s.queuedCopy)
                        m_states.Remove(s);
                }
            }
            if (m_queue.Count > 0 && !isPlaying)
            {
                AnimationState next = m_queue[0];
                m_queue.RemoveAt(0);
                next.enabled = true;
                next.weight = 1f;
            }
        }

        // each event whose time lies in (from, to] goes to the object's scripts as a message
        void FireEvents(AnimationState s, float from, float to)
        {
            foreach (AnimationEvent e in s.clip.events)
            {
                if (e.time <= from || e.time > to)
                    continue;
                e.animationState = s;
                bool received = false;
                foreach (MonoBehaviour mb in GetComponents<MonoBehaviour>())
                {
                    System.Reflection.MethodInfo m = MonoBehaviour.FindMethod(mb.GetType(), e.functionName);
                    if (m == null)
                        continue;
                    System.Reflection.ParameterInfo[] ps = m.GetParameters();
                    Type pt = ps.Length == 0 ? null : ps[0].ParameterType;
                    object arg = pt == typeof(string) ? e.stringParameter
                        : pt == typeof(float) ? e.floatParameter
                        : pt == typeof(int) ? e.intParameter
                        : pt == typeof(AnimationEvent) ? (object)e
                        : e.objectReferenceParameter;
                    received |= MonoBehaviour.CallMethod(mb, e.functionName, arg);
                }
                if (!received && e.messageOptions == SendMessageOptions.RequireReceiver)
                    Debug.LogError("AnimationEvent '" + e.functionName + "' has no receiver!");
            }
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> m_params = new Dictionary<string, object>();

        public string currentStateName { get; private set; }
        public int currentLayer { get; private set; }
        public float currentNormalizedTime { get; private set; }
        public float speed { get; set; } = 1f;

        T Get<T>(string name)
        {
            object v;
            return m_params.TryGetValue(name, out v) && v is T ? (T)v : default(T);
        }

        public bool GetBool(string name) { return Get<bool>(name); }
        public void SetBool(string name, bool value) { m_params[name] = value; }
        public float GetFloat(string name) { return Get<float>(name); }
        public void SetFloat(string name, float value) { m_params[name] = value; }
        public int GetInteger(string name) { return Get<int>(name); }
        public void SetInteger(string name, int value) { m_params[name] = value; }
        public void SetTrigger(string name) { m_params[name] = true; }
        public void ResetTrigger(string name) { m_params[name] = false; }

        public void Play(string stateName) { Play(stateName, -1, float.NegativeInfinity); }
        public void Play(string stateName, int layer) { Play(stateName, layer, float.NegativeInfinity); }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            currentStateName = stateName;
            currentLayer = layer;
            currentNormalizedTime = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime;
        }
    }
}
