/*
 * Shows a popup where the player picks one of three difficulty levels, and reports the choice
 * through a callback. ShowDifficultyLevelSetting builds the prefab under "UI Root" and plays a
 * voice clip once it is shown. SuperStart runs Init, which wires every child of "DifficultLevel"
 * to OnButtonClick. A click disables the level colliders so only one choice goes through, plays a
 * pick effect, and 0.8 seconds later hides the popup and passes the level, 1 to 3, to
 * clickCallback. On a first run of the main scene, only the first child stays clickable.
 */
using UnityEngine;
using System.Collections.Generic;

public class DifficultyLevelSetting : PopupBoxBase
{
    #region Property

    [HideInInspector]
    public P006Scenes curGame;

    [HideInInspector]
    public ED_Void_I clickCallback;

    protected string mTittle;
    protected List<UIButton> mLevelButton;
    protected UIButton mNextButton;

    protected GameObject mFinger;
    /// <summary>
    /// Holds 0 until a click sets it; it is read inside the delayed Hide callback, so it must be
    /// set before scheduling.
    /// </summary>
    protected int mDiffcultyLevel;
    #endregion

    #region  Interface
    public static void ShowDifficultyLevelSetting(P006Scenes cur, ED_Void_I callback)
    {
        GameObject parentObject = GameObject.Find("UI Root");
        parentObject = WJUtils.InstantiatePrefab("UI/Prefabs/P006/DifficultyLevelSetting", parentObject);
        DifficultyLevelSetting component = parentObject.GetComponent<DifficultyLevelSetting>();
        component.curGame = cur;
        component.clickCallback = callback;
        component.Show(() =>
        {
            Common.PlaySoundEffect("P006:009");
        }, PopupBoxBase.PopupMode.ScaleOutbackWithAlpha);
    }

    #endregion

    #region override  parent Function

    protected override void SuperAwake()
    {
        base.SuperAwake();
    }

    protected override void SuperStart()
    {
        base.SuperStart();
        Init();
    }

    protected override void SuperDestroy()
    {
        base.SuperDestroy();
    }

    #endregion

    #region Finger  Function
    protected void Init()
    {
        Transform levelTrasform = WJUtils.FindGameObjectByNameInAllChildren(base.gameObject, "DifficultLevel").transform;
        mDiffcultyLevel = 0;
        GameObject level = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "DifficultLevel");
        for (int i = 0; i < level.transform.childCount; i++)
        {
            // Every child needs a UIButton. The handler is bound by the method name string, so
            // renaming OnButtonClick silently breaks this wiring.
            level.transform.GetChild(i).GetComponent<UIButton>().onClick.Add(new EventDelegate(this, "OnButtonClick"));
        }
        if (Singleton<GameProgressData>.Instance.IsFirstRunMainScene())
        {
            SetButtonBoxColliderDisable();
        }
    }

    #endregion

    #region the button call  OnButtonClick
    /// <summary>
    /// Reads the pressed button from UIButton.current, which NGUI sets while it dispatches a click.
    /// The colliders are disabled first, so a second click cannot schedule another hide.
    /// </summary>
    public void OnButtonClick()
    {
        BoxCollierSetFalse();
        string buttonName = UIButton.current.name;
        UIButton curBtn = UIButton.current;
        Debug.Log("<color=yellow> button ====== </color>" + buttonName);
        switch (buttonName)
        {
            case "Btn_Level_01":
                Common.PlaySoundEffect("Common:003");
                WJUtils.FindComponent<ParticleSystem>(curBtn.gameObject, "P009_Pick").Play();
                mDiffcultyLevel = 1;
                // The 0.8-second delay lets the pick particles and sound play before the popup
                // hides and reports the level.
                Schedule.scheduleOnce(gameObject,
                    delegate (float time)
                    {
                        Hide(() => { this.clickCallback(mDiffcultyLevel); }, false);
                    }, 0.8f);
                break;

            case "Btn_Level_02":
                Common.PlaySoundEffect("Common:003");
                WJUtils.FindComponent<ParticleSystem>(curBtn.gameObject, "P009_Pick").Play();
                mDiffcultyLevel = 2;
                Schedule.scheduleOnce(gameObject,
                  delegate (float time)
                  {
                      Hide(() => { this.clickCallback(mDiffcultyLevel); }, false);
                  }, 0.8f);
                break;

            case "Btn_Level_03":
                WJUtils.FindComponent<ParticleSystem>(curBtn.gameObject, "P009_Pick").Play();
                Common.PlaySoundEffect("Common:003");
                mDiffcultyLevel = 3;
                Schedule.scheduleOnce(gameObject,
                  delegate (float time)
                  {
                      Hide(() => { this.clickCallback(mDiffcultyLevel); }, false);
                  }, 0.8f);
                break;
        }
    }

    /// <summary>
    /// Disables the collider on each direct child, then on every active collider under the level
    /// root, including nested ones and the root itself.
    /// </summary>
    protected void BoxCollierSetFalse()
    {
        GameObject level = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "DifficultLevel");
        for (int i = 0; i < level.transform.childCount; i++)
        {
            level.transform.GetChild(i).GetComponent<BoxCollider>().enabled = false;
        }

        BoxCollider[] boxCollier = level.GetComponentsInChildren<BoxCollider>();
        for (int i = 0; i < boxCollier.Length; i++)
        {
            boxCollier[i].enabled = false;
        }
    }
    /// <summary>
    /// The loop starts at 1, so child 0, the first level, is the only collider this leaves
    /// untouched.
    /// </summary>
    public void SetButtonBoxColliderDisable()
    {
        GameObject level = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "DifficultLevel");
        for (int i = 1; i < level.transform.childCount; i++)
        {
            level.transform.GetChild(i).gameObject.GetComponent<BoxCollider>().enabled = false;
        }
    }
    #endregion
}
