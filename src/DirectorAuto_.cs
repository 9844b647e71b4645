/*
 * Runs the automatic dance mode on top of DirectorBase_. startDance loads the XML and outfits for
 * one video index, resets, places the team at Origin, and 0.2 s later starts the team's entrance
 * with StartShow as its callback. autoDance adds a step handler that plays the particle for any
 * saved entry whose time matches the current step. dance passes the index to
 * AnimationManager.PlayDance and picks a camera clip. pauseDance pauses or resumes the schedule,
 * camera, team, particles and sound together.
 */
using System.Collections.Generic;
using UnityEngine;

public class DirectorAuto_ : DirectorBase_
{
    protected int animatorIndex;

    protected string curSoundEffect;

    //启动粒子位置
    protected GameObject beginParticlePos01;
    protected GameObject beginParticlePos02;

    protected int chooseIndex = 1;

    protected override void Start()
    {
        base.Start();

        GameObject particle = GameObject.Find("Art/BeginParticlePos");
        beginParticlePos01 = WJUtils.FindGameObjectByName(particle, "pos01");
        beginParticlePos02 = WJUtils.FindGameObjectByName(particle, "pos02");
    }

    public override void autoDance()
    {
        base.autoDance();

        schedule.step += (float time) =>
        {
            foreach (var xmlType in roleXML.savedType.typeList)
            {
                // The danced flag makes each saved entry fire once, even when several steps fall
                // within the floatEquals tolerance of its time.
                if (GameUtils.floatEquals(xmlType.time, time) && xmlType.danced == false)
                {
                    xmlType.danced = true;
                    Debug.Log("auto mode" + xmlType.location + " " + time);
                    playParticle(xmlType.location);
                }
            }
        };

        PrefabSingleton<GameUtils>.Instance.invokEvent("ShowPause");
    }

    public override void dance(int index, bool reset = true)
    {
        // When the team finishes, Reset runs, and PrincessCompleteDance follows 0.001 s later.
        mRole.PlayDance(index, () =>
       {
           Reset();

           Schedule.scheduleOnce(gameObject, (float arg) =>
           {
               PrincessCompleteDance();
           }, 0.001f);
       });

        // Index 12 gets Princess_Strong and 13 gets Princess_Happy. PlayDance shifts these to 13
        // and 14, the ThirdTypePlay range.
        if (index > 11 && index < 14)
        {
            int num = (index == 12) ? (int)CameraAnimation.Princess_Strong : (int)CameraAnimation.Princess_Happy;
            camManager.Play(num);
        }
        else if (index > 4 && index < 12 && AnimationManager.curState == AnimationManager.TeamType.Formation1)
        {
            camManager.Play((int)CameraAnimation.OneFormation);
        }
    }

    /// <summary>
    /// 开始舞蹈
    /// </summary>
    /// <param name="index"></param>
    public override void startDance(List<int> temp, int video)
    {
        Debug.Log("videoIndex+++" + video);
        animatorIndex = video;

        var fileName = GameProgressData.VideoName + animatorIndex;

        var danceFile = GameProgressData.DressName + animatorIndex;

        //加载XML
        if (roleXML.LoadXML(fileName) == null)
        {
            // Without XML the outfits and hair are not loaded, but the music, reset and entrance
            // still run.
            Debug.LogError("No XML files");
        }
        else
        {
            //加载衣服
            mRole.LoadDress(danceFile);

            //加载新的衣服
            mRole.LoadDiffenertDree();

            //加载专属头发
            mRole.mFirstRole.LoadSaveHair("HairTexture" + video);
        }

        //播放背景音乐
        WJSound2D.PlayBackgroundMusic();

        Reset();

        //切换到初始队形
        mRole.SetTeamPosition(1);

        Schedule.scheduleOnce(gameObject, (float time) =>
        {
            mRole.TeamShowInAnimation(StartShow);
        }, 0.2f);
    }

    public void pauseDance(bool pause)
    {
        // Unity's bool conversion is false for a null or destroyed schedule object.
        if (schedule)
        {
            schedule.pause = pause;
        }

        camManager.PauseAnimation(pause);

        if (pause)
        {
            mRole.PauseAllAnimation(true);

            foreach (var key in particleDic.Keys)
            {
                foreach (var obj in particleDic[key])
                {
                    // Only the first ParticleSystem found under each stored object is paused.
                    if (obj.transform.GetComponentInChildren<ParticleSystem>())
                    {
                        obj.transform.GetComponentInChildren<ParticleSystem>().Pause();
                    }
                }
            }
            //音效停止
            Common.StopSoundEffect(lastSoundKey);
        }
        else
        {
            mRole.PauseAllAnimation(false);
            // On resume the particles are not unpaused; StopParticle and then PlayParticle are
            // called instead.
            StopParticle();
            PlayParticle();
        }
    }
}
