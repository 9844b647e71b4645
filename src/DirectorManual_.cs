/*
 * Manual-mode director: it plays the saved order of dances, moves the scene cameras according to
 * each dance index, and records every particle with its schedule time. startDance replaces the
 * order and places the team, then the team's show-in animation calls StartShow, and StartShow's
 * "autoDance" event drives the base sequence. Halfway through the order it captures a cropped
 * screenshot. saveData stores the recording slot (XML, dress, time, scene page, hair texture)
 * under GameProgressData.VideoIndex and then increments it. Because every capture and save is
 * named by the current VideoIndex, captures for a slot must happen before saveData.
 */
using UnityEngine;
using System.Collections.Generic;

public class DirectorManual_ : DirectorBase_
{
    /// <summary>
    /// When set, startDance stops this sound key before restarting.
    /// </summary>
    protected string curSoundEffect;
    [HideInInspector]
    public bool haveSave = false;
    protected P001Base p001base;

    protected override void Start()
    {
        base.Start();
        p001base = GameObject.Find("PBase").GetComponent<P001Base>();
    }

    public override void dance(int index, bool reset = true)
    {
        // reset true plays a single dance that just returns to idle through DesignCall; false
        // chains the dance into the show sequence.
        if (reset)
        {
            mRole.PlayDance(index, DesignCall);
        }
        else
        {

            mRole.PlayDance(index, () =>
            {
                Reset();
                // The tiny delay runs PrincessCompleteDance on a later Schedule tick instead of
                // inside the animation's finish callback.
                Schedule.scheduleOnce(this.gameObject, (float a) =>
                {
                    PrincessCompleteDance();
                }, 0.001f);
            });
            // Dances 12 and 13 switch to cameras 4 (Princess_Strong) and 5 (Princess_Happy).
            // Dances 5 to 11 switch to camera 3 (OneFormation), but only while the team is in
            // Formation1. Any other index leaves the camera unchanged.
            if (index > 11 && index < 14)
            {
                int camIndex = index == 12 ? 4 : 5;
                camManager.Play(camIndex);

            }
            else if (index > 4 && index < 12)
            {
                if (AnimationManager.curState == AnimationManager.TeamType.Formation1)
                {
                    camManager.Play(3);
                }
            }
        }
    }

    public override void startDance(List<int> temp, int video)
    {
        if(curSoundEffect != null)
        {
            Common.StopSoundEffect(curSoundEffect);
        }

        // Replaces the order that autoDance and PrincessCompleteDance read.
        roleXML.savedType.orderList = temp;
        Reset();
        mRole.SetTeamPosition(1);
        // After 0.2 s the team's show-in animation plays, and its end calls StartShow.
        Schedule.scheduleOnce(this.gameObject, (float a) =>
        {
            mRole.TeamShowInAnimation(StartShow);
        }, 0.2f);
    }


    public override void playParticle(string name)
    {
        base.playParticle(name);
        // Records the particle with the current schedule time; schedule is created in autoDance,
        // so this expects a dance in progress.
        roleXML.savedType.typeList.Add(new SavedType.InnerType(schedule.time, name));
    }

    public void saveData()
    {
        // Every key for this slot ends in the current index; for example, index 2 writes
        // VideoTime2, SceneNum2 and HairTexture2.
        int index = GameProgressData.VideoIndex;
        string videoName = GameProgressData.VideoName + index;
        string dressName = GameProgressData.DressName + index;

        PlayerPrefs.SetFloat("VideoTime" + index, GetSystemTimeToHours(WJUtils.GetSystemYMDHMS()));
        roleXML.SaveXML(videoName);
        mRole.SaveDress(dressName);
        PlayerPrefs.SetInt(GameProgressData.PhotoData + index, 1);
        string pageNumInfo = p001base.QueryCurrentPage();

        // Keeps only the page name's last character as the scene number.
        pageNumInfo = pageNumInfo.Substring(pageNumInfo.Length - 1, 1);
        PlayerPrefs.SetString("SceneNum" + index, pageNumInfo);
        Texture2D hairSave = mRole.mFirstRole.GetSaveHairTex();
        if (hairSave != null)
        {
            GameUtils.SaveTextureToPersistent(hairSave, "HairTexture" + index);
        }

        index++;
        GameProgressData.VideoIndex = index;
        Debug.Log("## currentStored index : " + (index - 1) + "next will be" + index);
    }



