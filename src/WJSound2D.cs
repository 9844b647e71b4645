/*
 * PlayBackgroundMusic, PauseBackgroundMusic and PlayEffect create the player on first use through
 * Instance; the effect stop, pause and query calls do nothing until it exists. Each effect is an
 * Effect record in mEffects with its own AudioSource on the player's object, and it leaves the
 * list either through Stop, which destroys the source without calling OnFinish, or through Update
 * once its source has stopped, which then calls OnFinish.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The maker's 2D sound player, kept across scenes: one AudioSource for the background music and
/// one per playing effect. Clips load from Resources "Audio/", or from the language's folder under
/// it. Mute is kept in PlayerPrefs and silences every source.
/// </summary>
public class WJSound2D : MonoBehaviour
{
    const string MUTE_KEY = "WJSound2D_Mute";

    /// <summary>
    /// StartTime is Time.time plus the delay; Paused marks an effect paused through PauseEffect, so
    /// Update does not take its silent source for a finished one.
    /// </summary>
    class Effect
    {
        public int Id;
        public string Key;
        public AudioSource Source;
        public float StartTime;
        public bool Paused;
        public ED_Void OnFinish;
    }

    static WJSound2D sInstance;
    /// <summary>
    /// Pre-incremented in PlayEffect, so ids start at 1 and are not handed out twice.
    /// </summary>
    static int sNextId = 0;

    AudioSource mMusic;
    string mMusicName;
    bool mMusicPaused;
    readonly List<Effect> mEffects = new List<Effect>();

    static WJSound2D Instance
    {
        get
        {
            if (sInstance == null)
            {
                GameObject go = new GameObject("WJSound2D");
                DontDestroyOnLoad(go);
                sInstance = go.AddComponent<WJSound2D>();
                sInstance.mMusic = go.AddComponent<AudioSource>();
                sInstance.mMusic.loop = true;
                // A new player takes the saved mute state, so a mute set before any sound played
                // still applies.
                sInstance.mMusic.mute = Mute;
            }
            return sInstance;
        }
    }

    public static bool Mute
    {
        get { return PlayerPrefs.GetInt(MUTE_KEY, 0) == 1; }
        set
        {
            PlayerPrefs.SetInt(MUTE_KEY, value ? 1 : 0);
            PlayerPrefs.Save();
            // With no player yet, only the saved value changes; Instance reads it when the player
            // is made.
            if (sInstance != null)
            {
                sInstance.mMusic.mute = value;
                foreach (Effect e in sInstance.mEffects)
                    e.Source.mute = value;
            }
        }
    }

    static AudioClip LoadClip(string name)
    {
        AudioClip clip = Resources.Load<AudioClip>("Audio/" + name);
        // The root Audio folder wins; the language folder is tried only when no clip is there, and
        // the result can still be null.
        if (clip == null)
            clip = Resources.Load<AudioClip>((GameUtils.IsChinese() ? "Audio/Chinese/" : "Audio/English/") + name);
        return clip;
    }

    /// <summary>Starts the named music, keeps it if it already plays; with no name, resumes the last one.</summary>
    public static void PlayBackgroundMusic(string name = null)
    {
        WJSound2D s = Instance;
        // A different name loads and restarts; the same name or no name keeps the current clip,
        // resuming it if paused or restarting it only once it has stopped.
        if (name != null && name != s.mMusicName)
        {
            s.mMusicName = name;
            s.mMusic.clip = LoadClip(name);
            s.mMusic.Play();
        }
        else if (s.mMusicPaused)
        {
            s.mMusic.UnPause();
        }
        else if (!s.mMusic.isPlaying)
        {
            s.mMusic.Play();
        }
        s.mMusicPaused = false;
    }

    public static void PauseBackgroundMusic()
    {
        WJSound2D s = Instance;
        s.mMusic.Pause();
        s.mMusicPaused = true;
    }

    /// <summary>Plays clipName under key after delay; returns the effect's id.</summary>
    public static int PlayEffect(string key, string clipName, float delay, bool loop, float volume, ED_Void onFinish)
    {
        WJSound2D s = Instance;
        Effect e = new Effect();
        e.Id = ++sNextId;
        e.Key = key;
        // Update ignores the effect until this time, so it is not dropped during its delay.
        e.StartTime = Time.time + delay;
        e.OnFinish = onFinish;
        e.Source = s.gameObject.AddComponent<AudioSource>();
        e.Source.clip = LoadClip(clipName);
        e.Source.loop = loop;
        e.Source.volume = volume;
        e.Source.mute = Mute;
        e.Source.PlayDelayed(delay);
        s.mEffects.Add(e);
        return e.Id;
    }

    public static bool IsEffectPlaying(string key)
    {
        // True from PlayEffect until the effect is stopped or dropped by Update, paused ones
        // included.
        return sInstance != null && sInstance.mEffects.Exists(e => e.Key == key);
    }

    public static void StopEffect(string key)
    {
        if (sInstance != null)
            sInstance.Stop(e => e.Key == key);
    }

    public static void StopEffect(int id)
    {
        if (sInstance != null)
            sInstance.Stop(e => e.Id == id);
    }

    public static void StopAllEffect()
    {
        if (sInstance != null)
            sInstance.Stop(e => true);
    }

    public static void PauseEffect(string key, bool pause)
    {
        if (sInstance == null)
            return;
        foreach (Effect e in sInstance.mEffects)
        {
            if (e.Key != key || e.Paused == pause)
                continue;
            e.Paused = pause;
            if (pause)
                e.Source.Pause();
            else
                e.Source.UnPause();
        }
    }

    void Stop(System.Predicate<Effect> match)
    {
        // Sources are stopped and destroyed first, then their records are removed with the same
        // match; OnFinish is not called here.
        foreach (Effect e in mEffects.FindAll(match))
        {
            e.Source.Stop();
            Destroy(e.Source);
        }
        mEffects.RemoveAll(match);
    }

    /// <summary>Drops the effects that have finished and calls their OnFinish.</summary>
    void Update()
    {
        // A looping source keeps playing, so looping effects leave only through Stop.
        List<Effect> finished = mEffects.FindAll(e => !e.Paused && Time.time >= e.StartTime && !e.Source.isPlaying);
        foreach (Effect e in finished)
        {
            // The record goes before OnFinish runs, and the loop walks the separate finished list,
            // so a callback may start or stop effects without disturbing this loop.
            mEffects.Remove(e);
            Destroy(e.Source);
            if (e.OnFinish != null)
                e.OnFinish();
        }
    }
}
