/*
 * Shows a popup that displays one talk line chosen by scene index, plays the matching voice clip
 * and waits for a tap on its event mask. ShowDialog builds it under "UI Root" and stores the game,
 * callback and scene index, and SuperStart then picks the talk child and sound. A tap either hides
 * the dialog and notifies both the callback and the game, or, when CanGotoNextScene is false, only
 * fires the callback so ChangeText can swap the line in place. On a first run of the main scene, a
 * five-second timer fires the callback if no tap comes first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ConversationDialog : PopupBoxBase
{
    [HideInInspector]
    public PMiniGame curGame;
    [HideInInspector]
    public ED_Void_I clickCallback;
    protected GameObject mTalks;
    /// <summary>
    /// Set by the first accepted tap so later taps are ignored; ChangeText clears it so one more
    /// tap is accepted.
    /// </summary>
    protected bool Clicked;
    /// <summary>
    /// Stays false until the show animation finishes, so taps during the popup animation do nothing
    /// beyond stopping the mouth.
    /// </summary>
    protected bool mCanClick;
    protected GameObject queeRole;
    protected Dictionary<string, List<string>> mOverStringDic;
    protected int mSceneIndex;
    /// <summary>
    /// When true, a tap hides the dialog; when false, a tap only fires the callback and the dialog
    /// stays open.
    /// </summary>
    public bool CanGotoNextScene = true;
    /// <summary>
    /// Chosen once in SuperStart and added into both the talk name and the sound key, so the text
    /// and the voice use the same variant.
    /// </summary>
    protected int randomIndex;

    public static ConversationDialog ShowDialog(PMiniGame cur, ED_Void_I callback, int sceneIndex, ED_Void_I OnShowed = null, bool canGotoNextScene = true)
    {
        GameObject obj = GameObject.Find("UI Root");
        obj = WJUtils.InstantiatePrefab("UI/Base/Prefabs/ConversationDialog", obj);
        ConversationDialog component = obj.GetComponent<ConversationDialog>();
        component.curGame = cur;
        component.clickCallback = callback;
        component.CanGotoNextScene = canGotoNextScene;
        component.mSceneIndex = sceneIndex;
        component.haveSound = false;
        component.Show(delegate{
            if (OnShowed != null)
            {
                OnShowed(1);
            }
            // The mask and clicks are enabled only inside the show callback, after the popup
            // animation has completed.
            component.mEventMask.gameObject.SetActive(true);
            component.mCanClick = true;
        }, PopupBoxBase.PopupMode.ScaleOutbackWithAlpha);
        return component;
    }

    #region PopupBoxBase Functions
    protected override void SuperStart()
    {
        base.SuperStart();
        // The mask is inactive until ShowDialog's show callback turns it on, so this handler
        // cannot fire earlier.
        mEventMask.gameObject.AddComponent<NGUIEventDelegate>().OnTouchBegin += new NGUIEventDelegate.EventParams(this.OnMaskClick);
        this.InitOverString();
        this.mTalks = WJUtils.FindGameObjectByNameInAllChildren(base.gameObject, "Talks");
        this.queeRole = WJUtils.FindGameObjectByNameInAllChildren(base.gameObject, "Quee");
        if (this.queeRole.GetComponent<HandFloral>() == null)
        {
            this.queeRole.AddComponent<HandFloral>();
        }
        this.randomIndex = WJUtils.RandomInt(2);
        // The mouth starts moving here; PauseMouthAnimation stops it after the clip length, and
        // any tap stops it at once.
        this.queeRole.GetComponent<MouthTip>().CanSpeak = true;
        this.ShowText(this.mSceneIndex);
        this.PlaySound(this.mSceneIndex);
        if (Singleton<GameProgressData>.Instance.IsFirstRunMainScene())
        {
            Invoke("FirstEnter", 5F);
        }
    }
    #endregion
    #region Set String
    protected void InitOverString()
    {
    }

    /// <summary>
    /// Forces CanGotoNextScene to false, so the next tap again fires only the callback instead of
    /// hiding.
    /// </summary>
    public void ChangeText(int sceneNum)
    {
        Clicked = false;
        this.CanGotoNextScene = false;
        this.ShowText(sceneNum);
    }

    /// <summary>
    /// Hides every child of Talks and activates only the named one; a first run always uses
    /// talk_008. Example: sceneNum 1 and randomIndex 0 give 10 + 2 + 0 = 12, so "talk_012".
    /// </summary>
    protected void ShowText(int sceneNum)
    {
        if (Singleton<GameProgressData>.Instance.IsFirstRunMainScene())
        {
            string sceneTalk = "talk_008";
            for (int i = 0; i < mTalks.transform.childCount; i++)
            {
                mTalks.transform.GetChild(i).gameObject.SetActive(false);
            }
            WJUtils.FindGameObjectByName(mTalks, sceneTalk).SetActive(true);
        }
        else
        {
            string sceneTalk = "talk_0" + (10 + sceneNum * 2 + randomIndex);
            for (int i = 0; i < this.mTalks.transform.childCount; i++)
            {
                this.mTalks.transform.GetChild(i).gameObject.SetActive(false);
            }
            WJUtils.FindGameObjectByName(mTalks, sceneTalk).SetActive(true);
        }

    }
    #endregion

    public void OnButtonClick()
    {
    }

    #region the mask call
    protected void OnMaskClick(NGUIEventDelegate sender)
    {
        queeRole.GetComponent<MouthTip>().CanSpeak = false;
        if (this.mCanClick)
        {
            // Cancelling the timer stops FirstEnter from firing the callback a second time after
            // the tap has already done so.
            CancelInvoke("FirstEnter");
            if (this.Clicked)
            {
                return;
            }
            this.Clicked = true;
            if (this.CanGotoNextScene)
            {
                // Runs after the hide: it plays the click sound, then the callback, then the
                // game's handler, which is skipped on a first run.
                Hide(delegate
                {
                    Common.PlaySoundEffect("Common:002");
                    if (clickCallback != null)
                    {
                        clickCallback.Invoke(1);
                    }
                    if (!Singleton<GameProgressData>.Instance.IsFirstRunMainScene())
                    {
                        this.curGame.OnClickConversationMask();
                    }
                }, true);
            }
            else
            {
                if (clickCallback != null)
                {
                    clickCallback.Invoke(1);
                }
            }
        }
    }
    /// <summary>
    /// Acts only in the stay-open mode and simulates a tap with a null sender, so the mCanClick and
    /// Clicked checks still apply.
    /// </summary>
    public void OnTimeUpMaskClick()
    {
        if (!CanGotoNextScene)
        {
            OnMaskClick(null);
        }
    }

    /// <summary>
    /// The sound key uses sceneNum + 1, so it runs two ahead of the talk number. Example: sceneNum
    /// 1 and randomIndex 0 give 10 + 4 + 0 = 14, so "P016:014" while the text is talk_012. A first
    /// run plays no effect here and only times the mouth with the "P000:008" clip.
    /// </summary>
    protected void PlaySound(int sceneNum)
    {
        string path;
        path = "P016:0" + (10 + (sceneNum + 1) * 2 + randomIndex);

        if (!Singleton<GameProgressData>.Instance.IsFirstRunMainScene())
        {
            PauseMouthAnimation(path);
            Common.PlaySoundEffect(path);
        }
        else
        {
            // 教学模式 帮助音效
            PauseMouthAnimation("P000:008");
        }

    }

    /// <summary>
    /// Fires the callback with 1 as if the dialog had been tapped, but it does not hide the dialog.
    /// </summary>
    protected void FirstEnter()
    {
        CancelInvoke("FirstEnter");
        this.clickCallback(1);
    }
    #endregion

    /// <summary>
    /// 暂停公主的口型动画
    /// </summary>
    protected void PauseMouthAnimation(string path)
    {
        AudioClip curAudio = null;
        if (GameUtils.IsChinese())
        {
            // The template maps the sound key to a clip name, which is loaded from the Chinese or
            // English folder.
            path = "Audio/Chinese/" + SoundTemplate.Tem(path).Name;
        }
        else
        {
            path = "Audio/English/" + SoundTemplate.Tem(path).Name;
        }

        curAudio = Resources.Load<AudioClip>(path);

        // The clip is loaded only to read its length; if it fails to load, nothing is scheduled
        // and the mouth keeps moving until a tap.
        if (curAudio != null)
        {
            float playTime = curAudio.length;
            Schedule.scheduleOnce(gameObject, delegate (float f)
            {
                queeRole.GetComponentInChildren<MouthTip>().CanSpeak = false;
            }, playTime);
        }
    }
}
