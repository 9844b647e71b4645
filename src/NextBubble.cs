/*
 * Shows a hint bubble: it scales in, then enables its TweenScale; picks one of two icons for the
 * current scene and plays a matching sound, and starts an endless fade loop. Clicking stops that
 * sound and raises Click.
 */
using UnityEngine;

using DG.Tweening;

public class NextBubble : MonoBehaviour {

    protected PMiniGame curGame;
    protected int iconNum;
    protected string soundKey = string.Empty;

    public ED_Void Click;


    public void ShowBubble()
    {
        // Requires a "PBase" object with a PMiniGame for the scene number.
        curGame = GameObject.Find("PBase").GetComponent<PMiniGame>();

        //气泡动画显示
        transform.DOScale(Vector3.one, 0.3f).
            SetEase(Ease.InOutBack).
            OnComplete(() =>
            {
                gameObject.GetComponent<TweenScale>().enabled = true;
            });

        gameObject.GetComponent<UIButton>().onClick.Add(new EventDelegate(this, "OnClickNextBtn"));

        Common.StopSoundEffect("Common:015");

        int rand = WJUtils.RandomInt(2);
        // With ScenenNum 1 and rand 1, iconNum is 13, which shows "talk_013" and plays "P016:015".
        int iconNum = curGame.ScenenNum * 2 + 10 + rand;
        string iconName = "talk_0" + iconNum;

        GameUtils.Log(iconName, 1);
        WJUtils.FindGameObjectByName(gameObject, iconName).SetActive(true);

        soundKey = "P016:0" + (iconNum + 2);
        Common.PlaySoundEffect(soundKey);

        BubbleController();
    }


    protected void BubbleController()
    {
        UISprite aphla = GetComponent<UISprite>();
		// Kills an earlier loop by the sprite, the id of the sequence below.
		DOTween.Kill(aphla);
		
		// Visible for 4 s, fades out over 0.5 s, stays hidden 10 s, fades back in over 0.5 s, and
		// repeats without end.
		Sequence squ = DOTween.Sequence();
		squ.AppendInterval(4.0f);
		squ.Append(DOTween.To(()=>aphla.alpha,al=>aphla.alpha=al,0.0f,0.5f));
		squ.AppendInterval(10.0f);
		squ.Append(DOTween.To(()=>aphla.alpha,al=>aphla.alpha=al,1.0f,0.5f));
		squ.SetLoops(-1);
		squ.SetId(aphla);
    }

    protected void OnClickNextBtn()
    {
        Common.StopSoundEffect(soundKey);

		if (Click != null)
			Click();
	}

}
