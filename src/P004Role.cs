/*
 * Sets up a dress-up character that the player turns around its vertical axis with horizontal
 * drags, alongside a hint arrow in the UI that hides on touch. SuperAwake adds a collider,
 * HandFloral, an AnimatorEntity, an animator controller and a DragObject wired to the touch
 * handlers. It also records the starting yaw, which ResetLookAt later tweens back to.
 */
using UnityEngine;
using Holoville.HOTween;

public class P004Role : QueenRole
{
    protected DragObject dragObj;
    protected float mRoleAngle;
    protected float mOrginAngle;
    [HideInInspector]
    public GameObject arrow;
    protected AnimatorEntity mAnimatorEntity;
    public AnimatorEntity OldAnimatorEntity { get { return mAnimatorEntity; } }

    protected override void SuperAwake()
    {
        GameObject uiRootGo = GameObject.Find("UI Root");
        arrow = WJUtils.FindGameObjectByNameInAllChildren(uiRootGo, "arrow");
        //设置碰撞器大小
        BoxCollider col = gameObject.AddComponent<BoxCollider>();
        col.center = new Vector3(0, 0.86f, 0);
        col.size = new Vector3(0.68f, 1.58f, 0.68f);

        base.SuperAwake();
        // Added only when absent, so this step does not attach a second HandFloral.
        if (gameObject.GetComponent<HandFloral>() == null)
        {
            gameObject.AddComponent<HandFloral>();
        }

        mAnimatorEntity = gameObject.AddComponent<AnimatorEntity>();
        gameObject.GetComponent<Animator>().runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("Entities/Character/Animation/P004_Dress");

        dragObj = gameObject.AddComponent<DragObject>();
        dragObj.NoTouchEffect = true;
        dragObj.CanDragMove = false;
        dragObj.OnTouchBegin += new DragObject.EventTouchBegin(TouchBegin);
        dragObj.OnMoving += new DragObject.EventMoving(TouchMoving);
        dragObj.OnTouchEnd += new DragObject.EventTouchEnd(TouchEnd);

        // mOrginAngle keeps this starting yaw for ResetLookAt, while mRoleAngle accumulates the
        // drag turns.
        mRoleAngle = transform.localRotation.eulerAngles.y;
        mOrginAngle = mRoleAngle;
    }

    protected override void SuperStart()
    {
        base.SuperStart();

        InitShadow();
    }

    protected void InitShadow()
    {
        mShadow = WJUtils.InstantiatePrefab("Entities/Item/Prefab/shadow", gameObject);
        mShadow.transform.localScale = new Vector3(0.71f, 1f, 0.72f);
        mShadow.GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f, 0.4f);
    }

    public void SetActiveTrueArrow()
    {
        arrow.SetActive(true);
    }

    protected bool TouchBegin(DragObject sender)
    {
        arrow.SetActive(false);
        return false;
    }

    protected bool TouchMoving(DragObject sender, Vector2 delta)
    {
        // Each move event turns the character by at most 15 degrees: a delta.x of 100 clamps to 60
        // and lowers the yaw by 60 / 4 = 15.
        delta.x = Mathf.Clamp(delta.x, -60, 60);
        mRoleAngle -= (delta.x / 4);
        // Killing the running tween on this transform before starting a new one keeps overlapping
        // rotation tweens from fighting.
        HOTween.Kill(transform);

        HOTween.To(transform, 0.15f, "localRotation", Quaternion.Euler(0, mRoleAngle, 0));
        return false;
    }

    protected bool TouchEnd(DragObject sender)
    {
        return true;
    }

    //松开按钮，角色复位
    public void ResetLookAt()
    {
        mRoleAngle = mOrginAngle;
        HOTween.Kill(transform);
        HOTween.To(transform, 0.6f, "localRotation", Quaternion.Euler(0, mRoleAngle, 0));
    }
}
