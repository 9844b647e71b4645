/*
 * Plays a timed love-letter dialogue between the queen and the chosen male role. Awake picks the
 * male name label, chooses one of four parallel data sets by love progress and registers a "talkN"
 * event per line. It then schedules every line at the running sum of the earlier lines' durations.
 * Each event runs CurrentPlay, which drives the label, voice, animation, camera and letter for
 * that line. A click cancels pending lines and replays the rest from the next line at once.
 * Background music is lowered to 0.4 during the talk and raised back to 1 in LoveTalkEnd.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using DG.Tweening.Core;

public class LoveLrtterShow : MonoBehaviour
{
    protected GameObject UI_Root;
    protected GameObject girlRoot;
    protected GameObject boyRoot;
    protected CustomAnimator queeAni;
    protected CustomAnimator boyAni;
    /// <summary>
    /// labelList, soundList, roleAniList, aniList, timeList and letterList are read by the same
    /// index and are filled from same-length arrays in ChooseData.
    /// </summary>
    protected List<string> labelList = new List<string>();
    protected List<string> soundList = new List<string>();
    protected List<int> aniList = new List<int>();
    protected List<float> timeList = new List<float>();
    /// <summary>
    /// true means the queen speaks that line, false means the male role does.
    /// </summary>
    protected List<bool> roleAniList = new List<bool>();
    /// <summary>
    /// true marks the line on which the letter is sent.
    /// </summary>
    protected List<bool> letterList = new List<bool>();
    protected GameObject loveTalk;
    protected UILabel talk; 
    protected string curSound = string.Empty;
    protected int speakNum = -1;
    protected P001Base curGame;
    /// <summary>
    /// Line counts of the four data sets, matching the array lengths in ChooseData; indexed by
    /// levelLove - 1.
    /// </summary>
    protected int[] talkSumNum = { 6, 12, 7, 7 };
    protected int levelLove = -1;
    protected NGUIEventDelegate clickEvent;
    protected GameObject mLetter;
    protected AudioSource audio;
    protected GameObject manNameObj;

    protected void Awake()
    {
        UI_Root = GameObject.Find("UI Root");
        curGame = GameObject.Find("PBase").GetComponent<P001Base>();
        girlRoot = WJUtils.FindGameObjectByName(gameObject, "girl");
        boyRoot = WJUtils.FindGameObjectByName(gameObject, "boy");
        queeAni = WJUtils.FindComponent<CustomAnimator>(girlRoot, "Quee");
        queeAni.gameObject.AddComponent<WithoutFloral>();
        loveTalk = WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "frame_lovetalk");
        mLetter = WJUtils.FindGameObjectByName(gameObject, "letter");
        clickEvent = WJUtils.FindComponent<NGUIEventDelegate>(UI_Root, "click");
        clickEvent.gameObject.SetActive(true);
        clickEvent.OnSingleClick += OnClickJumpTalk;
        ChooseMan();
        ChooseData();
        AddEvent();
        BeginTalk();
        // The music source is taken from a library object, and its volume is tweened to 0.4 over
        // 0.5 s for the talk.
        audio = GameObject.Find("_LBLibraryUnity_").GetComponent<AudioSource>();
        DOTween.To(() => { return audio.volume; }, (vo) => { audio.volume = vo; }, 0.4f, 0.5f);
    }
    /// <summary>
    /// 选择情书对话
    /// </summary>
    protected void ChooseData()
    {
        // Every set has one line with an empty label and sound, and that line is also the letter
        // line, lasting 5.5 s.
        levelLove = LovelrtterLeve();
        string[] str1 = { "chat_005", "chat_006", string.Empty, "chat_024", "chat_025", "chat_007" };
        string[] sou1 = { "P001:004", "P001:005", string.Empty, "P001:006", "P001:007", "P001:008" };
        bool[] bo1 = { true, true, true, false, false, true };
        // A value of -1 means a random animation 11 to 13 is picked in CurrentPlay.
        int[] in1 = { 1, -1, -1, 1, -1, -1 };
        // Seconds each line lasts. ScheduleTime sums these to place the next lines, and the last
        // value delays the ending.
        float[] fl1 = { 5.276f, 3.395f, 5.5f, 3.056f, 2.533f, 2.063f };
        bool[] bo11 = { false, false, true, false, false, false };

        string[] str2 = { "chat_008", "chat_026", "chat_009", "chat_010", "chat_011", string.Empty, "chat_027", "chat_012", "chat_028", "chat_013", "chat_029", "chat_014" };
        string[] sou2 = { "P001:009", "P001:010", "P001:011", "P001:012", "P001:013", string.Empty, "P001:014", "P001:015", "P001:016", "P001:017", "P001:018", "P001:019" };
        bool[] bo2 = { true, false, true, true, true, true, false, true, false, true, false, true };
        int[] in2 = { -1, -1, -1, 11, -1, -1, -1, -1, -1, -1, -1, -1 };
        float[] fl2 = { 1.071f, 4.336f, 1.697f, 4.075f, 3.735f, 5.5f, 6.87f, 4.597f, 6.060f, 5.270f, 4.850f, 1.830f };
        bool[] bo22 = { false, false, false, false, false, true, false, false, false, false, false, false };

        string[] str3 = { "chat_015", "chat_030", "chat_016", string.Empty, "chat_031", "chat_017", "chat_018" };
        string[] sou3 = { "P001:020", "P001:021", "P001:022", string.Empty, "P001:023", "P001:024", "P001:025" };
        bool[] bo3 = { true, false, true, true, false, true, true };
        int[] in3 = { -1, -1, -1, -1, -1, 2, 11 };
        float[] fl3 = { 4.540f, 4.150f, 1.800f, 5.5f, 2.820f, 5.708f, 3.550f };
        bool[] bo33 = { false, false, false, true, false, false, false };

        string[] str4 = { "chat_032", "chat_019", string.Empty, "chat_033", "chat_020", "chat_034", "chat_021" };
        string[] sou4 = { "P001:026", "P001:027", string.Empty, "P001:028", "P001:029", "P001:030", "P001:031" };
        bool[] bo4 = { false, true, true, false, true, false, true };
        int[] in4 = { -1, -1, -1, -1, -1, -1, 3 };
        float[] fl4 = { 4.127f, 3.600f, 5.500f, 4.57f, 4.2f, 3.39f, 4.519f };
        bool[] bo44 = { false, false, true, false, false, false, false };

        switch (levelLove)
        {
            case 1:
                labelList = ArrayToList(str1);
                soundList = ArrayToList(sou1);
                roleAniList = ArrayToList(bo1);
                aniList = ArrayToList(in1);
                timeList = ArrayToList(fl1);
                letterList = ArrayToList(bo11);
                break;
            case 2:
                labelList = ArrayToList(str2);
                soundList = ArrayToList(sou2);
                roleAniList = ArrayToList(bo2);
                aniList = ArrayToList(in2);
                timeList = ArrayToList(fl2);
                letterList = ArrayToList(bo22);
                break;
            case 3:
                labelList = ArrayToList(str3);
                soundList = ArrayToList(sou3);
                roleAniList = ArrayToList(bo3);
                aniList = ArrayToList(in3);
                timeList = ArrayToList(fl3);
                letterList = ArrayToList(bo33);
                break;
            case 4:
                labelList = ArrayToList(str4);
                soundList = ArrayToList(sou4);
                roleAniList = ArrayToList(bo4);
                aniList = ArrayToList(in4);
                timeList = ArrayToList(fl4);
                letterList = ArrayToList(bo44);
                break;
            // LovelrtterLeve returns only 1 to 4, so this case is not reached from Awake.
            default:
                break;
        }
    }
    protected void AddEvent()
    {
        for (int i = 0; i < labelList.Count; i++)
        {
            // A copy of i is captured so each closure keeps its own line index instead of the
            // final loop value.
            int num = i;
            PrefabSingleton<GameUtils>.Instance.addEvent(("talk" + num), () => 
            {                
                CurrentPlay(num);
            });
        }
    }

    protected void BeginTalk()
    {
        for (int i = 0; i < labelList.Count; i++)
        {
            int Num = i;
            float time = ScheduleTime(Num);  
            Schedule.scheduleOnce(gameObject, delegate(float a1)
            {
                PrefabSingleton<GameUtils>.Instance.invokEvent("talk" + Num);
            }, time);
        }
    }
    /// <summary>
    /// 当前播放
    /// </summary>
    /// <param name="index"></param>
    protected void CurrentPlay(int index)
    {    
        // speakNum records the last line played, so a click knows where to resume.
        speakNum = index;
        Debug.Log("CurrentPlay: " + index + " " + speakNum + " " + labelList[index]);
        // The previous line's voice is stopped before the new one starts, so voices never overlap.
        Common.StopSoundEffect(curSound);
        Common.PlaySoundEffect(soundList[index]);
        ShowLabel(labelList[index]);
        curSound = soundList[index];
        if (letterList[index])
        {
            Debug.Log("送情书");
            SendLetter();
        }
        int aniType;
        if (aniList[index] != -1)
        {
            aniType = aniList[index];
        }
        else
        {
            // Unity's integer Random.Range excludes the upper bound, so this gives 11, 12 or 13.
            aniType = Random.Range(11, 14);
        }
        CustomAnimator ani = roleAniList[index] ? queeAni : boyAni;
        // The male name tag shows only while the male role is the speaker.
        manNameObj.SetActive(ani == boyAni);
        // Values 2 to 9 are shared moves that both characters play together. Value 1 and values 11
        // and above go to the speaker alone.
        if (aniType > 1 && aniType < 10)
        {
            queeAni.PlayAnimation("show", aniType, ResetIdle);
            boyAni.PlayAnimation("show", aniType, ResetIdle);
            if (aniType == 3)
            {
                // Scheduled on UI_Root rather than this object, so PauseLoveLetter does not pause
                // it. A click still cancels it.
                Schedule.scheduleOnce(UI_Root, delegate(float a2)
                {
                    Common.PlaySoundEffect("P001:038");
                }, 3);
            }
        }
        else
        {
            if (ani == queeAni && aniType != 11)
            {
                ani.GetComponent<MouthTip>().CanSpeak = true;
            }
            // For the queen, animation 11 is replaced by 100 and her mouth stays still. Any other
            // solo animation for her turns mouth movement on.
            if (aniType == 11 && ani == queeAni)
            {
                aniType = 100;
                ani.GetComponent<MouthTip>().CanSpeak = false;
            }          
            ani.PlayAnimation("show", aniType, ResetIdle);
        }
        //镜头切换
        if (index == 0)
        {
            LoveLrtterCamera.Begin();
        }
        else if (letterList[index])
        {
            LoveLrtterCamera.TurnCamera();
        }
        else
        {
            Debug.Log("___________: " + index);
            if (roleAniList[index])
            {
                LoveLrtterCamera.PlayGirl();
            }
            else
            {
                LoveLrtterCamera.PlayBoy();
            }
            // From the last line of the set onward, the camera switches to cam_1.
            if (index >= talkSumNum[levelLove - 1] - 1)
            {
                LoveLrtterCamera.ChangeCamera(LoveLrtterCamera.cam_1);
            }
        }
        //结束
        if (index == labelList.Count - 1)
        {
            // After the last line's own duration, the click overlay is hidden and the talk ends.
            Schedule.scheduleOnce(gameObject, delegate(float a3)
            {
                clickEvent.gameObject.SetActive(false);
                LoveTalkEnd();
            }, timeList[index]);
        }
    }
    /// <summary>
    /// 点击跳过
    /// </summary>
    protected void OnClickJumpTalk(NGUIEventDelegate sender)
    {
        Debug.Log("click");
        if (mLetter.activeSelf)
        {
            mLetter.gameObject.SetActive(false);
        }
        // Both characters are put back to the idle state at once, cutting off any shared or solo
        // move.
        queeAni.PlayAnimation("show", 100);
        queeAni.Play("idle");
        boyAni.PlayAnimation("show", 100);
        boyAni.Play("idle");
        if (!Common.IsPlaySoundEffect("P001:008"))
        {
            Common.StopSoundEffect("P001:038");
        }
        // Cancels every pending line, the end schedule and the letter steps still waiting in
        // SendLetter.
        Schedule.stopAllSchedule(UI_Root);
        Schedule.stopAllSchedule(this.gameObject);
        int allNum = talkSumNum[levelLove - 1];
        if (speakNum < allNum - 1)
        {
            int startNum = speakNum + 1;
            Debug.Log("Click index: " + startNum);
            for (int i = startNum; i < allNum; i++)
            {
                int Num = i;
                float time = ScheduleTime(Num, startNum);
                Schedule.scheduleOnce(this.gameObject, delegate(float a4)
                {
                    Debug.Log("3#: " + time);
                    PrefabSingleton<GameUtils>.Instance.invokEvent("talk" + Num);
                }, time);          
            }
        }
        else
        {
            // On or past the last line, a click hides the overlay and ends right away.
            sender.gameObject.SetActive(false);
            LoveTalkEnd();
        }
    }

    protected void LoveTalkEnd()
    {
        // Restores the music volume lowered in Awake.
        DOTween.To(() => { return audio.volume; }, (vo) => { audio.volume = vo; }, 1f, 0.5f);
        curGame.LoveTalkEnd();
        Common.PlaySoundEffect("Common:012");
        Common.ShowParticles("Particles/P001/P001_Lovebubble", UI_Root, 5);
    }
    /// <summary>
    /// 送情书
    /// </summary>
    protected void SendLetter()
    {
        // Starts at scale zero. Then, after 0.5 s, it grows over 0.8 s with an OutBack ease, and
        // flutters while moving to its target over 2 s.
        mLetter.SetActive(true);
        mLetter.transform.localScale = Vector3.zero;
        Schedule.scheduleOnce(gameObject, delegate(float a6)
        {
            DOTween.To(() => { return mLetter.transform.localScale; }, (Vector3 sc) => { mLetter.transform.localScale = sc; }, Vector3.one, 0.8f)
            .SetEase(Ease.OutBack).OnComplete(() =>
            {
                mLetter.GetComponent<TweenRotation>().enabled = true;
                mLetter.transform.DOLocalMove(new Vector3(0.27f, 1.245f, 0), 2).OnComplete(() =>
                {
                    mLetter.GetComponent<TweenRotation>().enabled = false;
                }).SetId(mLetter);
            }).SetId(mLetter);
            // Counted from the 0.5 s delay, the letter shrinks 3.3 s later over 1 s and is then
            // hidden.
            Schedule.scheduleOnce(gameObject, delegate(float a7)
            {
                DOTween.To(() => { return mLetter.transform.localScale; }, (Vector3 sl) => { mLetter.transform.localScale = sl; }, Vector3.zero, 1)
                .SetEase(Ease.InBack).OnComplete(() =>
                {
                    mLetter.SetActive(false);
                }).SetId(mLetter);
            }, 3.3f);
        }, 0.5f);
    }
    /// <summary>
    /// 选择男孩
    /// </summary>
    protected void ChooseMan()
    {
        int num = 0;
        // The first child of the boy root is always used as the male role.
        boyAni = boyRoot.transform.GetChild(num).GetComponent<CustomAnimator>();
        #region 姓名文字
        string queenIndex = curGame.QueryCurrentPage();
        // Only the last character of the current page name is used as a digit.
        queenIndex = queenIndex.Substring(queenIndex.Length - 1, 1);
        int qindex = int.Parse(queenIndex);
        string manName = string.Empty;
        // Maps page digits 1, 2, 3, 4 to name numbers 4, 1, 2, 3. For example, a page ending in 2
        // gives "mrright01_000". Other digits pass through unchanged.
        switch (qindex)
        {
            case 1:
                qindex = 4;
                break;
            case 2:
                qindex = 1;
                break;
            case 3:
                qindex = 2;
                break;
            case 4:
                qindex = 3;
                break;
            default:
                break;
        }
        manName = "mrright0" + qindex + "_000";
        manNameObj = WJUtils.FindGameObjectByNameInAllChildren(loveTalk, manName);
        if (manNameObj == null)
        {
            Debug.LogError("ManName is null");
        }
        #endregion
    }

    public void PlayAni(int index)
    {
        // Both characters play the same animation and each returns to idle on its own when done.
        queeAni.PlayAnimation("show", index, (a) =>
        {
            queeAni.Play("idle");
            queeAni.PlayAnimation("show", 100);
        });
        boyAni.PlayAnimation("show", index, (a) =>
        {
            boyAni.Play("idle");
            boyAni.PlayAnimation("show", 100);
        });
    }
    /// <summary>
    /// Completion callback for CurrentPlay animations. It returns the character to idle and stops
    /// the queen's mouth.
    /// </summary>
    protected void ResetIdle(CustomAnimator cus)
    {
        cus.Play("idle");
        cus.PlayAnimation("show", 100);
        if (cus == queeAni)
        {
            cus.GetComponent<MouthTip>().CanSpeak = false;
        }
    }

    protected void ShowLabel(string name)
    {
        // An empty label hides the whole talk frame. This happens on the letter line.
        if (name == string.Empty)
        {
            loveTalk.SetActive(false);
        }
        else
        {
            loveTalk.SetActive(true);
        }
        GameObject content = WJUtils.FindGameObjectByName(loveTalk, "content");
        // All label children are hidden before the matching one is shown, so only one is visible.
        foreach (Transform child in content.transform)
        {
            if (child.gameObject != content)
            {               
                child.gameObject.SetActive(false);
            }
        }
        GameObject talkack = WJUtils.FindGameObjectByNameInAllChildren(content, name);
        if (talkack != null)
        {
            talkack.SetActive(true);
        }
    }

    /// <summary>
    /// Sums timeList from start up to but not including end, and gives 0 when end is not past
    /// start.
    /// </summary>
    protected float ScheduleTime(int end, int start = 0)
    {
        float timeTal = 0;
        if (end <= start)
        {
            return 0;
        }
        for (int i = start; i < end; i++)
        {
            timeTal += timeList[i];
        }
        return timeTal;
    }

    protected int LovelrtterLeve()
    {
        int indexMal = Singleton<GameDataPerson>.Instance.GetManIndex();
        int num = Singleton<GameProgressData>.Instance.GetMaleLoveProgress("MaleRole0"+indexMal);
        Debug.Log("This man is: " + "MaleRole0" + indexMal + " " + num);
        // Love progress decides the tier: up to 20 is set 1, up to 50 is set 2, up to 90 is set 3,
        // and above that is set 4. For example, progress 35 gives set 2.
        if (num <= 20)
        {
            return 1;
        }
        else if (num <= 50)
        {
            return 2;
        }
        else if (num <= 90)
        {
            return 3;
        }
        else
        {
            return 4;
        }
    }

    public void PauseLoveLetter(bool pause)
    {
        if (pause)
        {
            boyAni.PauseAnimation();
            queeAni.PauseAnimation();
            // Only schedules on this object pause here. The letter tweens pause by their shared
            // id.
            Schedule.pauseAllSchedule(gameObject);
            DOTween.Pause(mLetter);
            Common.PauseEffect(curSound);
        }
        else
        {
            boyAni.ResumeAnimation();
            queeAni.ResumeAnimation();
            Schedule.resumeAllAction(gameObject);
            DOTween.Play(mLetter);
            Common.ResumeEffect(curSound);
        }
        LoveLrtterCamera.PauseGame(pause);
    }

    /// <summary>
    /// Copies each element into a new list in order. The three overloads below do the same for
    /// their types.
    /// </summary>
    protected List<int> ArrayToList(int[] arr)
    {
        List<int> list = new List<int>();
        for (int i = 0; i < arr.Length; i++)
        {
            list.Add(arr[i]);
        }
        return list;
    }
    protected List<string> ArrayToList(string[] arr)
    {
        List<string> list = new List<string>();
        for (int i = 0; i < arr.Length; i++)
        {
            list.Add(arr[i]);
        }
        return list;
    }
    protected List<bool> ArrayToList(bool[] arr)
    {
        List<bool> list = new List<bool>();
        for (int i = 0; i < arr.Length; i++)
        {
            list.Add(arr[i]);
        }
        return list;
    }
    protected List<float> ArrayToList(float[] arr)
    {
        List<float> list = new List<float>();
        for (int i = 0; i < arr.Length; i++)
        {
            list.Add(arr[i]);
        }
        return list;
    }
}
