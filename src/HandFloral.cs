/*
 * Holds the character's two hand locator bones at a zero world rotation each frame, except on page
 * P005, where the rotations captured on Awake are restored while the animator reports certain
 * states. Awake reads the page name from the PMiniGame on the PBase object, Start picks an
 * animator component by that page, and Update applies the rotation.
 */
using UnityEngine;

public class HandFloral : MonoBehaviour
{
    protected GameObject leftHand;
    protected GameObject rightHand;
    protected Quaternion mOriginLeftHandQuaternion;
    protected Quaternion mOriginRightHandQuaternion;
    protected AnimatorEntity mAnimatorEntity;
    public AnimatorEntity OldAnimatorEntity { get { return mAnimatorEntity; } }
    protected GameObject mPbaseGo;
    protected string mCurSceneName;
    protected CustomAnimator mAni;

    private void Awake()
    {
        mPbaseGo = GameObject.Find("PBase");
        // Without a PMiniGame the page name stays null, so Update takes the branch that zeroes
        // both hands every frame.
        if (mPbaseGo.GetComponent<PMiniGame>())
        {
            mCurSceneName = mPbaseGo.GetComponent<PMiniGame>().QueryCurrentPage();
        }
        leftHand = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "location_l_hand");
        rightHand = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "location_r_hand");
        mOriginLeftHandQuaternion = leftHand.transform.rotation;
        mOriginRightHandQuaternion = rightHand.transform.rotation;
    }

    // Start is called before the first frame update
    void Start()
    {
        if (mCurSceneName == "P008")
        {
            mAni = gameObject.GetComponent<CustomAnimator>();
        }
        else
        {
            mAnimatorEntity = gameObject.GetComponent<AnimatorEntity>();
        }
    }

    private void Update()
    {
        if (mCurSceneName == "P005")
        {
            // The captured rotations come back only when IsPlaying is true for all five states on
            // layer 0, and if any one is false both hands are zeroed.
            if (!mAnimatorEntity.IsPlaying("Idle", 0) || !mAnimatorEntity.IsPlaying("Spec_01", 0) || !mAnimatorEntity.IsPlaying("Spec_02", 0) || !mAnimatorEntity.IsPlaying("Spec_03", 0) || !mAnimatorEntity.IsPlaying("Spec_04", 0))
            {
                leftHand.transform.rotation = Quaternion.Euler(Vector3.zero);
                rightHand.transform.rotation = Quaternion.Euler(Vector3.zero);
            }
            else
            {
                leftHand.transform.rotation = mOriginLeftHandQuaternion;
                rightHand.transform.rotation = mOriginRightHandQuaternion;
            }
        }
        else
        {
            leftHand.transform.rotation = Quaternion.Euler(Vector3.zero);
            rightHand.transform.rotation = Quaternion.Euler(Vector3.zero);
        }
    }
}
