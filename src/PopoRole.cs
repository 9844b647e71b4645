/*
 * Queen role whose animator plays the speak animation a randomized number of times at start, then
 * chains a run of 100 from the completion callback.
 */
using UnityEngine;

public class PopoRole : QueenRole {

    protected CustomAnimator mAnimator;

    protected override void SuperAwake()
    {
        base.SuperAwake();
        // The animator must be set here, because SuperStart uses it.
        mAnimator = this.gameObject.GetComponent<CustomAnimator>();
    }

    protected override void SuperStart()
    {
        base.SuperStart();
        mAnimator.PlayAnimation("speak",SoltaRex.RandomInt(2)+1,(CustomAnimator a)=>{
            mAnimator.PlayAnimation("speak",100);
        });
    }
}
