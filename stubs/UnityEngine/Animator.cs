// Stand-in for Unity's Animator (with AnimatorStateInfo, RuntimeAnimatorController, AnimationClip, StateMachineBehaviour): the played states, parameters and timing over game time; no poses.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        // Blank clips (the art is not shipped) last one second.
        public float length { get; set; } = 1f;
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
    }

    public struct AnimatorStateInfo
    {
        internal string stateName;
        public int fullPathHash { get; internal set; }
        public int shortNameHash { get; internal set; }
        public int nameHash { get { return shortNameHash; } }
        public float normalizedTime { get; internal set; }
        public float length { get; internal set; }
        public float speed { get; internal set; }

        public bool IsName(string name)
        {
            return stateName != null && (name == stateName || name.EndsWith("." + stateName) && Animator.StringToHash(name) == fullPathHash);
        }
    }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class Animator : Behaviour
    {
        class State
        {
            public string name;
            public float start;   // animator time (game time since it was made, scaled by speed) at which the state began
            public float length = 1f;
        }

        class Layer
        {
            public State current, next;
            public float transitionEnd;
            public float weight;
        }

        // Each layer starts in its default state, named Idle as in the game's controllers (not shipped).
        const string DefaultState = "Idle";
        readonly List<Layer> layers = new List<Layer>();
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        float speedValue = 1f;
        // Animator time: game time since the animator was made, scaled by speed.
        float timeBase, timeStamp = Time.time;

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        public float speed
        {
            get { return speedValue; }
            set { timeBase = Now; timeStamp = Time.time; speedValue = value; }
        }

        float Now { get { return timeBase + (Time.time - timeStamp) * speedValue; } }

        // Layers the controller would hold: the base layer and any layer used.
        public int layerCount { get { GetLayer(0); return layers.Count; } }

        Layer GetLayer(int index)
        {
            if (index < 0) index = 0;
            while (layers.Count <= index)
                layers.Add(new Layer { weight = layers.Count == 0 ? 1f : 0f, current = new State { name = DefaultState } });
            Layer l = layers[index];
            if (l.next != null && Now >= l.transitionEnd) { l.current = l.next; l.next = null; }
            return l;
        }

        State NewState(string stateName, float normalizedTime)
        {
            float length = 1f;
            if (runtimeAnimatorController != null)
                foreach (AnimationClip clip in runtimeAnimatorController.animationClips)
                    if (clip != null && clip.name == stateName && clip.length > 0f) length = clip.length;
            return new State { name = stateName, length = length, start = Now - normalizedTime * length };
        }

        public void Play(string stateName) { Play(stateName, -1, 0f); }
        public void Play(string stateName, int layer) { Play(stateName, layer, 0f); }
        public void Play(string stateName, int layer, float normalizedTime)
        {
            Layer l = GetLayer(layer);
            l.current = NewState(stateName, float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime);
            l.next = null;
        }

        // The transition lasts the given fraction of the current state's length.
        public void CrossFade(string stateName, float transitionDuration) { CrossFade(stateName, transitionDuration, -1, 0f); }
        public void CrossFade(string stateName, float transitionDuration, int layer) { CrossFade(stateName, transitionDuration, layer, 0f); }
        public void CrossFade(string stateName, float transitionDuration, int layer, float normalizedTime)
        {
            Layer l = GetLayer(layer);
            State next = NewState(stateName, float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime);
            if (l.current == null || transitionDuration <= 0f) { l.current = next; l.next = null; return; }
            l.next = next;
            l.transitionEnd = Now + transitionDuration * l.current.length;
        }

        public bool IsInTransition(int layerIndex) { return GetLayer(layerIndex).next != null; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return Info(GetLayer(layerIndex).current, layerIndex); }
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) { return Info(GetLayer(layerIndex).next, layerIndex); }

        AnimatorStateInfo Info(State s, int layerIndex)
        {
            if (s == null) return default(AnimatorStateInfo);
            string path = (layerIndex <= 0 ? "Base Layer" : "Layer " + layerIndex) + "." + s.name;
            return new AnimatorStateInfo
            {
                stateName = s.name,
                shortNameHash = StringToHash(s.name),
                fullPathHash = StringToHash(path),
                normalizedTime = (Now - s.start) / s.length,
                length = s.length,
                speed = 1f,
            };
        }

        public void SetLayerWeight(int layerIndex, float weight) { GetLayer(layerIndex).weight = weight; }

        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public int GetInteger(string name) { return parameters.TryGetValue(name, out object v) && v is int i ? i : 0; }
        public void SetFloat(string name, float value) { parameters[name] = value; }

        // CRC-32 of the name, as Unity hashes state and parameter names.
        public static int StringToHash(string name)
        {
            uint c = 0xFFFFFFFF;
            foreach (byte b in System.Text.Encoding.UTF8.GetBytes(name))
            {
                c ^= b;
                for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
            }
            return (int)(c ^ 0xFFFFFFFF);
        }
    }
}
