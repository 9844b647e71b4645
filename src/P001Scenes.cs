/*
 * A mini-game page that, on awake, finds the ChooseCompetition panel and three role objects under
 * "Art". Play(num) highlights one role: its two animators play "show" and its landlight particle
 * starts, while the lights of the other roles are switched off. SelectedP001scene maps a button
 * index to a scene name before loading it. The Next button hands control to ChooseCompetition.
 * Shared state lives in the static fields, which ResetP001Scenes clears apart from gotoNum.
 */
using UnityEngine;

using System.Collections.Generic;


public class P001Scenes :PMiniGame
{
    public static int speakLabelNum;
    public static int gotoNum;
    public static int gameIndex;

    protected ChooseCompetition mChooseCompetition;
    protected GameObject Art_Root;
    protected List<GameObject> roleList = new List<GameObject>();

    protected override PageNumber GetPageNum()
    {
        return PageNumber.P001;
    }

    protected override void SuperAwake()
    {
        base.SuperAwake();
        Debug.Log("PPFF P001Awake");
        AutoInitRightTopButton();
        GameObject UIRoot = GameObject.Find("UI Root");
        mChooseCompetition = WJUtils.FindComponent<ChooseCompetition>(UIRoot, "ChooseCompetition");
        Art_Root = GameObject.Find("Art");

        // Adds "Role_01" to "Role_03" in order, so roleList[0] is Role_01 and Play can index it
        // with num-1.
        for (int i = 1; i < 4; i++)
        {
            GameObject Role = WJUtils.FindGameObjectByNameInAllChildren(Art_Root, "Role_0" + i);
            roleList.Add(Role);
        }
    }

    protected override void OnLoaded()
    {
        base.OnLoaded();
        Common.PlaySoundEffect("P001:034");
    }

    /// <summary>
    /// 1.因为需要人物循环的方式，该选择界面开始和结束资源不一致，程序用一个相近的的场景实现，但是界面按钮的index不一致（需要人物对应）。
    /// </summary>
    /// <param name="num">Number.</param>
    public void SelectedP001scene(int num)
    {
        // The button order is shifted against the scene order: 1→2, 2→3, 3→4 and 4→1. Any other
        // value passes through unchanged, so num=4 loads "P001_01".
        switch (num)
        {
            case 1:
                num = 2;
                break;
            case 2:
                num = 3;
                break;
            case 3:
                num = 4;
                break;
            case 4:
                num = 1;
                break;
            default:
                break;
        }
        GotoScene("P001_0" + num, "LoadingScene");
    }

    public static void ResetP001Scenes()
    {
        isLock = false;
        speakLabelNum = 0;
        gameIndex = 0;
    }

    protected override void OnClickNextBtn()
    {
        mChooseCompetition.SetBoxCollider(false);
        mChooseCompetition.GoToScene();
    }

    public static bool isLock = false;

    public void Play(int num){
        Debug.Log("&&&&: "+num);
       
        // num is 1-based and must be 1 to 3, or the list index is out of range.
        var root = roleList[num-1];
        var role1 = WJUtils.FindComponent<CustomAnimator>(root, "Quee");
        var role2 = WJUtils.FindComponent<CustomAnimator>(root, "Quee (1)");
        int randomNum = Random.Range(1,4);
        var  p1 = role1;
        var p2  = role2;
        // Each animator plays "show" a random 1 to 3 times (the int Range excludes 4), then the
        // completion callback replays it 100 times.
        p1.PlayAnimation("show", Random.Range(1,4), delegate (CustomAnimator a) {
            p1.PlayAnimation("show", 100);
        });
        p2.PlayAnimation("show", Random.Range(1, 4), delegate (CustomAnimator a) {
            p2.PlayAnimation("show", 100);
        });

        GameObject light = WJUtils.FindGameObjectByName(root, "P026_landlight");
        light.SetActive(true);
        light.GetComponent<ParticleSystem>().Play();

        // Turns off the light of every other role, so only the selected role stays lit.
        for (int i = 0; i < roleList.Count; i++) {
            if (root != roleList[i]) {
                GameObject role = roleList[i];
                GameObject ligh = WJUtils.FindGameObjectByName(role, "P026_landlight");
                ligh.SetActive(false);
            }
        }
    }
}
