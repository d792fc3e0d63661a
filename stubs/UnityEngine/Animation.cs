// Stand-in for the Unity engine: animation types kept as state only (Animator, AnimatorStateInfo, Animation, AnimationClip, StateMachineBehaviour).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
    public enum AnimatorCullingMode { AlwaysAnimate, CullUpdateTransforms, CullCompletely }

    public class AnimationClip : Object
    {
        public float length { get; set; }
    }


    public struct AnimatorStateInfo
    {
        internal int hash; internal float len, time;
        public int nameHash { get { return hash; } }
        public float length { get { return len; } }
        public float normalizedTime { get { return time; } }
        public float speed { get { return 1f; } }
        public bool loop { get { return false; } }
        public bool IsName(string name) { return Animator.StringToHash(name) == hash; }
    }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<int, object> parameters = new Dictionary<int, object>();
        int state;
        public float speed { get; set; } = 1f;
        public bool applyRootMotion { get; set; }
        public AnimatorCullingMode cullingMode { get; set; }
        public static int StringToHash(string name) { unchecked { int h = (int)2166136261; foreach (var c in name ?? "") h = (h ^ c) * 16777619; return h; } }
        T Get<T>(int id) { object v; return parameters.TryGetValue(id, out v) && v is T t ? t : default(T); }
        public void SetBool(string name, bool value) { parameters[StringToHash(name)] = value; }
        public void SetBool(int id, bool value) { parameters[id] = value; }
        public void SetInteger(string name, int value) { parameters[StringToHash(name)] = value; }
        public void SetInteger(int id, int value) { parameters[id] = value; }
        public void SetFloat(string name, float value) { parameters[StringToHash(name)] = value; }
        public void SetFloat(int id, float value) { parameters[id] = value; }
        public void SetFloat(string name, float value, float dampTime, float deltaTime) { SetFloat(name, value); }
        public float GetFloat(string name) { return Get<float>(StringToHash(name)); }
        public float GetFloat(int id) { return Get<float>(id); }
        // A trigger moves the animator at once to the state of the same name, as the controllers' transitions on it do.
        public void SetTrigger(string name) { SetTrigger(StringToHash(name)); }
        public void SetTrigger(int id) { parameters[id] = true; state = id; }
        /// <summary>
        /// The layer is ignored, and whatever state is set reads as finished at once
        /// (normalizedTime 1, length 0); Unity reports the state's real progress.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { hash = state, time = 1f }; }
        public void Play(string stateName, int layer = -1, float normalizedTime = 0f) { state = StringToHash(stateName); }
        public void Play(int stateNameHash, int layer = -1, float normalizedTime = 0f) { state = stateNameHash; }
        /// <summary>
        /// Does nothing here; Unity's Update advances the animator by deltaTime.
        /// </summary>
        public void Update(float deltaTime) { }
        /// <summary>
        /// Always null here, and GetBehaviours always gives an empty array; Unity returns the
        /// controller's matching behaviours.
        /// </summary>
        public T GetBehaviour<T>() where T : StateMachineBehaviour { return null; }
        public T[] GetBehaviours<T>() where T : StateMachineBehaviour { return new T[0]; }
    }

    public class AnimationState
    {
        public AnimationClip clip { get; internal set; }
        public string name { get; internal set; }
        public bool enabled { get; set; }
        public float speed { get; set; } = 1f;
        public float time { get; set; }
        public float normalizedTime { get; set; }
        public float weight { get; set; }
        public float length { get { return clip != null ? clip.length : 0f; } }
        public int layer { get; set; }
    }

    public class Animation : Behaviour, IEnumerable
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        string playing;
        public AnimationClip clip { get; set; }
        public bool isPlaying { get { return playing != null; } }
        public AnimationState this[string name] { get { AnimationState s; return states.TryGetValue(name, out s) ? s : null; } }
        public AnimationClip GetClip(string name) { var s = this[name]; return s?.clip; }
        public bool Play() { return clip != null && Play(clip.name); }
        /// <summary>
        /// Nothing fills states, so the indexer and GetClip give null and only the default clip's
        /// name can play. isPlaying then stays true until Stop, whereas Unity also clears it when a
        /// non-looping clip ends.
        /// </summary>
        public bool Play(string animation) { if (!states.ContainsKey(animation) && (clip == null || clip.name != animation)) return false; playing = animation; return true; }
        public bool Play(string animation, PlayMode mode) { return Play(animation); }
        public void Stop() { playing = null; }
        public void Stop(string name) { if (playing == name) playing = null; }
        public void Sample() { }
        public IEnumerator GetEnumerator() { return states.Values.ToList().GetEnumerator(); }
    }
}
