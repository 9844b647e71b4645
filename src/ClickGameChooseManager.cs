/*
 * Plays a short click reaction for one of three roles, found as Role_01 to Role_03 under "Art".
 * Play takes a 1-based number. Both characters in that role, "Quee" and "Quee (1)", each play a
 * random click value and then return to Stoping. The chosen role's landlight particle is shown and
 * played, and the other roles' landlights are hidden.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClickGameChooseManager : MonoBehaviour
{
    protected GameObject Art_Root;

    protected List<GameObject> roleList = new List<GameObject>();

    protected void Awake()
    {
        Art_Root = GameObject.Find("Art");

        // i runs from 1 to 3, which gives the names Role_01, Role_02 and Role_03.
        for (int i = 1; i < 4; i++)
        {
            GameObject temp = WJUtils.FindGameObjectByName(Art_Root, "Role_0" + i);
            roleList.Add(temp);
        }
    }

    /// <summary>
    /// 播放机会游戏的动画
    /// </summary>
    /// <param name="num"></param>
    public void Play(int num)
    {
        Debug.Log("&&&&: " + num);
        // num must be 1, 2 or 3; 0 or 4 index outside roleList.
        GameObject temp = roleList[num - 1];

        CustomAnimator cus = WJUtils.FindComponent<CustomAnimator>(temp, "Quee");
        CustomAnimator cus_01 = WJUtils.FindComponent<CustomAnimator>(temp, "Quee (1)");

        int index = Random.Range(1, 4);

        CustomAnimator cur01 = cus;
        CustomAnimator cur02 = cus_01;

        // The integer overload of Random.Range excludes the upper bound, so each character
        // independently gets 1, 2 or 3.
        cur01.PlayAnimation("click", Random.Range(1, 4), (CustomAnimator obj) =>
        {
            cur01.PlayAnimation("click", (int)AnimationOrder.Stoping);
        });

        cur02.PlayAnimation("click", Random.Range(1, 4), (CustomAnimator obj) =>
        {
            cur02.PlayAnimation("click", (int)AnimationOrder.Stoping);
        });

        GameObject landlight = WJUtils.FindGameObjectByName(temp, "P026_landlight");
        landlight.SetActive(true);
        landlight.GetComponent<ParticleSystem>().Play();

        for (int i = 0; i < roleList.Count; i++)
        {
            if (temp != roleList[i])
            {
                GameObject obk = roleList[i];
                GameObject Inobj_Landlight = WJUtils.FindGameObjectByName(obk, "P026_landlight");
                Inobj_Landlight.SetActive(false);
            }
        }
    }
}
