/*
 * A popup that lists 200 ranking rows and scrolls to the player's place. Init runs from SuperStart
 * and computes the player's rank from saved fans, then saves it. It then fills the
 * ScrollViewSwapper with one RankData per rank, and the swapper's CreateSubItem callback builds
 * each RankItem row. After a short delay the list tweens to the player's row, then plays rank-tier
 * sounds and particles. Tapping a row loads a video scene, while the back button and the mask both
 * stop the P012:003 sound and hide the window before calling clickCallback.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
public class RankWindow : PopupBoxBase {
    [HideInInspector]
    public P000Scenes mCurGame;
    [HideInInspector]
    public ED_Void clickCallback;

    protected UIButton mBackButton;
    protected ScrollViewSwapper mSwapper;

    protected GameObject UI_Root;

    protected List<RankItem> mRankList = new List<RankItem>();

    /// <summary>
    /// Defaults to 200, the last place, until PlayerRank overwrites it.
    /// </summary>
    protected int playerRank = 200;

    /// <summary>
    /// While false, the post-scroll callback plays the drop particle once and then sets it true.
    /// Init sets it false only when GameProgressData.P013PlayParticle is true.
    /// </summary>
    protected bool isPlayParticleRole;
    /// <summary>
    /// Loads the rank prefab under UI Root/Screen_Center at z -600, gives it the scene and
    /// callback, and shows it. Init runs from SuperStart, not here.
    /// </summary>
    public static void ShowWindow(P000Scenes cur, ED_Void callback)
    {
        GameObject root = GameObject.Find("UI Root/Screen_Center");
        GameObject go = NGUITools.AddChild(root, Resources.Load("UI/Prefabs/P012/p012_Rank") as GameObject);
        go.transform.localPosition = new Vector3(0, 0f, -600);

        RankWindow rw = go.GetComponent<RankWindow>();
        rw.mCurGame = cur;
        rw.clickCallback = callback;
        rw.haveSound = true;
        rw.Show();
    }
        
	protected override void SuperStart()
	{
		base.SuperStart();
		Init();
	}

    protected void Init()
    {
        UI_Root = GameObject.Find("UI Root");

        mSwapper = WJUtils.FindComponent<ScrollViewSwapper>(gameObject, "ItemsList");
        // Subscribed before LoadRank adds data, so the swapper can build rows for those entries.
        mSwapper.OnCreateSubItem += CreateSubItem;

        mBackButton = WJUtils.FindComponent<UIButton>(this.gameObject, "button_back");
        mBackButton.onClick.Add(new EventDelegate(this, "OnBackButtonClick"));

		if(!GameProgressData.P013PlayParticle)
		{
			isPlayParticleRole = true;
		}
		else
		{
			isPlayParticleRole = false;
		}

        mMask.gameObject.AddComponent<NGUIEventDelegate>().OnTouchEnd += (sender)=> 
        {
            Common.StopSoundEffect("P012:003"); 
            Hide(delegate { if (clickCallback != null) { clickCallback(); } });
        };

        // PlayerRank must run before LoadRank, which reads playerRank to place the player's row
        // and to scroll to it.
        PlayerRank();
        LoadRank();
        Common.PlaySoundEffect("P012:003");
    }
        
    protected void OnBackButtonClick()
    {
        Common.StopSoundEffect("P012:003"); 
        Hide(delegate { if (clickCallback != null) { clickCallback(); } });
    }

    protected GameObject CreateSubItem()
    {
        RankItem item = WJUtils.InstantiatePrefab("UI/Prefabs/P012/RankItem").AddComponent<RankItem>();
        mRankList.Add(item);
        item.OnClick += OnClickPlayVideo;
        return item.gameObject;
    }

    /// <summary>
    /// Walks the characters from VCharacter_200 up toward VCharacter_001 and stops at the first one
    /// with more fans than the player. The player goes one place below it: if VCharacter_150 is the
    /// first, the rank is 151. If none has more, playerRank keeps its previous value. Fans of 666
    /// or less give 200, and fans of 92000 or more give 1.
    /// </summary>
    protected void PlayerRank()
    {
        int playerFans = GameProgressData.Instance.GetFans();

        Debug.Log("PlayerFans     = " + playerFans);

        if (playerFans > 666 && playerFans < 92000)
        {
            for (int i = 200; i > 0; i--)
            {
                int fans = VirtualCharacterTemplate.Tem("VCharacter_" + ChangeIndex(i)).fans;

                if (playerFans < fans)
                {
                    playerRank = i + 1;

                    break;
                }
            }
        }
        else
        {
            Debug.Log("2");
            playerRank = playerFans >= 92000 ? 1 : 200;
        }

        GameProgressData.Instance.SaveRanking(playerRank);
    }


    public void OnClickPlayVideo(RankItem sender)
    {
        // Scene touch and the row's collider are turned off so the row cannot be tapped again
        // while the scene loads.
        mCurGame.SetSceneTouchEnable(false);
        sender.mVideo.GetComponent<BoxCollider>().enabled = false;
        if (!sender.isSelf)
        {
            // Other characters get a negative video index, -(index + 100), so row index 7 gives
            // -107. The scene is P001_01 to P001_04 at random, because the int Random.Range
            // excludes its upper bound.
            GameProgressData.CurrentVideoIndex = -(sender.index + 100);
            string sceneName = "P001_0" + Random.Range(1, 5);
            mCurGame.GotoScene(sceneName, "LoadingScene");
        }
        else
        {
            // The player's row uses VideoIndex - 1 and reads the scene suffix saved in PlayerPrefs
            // under SceneNum followed by that index.
            GameProgressData.CurrentVideoIndex = GameProgressData.VideoIndex - 1;
            string sceneName = PlayerPrefs.GetString("SceneNum" + GameProgressData.CurrentVideoIndex);
            sceneName = "P001_0" + sceneName;
			mCurGame.GotoScene(sceneName, "LoadingScene");

        }
    }

    /// <summary>
    /// Zero-pads to three digits to match template keys: 7 gives 007, 42 gives 042 and 150 stays
    /// 150.
    /// </summary>
    protected string ChangeIndex(int num)
    {
        if (num < 10)
        {
            return "00" + num;
        }
        else if (num < 100)
        {
            return "0" + num;
        }
        else
        {
            return num.ToString();
        }
    }

    /// <summary>
    /// Adds ranks 1 to 200 in order. The player's rank takes the slot of the character with that
    /// number, whose template is then unused, and that entry is flagged to play the highlight
    /// particle.
    /// </summary>
    protected void LoadRank()
    {
		for (int i = 1; i < 201; i++) 
		{
			RankData data;
			if(i != playerRank)
			{
				data = new RankData(VirtualCharacterTemplate.Tem("VCharacter_" + ChangeIndex(i)), i, false);
			}
			else
			{
				Debug.Log("玩家的排名是: " + i);
				data = new RankData(true, i, true);
			}
			mSwapper.Add(data);
		}
		
		// The scroll starts after a 0.1 second delay, not in the same frame as the Adds.
		Schedule.scheduleOnce(this.gameObject, (float f)=>
		{
			ScrollViewMove(playerRank, () => 
			{
				// Hides any P012_Move particle left under the list before the tier effects play.
				GameObject temp = WJUtils.FindGameObjectByNameInAllChildren(mSwapper.gameObject, "P012_Move(Clone)");
				if(temp!=null)
				{
					temp.SetActive(false);
				}
			
				if(!isPlayParticleRole)
				{
					isPlayParticleRole = true;
					Common.PlaySoundEffect("Common:012");
					Common.ShowParticles("Particles/P012/P012_Movedown", UI_Root, 6);
					
					if(GameProgressData.Instance.IsFirstRunMainScene())
						WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "finger").SetActive(true);
				}

				// Rank 1, ranks 2 to 10 and ranks 11 to 50 each get their own sound; ranks above
				// 50 get none.
				if (playerRank == 1)
				{
					Common.PlaySoundEffect("P012:006"); 
				}
				else if (playerRank <= 10) 
				{
					Common.PlaySoundEffect("P012:005"); 
				}
				else if (playerRank <= 50) 
				{
					Common.PlaySoundEffect("P012:004"); 
				}
			});
		}, 0.1f);
	}

	/// <summary>
	/// Moves the panel up and its clip offset down by the same amount, 40 units per rank, which
	/// keeps the clip window in place while the content scrolls. The subtracted count i is 5, or 10
	/// when playerRank exceeds 195. Rank 50 gives (50 - 5) * 40 = 1800 units plus 5 more over 5
	/// seconds, and rank 198 gives (198 - 10) * 40 = 7520.
	/// </summary>
	protected void ScrollViewMove(int rank, ED_Void callBack)
	{
		UIPanel mPanel = mSwapper.GetComponent<UIPanel>();
		Vector3 v3 = Vector3.zero;
		Vector2 v2 = Vector2.zero;
		int i = 0;
		
		if (playerRank > 195) 
		{
			i = 10;
		} else 
		{
			i = 5;
		}
		
		// Ranks 1 to 5 do not scroll, but the callback still runs after 3 seconds.
		if (rank > 5)
		{
			Schedule.scheduleOnce(this.gameObject, (float a) => 
			{
				Common.PlaySoundEffect("P012:002");
			}, 2);

			v3 = mSwapper.transform.localPosition + (rank - i) * new Vector3(0, 40, 0);
			v2 = mPanel.clipOffset - (rank - i) * new Vector2(0, 40);
			DOTween.To(()=> {return mSwapper.transform.localPosition;},lp=> {mSwapper.transform.localPosition = lp;}, v3 + new Vector3(0, 5, 0), 5).SetEase(Ease.OutQuart);
			// Only the clip tween carries the callback. Both tweens share the same duration and
			// ease, so they end together.
			DOTween.To(()=> {return mPanel.clipOffset;},lp=> {mPanel.clipOffset = lp;}, v2 - new Vector2(0, 5), 5).SetEase(Ease.OutQuart).OnComplete(() => {if (callBack != null) {callBack();}});
		}
		else
		{
			Schedule.scheduleOnce(this.gameObject, (float a) => 
			{
				if (callBack != null) {callBack();}
			}, 3);
		}
	}
}
