/*
 * Runs a popup chat phone where the player sends canned text lines or emojis to one male role and
 * gets a delayed reply. ShowWindow instantiates the prefab, assigns the role name and hide
 * callback, then shows it. SuperAwake collects the buttons and fills the reply table, and
 * OnBeginShow clears the previous chat and labels it with the role's name. Each sent or received
 * bubble is added under TalkView and every earlier child is shifted up by the new bubble's height,
 * while isCanClickSend blocks further sends until shortly after a reply is posted. Some message
 * kinds raise the current role's love progress, at most once per calendar day.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class PhoneContainer : PopupBoxBase
{
    /// <summary>
    /// Invoked after the popup finishes hiding when the mask is touched.
    /// </summary>
    public ED_Void OnClickHide;

    /// <summary> 当前的Game对象 </summary>
    [HideInInspector]
    public PMiniGame mCurGame;

    protected UIButton mEmojiBtn;

    protected UIButton mChatTextBtn;

    protected UILabel mMaleNameLabel;

    protected MaleRoleTemplate maleRoleTemplate;

    protected List<UIButton> mEmojiBtnList;

    protected List<UIButton> mChatTextBtnList;

    protected GameObject mHandPanel;

    protected GameObject mEmojiContainer;

    protected GameObject mTalkView;

    protected GameObject mMessageContainer;

    /// <summary>
    /// Maps each player text key to the reply keys one reply is drawn from at random; filled once
    /// by InitMessageDic.
    /// </summary>
    protected Dictionary<string, List<string>> messageDic = new Dictionary<string, List<string>>();

    protected string mCurMaleRoleName;

    protected string prefabPath = "UI/Prefabs/P014/";

    /// <summary>
    /// False from a send until 0.3 s after the reply is posted, so taps in between are ignored.
    /// </summary>
    protected bool isCanClickSend = true;

    protected FingerTip fingerTip;

    /// <summary>
    /// Counts plain text replies since the last one that carried the player's role name. Starting
    /// at 3 makes the first reply carry it; after that it resets to 0 and rises through 1, 2 and 3
    /// on three plain replies, so every fourth reply carries the name.
    /// </summary>
    protected int count = 3;

    public static PhoneContainer ShowWindow(PMiniGame cur, string maleName, ED_Void callback, GameObject parent)
    {
        GameObject go = WJUtils.InstantiatePrefab("UI/Prefabs/P014/PhoneforChat", parent);
        PhoneContainer dlg = go.GetComponent<PhoneContainer>();
        // Places the popup at a fixed local offset under parent, and the game, callback and role
        // name are all assigned before Show is called.
        dlg.transform.localPosition = new Vector3(-110, 220, -600);
        dlg.mCurGame = cur;
        dlg.OnClickHide = callback;
        dlg.mCurMaleRoleName = maleName;
        dlg.Show(null, PopupMode.ScaleOutbackWithAlpha);
        return dlg;
    }

    protected override void SuperAwake()
    {
        base.SuperAwake();
        // Touching the mask hides the popup and then runs OnClickHide if one was given.
        mMask.GetComponent<NGUIEventDelegate>().OnTouchEnd += (NGUIEventDelegate a) =>
        {
            this.Hide(() =>
            {
                if (OnClickHide != null)
                    OnClickHide();
            });
        };

        Debug.Log("<color=yellow> PhoneContainer Awake</color>");
        mHandPanel = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "HandlePanel");
        mEmojiContainer = WJUtils.FindGameObjectByNameInAllChildren(mHandPanel, "EmojiContainer");


        mMessageContainer = WJUtils.FindGameObjectByName(mHandPanel, "MessageContainer");

        GameObject emojiBtn = WJUtils.FindGameObjectByName(mEmojiContainer, "button_emoji");
        mEmojiBtnList = new List<UIButton>();
        // Every child of button_emoji is taken as an emoji button.
        for (int i = 0; i < emojiBtn.transform.childCount; i++)
        {    
            mEmojiBtnList.Add(emojiBtn.transform.GetChild(i).GetComponent<UIButton>());
        }

        Debug.Log("mEmojiBtnList.Count  ============= " + mEmojiBtnList.Count);

        GameObject chatTextBtn = WJUtils.FindGameObjectByName(mMessageContainer, "button_message");
        mChatTextBtnList = new List<UIButton>();
        for (int i = 0; i < chatTextBtn.transform.childCount; i++)
        {
            // Children named DragWidget are skipped, so only the others go into the list.
            if (chatTextBtn.transform.GetChild(i).name != "DragWidget")
                mChatTextBtnList.Add(chatTextBtn.transform.GetChild(i).GetComponent<UIButton>());
        }

        fingerTip = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "finger").GetComponent<FingerTip>();

        InitMessageDic();

    }

    protected override void OnBeginShow()
    {
        base.OnBeginShow();
        // The finger hint is turned on at each show; any emoji or talk click turns it off.
        fingerTip.EnableTip = true;
        RefreshPhontInfor();
        Debug.Log("mCurGame.QueryCurrentPage()   ==== " + mCurGame.QueryCurrentPage());
        // On the Main page the role greets the player with a random emoji as soon as the phone
        // opens.
        if (mCurGame.QueryCurrentPage() == "Main")
        {
            Common.PlaySoundEffect("Common:029");
            ReceiveEmoji("emoji01");
        }

        // Passes the current role to SetLastQuitDiaryLoveProgress each time the phone is shown.
        Singleton<GameProgressData>.Instance.SetLastQuitDiaryLoveProgress(mCurMaleRoleName);
    }

    /// <summary>
    /// Eight keys, commu_001 to commu_008, each with two or three replies; Dictionary.Add throws on
    /// a repeated key, so this may run only once per instance, from SuperAwake.
    /// </summary>
    protected void InitMessageDic()
    {
        List<string> receiveWordList1 = new List<string>();
        receiveWordList1.Add("commu_009");
        receiveWordList1.Add("commu_010");
        receiveWordList1.Add("commu_011");
        messageDic.Add("commu_001", receiveWordList1);

        List<string> receiveWordList2 = new List<string>();
        receiveWordList2.Add("commu_012");
        receiveWordList2.Add("commu_013");
        receiveWordList2.Add("commu_014");
        messageDic.Add("commu_002", receiveWordList2);

        List<string> receiveWordList3 = new List<string>();
        receiveWordList3.Add("commu_015");
        receiveWordList3.Add("commu_016");
        messageDic.Add("commu_003", receiveWordList3);

        List<string> receiveWordList4 = new List<string>();
        receiveWordList4.Add("commu_017");
        receiveWordList4.Add("commu_018");
        messageDic.Add("commu_004", receiveWordList4);

        List<string> receiveWordList5 = new List<string>();
        receiveWordList5.Add("commu_019");
        receiveWordList5.Add("commu_020");
        receiveWordList5.Add("commu_021");
        messageDic.Add("commu_005", receiveWordList5);

        List<string> receiveWordList6 = new List<string>();
        receiveWordList6.Add("commu_022");
        receiveWordList6.Add("commu_023");
        receiveWordList6.Add("commu_024");
        messageDic.Add("commu_006", receiveWordList6);

        List<string> receiveWordList7 = new List<string>();
        receiveWordList7.Add("commu_025");
        receiveWordList7.Add("commu_026");
        receiveWordList7.Add("commu_027");
        messageDic.Add("commu_007", receiveWordList7);

        List<string> receiveWordList8 = new List<string>();
        receiveWordList8.Add("commu_028");
        receiveWordList8.Add("commu_029");
        receiveWordList8.Add("commu_030");
        messageDic.Add("commu_008", receiveWordList8);
    }

    public void RefreshPhontInfor()
    {
        mTalkView = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "TalkView");

        // Removes earlier bubbles but keeps DragWidget, resetting it to height 2 at y -215 and
        // matching its collider to that size; MessageMoveUp grows its height as new bubbles
        // arrive.
        foreach (Transform item in mTalkView.transform)
        {
            if (item.name != "DragWidget")
                Destroy(item.gameObject);
            else
            {
                item.GetComponent<UIWidget>().height = 2;
                item.localPosition = new Vector3(0, -215, 0);
                item.GetComponent<BoxCollider>().size = item.GetComponent<UIWidget>().localSize;
                item.GetComponent<BoxCollider>().center = new Vector3(0, 1, 0);

            }
        }

        mMaleNameLabel = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "name").GetComponent<UILabel>();

        Debug.Log("mCurMaleRoleName    ============ " + mCurMaleRoleName);
        // Looks up the role template by name and shows its localized display name.
        maleRoleTemplate = MaleRoleTemplate.Tem(mCurMaleRoleName);
        mMaleNameLabel.text = StringsTemplate.Tem(maleRoleTemplate.Name).text;
    }

    public void OnClickEmojiBtn()
    {
        Common.PlaySoundEffect("Common:003");
        fingerTip.EnableTip = false;
        // Toggles the emoji panel and always closes the message panel, so no more than one panel
        // is open at a time.
        bool isOpen = mEmojiContainer.activeSelf ? true : false;

        mMessageContainer.SetActive(false);
        mEmojiContainer.SetActive(!isOpen);
      
    }

    public void OnClickTalkBtn()
    {
        Common.PlaySoundEffect("Common:003");
        fingerTip.EnableTip = false;
        bool isOpen = mMessageContainer.activeSelf ? true : false;

        mEmojiContainer.SetActive(false);
        mMessageContainer.SetActive(!isOpen);
        // Only when the panel opens does its scroll view spring to a fixed position with strength
        // 3.
        if (!isOpen)
            MessageContainerMove();
    }

    protected void MessageContainerMove()
    {
        SpringPanel spanel = mMessageContainer.GetComponentInChildren<SpringPanel>();
        spanel.target = new Vector3(95, -356, 0);
        spanel.strength = 3;

    }

    public void OnEmojiButtonClick()
    {
        // UIButton.current is the button that raised this click; its sprite name is what gets sent
        // as the emoji.
        UIButton cur = UIButton.current;
        if (isCanClickSend)
            SendEmoji(cur.gameObject.GetComponent<UISprite>().spriteName);
    }

    public void OnChatTextButtonClick()
    {
        UIButton cur = UIButton.current;
        if (isCanClickSend)
            SendWords(cur.gameObject);
    }

    protected void MessageMoveUp(Transform child, float moveUpHeight)
    {
        // Ordinary bubbles tween up by the height over 0.2 s; DragWidget instead grows by that
        // height, truncated to an int.
        if (child.name != "DragWidget")
        {
            child.transform.DOLocalMoveY(child.transform.localPosition.y + moveUpHeight, 0.2f);
            Debug.Log("child.transform.localPosition.y + moveUpHeight   ============= " + child.transform.localPosition.y + moveUpHeight);
        }
        else
        {
            int temp = (int)moveUpHeight;
            child.GetComponent<UIWidget>().height += temp;
        }
    }

    protected void SendWords(GameObject chatTextButton)
    {
        // The button name is split on the character '0' and the second piece is parsed, so a name
        // such as msg05 gives pieces msg and 5, and chatIndex 5.
        int chatIndex = int.Parse(chatTextButton.name.Split('0')[1]);
        // Indices up to 4 raise MaleRole02's progress and higher ones raise MaleRole04's;
        // ReceiveWords repeats the same test to add a particle effect to the reply.
        if (chatIndex <= 4 && mCurMaleRoleName == "MaleRole02")
            AddLoveProgress();
        if (chatIndex > 4 && mCurMaleRoleName == "MaleRole04")
            AddLoveProgress();
        isCanClickSend = false;
        mMessageContainer.SetActive(false);
        GameObject text = WJUtils.FindGameObjectByName(chatTextButton, "text");
        // The reply lookup uses the string key behind the button's label, so that key must be one
        // of messageDic's keys.
        string chatKey = text.GetComponent<LabelAdapter>().GetStringKey();


        string prefabFullPath = prefabPath + "Bg_ChatGirl";
        Debug.Log("prefabFullPath   ============ " + prefabFullPath);
        GameObject SendMessage = WJUtils.InstantiatePrefab(prefabFullPath, mTalkView);
        UILabel sendText = WJUtils.FindGameObjectByName(SendMessage, "text").GetComponent<UILabel>();
        sendText.text = StringsTemplate.Tem(chatKey).text.Replace("\n", string.Empty);


        // The bubble is sized to the label plus 30 on each axis.
        SendMessage.GetComponent<UISprite>().width = (int)(sendText.localSize.x + 30);
        SendMessage.GetComponent<UISprite>().height = (int)(sendText.localSize.y + 30);
        Common.PlaySoundEffect("Common:029");
        //消息从上往下移动
        float spriteHeight = SendMessage.GetComponent<UISprite>().height * SendMessage.transform.localScale.y;
        // The new bubble is the last child, so looping to childCount - 1 moves every earlier child
        // up by the new bubble's scaled height; for example, a bubble 80 high at scale 0.5 lifts
        // the others by 40.
        if (mTalkView.transform.childCount != 0)
        {
            for (int i = 0; i < mTalkView.transform.childCount - 1; i++)
            {
                MessageMoveUp(mTalkView.transform.GetChild(i), spriteHeight);
            }
        }
        Debug.Log("chatKey    ============= " + chatKey);
        // Text replies arrive after 2 s, emoji replies after 1 s.
        float secondTime = 2f;
        Schedule.scheduleOnce(gameObject, (float aa) =>
        {
            //消息出现，男主说话       
            ReceiveWords(chatKey, chatIndex);
        }, secondTime);
    }

    protected void SendEmoji(string emojiName)
    {
        // Any emoji raises progress for MaleRole01 and MaleRole03.
        if (mCurMaleRoleName == "MaleRole01" || mCurMaleRoleName == "MaleRole03")
            AddLoveProgress();
        isCanClickSend = false;
        mEmojiContainer.SetActive(false);
        string prefabFullPath = prefabPath + "Bg_ChatGirl_Emoji";
        Debug.Log(" prefabFullPath    " + prefabFullPath);
        GameObject SendEmoji = WJUtils.InstantiatePrefab(prefabFullPath, mTalkView);
        UISprite sendEmojiSprite = WJUtils.FindGameObjectByName(SendEmoji, "emoji").GetComponent<UISprite>();
        sendEmojiSprite.spriteName = emojiName;

        //消息从上往下移动
        float spriteHeight = SendEmoji.GetComponent<UISprite>().height * SendEmoji.transform.localScale.y;
        if (mTalkView.transform.childCount != 0)
        {
            for (int i = 0; i < mTalkView.transform.childCount - 1; i++)
            {
                MessageMoveUp(mTalkView.transform.GetChild(i), spriteHeight);
            }
        }

        //添加男主回复的消息
        Common.PlaySoundEffect("Common:029");
        float secondTime = 1f;
        Schedule.scheduleOnce(gameObject, (float aa) =>
        {
            ReceiveEmoji(emojiName);
        }, secondTime);
    }

    protected void ReceiveWords(string sendWords, int wordIndex)
    {
        List<string> receiveWordList = null;
        messageDic.TryGetValue(sendWords, out receiveWordList);
        Common.PlaySoundEffect("Common:028");

        int index = WJUtils.RandomInt(receiveWordList.Count);
        Debug.Log("sendWords   ==================== " + sendWords);
        Debug.Log("index   ============ " + index);
        Debug.Log("receiveWordList[index]   ==================== " + receiveWordList[index]);

        string prefabFullPath = prefabPath + "Bg_ChatBoy";
        GameObject ReceiveWords = WJUtils.InstantiatePrefab(prefabFullPath, mTalkView);
        UILabel receiveText = WJUtils.FindGameObjectByName(ReceiveWords, "text").GetComponent<UILabel>();
        // When the counter has reached 3, the player's role name is added: in front with a comma
        // when the language setting is Chinese, otherwise after the reply with an exclamation
        // mark.
        if (count >= 3)
        {
            count = 0;
            string curLanguage = TORVILOR.IScriptableObjectReader<TORVILOR.SettingReader, TORVILOR.SettingAsset>.ScriptableObject.Language.ToString().ToLower();

            if (curLanguage == "chinese")
                receiveText.text = Singleton<GameProgressData>.Instance.GetRoleName() + "," + StringsTemplate.Tem(receiveWordList[index]).text.Replace("\n", string.Empty);
            else
                receiveText.text = StringsTemplate.Tem(receiveWordList[index]).text.Replace("\n", string.Empty) + " " + Singleton<GameProgressData>.Instance.GetRoleName() + "!"; ;

        }
        else
        {
            count++;
            receiveText.text = StringsTemplate.Tem(receiveWordList[index]).text.Replace("\n", string.Empty);
        }

        ReceiveWords.GetComponent<UISprite>().width = (int)(receiveText.localSize.x + 30);
        ReceiveWords.GetComponent<UISprite>().height = (int)(receiveText.localSize.y + 30);

        //消息从上往下移动
        float spriteHeight = ReceiveWords.GetComponent<UISprite>().height * ReceiveWords.transform.localScale.y;
        if (mTalkView.transform.childCount != 0)
        {
            for (int i = 0; i < mTalkView.transform.childCount - 1; i++)
            {
                MessageMoveUp(mTalkView.transform.GetChild(i), spriteHeight);
            }
        }
        // The same index and role test used in SendWords marks the reply with a particle effect
        // placed above its text, on the Default sorting layer at order 3.
        int chatIndex = wordIndex;
        if (chatIndex <= 4 && mCurMaleRoleName == "MaleRole02")
        {
            ParticleSystem ps = Common.ShowParticles("Particles/P014/P014_commu", ReceiveWords, 2f);
            ps.transform.localPosition = receiveText.transform.localPosition + new Vector3(0, receiveText.height, 0);
            ps.GetComponent<Renderer>().sortingLayerName = "Default";
            ps.GetComponent<Renderer>().sortingOrder = 3;
            ps.Play();
        }
        if (chatIndex > 4 && mCurMaleRoleName == "MaleRole04")
        {
            ParticleSystem ps = Common.ShowParticles("Particles/P014/P014_commu", ReceiveWords, 2f);
            ps.GetComponent<Renderer>().sortingLayerName = "Default";
            ps.GetComponent<Renderer>().sortingOrder = 3;
            ps.transform.localPosition = receiveText.transform.localPosition + new Vector3(0, receiveText.height, 0);
            ps.Play();
        }
        // Cancelling first leaves only one pending unlock, so sending is re-enabled 0.3 s after
        // the latest reply.
        CancelInvoke("SetClickSend");
        Invoke("SetClickSend", 0.3f);
    }

    protected void SetClickSend()
    {
        isCanClickSend = true;
    }

    private void ReceiveEmoji(string emojiName)
    {
        // A draw n below 9 gives "emoji0" followed by n + 1, so 4 gives emoji05; a draw of 9 gives
        // emoji10.
        int index = WJUtils.RandomInt(10);
        string emoji = null;
        if (index + 1 < 10)
            emoji = "emoji0" + (index + 1);
        else
            emoji = "emoji" + (index + 1);
        Common.PlaySoundEffect("Common:028");
        string prefabFullPath = prefabPath + "Bg_ChatBoy_Emoji";
        GameObject ReceiveEmoji = WJUtils.InstantiatePrefab(prefabFullPath, mTalkView);
        UISprite sendEmojiSprite = WJUtils.FindGameObjectByName(ReceiveEmoji, "emoji").GetComponent<UISprite>();
        sendEmojiSprite.spriteName = emoji;

        //消息从上往下移动
        float spriteHeight = ReceiveEmoji.GetComponent<UISprite>().height * ReceiveEmoji.transform.localScale.y;
        if (mTalkView.transform.childCount != 0)
        {
            for (int i = 0; i < mTalkView.transform.childCount - 1; i++)
            {
                MessageMoveUp(mTalkView.transform.GetChild(i), spriteHeight);
            }
        }
        // For MaleRole01 and MaleRole03 every emoji reply gets the particle effect, placed half
        // the sprite's height above the emoji.
        if (mCurMaleRoleName == "MaleRole01" || mCurMaleRoleName == "MaleRole03")
        {
            ParticleSystem ps = Common.ShowParticles("Particles/P014/P014_commu", ReceiveEmoji, 2f);
            ps.transform.localPosition = sendEmojiSprite.transform.localPosition + new Vector3(0, sendEmojiSprite.height / 2, 0);
            ps.GetComponent<Renderer>().sortingLayerName = "Default";
            ps.GetComponent<Renderer>().sortingOrder = 3;
            ps.Play();
        }
        CancelInvoke("SetClickSend");
        Invoke("SetClickSend", 0.3f);
    }


    protected void AddLoveProgress()
    {
        // The stored sign time is year, month and day joined by underscores, the same unpadded
        // format written below, and the parts are compared as integers.
        string time = Singleton<GameProgressData>.Instance.GetSignTime(mCurMaleRoleName);

        int year = int.Parse(time.Split('_')[0]);
        int month = int.Parse(time.Split('_')[1]);
        int day = int.Parse(time.Split('_')[2]);


        int tempYear = DateTime.Today.Year;
        int tempMonth = DateTime.Today.Month;
        int tempDay = DateTime.Today.Day;


        Debug.Log("today      ================ " + tempYear);
        Debug.Log("today      ================ " + tempMonth);
        Debug.Log("today      ================ " + tempDay);

        // Progress rises by 1 only when the stored date is not today; today's date is then stored,
        // so further qualifying messages on the same day add nothing.
        if (year == tempYear && month == tempMonth && day == tempDay)
        {
            Debug.Log("今天已经发过男主喜欢的信息了");
        }
        else
        {
            Debug.Log("男主 " + mCurMaleRoleName + "好感度 " + Singleton<GameProgressData>.Instance.GetMaleLoveProgress(mCurMaleRoleName));
            Singleton<GameProgressData>.Instance.AddMaleLoveProgress(mCurMaleRoleName, 1);
            Debug.Log("男主 " + mCurMaleRoleName + "好感度 " + Singleton<GameProgressData>.Instance.GetMaleLoveProgress(mCurMaleRoleName));

            string newTime = tempYear + "_" + tempMonth + "_" + tempDay;

            Singleton<GameProgressData>.Instance.SetSignTime(mCurMaleRoleName, newTime);
        }

    }
}
