/*
 * A player profile popup that shows the head, name, country, fans, rank and three stat bars read
 * from GameProgressData. On wake it caches its widgets and recomputes and saves the rank from
 * current fans. It also turns each stat's cumulative experience into a level and an in-level
 * ratio, and hides the GameCenter object. Its buttons close it and can open scene P022, the name
 * popup or the country popup, and those popups reopen this one when they close. The directional
 * light's y angle is 240 while it is shown and goes back to 280 on each closing button.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoleInfo : PopupBoxBase {

    public bool IsTest = true;

    protected UIButton mBackButton;
    protected UIButton mHeadBtn;
    protected UIButton mNameBtn;
    protected UIButton mCountryBtn;
    
    protected UILabel mNameLabel;
    protected UISprite mCountrySprite;
    protected UISprite mHead;
    protected UILabel mRankLabel;
    protected UILabel mFansLabel;

    protected UIProgressBar mBodyProgress;
    protected UIProgressBar mArtProgress;
    protected UIProgressBar mGlamorProgress;
    protected StringsTemplate stringTem;
    protected GameObject mRole;

    protected GameObject mGameCenter;

    [HideInInspector]
    public P000Scenes curGame;
    [HideInInspector]
    public ED_Void clickCallback;

    public static void ShowRoleInfo(P000Scenes cur, ED_Void callback)
    {
        GameObject root = GameObject.Find("UI Root");
        // Unlike the other popups, it is instantiated directly under UI Root.
        GameObject go = WJUtils.InstantiatePrefab("UI/Prefabs/P011/p011_Information", root);

        RoleInfo rc = go.GetComponent<RoleInfo>();
        rc.curGame = cur;
        rc.clickCallback = callback;

		GameObject direcLight = GameObject.Find("Art/Directional light");
		if(direcLight!=null)
		{
			direcLight.transform.localEulerAngles = new Vector3(50,240,0);
		}
        rc.Show();
    }

	protected override void SuperAwake()
    {
		base.SuperAwake();
        InitRoleInfo();
		// Runs after InitRoleInfo and needs a Quee child that carries a QueenRole component.
		WJUtils.FindComponent<QueenRole>(this.gameObject ,"Quee").gameObject.AddComponent<ControlWindowRoleHair>();
    }

 
    protected void InitRoleInfo()
    {
        mHead = WJUtils.FindComponent<UISprite>(this.gameObject, "head");
        mNameLabel = WJUtils.FindComponent<UILabel>(this.gameObject, "infor_name");
        mCountrySprite = WJUtils.FindComponent<UISprite>(this.gameObject, "infor_country");
        mRankLabel = WJUtils.FindComponent<UILabel>(this.gameObject, "infor_rank");
        mFansLabel = WJUtils.FindComponent<UILabel>(this.gameObject, "infor_fans");
        mBodyProgress = WJUtils.FindComponent<UIProgressBar>(this.gameObject, "Fitness");
        mArtProgress = WJUtils.FindComponent<UIProgressBar>(this.gameObject, "Art");
        mGlamorProgress = WJUtils.FindComponent<UIProgressBar>(this.gameObject, "Glamor");

        mRole = WJUtils.FindGameObjectByNameInAllChildren(this.gameObject, "Quee");
        if (mRole.GetComponent<HandFloral>() == null)
        {
            mRole.AddComponent<HandFloral>();
        }
        
        UpdateInfor();

        mGameCenter = WJUtils.FindGameObjectByNameInAllChildren(this.gameObject, "GameCenter");
        mGameCenter.SetActive(false);
    }

    protected void UpdateInfor()
    {
        // The head sprite name is infor_head0 followed by the skin number, so skin 3 gives
        // infor_head03.
        mHead.spriteName = "infor_head0" + GameProgressData.Instance.GetRoleSkin();
        mNameLabel.text = GameProgressData.Instance.GetRoleName();
        string country = GameProgressData.Instance.GetNation();
        mCountrySprite.spriteName = CountryTemplate.Tem(country).Icon;
        mFansLabel.text = GameProgressData.Instance.GetFans().ToString();
		// The rank is recomputed and saved before it is read, so the label matches current fans.
		PlayerRank();
        mRankLabel.text = GameProgressData.Instance.GetRanking().ToString();

		float ratio = 0;
		float leve = 0;

		// ManageData writes through ref. Each stat uses fresh zeroed locals, so an empty level
		// table leaves both the level and the bar at 0.
		ManageData(GameProgressData.Instance.GetBody(),ref leve,ref ratio);
		mBodyProgress.value = ratio;
		SetLeve(mBodyProgress.gameObject,leve);

		float ratio1 = 0;
		float leve1 = 0;
		
		ManageData(GameProgressData.Instance.GetArt(),ref leve1,ref ratio1);
		mArtProgress.value = ratio1;
		SetLeve(mArtProgress.gameObject,leve1);

		float ratio2 = 0;
		float leve2 = 0;
		
		ManageData(GameProgressData.Instance.GetInfection(),ref leve2,ref ratio2);
		mGlamorProgress.value = ratio2;
		SetLeve(mGlamorProgress.gameObject,leve2);

	}

	/// <summary>
	/// Uses the same rule as RankWindow. Scanning from VCharacter_200 upward, the player ranks one
	/// below the first character with more fans. The rank is 200 if no character has more or if
	/// fans are 666 or less, and 1 at 92000 or more.
	/// </summary>
	protected void PlayerRank()
	{
		int playerRank = 200;
		
		int playerFans = GameProgressData.Instance.GetFans();
		
		Debug.Log("PlayerFans     = " + playerFans);
		if (playerFans > 666 && playerFans < 92000) {
			
			for (int i = 200; i > 0; i--) {
				int fans;
				 
				fans = VirtualCharacterTemplate.Tem("VCharacter_" + ChangeIndex(i)).fans;
				 
				if (playerFans < fans) 
				{
					playerRank = i + 1;
					
					break;
				}
			}
			
		} else {
			Debug.Log("2");
			playerRank = playerFans >= 92000 ? 1 : 200;
		}
		
		GameProgressData.Instance.SaveRanking(playerRank);
	}
    
	/// <summary>
	/// Expects labels named after the bar plus _score and _score_full, such as Fitness_score.
	/// Levels up to 30 show the number, while 31, which ManageData gives only past the end of the
	/// table, shows the full label.
	/// </summary>
	private void SetLeve(GameObject target,float leve)
	{
		GameObject parent = target;

		Debug.Log("target      =============  "+target.name);
		
		UILabel leveLab  = WJUtils.FindComponent<UILabel>(parent,target.name+"_score");
		UILabel leveLab2  = WJUtils.FindComponent<UILabel>(parent,target.name+"_score_full");

		if (leve < 31) 
		{
			leveLab.gameObject.SetActive(true);
			leveLab2.gameObject.SetActive(false);

			leveLab.text = leve.ToString();

			Debug.Log("leve.ToString(): " + leve.ToString());
			Debug.Log("leveLab: " + leveLab.text);
		}
		else
		{
			leveLab2.gameObject.SetActive(true);
			leveLab.gameObject.SetActive(false);
		}

	}
	/// <summary>
	/// Adds up each level's exp until the running total reaches value; that level is i + 1, and
	/// ratio is the progress within it. With exp 100, 200, 300 and value 250, the total reaches 300
	/// at i = 1, giving level 2 and ratio (250 - 100) / 200 = 0.75. A value of 0 gives level 1 and
	/// ratio 0.
	/// </summary>
	public void ManageData(float value,ref float leve,ref float ratio)
	{
		Debug.Log("<color=yellow> ManageData##############value  </color> "+value);
		
		List<LevelTemplate> levels = LevelTemplate.Lis();
		float LevNeed = 0;
		int levNum = 0; 
		
		for(int i = 0;i < levels.Count;i ++)//按lv依次累计所需总数,0为lv1,1为lv1=》lv2;2为lv1=》lv3依次下去
		{
			LevNeed += levels[i].exp;
			
			if(value <= LevNeed)
			{
				levNum = i+1;
				
				if(i!=0)
				{
					// Relies on LevelTemplate.Tem(levNum) being the same entry as levels[i], so
					// the previous total is LevNeed minus its exp.
					ratio  = (value -  (LevNeed-LevelTemplate.Tem(levNum).exp))/LevelTemplate.Tem(levNum).exp;
				}
				else if(i == 0)
				{
					ratio  = value/LevelTemplate.Tem(1).exp;
				}

				// From level 30 on, the ratio is capped at 1.
				if(levNum>=30)
				{
					ratio = ratio >=1f?1f:ratio;
				}
				
				Debug.Log("<color=yellow> ManageData##############ratio  </color> "+ratio);
				
				break;
			}
			else if(i == levels.Count-1)
			{	
				// Past the table's total, the level is 31 with a full bar.
				if(value >= LevNeed)
				{
					levNum = 31;
					ratio = 1f;
				}
				
			}
			
		}
		
		leve = levNum;
	}

    /// <summary>
    /// Each closing branch restores the light inside the hide callback; GameCenter only plays the
    /// click sound.
    /// </summary>
    public void OnButtonClick()
    {
        switch (UIButton.current.name)
        {
            case "button_back":
                Hide(delegate { ResetDirectLight(); });
                break;
            case "button_head":
                Common.PlaySoundEffect("Common:003");
                Hide(delegate 
                    { 
						ResetDirectLight();
                        GameDataPerson.fromMainToP022 = true;
                        curGame.GotoScene("P022","LoadingScene"); 
                    });
                break;
            case "button_name":
                Common.PlaySoundEffect("Common:003");
                Hide(delegate { ResetDirectLight(); ResetName.ShowResetName(curGame, null); });
                break;
            case "button_country":
                Common.PlaySoundEffect("Common:003");
                Hide(delegate { ResetDirectLight(); ResetNation.ShowResetNation(curGame, null); });
                break;
            case "GameCenter":
                Common.PlaySoundEffect("Common:003");
                break;
        }
    }

	protected void ResetDirectLight()
	{
		GameObject direcLight = GameObject.Find("Art/Directional light");
		if (direcLight != null)
		{
			direcLight.transform.localEulerAngles = new Vector3(50, 280, 0);
		}
	}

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
}
