/*
 * Handles the picking of one of four figures in a scene and then hands off to the game scene.
 * Awake gathers the men "man_01".."man_04" and pairs each with its "CH_Man_0N" animator and
 * landing-light particles, and it hooks clicks, the guide finger, reward-video closes and store
 * purchases. OnClickMan highlights the tapped figure and plays a random animation whose callback
 * runs OnButtonClick. OnButtonClick commits only once: it maps the index to another value, saves
 * it, and switches scene. GuideEnable shows a first-run guide by locking the other controls.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class ChooseManDialog : MonoBehaviour
{
    protected P009Scenes curGame = null;

    /// <summary>
    /// One-based number of the highlighted figure, parsed from the clicked object's name. A value
    /// of 0 means none has been picked yet, and OnClickMan checks for that before it touches the
    /// previous slot.
    /// </summary>
    protected int curManIndex = 0;

    /// <summary>
    /// Awake fills both lists in the order 1 to 4, so slot i-1 belongs to figure i. OnClickMan
    /// indexes both lists this way.
    /// </summary>
    protected List<ParticleSystem> manList = new List<ParticleSystem>();
    protected List<CustomAnimator> aniManList = new List<CustomAnimator>();

    protected UIButton btn_next = null;

    /// <summary>
    /// Set by the first OnButtonClick, so the Next button and the animation callback cannot both
    /// save and change scene.
    /// </summary>
    private bool isCommitted = false;

    protected GameObject UI_Root = null;
    protected GameObject Art_Root = null;
    protected GameObject guide = null;

    protected ManAnimationManager manAnimatorManager = null;

    // Use this for initialization
    void Awake()
    {
        UI_Root = GameObject.Find("UI Root");
        Art_Root = GameObject.Find("Art");
        curGame = GameObject.Find("PBase").GetComponent<P009Scenes>();

        manAnimatorManager = WJUtils.FindComponent<ManAnimationManager>(Art_Root, "boyRoot");

        // guide
        guide = WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "Guide");
        WJUtils.FindComponent<NGUIEventDelegate>(guide, "finger").OnSingleClick += OnClickGuide;

        // Removed again in OnDestroy, and earlier in OnButtonClick once the choice is made.
        WJUtils.OnGetFreeRewardVideoClose += OnNotityGetFree;
        Store.OnStorePurchasedCallback += OnNotityPurchased;

        btn_next = WJUtils.FindComponent<UIButton>(UI_Root, "Btn_Next");
        btn_next.onClick.Add(new EventDelegate(this, "OnButtonClick"));

        for (int i = 1; i <= 4; i++)
        {
            NGUIEventDelegate rbmTemp = WJUtils.FindComponent<NGUIEventDelegate>(gameObject, "man_0" + i);
            rbmTemp.OnSingleClick += OnClickMan;
            // A figure with a LockObject anywhere below it starts with its own collider off, so it
            // cannot be tapped until a purchase or reward turns it back on.
            if (rbmTemp.GetComponentInChildren<LockObject>() != null)
            {
                rbmTemp.GetComponent<BoxCollider>().enabled = false;
            }

            GameObject temp = WJUtils.FindGameObjectByNameInAllChildren(Art_Root, "CH_Man_0" + i);
            aniManList.Add(temp.GetComponent<CustomAnimator>());
            manList.Add(WJUtils.FindComponent<ParticleSystem>(temp, "P022_landlight"));
        }
    }

    // Use this for initialization
    void Start()
    {
        GuideEnable(false);

        for (int i = 1; i < 5; i++)
        {
            GameObject manTemp = WJUtils.FindGameObjectByName(gameObject, "man_0" + i);
            GameObject lockTemp = WJUtils.FindGameObjectByName(manTemp, "LockObject");
            if (lockTemp != null)
            {
                manTemp.GetComponent<BoxCollider>().enabled = false;
                // Only the lock's own collider is reshaped. Figure 4 gets a different x centre,
                // and the other three share one size.
                if (i != 4)
                {
                    BoxCollider boxCollider = lockTemp.GetComponent<BoxCollider>();
                    boxCollider.center = new Vector3(-23.6f, -8.73f, 0f);
                    boxCollider.size = new Vector3(158.625f, 534.6f, 1f);
                }
                else
                {
                    BoxCollider boxCollider = lockTemp.GetComponent<BoxCollider>();
                    boxCollider.center = new Vector3(-10.86f, -8.73f, 0f);
                    boxCollider.size = new Vector3(158.625f, 534.6f, 1f);
                }
            }
        }
    }
    
    void OnDestroy()
    {
        WJUtils.OnGetFreeRewardVideoClose -= OnNotityGetFree;
        Store.OnStorePurchasedCallback -= OnNotityPurchased;
    }

    protected void OnButtonClick()
    {
        if (isCommitted)
            return;
        isCommitted = true;

        // Unsubscribing here keeps a later reward or purchase from re-enabling colliders after the
        // choice is committed.
        WJUtils.OnGetFreeRewardVideoClose -= OnNotityGetFree;
        Store.OnStorePurchasedCallback -= OnNotityPurchased;

        btn_next.gameObject.SetActive(false);

        // The saved value is the partner of the shown one: 1 and 2 swap, and 3 and 4 swap. For
        // example, tapping man_03 saves 4. A value of 0 passes through unchanged.
        switch (curManIndex)
        {
            case 1:
                curManIndex = 2;
                break;
            case 2:
                curManIndex = 1;
                break;
            case 3:
                curManIndex = 4;
                break;
            case 4:
                curManIndex = 3;
                break;
        }

        GameDataPerson.Instance.SaveManIndex(curManIndex);
        curGame.P009ScrollLayerShow();
        curGame.ChangeScene();
        P009Scenes.isHaveAds = false;
        
        WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "brushPlane").SetActive(true);
    }

    protected void OnClickMan(NGUIEventDelegate sender)
    {
        Debug.Log("NGUIEventDelegate");
        // Turns off every collider under this object, so no second figure can be tapped while the
        // animation runs toward the commit.
        SetBoxCollider(false);
        Common.PlaySoundEffect("Common:030");
        // Takes the last character of the name as the index, so "man_03" gives 3. Only
        // single-digit suffixes work.
        int touchIndex = int.Parse(sender.name.Substring(sender.name.Length - 1, 1));
        if (curManIndex != touchIndex)
        {
            Common.ShowParticles("Particles/P009/P009_Loveletter", sender.gameObject, 3f).Play();
            if (curManIndex > 0)
            {
                manList[curManIndex - 1].Stop();
                manList[curManIndex - 1].gameObject.SetActive(false);
                aniManList[curManIndex - 1].PlayAnimation("man");
            }
            manList[touchIndex - 1].gameObject.SetActive(true);
            manList[touchIndex - 1].Play();
            manAnimatorManager.manRandom.isEnable = false;
            // Random.Range with int arguments excludes the maximum, so the variant is 1–4. The
            // callback commits the choice through OnButtonClick.
            aniManList[touchIndex - 1].PlayAnimation("man", Random.Range(1, 5), (ani) => { OnButtonClick(); });
            if (touchIndex == 1)
            {
                aniManList[touchIndex - 1].transform.DOLocalRotate(new Vector3(0f, 337, 0f), 0.5f);
            }
            curManIndex = touchIndex;
        }

        GuideEnable(true);
    }

    public void SetBoxCollider(bool isActive)
    {
        BoxCollider[] boxCollider = gameObject.GetComponentsInChildren<BoxCollider>();
        for (int i = 0; i < boxCollider.Length; i++)
        {
            boxCollider[i].enabled = isActive;
        }
    }

    protected void OnClickGuide(NGUIEventDelegate sender)
    {
        Debug.Log("Guide Click");
        // The guide finger always picks man_02, whichever figures are locked.
        OnClickMan(WJUtils.FindComponent<NGUIEventDelegate>(gameObject, "man_02"));
        GuideEnable(true);
    }

    protected void GuideEnable(bool canTouch)
    {
        // Outside the first run of the main scene this does nothing, so the guide is never shown
        // and the menu is left as it is.
        if (!GameProgressData.Instance.IsFirstRunMainScene())
            return;

        // canTouch false shows the guide and locks the menu buttons and all colliders. true hides
        // the guide and frees the buttons, but it does not re-enable colliders.
        guide.SetActive(!canTouch);

        WJUtils.FindComponent<UIPanel>(UI_Root, "GameMenu").startingRenderQueue = canTouch ? 4200 : 300;

        var goBack = WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "Goback");
        goBack.GetComponent<UIButton>().enabled = canTouch;
        goBack.GetComponent<UISprite>().color = new Color(1f,1f,1f);

        var photo = WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "Photo");
        photo.GetComponent<UIButton>().enabled = canTouch;
        photo.GetComponent<UISprite>().color = new Color(1f, 1f, 1f);

        if (!canTouch)
        {
            BoxCollider[] boxCollider = gameObject.GetComponentsInChildren<BoxCollider>();
            foreach (BoxCollider item in boxCollider)
            {
                item.enabled = canTouch;
            }
        }
    }

    protected virtual void OnNotityPurchased()
    {
        // Colliders come back only when IsInAppPurchased reports true. Each lock object is
        // notified either way.
        if (Common.IsInAppPurchased())
        {
            SetBoxCollider(true);
        }

        LockMaleRoleObject[] lockObjects = gameObject.GetComponentsInChildren<LockMaleRoleObject>();
        for (int i = 0; i < lockObjects.Length; i++)
        {
            if (lockObjects[i] != null)
            {
                lockObjects[i].OnNotifyPurchased();
            }
        }
    }
    
    protected virtual void OnNotityGetFree(string getFreeLockKey,int rewarded)
    {
        GameProgressData.Instance.AddBuyOneGetFreeScore();
        string temp = string.Empty ;
        // Each reward key selects one figure's child name, and the key-to-name pairing does not
        // follow the numbers.
        if (getFreeLockKey == "MaleRole02")
        {
            temp = "man_01";
        }
        else if (getFreeLockKey == "MaleRole03")
        {
            temp = "man_04";
        }
        else if (getFreeLockKey == "MaleRole04")
        {
            temp = "man_03";
        }
        WJUtils.FindComponent<BoxCollider>(gameObject, temp).enabled = true;

        GameObject go = WJUtils.FindGameObjectByNameInAllChildren(gameObject, temp);

        go.GetComponentInChildren<LockMaleRoleObject>().OnNotifyGetFreeVideoClose(getFreeLockKey,rewarded);
    }
}
