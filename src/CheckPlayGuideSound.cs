/*
 * Collects once, on Awake, the keys of every SoundTemplate whose key contains P016, then lets
 * callers ask whether any of those sounds is currently playing through Common.IsPlaySoundEffect.
 */
using System.Collections.Generic;
using UnityEngine;

public class CheckPlayGuideSound : MonoBehaviour
{
    protected List<string> mGuideSoundList = new List<string>();
    protected List<SoundTemplate> mSoundList = new List<SoundTemplate>();

    private void Awake()
    {
        mSoundList = SoundTemplate.Lis();
        foreach (SoundTemplate item in mSoundList)
        {
            if(item.key.Contains("P016"))
            {
                mGuideSoundList.Add(item.key);
            }
        }
        Debug.Log("<color=yellow>  mGuideSoundList.Count </color> " + mGuideSoundList.Count);
    }

    public bool IsPlayGuideSound()
    {
        bool result = false;
        // Stops at the first key reported as playing, and an empty list returns false.
        foreach (var item in mGuideSoundList)
        {
            if(Common.IsPlaySoundEffect(item))
            {
                result = true;
                break;
            }
        }

        return result;
    }
}
