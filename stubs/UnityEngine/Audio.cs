// Stand-in for Unity's audio (AudioSource, AudioClip, AudioListener): sounds "play" for their clip's length of game time; nothing is heard.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        // Blank clips (the sounds are not shipped) last one second.
        public float length { get; set; } = 1f;
    }

    public static class AudioListener
    {
        static AudioListener() { PlayerLoop.Resetting += () => { volume = 1f; }; }
        public static float volume { get; set; } = 1f;
    }

    public class AudioSource : Behaviour
    {
        float startTime, pausedAt = -1f;
        bool playing;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }

        // A clip that does not loop ends after its length of game time.
        public bool isPlaying
        {
            get
            {
                if (!playing || pausedAt >= 0f || clip == null) return false;
                if (!loop && time >= clip.length) playing = false;
                return playing;
            }
        }

        public float time
        {
            get
            {
                if (clip == null || !playing) return 0f;
                float t = Mathf.Max(0f, (pausedAt >= 0f ? pausedAt : Time.time) - startTime);
                return loop && clip.length > 0f ? t % clip.length : t;
            }
        }

        public void Play() { PlayDelayed(0f); }
        // Playing (isPlaying) from now, heard after the delay.
        public void PlayDelayed(float delay) { playing = true; pausedAt = -1f; startTime = Time.time + delay; }
        public void Stop() { playing = false; pausedAt = -1f; }
        public void Pause() { if (playing && pausedAt < 0f) pausedAt = Time.time; }
        public void UnPause() { if (pausedAt >= 0f) { startTime += Time.time - pausedAt; pausedAt = -1f; } }
    }
}
