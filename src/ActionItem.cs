/*
 * Runs one falling box in a timing game. Create instantiates the prefab named after the parent and
 * attaches a fresh ActionItem, and Start builds the matching target frame, sizes it and gathers
 * the roles. While the scene is not paused, each Update moves the box down at mDownSpeed. It can
 * snap the box onto the frame once, hides the box after it falls far enough, and calls
 * JudgeDistance to light the frame on overlap. JudgeGameRewards grades the last measured distance
 * into a progress value and plays role animations. Pause and Remuse save and restore the speed.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class ActionItem : MonoBehaviour 
{
    public P006Scenes mCurScenes;
    public List<P006Role> mRoleList;
    protected float mDownSpeed = 0;
    protected float mLastPauseDownSpeed = 0;
    protected Timer mTimer;
    protected UISprite sp;              //箱子sprite
    protected string spriteName;
    protected Vector3 startPos;
    protected GameObject targetBox;       //目标box
    protected UISprite targetBoxSprite;       //目标box的sprite
    protected float ItemSideY;          //动作框的一半边长
    protected float distance;           //小球与目标点的距离
    protected GameObject center;
    protected ParticleSystem mCheerParticle;

    public bool firstPauseIcon;         //开始套圈前暂停球的运动
    protected GameObject mActionBottom;

    public ED_Void_S callback;

    protected bool isFirstEnter = true;

    /// <summary>
    /// The prefab path comes from the parent's name, so the parent must share its name with a
    /// prefab under UI/Prefabs/P006. Any ActionItem already on the prefab is destroyed and a new
    /// one is added, so speed, sprite name, pause flag and callback come only from these arguments.
    /// </summary>
    public static ActionItem Create(P006Scenes cur, GameObject parent, float speed, string _spriteName, bool _firstPauseIcon = false, ED_Void_S _callback = null)
    {
        GameObject newActionItem = null;

        string path = "UI/Prefabs/P006/" + parent.name;

        newActionItem = WJUtils.InstantiatePrefab(path, parent);
        newActionItem.name = parent.name;
        if(newActionItem.GetComponent<ActionItem>() != null)
        {
            GameObject.Destroy(newActionItem.GetComponent<ActionItem>());
        }
        ActionItem actionItem = newActionItem.AddComponent<ActionItem>();
        actionItem.mCurScenes = cur;

        actionItem.mDownSpeed = speed;
        actionItem.spriteName = _spriteName;
        actionItem.firstPauseIcon = _firstPauseIcon;
        actionItem.callback = _callback;
        return actionItem;
    }

    protected GameObject CreateActionBox(GameObject parent)
    {
        GameObject newActionBox = null;
        newActionBox = WJUtils.InstantiatePrefab("UI/Prefabs/P006/ActionBox", parent);
        return newActionBox;
    }

    void Start()
    {
        mTimer = gameObject.AddComponent<Timer>();

        GameObject uiRoot = GameObject.Find("UI Root");
        GameObject art = GameObject.Find("Art");
        GameObject actionBoxs = WJUtils.FindGameObjectByNameInAllChildren(uiRoot, "ActionBox");

        // The object name must contain an underscore, because its second segment picks the slot: a
        // box named Box_03 goes under ActionBox_03. A name without an underscore makes the index
        // throw.
        string targetName = "ActionBox_" + gameObject.name.Split('_')[1];

        targetBox = CreateActionBox(WJUtils.FindGameObjectByName(actionBoxs, targetName));
        targetBox.SetActive(true);

        mActionBottom =  WJUtils.FindGameObjectByNameInAllChildren(uiRoot,"ActionBottom");
        center = WJUtils.FindGameObjectByName(uiRoot, "Screen_Center");
        targetBoxSprite = targetBox.GetComponent<UISprite>();

        // Slot 04 gets a 172-unit frame and every other slot gets 148. This size also feeds
        // ItemSideY below.
        if (gameObject.name.Split('_')[1]== "04")
        {
            targetBoxSprite.width = 172;
            targetBoxSprite.height = 172;
        }
        else
        {
            targetBoxSprite.width = 148;
            targetBoxSprite.height = 148;
        }

        sp = WJUtils.FindGameObjectByName(gameObject, gameObject.name+"_bg").GetComponent<UISprite>(); 
        // ItemSideY is the largest centre-to-centre gap at which box and frame still overlap. For
        // a 148-high box and a 148-high frame at scale 1, it is 74 + 74 - 30 = 118.
        ItemSideY = sp.height * sp.transform.localScale.y * 0.5f + targetBoxSprite.height * targetBoxSprite.transform.localScale.y * 0.5f;
        ItemSideY -= 30f;  // 因为箱子有黑边 ，而动作框没有，但他们大小要一致，所以这里调整一下

        GameObject roleList = WJUtils.FindGameObjectByName(art, "RoleList");
        mRoleList = new List<P006Role>();
        // Only children carrying a P006Role are kept, in hierarchy order. JudgeGameRewards indexes
        // entries 0 to 2 directly, so those paths need at least three roles.
        for (int i = 0; i < roleList.transform.childCount; i++)
        {
            if(roleList.transform.GetChild(i).GetComponent<P006Role>() != null)
            {
                mRoleList.Add(roleList.transform.GetChild(i).GetComponent<P006Role>());
            }
        }

        mCheerParticle = WJUtils.FindComponent<ParticleSystem>(gameObject, "P006_Cheer");
        mCheerParticle.Play();
    }

    protected void Update()
    {
        if (!P006Scenes.IsPause)
        {
            if(!mCheerParticle.isPlaying)
            {
                mCheerParticle.Play();
            }
            // The fall distance uses the frame's deltaTime, so at speed 100 the box moves 100 units
            // each second, whatever the frame rate is.
            transform.position = transform.position + Vector3.down * mDownSpeed * Time.deltaTime;
        }
        else
        {
            if (mCheerParticle.isPlaying)
            {
                mCheerParticle.Stop();
            }
        }

        // This block runs at most once, and only for boxes created with firstPauseIcon. When the
        // box reaches the frame's height it is placed exactly on the frame and the callback
        // receives its name. A BoxCollider on the same-named child of ActionBottom is scheduled to
        // be enabled after 0.1.
        if (transform.position.y <= targetBox.transform.position.y && firstPauseIcon && isFirstEnter)
        {
            isFirstEnter = false;
            transform.position = targetBox.transform.position;

            if (callback != null)
            {
                callback(gameObject.name);
            }

            Schedule.scheduleOnce(gameObject, delegate(float aa) 
            {
                WJUtils.FindGameObjectByName(mActionBottom, this.gameObject.name).GetComponent<BoxCollider>().enabled = true; 
            }, 0.1f);
        }

        // A box more than 400 units below Screen_Center, measured in that object's local space, is
        // hidden together with its frame.
        if (center.transform.InverseTransformPoint(transform.position).y < -400 && transform.gameObject.activeSelf)
        {
            transform.gameObject.SetActive(false);
            targetBox.SetActive(false);
        }

        JudgeDistance();
    }

    /// <summary>
    /// 判断箱子与动作框的距离差
    /// </summary>
    protected void JudgeDistance()
    {
        // Both positions are taken in Screen_Center's local space. So distance is positive while
        // the box is above the frame and negative once it has passed below. JudgeGameRewards reads
        // the same field.
        Vector3 itemPos = center.transform.InverseTransformPoint(transform.position);
        Vector3 targetPos = center.transform.InverseTransformPoint(targetBox.transform.position);

        distance = itemPos.y - targetPos.y;
        // With ItemSideY 118, a distance of -50 lies inside the overlap and lights the frame, but
        // a distance of 130 does not.
        if (ItemSideY < Mathf.Abs(distance))
        {
            targetBoxSprite.spriteName = "move_circle";
        }
        else
        {
            targetBoxSprite.spriteName = "move_circle_li";
        }
    }

    /// <summary>
    /// 判断是否已经中靶并显示奖励
    /// </summary>
    public void JudgeGameRewards()
    {
        //代表距离差
        if (ItemSideY > Mathf.Abs(distance))
        {
            // Closer hits give higher values. With ItemSideY 118 and distance 50 the ratio is
            // 0.42, which falls in the second band and reports 2. A ratio under 0.1 reports 4.
            if (Mathf.Abs(distance) / ItemSideY > 0.6f)
            {
                //STAR
                mCurScenes.UpdateProgress(1);
            }
            else if (Mathf.Abs(distance) / ItemSideY > 0.3f)
            {
                //LIKE
                mCurScenes.UpdateProgress(2);
            }
            else if (Mathf.Abs(distance) / ItemSideY > 0.1f)
            {
                //怒吼
                mCurScenes.UpdateProgress(3);
            }
            else
            {
                Common.PlaySoundEffect("P006:005");
                //欢呼
                mCurScenes.UpdateProgress(4);
            }

            // After a hit, the box stops and its particles stop. It shrinks to nothing over 0.25
            // and is then deactivated, while its frame is hidden at once.
            targetBoxSprite.spriteName = "move_circle";
            mDownSpeed = 0;
            WJUtils.FindComponent<ParticleSystem>(gameObject, "P006_Cheer").Stop();
            transform.DOScale(Vector3.zero, 0.25f).OnComplete(() => { transform.gameObject.SetActive(false); });
            targetBox.SetActive(false);
            Common.PlaySoundEffect("P006:002");
            Debug.Log("播放" + gameObject.name);
            string runName = "Run_" + gameObject.name.Split('_')[1];
            // For slot 04 the first and third roles play left and right variants of the run
            // animation. Every other slot plays the same animation on all roles.
            if (runName != "Run_04")
            {
                for (int i = 0; i < mRoleList.Count; i++)
                {
                    mRoleList[i].PlayAnimation(runName);
                }
            }
            else
            {
                mRoleList[0].PlayAnimation(runName + "_L");
                mRoleList[1].PlayAnimation(runName);
                mRoleList[2].PlayAnimation(runName + "_R");
            }
        }
        else
        {
            // A miss only reacts once the box has passed below the frame; a box still above it
            // changes nothing. For slots other than 04, the outer roles run while the middle one
            // idles.
            if (distance < 0)
            {
                string runName = "Run_" + gameObject.name.Split('_')[1];
                if (runName != "Run_04")
                {
                    mRoleList[0].PlayAnimation(runName);
                    mRoleList[1].PlayAnimation("Idle");
                    mRoleList[2].PlayAnimation(runName);
                }

                Common.PlaySoundEffect("P006:003");
            }
        }
    }

    /// <summary>
    /// 暂停
    /// </summary>
    public void Pause()
    {
        // The speed is saved before it is zeroed so Remuse can restore it. A second Pause before
        // Remuse saves 0.
        mLastPauseDownSpeed = mDownSpeed;
        mTimer.IsPause = true;
        mDownSpeed = 0;
    }

    /// <summary>
    /// 恢复
    /// </summary>
    public void Remuse()
    {
        mDownSpeed = mLastPauseDownSpeed;
        mTimer.IsPause = false;
    }
}
