/*
 * Sets up this role's starting look: hides its clothes, attaches a fixed hair prefab and hides
 * whatever is held in both hand locators.
 */
using UnityEngine;
using DG.Tweening;
using Holoville.HOTween;
public class P002Role : QueenRole
{
    protected override void SuperAwake()
    {
        base.SuperAwake();
    }
    protected override void SuperStart()
    {
        // Each garment is hidden only if it exists.
        SetClothesFalse(this.mClothes);
        SetClothesFalse(this.mSkirt);
        SetClothesFalse(this.mDress);
        MHair = WJUtils.InstantiatePrefab("Entities/DressUp/Prefab/CH_Hair_12", this.mHairRoot);
        //  得到左右两只手上的东西
        GameObject lHand = WJUtils.FindGameObjectByNameInAllChildren(this.gameObject, "location_l_hand");
        GameObject rHand = WJUtils.FindGameObjectByNameInAllChildren(this.gameObject, "location_r_hand");
        //  隐藏所有子节点
        DestoryChild(lHand);
        DestoryChild(rHand);
    }
    protected void SetClothesFalse(GameObject go)
    {
        if (go != null)
        {
            go.SetActive(false);
        }
    }
    /// <summary>
    /// Deactivates every direct child rather than destroying it, so the held objects can be shown
    /// again later.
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
}
