/*
 * Builds a character wearing a bathrobe. SuperAwake runs its own setup steps, then puts on the
 * saved dress for each dress type cast from 7 to 15, except Hair. SuperStart is left empty, so the
 * base start logic does not run.
 */
using UnityEngine;

public class QueeSleepClothes : QueenRole
{
    protected GameObject mSleepClothes;

    protected override void SuperAwake()
    {
        InitBones();
        InitLocationMaterialDic();
        InitMakeUp();
        ChangeHairMaterial();
        InitSkin();
        InitClothes();

        for (int i = 7; i < 16; i++)
        {
            E_DressUpTye t = (E_DressUpTye)i;
            if (t != E_DressUpTye.Hair)
                 PutonDress(t, Singleton<GameProgressData>.Instance.QueryDress(RoleKey, t.ToString()), false);
        }
    }

    protected override void SuperStart()
    {
    }

    protected void InitClothes()
    {
        GameObject clo = WJUtils.InstantiatePrefab("Entities/DressUp/Prefab/SC_PR_Bathrobe", gameObject);
        mSleepClothes = WJUtils.Skin2Skeleton(clo, mBoneArray).gameObject;
    }
}
