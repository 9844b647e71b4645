/*
 * Makes a dress-up role the player turns by dragging sideways. Touch handling is set up in
 * SuperStart: a touch hides the guide arrow, each move tweens the role about its y axis, and
 * ResetLookAt eases it back to the angle recorded at setup. SuperAwake adds both animation
 * components and loads a fixed animator controller.
 */
using UnityEngine;
using Holoville.HOTween;

public class P005Role : QueenRole {

    protected bool mIsMoved;
    protected float mRoleAngle;//旋转
    protected float mOrginAngle;//复位时的角度
    protected GameObject arrow;

    // Art Resources.
    protected AnimatorEntity mAnimatorEntity;


    // 动画策略，取代 AnimatorEntity(旧动画系统)。
    protected CustomAnimator mCustomAnimator;

    public P005Role() {
    }

    /// <summary>
    /// Replaces the specified go.
    /// </summary>
    /// <returns>The replace.</returns>
    /// <param name="go">Go.</param>
    public static P005Role Replace(GameObject go) {
        // Delegates to the generic base Replace with a fixed key.
        return Replace<P005Role>("1001", go);
    }

    #region Properties

    public AnimatorEntity OldAnimatorEntity {
        get {
            return mAnimatorEntity;
        }
    }

    public CustomAnimator MCustomAnimator {
        get {
            return mCustomAnimator;
        }
    }

    #endregion

    #region Override
    protected override void SuperAwake() {
        base.SuperAwake();
        // Both animation components are created here, so the two properties return null before
        // SuperAwake runs.
        mAnimatorEntity = gameObject.AddComponent<AnimatorEntity>();
        mCustomAnimator = gameObject.AddComponent<CustomAnimator>();
        gameObject.GetComponent<Animator>().runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("Entities/Character/Animation/P005_MakeUp");
    }

    protected override void SuperStart() {
        base.SuperStart();
        InitTouchEvent();
    }

    protected override void SuperDestroy() {
        base.SuperDestroy();
    }
    #endregion

    protected void InitTouchEvent() {
        GameObject UI_Root = GameObject.Find("UI Root");
        arrow = WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "arrow");

        BoxCollider box = gameObject.AddComponent<BoxCollider>();
        box.size = new Vector3(0.56f, 1.96f, 0.43f);
        box.center = new Vector3(0f, 1f, 0f);

        // Dragging is set not to move the object, so move events only drive the rotation in
        // OnMoveSelf; the starting y angle is stored as the reset angle.
        DragObject dragObj = gameObject.AddComponent<DragObject>();
        dragObj.NoTouchEffect = true;
        dragObj.CanDragMove = false;
        dragObj.OnTouchBegin += OnTouchSelfBegin;
        dragObj.OnTouchEnd += OnTouchSelfEnd;
        dragObj.OnMoving += OnMoveSelf;

        mRoleAngle = transform.localRotation.eulerAngles.y;
        mOrginAngle = mRoleAngle;
    }

    public void SetActiveTrueArrow() {
        arrow.SetActive(true);
    }

    public void SetActiveFalseArrow() {
        arrow.SetActive(false);
    }

    protected bool OnTouchSelfBegin(DragObject sender) {
        arrow.SetActive(false);
        mIsMoved = false;
        return false;
    }

    protected bool OnMoveSelf(DragObject sender, Vector2 delta) {
        mIsMoved = true;
        // The delta is clamped to plus or minus 60 and divided by 4, so one event turns the role
        // at most 15 degrees; a 40 unit move to the right subtracts 10 degrees.
        delta.x = Mathf.Clamp(delta.x, -60f, 60f);
        mRoleAngle -= delta.x / 4f;
        // Killing the running tween first means only the latest target angle is pursued.
        HOTween.Kill(transform);
        HOTween.
        To(transform, 0.15f,
            new TweenParms().
            Prop("localRotation", Quaternion.Euler(0f, mRoleAngle, 0f))
            );
        return false;
    }

    protected bool OnTouchSelfEnd(DragObject sender) {

        return true;
    }

    public void ResetLookAt() {
        mRoleAngle = mOrginAngle;
        HOTween.Kill(transform);
        HOTween.
        To(transform, 0.6f,
            new TweenParms().
            Prop("localRotation", Quaternion.Euler(0f, mRoleAngle, 0f))
            );
    }

    public Material GetEyelashMaterial() {
        // Takes the third material of the eyelash renderer, so that renderer must have at least
        // three materials.
        return mLocationMaterialObject[E_DressUpTye.Eyelash].GetComponent<Renderer>().materials[2];
    }
}
