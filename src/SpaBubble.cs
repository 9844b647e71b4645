/*
 * Shows one of two bubble children at random with a matching sound, then starts the tray either
 * when the bubble is touched or after 3 seconds.
 */
using UnityEngine;
using DG.Tweening;
public class SpaBubble : MonoBehaviour
{
    protected NGUIEventDelegate bubbleDele;
    protected P002Scenes curGame;
    void Start()
    {
        // The same random number picks the sound suffix (number + 1) and the child index shown.
        int skirtNum = WJUtils.RandomInt(2);
        Common.PlaySoundEffect("P002:006_" + (skirtNum + 1));
        transform.GetChild(skirtNum).gameObject.SetActive(true);
        curGame = GameObject.Find("PBase").GetComponent<P002Scenes>();
        bubbleDele = gameObject.GetComponent<NGUIEventDelegate>();
        bubbleDele.OnTouchEnd += OnClickBubble;
        Schedule.scheduleOnce(gameObject, (dt) =>
        {
            curGame.StartTrayContainer();
            gameObject.SetActive(false);
        }, 3f);
    }
    /// <summary>
    /// Disables the collider so a second touch can't start the tray again, then stops this object's
    /// schedules so the 3-second callback doesn't start it too.
    /// </summary>
    protected void OnClickBubble(NGUIEventDelegate sender)
    {
        sender.GetComponent<BoxCollider>().enabled = false;
        sender.transform.DOScale(Vector3.zero, 0.5f).SetEase(Ease.InOutBack);
        curGame.StartTrayContainer();
        Schedule.stopAllSchedule(this.gameObject);
    }
}