    public float getAnimationDuration(int index)
    {
        // An index of 15 or more fails the assert and returns 0.
        if (GameUtils.ASSERT(index < 15, "Out of list time 0")==false)
        {
            return 0;
        }
        return mRole.GetAnimationDuration(index, AnimationManager.TeamType.Formation1);
    }

    protected override void PrincessCompleteDance()
    {

        // princessDanceIndex still holds the finished dance's position here, because the base
        // increment runs later. With 7 dances, Count/2 is 3, so the capture follows the fourth
        // dance.
        if (videoIndex == -1 && princessDanceIndex == roleXML.savedType.orderList.Count / 2)
        {
            int index = GameProgressData.VideoIndex;
            string saveName = GameProgressData.VideoName + index;
            haveSave = true;
            Texture2D pic;
            float _height = Screen.height;
            // The crop is a centred strip height×0.9347826 wide; at 1920×1080 it is 1009 pixels
            // wide and starts at x 455.
            float _width = _height * 0.9347826f;
            pic = Screenshot.CaptureScreen(camManager.curCam.GetComponent<Camera>(), false);
            pic = Screenshot.ClipCaptureScreenTexture((int)(Screen.width * 0.5f - _width * 0.5f), 0, (int)_width, Screen.height);

            if (GameUtils.SaveTextureToPersistent(pic, saveName))
            {
                Debug.Log(saveName + "  Saved Successfully:" + Application.persistentDataPath);
            }

        }
        // After the second and sixth dances the team type changes first, and the next dance starts
        // only in that change's callback.
        if (princessDanceIndex == 1 || princessDanceIndex == 5)
        {
            mRole.ChangeTeamType(() =>
            {
                base.PrincessCompleteDance();
            });
        }
        else
        {
            base.PrincessCompleteDance();
        }

    }

    public void SaveShoot()
    {
        StartCoroutine(SavePhoto());

    }

    private IEnumerator<GameObject> SavePhoto()
    {
        // Waits one frame before capturing, and saves under the same name as the mid-dance
        // capture.
        yield return null;
        int index = GameProgressData.VideoIndex;
        string saveName = GameProgressData.VideoName + index;
        float _height = Screen.height;
        float _width = _height * 0.9347826f;
        Texture2D captureTex = Screenshot.CaptureScreen(camManager.curCam.GetComponent<Camera>(), false);

        captureTex = Screenshot.ClipCaptureScreenTexture((int)(Screen.width * 0.5f - _width * 0.5f), 0, (int)_width, Screen.height);

        if (GameUtils.SaveTextureToPersistent(captureTex, saveName))
        {
            Debug.Log("Saved Successfully:" + Application.persistentDataPath);
        }
    }
    protected void DesignCall()
    {
        mRole.ResetIdle();
    }

    protected float GetSystemTimeToHours(string time)
    {
        float year = float.Parse(time.Substring(0, 4));
        float month = float.Parse(time.Substring(4, 2));
        float day = float.Parse(time.Substring(6, 2));
        float h = float.Parse(time.Substring(8, 2));
        float m = float.Parse(time.Substring(10, 2));

        // Counts minutes despite its name, taking months as 30 days and years as 365 from 2018;
        // one hour later adds 60 and one day later adds 1440. The string must begin with the
        // digits yyyyMMddHHmm.
        return (year - 2018) * 365 * 24 * 60 + month * 30 * 24 * 60 + day * 24 * 60 + h * 60 + m;
    }

    public void PauseDance(bool pause)
    {
        if (schedule)
        {
            schedule.pause = pause;
        }
        camManager.PauseAnimation(pause);
        if (pause)
        {
            mRole.PauseAllAnimation(true);
            StopParticle();
        }
        else
        {
            // Pausing stopped the particles rather than pausing them, so resuming stops them and
            // plays them again.
            mRole.PauseAllAnimation(false);
            StopParticle();
            PlayParticle();
        }
    }
}
