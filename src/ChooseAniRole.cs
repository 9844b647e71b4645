/*
 * A QueenRole subclass that caches the CustomAnimator on the same object during SuperAwake and
 * exposes it through Ani.
 */
using UnityEngine;

public class ChooseAniRole : QueenRole
{
    private CustomAnimator mCustomAnimator;
    public CustomAnimator Ani { get { return mCustomAnimator; } set { mCustomAnimator = value; } }

    
    protected override void SuperAwake()
    {
        base.SuperAwake();
        mCustomAnimator = gameObject.GetComponent<CustomAnimator>();
    }

    protected override void SuperStart()
    {
        base.SuperStart();
    }

    protected override void SuperDestroy()
    {
        base.SuperDestroy();
    }
}
