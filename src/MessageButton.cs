/*
 * Places the phone button in the message scene. Every 0.1 s it collects the roles that
 * GameProgressData reports as able to send an emoji and picks the one with the highest love
 * progress. When such a role exists and the button is hidden, it shows the button, starts a
 * looping shake and finger tip, and plays a sound. The chosen role name is stored as the name of
 * the button's first child. A click reads that name, clears the role's flag, opens PhoneContainer
 * for it, hides the button and restarts the poll.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;


/// <summary>
/// Phone Button in Message Scene
/// </summary>
public class MessageButton : MonoBehaviour
{
    public string mRoleName;
    public UIButton mPhoneButton;
    public GameObject mMarkGo;
    public GameObject   mPBase;
    public GameObject mCenter;

    protected List<string> mMaleRoleList;
   
    protected void Awake() {
        GameObject tempUIroot = GameObject.Find("UI Root");
        mPhoneButton = WJUtils.FindGameObjectByNameInAllChildren(tempUIroot,"PhoneButton").GetComponent<UIButton>();
        mPhoneButton.onClick.Add(new EventDelegate(this, "OnClickPhoneBtn"));

        // The name of this child object holds the role selected for the next click.
        mMarkGo = mPhoneButton.gameObject.transform.GetChild(0).gameObject;

        mPBase = GameObject.Find("PBase");
        mCenter = WJUtils.FindGameObjectByName(tempUIroot,"Screen_Center");

        InvokeRepeating("CheckMessageButtonShow", 0f, 0.1f);

    }

    protected void OnDestroy() {
        CancelInvoke("CheckMessageButtonShow");
    }

    protected void TipAnimation(bool isEnable) {
        GameObject go = WJUtils.FindGameObjectByName(mPhoneButton.gameObject, "PhoneIcon");
        FingerTip fingerTipc = WJUtils.FindGameObjectByName(mPhoneButton.gameObject, "finger").GetComponent<FingerTip>();
        if (isEnable) {
            fingerTipc.EnableTip = true;
            // The finger tip turns off after 32 s even if the button is still shown.
            Invoke("SetFingerTipDisable", 32f);
            // Tweens use the transform as their id, so killing by that id removes any earlier
            // shake before a new one starts.
            DOTween.Kill(go.transform);
            // Each loop has four jolts to (5.6, 10.3) and back, with each move taking 0.05 s,
            // followed by a 5 s rest. The moves total 0.4 s and the pauses 5.5 s, so one cycle
            // lasts 5.9 s, and it repeats until it is killed by id.
            Sequence s = DOTween.Sequence();
            s.Append(go.transform.DOLocalMove(new Vector3(5.6f, 10.3f, 0f), 0.05f));
            s.AppendInterval(0.05f);
            s.Append(go.transform.DOLocalMove(new Vector3(0f, 0f, 0f), 0.05f));
            s.AppendInterval(0.2f);
            s.Append(go.transform.DOLocalMove(new Vector3(5.6f, 10.3f, 0f), 0.05f));
            s.AppendInterval(0.05f);
            s.Append(go.transform.DOLocalMove(new Vector3(0f, 0f, 0f), 0.05f));
            s.AppendInterval(0.05f);
            s.Append(go.transform.DOLocalMove(new Vector3(5.6f, 10.3f, 0f), 0.05f));
            s.AppendInterval(0.05f);
            s.Append(go.transform.DOLocalMove(new Vector3(0f, 0f, 0f), 0.05f));
            s.AppendInterval(0.05f);
            s.Append(go.transform.DOLocalMove(new Vector3(5.6f, 10.3f, 0f), 0.05f));
            s.AppendInterval(0.05f);
            s.Append(go.transform.DOLocalMove(new Vector3(0f, 0f, 0f), 0.05f));
            s.AppendInterval(5.0f);
            s.SetLoops(-1);
            s.SetId(go.transform);
        }
        else {
            fingerTipc.EnableTip = false;
            DOTween.Kill(go.transform);
        }
    }

    protected void SetFingerTipDisable() {
        FingerTip fingerTipc = WJUtils.FindGameObjectByName(mPhoneButton.gameObject, "finger").GetComponent<FingerTip>();
        fingerTipc.EnableTip = false;
    }

    protected void CheckMessageButtonShow() {
        // Rebuilt from scratch on every poll, in template order.
        mMaleRoleList = new List<string>();
        for (int i = 0; i < MaleRoleTemplate.Lis().Count; i++) {
            if (Singleton<GameProgressData>.Instance.IsMaleRoleCanSendEmoji(MaleRoleTemplate.Lis()[i].key)) {
                Debug.Log("MaleRoleTemplate.Lis()[i].key    = " + MaleRoleTemplate.Lis()[i].key );
                mMaleRoleList.Add(MaleRoleTemplate.Lis()[i].key);
            }
        }

        // Runs only while the button is hidden, so the sound and animation start once per showing.
        // A role that becomes flagged later does not change the chosen role until the next click.
        if (CompareLoveProgress() != null && !mPhoneButton.gameObject.activeSelf) {
            Debug.Log("<color=yellow> mMaleRoleList.count  =  </color>  " +mMaleRoleList.Count);
            //显示电话 左右晃动
            mPhoneButton.gameObject.SetActive(true);
            TipAnimation(true);

            Common.PlaySoundEffect("Common:028");


            // A second call over the same list gives the same role as the check above.
            mMarkGo.gameObject.name = CompareLoveProgress();
        }
    }

    protected void OnClickPhoneBtn() {
        string cur = mMarkGo.gameObject.name;
        
        //进入电话界面 停止电话晃动 红点点重新开始纪录
      
        Singleton<GameProgressData>.Instance.DisableMaleRoleCanSendEmoji(cur);

        PhoneContainer.ShowWindow(mPBase.GetComponent<PMiniGame>(),cur, null, mCenter);
        mPhoneButton.gameObject.SetActive(false);
        TipAnimation(false);
        mMaleRoleList.Remove(cur);
      
        // Restarting the poll lets the next flagged role bring the button back within 0.1 s.
        CancelInvoke("CheckMessageButtonShow");
        InvokeRepeating("CheckMessageButtonShow", 0f, 0.1f);
    }
    

    /// <summary>
    /// Returns null for an empty list. Because the comparison is strict, ties go to the role
    /// earlier in template order. Example: with A at 60, B at 90 and C at 90, the result is B.
    /// </summary>
    protected string CompareLoveProgress() {

        string maxName = null;
        List<float> complateList =new List<float>();
        if (mMaleRoleList.Count>0) {
            float MaxValue = Singleton<GameProgressData>.Instance.GetMaleLoveProgress(mMaleRoleList[0]);
            maxName = mMaleRoleList[0];
            for (int i = 1; i < mMaleRoleList.Count; i++) {
                if (MaxValue < Singleton<GameProgressData>.Instance.GetMaleLoveProgress(mMaleRoleList[i])) {
                    MaxValue = Singleton<GameProgressData>.Instance.GetMaleLoveProgress(mMaleRoleList[i]);
                    maxName = mMaleRoleList[i];
                }
            }

        }
        return maxName;
    }
}
