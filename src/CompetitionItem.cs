/*
 * Bounces the "Star0…" children of the first child on a repeating cycle. Start collects the stars
 * and launches the first bounce, and Update launches another every 2 s.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

public class CompetitionItem : MonoBehaviour
{
    protected float time = 0;

    protected List<Transform> starList = new List<Transform>();

    protected float currentTime = 2;

    private void Start()
    {
        Transform tempc = transform.GetChild(0);

        for (int i = 0; i < tempc.childCount; i++)
        {
            if (tempc.GetChild(i).name.StartsWith("Star0"))
            {
                starList.Add(tempc.GetChild(i));
            }
        }
        BeginJumpStar();
    }

    /// <summary>
    /// 开始跳动星星
    /// </summary>
    protected void BeginJumpStar()
    {
        for (int i = 0; i < starList.Count; i++)
        {
            // Star i starts after 0.15 * i s, rises to local Y 120 in 0.3 s and comes back in 0.3
            // s. For example, star 4 finishes at 0.6 + 0.6 = 1.2 s.
            starList[i].DOLocalMoveY(120, 0.3f, false).SetDelay(0.15f * i).SetLoops(2, LoopType.Yoyo);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (time >= currentTime)
        {
            time = 0f;
            BeginJumpStar();
        }

        time += Time.deltaTime;
    }

}
