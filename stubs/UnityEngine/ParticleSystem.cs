// Stand-in for Unity's ParticleSystem: playing, stopping and pausing over game time; no particles are made.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public struct MainModule
        {
            readonly ParticleSystem system;
            internal MainModule(ParticleSystem system) { this.system = system; }
            public bool loop { get { return system.looping; } set { system.looping = value; } }
            public bool playOnAwake { get { return system.awakePlay; } set { system.awakePlay = value; } }
        }

        bool looping = true, awakePlay = true, playing, paused, started;
        /// <summary>
        /// duration and startLifetime keep Unity's 5-second defaults and cannot be set here. A
        /// non-looping system therefore reads as playing for 10 s of game time after Play. In Unity
        /// both come from the system's own settings.
        /// </summary>
        float duration = 5f, startLifetime = 5f, elapsedBase, stamp = Time.time;

        public MainModule main { get { return new MainModule(this); } }

        float Elapsed { get { return paused ? elapsedBase : elapsedBase + Time.time - stamp; } }

        // Unity plays a system on awake when asked to; a system never started is stopped.
        // A playing system that does not loop ends when its last particle dies.
        public bool isPlaying
        {
            get
            {
                if (!started && awakePlay && gameObject.activeInHierarchy) started = playing = true;
                return playing && !paused && (looping || Elapsed < duration + startLifetime);
            }
        }

        public void Play() { Play(true); }
        public void Play(bool withChildren)
        {
            started = true;
            if (paused) { paused = false; stamp = Time.time; }
            else if (!isPlaying || !playing) { playing = true; elapsedBase = 0f; stamp = Time.time; }
            if (withChildren) foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>()) if (ps != this) ps.Play(false);
        }

        public void Stop() { Stop(true); }
        public void Stop(bool withChildren)
        {
            started = true; playing = false; paused = false;
            if (withChildren) foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>()) if (ps != this) ps.Stop(false);
        }

        public void Pause() { Pause(true); }
        public void Pause(bool withChildren)
        {
            started = true;
            if (playing && !paused) { elapsedBase = Elapsed; paused = true; }
            if (withChildren) foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>()) if (ps != this) ps.Pause(false);
        }
    }
}
