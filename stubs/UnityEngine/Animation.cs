// Stand-in for Unity's legacy Animation and AnimationState: clips play over game time and stop at their end; no poses.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationState
    {
        float baseTime, stamp, speedValue = 1f;
        internal bool playing;

        public string name { get; internal set; }
        public float length { get; internal set; }

        // A clip that reaches its end (or its start, played backwards) stops and rewinds, as with Unity's default wrap mode.
        public float time
        {
            get
            {
                if (!playing) return baseTime;
                float t = baseTime + (Time.time - stamp) * speedValue;
                if ((speedValue > 0f && t >= length) || (speedValue < 0f && t <= 0f)) { playing = false; baseTime = 0f; return 0f; }
                return t;
            }
            set { baseTime = value; stamp = Time.time; }
        }

        public float speed
        {
            get { return speedValue; }
            set { float t = time; speedValue = value; time = t; }
        }

        internal bool IsPlaying { get { float t = time; return playing; } }
        internal void Start() { float t = time; playing = true; time = t; }
        internal void Stop() { playing = false; baseTime = 0f; }
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public AnimationClip clip { get; set; }

        // A state asked by name stands for the scene's clip of that name (the art is not shipped).
        public AnimationState this[string name]
        {
            get
            {
                if (!states.TryGetValue(name, out AnimationState s))
                {
                    AnimationClip c = clip != null && clip.name == name ? clip : new AnimationClip { name = name };
                    states[name] = s = new AnimationState { name = name, length = c.length };
                }
                return s;
            }
        }

        public bool isPlaying { get { foreach (AnimationState s in states.Values) if (s.IsPlaying) return true; return false; } }
        public bool IsPlaying(string name) { return states.TryGetValue(name, out AnimationState s) && s.IsPlaying; }

        public bool Play()
        {
            if (clip == null) return false;
            return Play(clip.name);
        }

        // Stops the others; a clip already playing goes on without rewinding.
        public bool Play(string animation)
        {
            AnimationState state = this[animation];
            foreach (AnimationState s in states.Values) if (s != state) s.Stop();
            state.Start();
            return true;
        }

        public void CrossFade(string animation) { Play(animation); }

        public void Stop() { foreach (AnimationState s in states.Values) s.Stop(); }
        public void Stop(string name) { if (states.TryGetValue(name, out AnimationState s)) s.Stop(); }
    }
}
