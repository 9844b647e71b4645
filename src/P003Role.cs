/*
 * Extends a QueenRole through its Super* hooks. On awake it adds an AnimatorEntity, a
 * CustomAnimator and, if missing, a HandFloral. On start it adds a body collider and a non-moving
 * DragObject whose drag events turn the role about Y, then deactivates the children of both hand
 * locations. Horizontal drag deltas become short yaw tweens.
 */
using UnityEngine;
using Holoville.HOTween;
public class P003Role : QueenRole {

    protected bool mIsMoved;
    protected float mRoleAngle;
    protected float mOrginAngle;
    public bool canClickRole = true;
    protected AnimatorEntity mAnimatorEntity;
    public CustomAnimator mAnimator;
    public AnimatorEntity OldAnimatorEntity { get { return mAnimatorEntity; } }

    #region Part 0  --> MonoBehaviourEvent
    protected override void SuperAwake()
    {
        base.SuperAwake();
        mAnimatorEntity = gameObject.AddComponent<AnimatorEntity>();
        mAnimator = gameObject.AddComponent<CustomAnimator>();

        if (gameObject.GetComponent<HandFloral>() == null)
        {
            gameObject.AddComponent<HandFloral>();
        }
        
    }

    protected override void SuperStart()
    {
        base.SuperStart();
        Init();

        GameObject LeftHand = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "location_l_hand");
        GameObject RightHand = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "location_r_hand");
        DestoryChild(LeftHand);
        DestoryChild(RightHand);
    }
    protected override void SuperDestroy()
    {
        base.SuperDestroy();
    }
    #endregion

    #region Part X --> Normal Function
    protected void Init()
    {
        // Spans local y from 0.25 to 2.75 around the role's vertical axis.
        BoxCollider collider = gameObject.AddComponent<BoxCollider>();
        collider.size = new Vector3(0.4f, 2.5f, 0.4f);
        collider.center = new Vector3(0, 1.5f, 0);
        collider.isTrigger = false;


        DragObject dragObject = gameObject.AddComponent<DragObject>();
        dragObject.NoTouchEffect = true;
        // Dragging does not move the object; OnMoving is still handled and turns the role in
        // OnMoveSelf.
        dragObject.CanDragMove = false;
        dragObject.OnTouchBegin += OnTouchSelfBegin;
        dragObject.OnTouchEnd += OnTouchSelfEnd;
        dragObject.OnMoving += OnMoveSelf;
        dragObject.OnClick += OnClickSelf;

        // The starting yaw is kept in mOrginAngle, and mRoleAngle accumulates drag rotation from
        // it.
        mRoleAngle = transform.localRotation.eulerAngles.y;
        mOrginAngle = mRoleAngle;
    }


    /// <summary>
    /// Deactivates every direct child of go, which must not be null; a location with no children is
    /// left as is.
    /// </summary>
    protected void DestoryChild(GameObject go)
    {
        if (go.transform.childCount != 0)
        {
            for (int i = 0; i < go.transform.childCount; i++)
            {
                go.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }
    #endregion

    #region Part X --> WJEvent
    protected bool OnTouchSelfBegin(DragObject sender)
    {
        mIsMoved = false;
        return false;
    }

    protected bool OnMoveSelf(DragObject sender, Vector2 delta)
    {
        mIsMoved = true;
        // A delta of 100 is clamped to 60 and lowers the yaw by 15 degrees. Killing the running
        // tween first stops overlapping rotations.
        delta.x = Mathf.Clamp(delta.x, -60, 60);
        mRoleAngle -= delta.x / 4;
        HOTween.Kill(transform);
        HOTween.To(transform, 0.15f, "localRotation", Quaternion.Euler(0, mRoleAngle, 0));
        return false;
    }

    protected bool OnClickSelf(DragObject sender)
    {
        if (canClickRole)
        {
        }
        return false;
    }

    protected bool OnTouchSelfEnd(DragObject sender)
    {
        return true;
    }
    #endregion

}
