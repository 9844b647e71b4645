/*
 * Runs the competition picker: three DragObject entries are found by name, locked or unlocked from
 * saved stars and ranking, and then made clickable. A click reads the entry's name for rank, star
 * cost and index, and starts the matching preview in P001Scenes. It flags the choice as locked or
 * unlocked and sets the dialogue number. After 2.5 seconds GoToScene moves on to the scene of the
 * chosen male role. HideSelf and ShowSelf are the public fade-and-move pair for this panel.
 */
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;

public class ChooseCompetition : MonoBehaviour
{

    protected DragObject mCompetition_01;
    protected DragObject mCompetition_02;
    protected DragObject mCompetition_03;
    public int number;
    protected SpeakWindow speakWindow;
    protected int StarNum = 0;
    protected int ranking = 0;
    protected string curGoToName;
    protected GameObject roleInfo;
    protected FingerTip mFingerTip;

    public event ED_Void StartPreciew;

    protected P001Scenes curGame;

    void Start()
    {
        GameObject UI_Root = GameObject.Find("UI Root");
        GameObject Art_Root = GameObject.Find("Art");
        curGame = GameObject.Find("PBase").GetComponent<P001Scenes>();
        mFingerTip = WJUtils.FindComponent<FingerTip>(gameObject, "finger");

        // If the all-content purchase is owned, the heart count is saved as 10000 before it is
        // read, so every star requirement below is met.
        if (WJUtils.IsInAppPurchased(StoreTemplate.Tem(new object[] { "GetAll" }).IapId, null))
        {
            Singleton<GameProgressData>.Instance.SaveCollectHeart(10000);
        }
        StarNum = Singleton<GameProgressData>.Instance.GetCollectHeart();
        ranking = Singleton<GameProgressData>.Instance.GetRanking();
        GameObject content = WJUtils.FindGameObjectByName(gameObject, "content");
        mCompetition_01 = WJUtils.FindComponent<DragObject>(content, "competition_200_2_1");
        mCompetition_02 = WJUtils.FindComponent<DragObject>(content, "competition_50_3_2");
        mCompetition_03 = WJUtils.FindComponent<DragObject>(content, "competition_10_4_3");
        // Colliders stay off until MoveIn, so clicks are ignored while the lock state is still
        // being set up.
        mCompetition_01.GetComponent<BoxCollider>().enabled = false;
        mCompetition_02.GetComponent<BoxCollider>().enabled = false;
        mCompetition_03.GetComponent<BoxCollider>().enabled = false;
        roleInfo = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "roleInfo");
        InitRoleInfo();
        InitLock();
        MoveIn();
    }

    protected void InitRoleInfo()
    {
    }

    protected void MoveIn()
    {
        if (Singleton<GameProgressData>.Instance.IsFirstRunMainScene())
        {
            mFingerTip.EnableTip = true;
        }
        SetBoxCollider(true);
        mCompetition_01.OnClick += OnClickChooseCompetition;
        mCompetition_02.OnClick += OnClickChooseCompetition;
        mCompetition_03.OnClick += OnClickChooseCompetition;
    }

    public void HideSelf(ED_Void callBack)
    {
        // Fades the panel alpha to 0 over 0.3 s, then moves it to local Y 1000 over 0.1 s. Only
        // after that does it call callBack and start a 2 s black fade-out, which is released when
        // it finishes.
        DOTween.To(() => { return gameObject.GetComponent<UIPanel>().alpha; }, (al) => { gameObject.GetComponent<UIPanel>().alpha = al; }, 0, 0.3f).OnComplete(
            () =>
            {
                this.transform.DOLocalMoveY(1000, 0.1f).OnComplete(() => {
                    if (callBack != null)
                        callBack();
                    WJScreenFade.ShowScreenFade(WJScreenFade.FadeMode.FadeOut, Color.black, 2f, OnCameraEffectComplete);
                });
            }
        );
    }

    private void OnCameraEffectComplete(WJScreenFade fade)
    {
        fade.Release();
    }

    public void ShowSelf()
    {
        transform.DOLocalMoveY(0, 0.1f).OnComplete(() =>
        {
            DOTween.To(() => { return gameObject.GetComponent<UIPanel>().alpha; }, (al) => { gameObject.GetComponent<UIPanel>().alpha = al; }, 1, 0.3f);
        });
    }

    protected bool OnClickChooseCompetition(DragObject sender)
    {
        mFingerTip.EnableTip = false;
        Common.PlaySoundEffect("P001:004_1");
        GameObject lockObj = WJUtils.FindGameObjectByName(sender.gameObject, "Lock");
        // Names have the form competition_rank_stars_index. For example "competition_200_2_1"
        // gives rank 200, start 2 and arrNmu 0, so Play(1) is called.
        string[] strArr = sender.name.Split('_');
        int arrNmu = int.Parse(strArr[3]) - 1;
        int rank = int.Parse(strArr[1]);
        int start = int.Parse(strArr[2]);
        curGame.Play(arrNmu + 1);
        // All three entries become unclickable until the scene change scheduled below, so a second
        // click can't start another preview.
        SetBoxCollider(false);
        Schedule.scheduleOnce(gameObject, (a) =>
        {
            GoToScene();
        }, 2.5f);
        if (lockObj.activeSelf)
        {
            Debug.Log("This Need: start: " + start);
            Debug.Log("This Need: Rank: " + rank + "===" + ranking);
            // For a locked entry, number is 2 when the needed rank is below the player's ranking.
            // It is 1 or 3 when stars are short, depending on whether the player holds fewer than
            // 2. Otherwise it keeps its previous value.
            if (rank < ranking)
            {
                number = 2;
            }
            else if (start > StarNum)
            {
                if (StarNum < 2)
                {
                    number = 1;
                }
                else
                {
                    number = 3;
                }
            }
            if (StartPreciew != null)
                StartPreciew();
            P001Scenes.isLock = true;
        }
        else
        {
            if (StartPreciew != null)
                StartPreciew();
            // Unlocked entries cost their star value in hearts, except on the first run of the
            // main scene.
            if (!Singleton<GameProgressData>.Instance.IsFirstRunMainScene())
                Singleton<GameProgressData>.Instance.ChangeCollectHeart(-start);
            P001Scenes.isLock = false;
        }
        P001Scenes.speakLabelNum = number;
        curGoToName = sender.name;
        return false;
    }

    public void GoToScene()
    {
        string name = curGoToName;
        // Only the last character of the stored name is read, so "competition_50_3_2" yields
        // gameIndex 2.
        int num = int.Parse(name.Substring(name.Length - 1, 1));
        P001Scenes.gameIndex = num;
        P001Scenes.gotoNum = Singleton<GameDataPerson>.Instance.GetManIndex();
        curGame.SelectedP001scene(P001Scenes.gotoNum);
    }

    protected void InitLock()
    {
        // Each lock hides only when both rules hold: ranking at most 200 and 2 stars for the
        // first, ranking under 100 and 3 stars for the second, ranking under 30 and 4 stars for
        // the third.
        if (ranking <= 200 && StarNum >= 2)
        {
            WJUtils.FindGameObjectByName(mCompetition_01.gameObject, "Lock").SetActive(false);
        }
        if (ranking < 100 & StarNum >= 3)
        {
            WJUtils.FindGameObjectByName(mCompetition_02.gameObject, "Lock").SetActive(false);
        }
        if (ranking < 30 & StarNum >= 4)
        {
            WJUtils.FindGameObjectByName(mCompetition_03.gameObject, "Lock").SetActive(false);
        }
    }

    public void SetBoxCollider(bool enable)
    {
        mCompetition_01.GetComponent<BoxCollider>().enabled = enable;
        mCompetition_02.GetComponent<BoxCollider>().enabled = enable;
        mCompetition_03.GetComponent<BoxCollider>().enabled = enable;
    }
}
