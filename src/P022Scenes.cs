/*
 * Builds three preset characters from their templates, lets the player pick one, and stores the
 * pick as the player's starting role. ChooseRole turns a VirtualCharacterTemplate into hair,
 * ornaments, skinned clothing, hand items, makeup, brow material, skin textures and a shadow.
 * P022Scenes pairs each role under "1".."3" in root1 with a click target of the same name in
 * root2, walks the roles in one after another, and turns taps on only once the last has arrived. A
 * single tap selects a role, a double tap selects it and moves on, and the Next button writes the
 * selected role's template into GameProgressData under key "1001" before loading the next scene.
 * lastRole and curParticle hold the current selection between these handlers.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// Chooses the role.
/// </summary>

public class ChooseRole : QueenRole 
{
	/// <summary>
	/// The chooseDress enum.
	/// </summary>
	public enum E_ChooseDress
	{
		Hair,
		FullColor,
		Clothes,
		Skirt,
		Socks,
		Eyeshadow,
		Facepaint,
		Count
	}
	/// <summary>
	/// The queue key.
	/// </summary>
    public string queeKey;
    /// <summary>
    /// The vct.
    /// </summary>
    [HideInInspector]
    public VirtualCharacterTemplate vct;
	/// <summary>
	/// The name plate.
	/// </summary>
    public UILabel mNamePlate;
    /// <summary>
    /// The role root.
    /// </summary>
    public GameObject mRoleRoot;
    /// <summary>
    /// The is show information.
    /// </summary>
    public bool isShowInformation = false;
	private CustomAnimator mAnimator;

	public static ChooseRole Replace(string key, GameObject go)
	{
		return QueenRole.Replace<ChooseRole>(key, go);
	}

	/// <summary>
	/// Supers the awake.
	/// </summary>
	protected override void SuperAwake()
	{
		// Creates one empty entry for each dress type value 1 through 20, so later lookups by any
		// of these types find a key.
		mCurrentDresses = new Dictionary<E_DressUpTye, string>();
		for (int i = 1; i < 21; i++) 
		{
			E_DressUpTye e_ = (E_DressUpTye)i;
			mCurrentDresses.Add( e_, string.Empty);
		}
		InitBones ();
		InitLocationMaterialDic ();
		// The animator is added in Awake, so P022Scenes.ShowBegin, which runs from Start, can
		// already use MAnimator.
		mAnimator = gameObject.AddComponent<CustomAnimator> ();
	}
		
    public CustomAnimator MAnimator
	{
		get
		{
			return mAnimator;
		}
		set { mAnimator = value; }
	}
	/// <summary>
	/// Supers the start.
	/// </summary>
	protected override void SuperStart()
	{
        // queeKey must be set before Start, because InitDress and SaveChooseRoleInfo both read
        // fields from this template.
        vct = VirtualCharacterTemplate.Tem(queeKey);
        mHairRoot = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "location_hair");
        if (isShowInformation) 
        {
			Debug.Log ("%%%%" + queeKey);
        }
        InitDress();
		InitBrow ();
		InitShadow ();
    }

	/// <summary>
	/// Inits the dress.
	/// </summary>
    protected void InitDress()
    {
		if (vct.hair_01 != string.Empty) {
			MHair = WJUtils.InstantiatePrefab (DressupTemplate.Tem(vct.hair_01).ResName, mHairRoot);
		}
		// Uses MHair from the hair_01 branch above, so a template that sets hair_02 must also set
		// hair_01.
		if (vct.hair_02 != string.Empty) {
			string texName = MHair.name;
			// Keeps only the text before the first '(', so a suffix such as "(Clone)" on the
			// instance name stays out of the texture path; "hair_05(Clone)" gives "hair_05".
			texName = texName.Split ('(')[0];
			texName = "Entities/DressUp/Texture/" + texName + DressupTemplate.Tem (vct.hair_02).ResName;
			Material hairMat = WJUtils.FindGameObjectByName (MHair, "Skin").GetComponent<Renderer> ().material;
			hairMat.SetTexture ("_MainTex", Resources.Load<Texture2D> (texName));
		}
		if (vct.hair_03 != string.Empty) {
			// Takes the fourth underscore-separated part of the ornament's resource name as the
			// anchor suffix, so "a_b_c_2" looks for "location_Hea_2"; the name needs at least four
			// parts.
			string locationNum = DressupTemplate.Tem(vct.hair_03).ResName.Split('_')[3];
			GameObject headdy = WJUtils.FindGameObjectByNameInAllChildren (MHair, "location_Hea_" + locationNum);
			// The list is rebuilt on every call, so it only holds the ornaments from this call.
			decorateList = new List<GameObject> ();  
			if (headdy != null) 
			{
				// An empty anchor gets one ornament, and an anchor with children gets one copy
				// under each child; if no anchor is found, no ornament is added.
				if (headdy.transform.childCount == 0) 
				{
					mDecorate = WJUtils.InstantiatePrefab (DressupTemplate.Tem (vct.hair_03).ResName, headdy);
					decorateList.Add (mDecorate);
				} 
				else 
				{
					for (int i = 0; i < headdy.transform.childCount; i++)
					{
						mDecorate = WJUtils.InstantiatePrefab (DressupTemplate.Tem (vct.hair_03).ResName, headdy.transform.GetChild(i).gameObject);
						decorateList.Add (mDecorate);
					}
				}
			}
		}
		if (vct.dress_01 != string.Empty) 
		{
			string dressName = DressupTemplate.Tem (vct.dress_01).ResName;
			// A name with "|" is read as "clothes|skirt". Each part is loaded as its own prefab
			// and bound to mBoneArray.
			if (dressName.Contains ("|")) 
			{
				string clothesName = dressName.Split ('|')[0];
				string skirtName = dressName.Split ('|')[1];
				GameObject clothes = WJUtils.InstantiatePrefab ("Entities/DressUp/Prefab/" + clothesName, gameObject);
				GameObject skirt = WJUtils.InstantiatePrefab ("Entities/DressUp/Prefab/" + skirtName, gameObject);
				mClothes = WJUtils.Skin2Skeleton(clothes, mBoneArray).gameObject;
				mSkirt = WJUtils.Skin2Skeleton(skirt, mBoneArray).gameObject;
				// These names start with "New", the prefix that P021Scenes removes from team
				// members before it calls P021LoadDress.
				mClothes.name = "NewClothes";
				mSkirt.name = "NewSkirt";
			}
			else 
			{
				GameObject dress = WJUtils.InstantiatePrefab ("Entities/DressUp/Prefab/" + dressName, gameObject);
				mDress = WJUtils.Skin2Skeleton(dress, mBoneArray).gameObject;
				mDress.name = "NewDress";
			}
		}
		if (vct.dress_03 != string.Empty) 
		{
			GameObject socks = WJUtils.InstantiatePrefab ("Entities/DressUp/Prefab/" + DressupTemplate.Tem (vct.dress_03).ResName, gameObject);
			mSocks = WJUtils.Skin2Skeleton(socks, mBoneArray).gameObject;
		}
		if (vct.dress_04 != string.Empty) 
		{
			GameObject shoes = WJUtils.InstantiatePrefab ("Entities/DressUp/Prefab/" + DressupTemplate.Tem (vct.dress_04).ResName, gameObject);
			mShoes = WJUtils.Skin2Skeleton(shoes, mBoneArray).gameObject;
		}
		if (vct.dress_05 != string.Empty) 
		{
			mHandLeft = WJUtils.FindGameObjectByNameInAllChildren (gameObject, "location_l_hand");
			mHandRight = WJUtils.FindGameObjectByNameInAllChildren (gameObject, "location_r_hand");
			// The same hand prefab goes on both the left and the right hand location.
			WJUtils.InstantiatePrefab ("Entities/DressUp/Prefab/" + DressupTemplate.Tem (vct.dress_05).ResName, mHandLeft);
			WJUtils.InstantiatePrefab ("Entities/DressUp/Prefab/" + DressupTemplate.Tem (vct.dress_05).ResName, mHandRight);
		}
		if (vct.makeup_01 != string.Empty) 
		{
			WJUtils.FindGameObjectByNameInAllChildren (gameObject, "Eyeshadow_l").GetComponent<Renderer> ().material.mainTexture = Resources.Load<Texture> (DressupTemplate.Tem (vct.makeup_01).ResName);
		}
		if (vct.makeup_02 != string.Empty) 
		{
			mFacePaint.mainTexture = Resources.Load<Texture>(DressupTemplate.Tem (vct.makeup_02).ResName);
		}
    }

	/// <summary>
	/// Inits the brow.
	/// </summary>
	protected void InitBrow()
	{
		string path = "Entities/Character/Materials/brow_";
		string index = string.Empty;
		string texNum = string.Empty;
		// Picks the brow material and skin texture suffix by key. For example, "VCharacter_011"
		// gives "brow_06" with "_d", and any other key than the two listed gives "brow_16" with
		// "_03_d".
		if (queeKey == "VCharacter_010") {
			index = "03";
			texNum = "_02_d";
		} else if (queeKey == "VCharacter_011") {
			index = "06";
			texNum = "_d";
		} else {
			index = "16";
			texNum = "_03_d";
		}
		Renderer r = WJUtils.FindGameObjectByName (gameObject, "Head").GetComponent<Renderer> ();
		// Renderer.materials returns a copy, so the array is changed and then assigned back. Slot
		// 1 is the brow, so Head needs at least two materials.
		Material[] mats = r.materials;
		mats [1] = Resources.Load<Material> (path + index);
		r.materials = mats;
		Material head = WJUtils.FindGameObjectByName (gameObject, "Head").GetComponent<SkinnedMeshRenderer> ().materials [0];
		Material body = WJUtils.FindGameObjectByName (gameObject, "Body").GetComponent<Renderer> ().materials [0];
		Texture texH = Resources.Load<Texture> ("Entities/Character/Texture/Quee_head" + texNum);
		Texture texB = Resources.Load<Texture> ("Entities/Character/Texture/Quee_body" + texNum);
		head.mainTexture = texH;
		body.mainTexture = texB;
	}

	/// <summary>
	/// Inits the shadow.
	/// </summary>
	protected void InitShadow()
	{
		mShadow = WJUtils.InstantiatePrefab("Entities/Item/Prefab/shadow", gameObject);
		// The shadow is flattened to 0.71 by 0.72 on the ground plane and drawn white at 40%
		// alpha.
		mShadow.transform.localScale = new Vector3 (0.71f, 1f, 0.72f);
		mShadow.GetComponent<Renderer> ().material.color = new Color (1f, 1f, 1f, 0.4f);
	}

	/// <summary>
	/// Strings to color.
	/// </summary>
	/// <returns>The to color.</returns>
	/// <param name="resName">Res name.</param>
	public Color StringToColor(string resName)
	{
		// Reads "R_G_B" in the 0–255 range. For example, "255_128_0" gives (1, 0.502, 0, 1). At
		// least three parts are needed, parts after the third are parsed and then ignored, and
		// alpha is always 1.
		string [] strS = resName.Split ('_');
		float[] float255 = new float[strS.Length];
		for (int i = 0; i < strS.Length; i++) 
		{
			float255 [i] = float.Parse (strS [i]) / 255f;
		}
		return new Color (float255[0], float255 [1], float255 [2], 1f);
	}

	/// <summary>
	/// Saves the hair color.
	/// </summary>
	public void SaveHairColor()
	{
		// Passes straight through to the inherited SaveHairPaint.
		SaveHairPaint ();
	}
}
/// <summary>
/// P022Scenes.
/// </summary>
public class P022Scenes : PMiniGame 
{
	/// <summary>
	/// The m role dic.
	/// </summary>
	protected Dictionary<int, ChooseRole> mRoleDic;
	/// <summary>
	/// The m current talk role.
	/// </summary>
	protected ChooseRole mCurTalkRole;
	/// <summary>
	/// The last role.
	/// </summary>
	protected ChooseRole lastRole = null;
	/// <summary>
	/// The root1.
	/// </summary>
	protected GameObject root1;
	/// <summary>
	/// The root2.
	/// </summary>
	protected GameObject root2;
	/// <summary>
	/// The m finger tip.
	/// </summary>
	protected FingerTip mFingerTip;
	/// <summary>
	/// The cur particle.
	/// </summary>
	protected GameObject curParticle;
	/// <summary>
	/// The title side.
	/// </summary>
	protected KeepSideWidget titleSide;
	/// <summary>
	/// The delegate list.
	/// </summary>
	protected List<GameObject> delegateList = new List<GameObject>();
	/// <summary>
	/// The last position.
	/// </summary>
	protected Vector3 lastPosition = Vector3.zero;
	/// <summary>
	/// The is move.
	/// </summary>
	public bool IsMove = true;
	/// <summary>
	/// The role box collider list.
	/// </summary>
	protected List<BoxCollider> roleBoxColliderList = new List<BoxCollider>();

	/// <summary>
	/// Gets the P number.
	/// </summary>
	/// <returns>The P number.</returns>
	protected override PageNumber GetPageNum()
	{
		return PageNumber.P022;
	}

	/// <summary>
	/// Supers the awake.
	/// </summary>
	protected override void SuperAwake()
	{
		base.SuperAwake ();
		// Initialize has to fill mRoleDic here in Awake, because ShowBegin reads keys 1 to 3 in
		// Start.
		Initialize ();
		AutoInitRightTopButton ();
		AddNextBtnFinger ();
	}

	/// <summary>
	/// Supers the start.
	/// </summary>
	protected override void SuperStart()
	{
		base.SuperStart ();
		ShowBegin ();

	}

	/// <summary>
	/// Raises the loaded event.
	/// </summary>
	protected override void OnLoaded()
	{
		base.OnLoaded ();
	}
		
	/// <summary>
	/// Automatics the init left top button.
	/// </summary>
	protected override void AutoInitLeftTopButton()
	{
	}

	/// <summary>
	/// Initialize this instance.
	/// </summary>
	protected void Initialize()
	{
		GameObject Art_Root = GameObject.Find("Art");
		GameObject UI_Root = GameObject.Find("UI Root");
		titleSide = WJUtils.FindComponent<KeepSideWidget> (UI_Root, "Title");
		// The title slides in over 0.5 seconds.
		titleSide.MoveIn (0.5f, Ease.OutSine);
		mRoleDic = new Dictionary<int, ChooseRole> ();
		root1 = WJUtils.FindGameObjectByName (Art_Root, "1");
		root2 = WJUtils.FindGameObjectByName (Art_Root, "2");
		// Index i links the click target "i" under root2 with the role under root1 "i". Both taps
		// are wired to that target, and the target is kept in delegateList.
		for (int i = 1; i < 4; i++)
		{
			NGUIEventDelegate neBtn = WJUtils.FindComponent<NGUIEventDelegate> (root2, i.ToString());
			neBtn.OnSingleClick += OnTouchRoleEnd;
			neBtn.OnDoubleTouch += OnDoubleClickRole;
			delegateList.Add (neBtn.gameObject);
			ChooseRole role = WJUtils.FindGameObjectByName (root1, i.ToString ()).GetComponentInChildren<ChooseRole> ();
			mRoleDic.Add (i, role);
			roleBoxColliderList.Add (neBtn.GetComponent<BoxCollider> ());
		}
		// Taps stay off until the walk-in finishes in ShowBegin.
		SetChooseRoleBoxCollider (false);
	}

	/// <summary>
	/// Shows the begin.
	/// </summary>
	protected void ShowBegin()
	{
		ChooseRole cr1 = mRoleDic [1];
		ChooseRole cr2 = mRoleDic [2];
		ChooseRole cr3 = mRoleDic [3];
		// The three walks start at 0, 1 and 2 seconds. Only the third callback turns on the
		// colliders and plays the prompt sound, so roles can be tapped only after all three are in
		// place.
		Schedule.scheduleOnce (gameObject, (float a) => {
			cr1.MAnimator.PlayAnimation ("walk", 1, ResetIdle);
		}, 0);
		Schedule.scheduleOnce (gameObject, (float a) => {
			cr2.MAnimator.PlayAnimation ("walk", 2, ResetIdle);
		}, 1);
		Schedule.scheduleOnce (gameObject, (float a) => {
			cr3.MAnimator.PlayAnimation ("walk", 3, (CustomAnimator mAnimator) => {
				SetChooseRoleBoxCollider (true);
				ResetIdle(cr3.MAnimator);
				Common.PlaySoundEffect("P022:007");
			});
		}, 2);
	}

	/// <summary>
	/// Resets the idle.
	/// </summary>
	/// <param name="cus">Cus.</param>
	protected void ResetIdle(CustomAnimator cus)
	{
		// Expects the role's parent to have a numeric name. The role is then moved under the root2
		// target with the same name and set to zero local offset and rotation, which is why
		// OnTouchRoleEnd finds it with GetComponentInChildren on the tapped target.
		int index = int.Parse (cus.transform.parent.name);
		cus.transform.parent = WJUtils.FindGameObjectByName (root2, index.ToString ()).transform;
		cus.transform.localPosition = Vector3.zero;
		cus.transform.localEulerAngles = Vector3.zero;
		cus.PlayAnimation ("walk", 100, null);
		cus.Play ("Idle", null);
	}
		
	/// <summary>
	/// Raises the touch role end event.
	/// </summary>
	/// <param name="sender">Sender.</param>
	protected void OnTouchRoleEnd(NGUIEventDelegate sender)
	{
		// Starts the tap sound only when it is not already playing, so quick taps do not stack it.
		if (!Common.IsPlaySoundEffect ("P001:004_1")) 
		{
			Common.PlaySoundEffect ("P001:004_1");
		}
		GameObject root = sender.gameObject;
		ChooseRole chooseRole = root.GetComponentInChildren<ChooseRole> ();
		// The selected key is always "1001", no matter which role is tapped. SaveChooseRoleInfo
		// writes the dress data under the same key.
		GameProgressData.Instance.SelectRoleKey = "1001";
		// The first selection shows the Next button and its finger hint. After that, tapping the
		// role that is already selected does nothing.
		if (lastRole == null) 
		{
			nextButton.SetActive (true);
			SetNextBtnFinger (true);
			JudgeChoose (chooseRole, root);
		} 
		else 
		{
			if (chooseRole != lastRole) 
			{
				JudgeChoose (chooseRole, root);
			}
		}
	}

	/// <summary>
	/// Raises the double click role event.
	/// </summary>
	/// <param name="sender">Sender.</param>
	protected void OnDoubleClickRole(NGUIEventDelegate sender)
	{
		OnTouchRoleEnd (sender);
		// Turns the colliders off so no further tap can change the choice during the 2.5 second
		// wait before moving on.
		SetChooseRoleBoxCollider (false);
		Schedule.scheduleOnce (gameObject, (float a) => {
			OnClickNextBtn ();
		}, 2.5f);
	}

	/// <summary>
	/// Judges the choose.
	/// </summary>
	/// <param name="chooseRole">Choose role.</param>
	/// <param name="root">Root.</param>
	protected void JudgeChoose(ChooseRole chooseRole, GameObject root)
	{
		// When IsMove is false the tap is ignored, and lastRole and the highlight stay as they
		// were.
		if (IsMove) 
		{
			// Random.Range with ints leaves out the upper bound, so the value passed is 11 to 14.
			chooseRole.MAnimator.PlayAnimation ("walk", UnityEngine.Random.Range (11, 15), ResetIdle);
			if (lastRole != chooseRole && lastRole != null) 
			{
				// The role that was selected before goes back to its spot and to idle.
				ResetIdle (lastRole.MAnimator);
			}
			lastRole = chooseRole;
			if (curParticle != null) 
			{
				curParticle.SetActive (false);
			}
			// The highlight is found by the target's name, so target "2" uses "P022_landlight02".
			// The previous highlight is hidden first, so only one is shown at a time.
			GameObject particle = WJUtils.FindGameObjectByName (root, "P022_landlight0" + root.name);
			particle.SetActive (true);
			curParticle = particle;
		}
	}

	/// <summary>
	/// Raises the click next button event.
	/// </summary>
	protected override void OnClickNextBtn()
	{
		// Hides Next at once so it cannot be pressed a second time during the 0.5 second delay.
		nextButton.SetActive (false);
		if (!GameProgressData.Instance.IsFirstRunMainScene())
		{
			GameProgressData.Instance.AddEnterChooseRoleSceneCount();
		}
		SaveChooseRoleInfo ();
		Common.PlaySoundEffect ("Common:001");
		Schedule.scheduleOnce(gameObject, (float a) =>
        {
            // Goes to P025 while EnterMainScence is 0 and to Main otherwise. OnExit runs after the
            // scene change is requested.
            if ( GameProgressData.EnterMainScence == 0 )
			{
				GotoScene(PageNumber.P025.ToString(), "LoadingScene");
			}
			else
			{
				GotoScene(PageNumber.Main.ToString(), "LoadingScene");
			}
			OnExit();
		}, 0.5f);
	}

	/// <summary>
	/// Sets the index of the choose role box collider.
	/// </summary>
	protected void SetChooseRoleBoxCollider(bool isTrue)
	{
		// The fixed count of 3 matches the three targets that Initialize adds to delegateList.
		for (int i = 0; i < 3; i++) 
		{
			delegateList [i].GetComponent<BoxCollider> ().enabled = isTrue;
		}
	}

	/// <summary>
	/// Saves the index of the choose role information.
	/// </summary>
	protected void SaveChooseRoleInfo()
	{
		// Needs a selected role. Next only appears after a selection, and a double tap selects
		// before it moves on.
		Debug.Log("========: " + lastRole.vct.hair_01);
		string hair = lastRole.vct.hair_01;
		string headWear = lastRole.vct.hair_03;
		string dress = lastRole.vct.dress_01;
		string sock = lastRole.vct.dress_03;
		string shoe = lastRole.vct.dress_04;
		string floral = lastRole.vct.dress_05;
		string brow;
		// ResetIdle has already moved the role under root2 "1".."3", so the first character of the
		// parent name picks the brow.
		if (lastRole.transform.parent.name.StartsWith ("1")) 
		{
			brow = "Brow_03";
		} 
		else if (lastRole.transform.parent.name.StartsWith ("2"))
		{
			brow = "Brow_06";
		} 
		else 
		{
			brow = "Brow_16";
		}
		if (hair != null && dress != null && brow != null) 
		{
			// Writes every dress slot from 1 to 20. Slots 3, 4, 5, 6, 7, 17 and 20 get the
			// template values under fixed names, and every other slot is cleared to an empty
			// string under its enum name.
			for (int i = 1; i < 21; i++) 
			{
				if (i == 3) {
					GameProgressData.Instance.SetDress ("1001", "Dress", dress);
				} else if (i == 17) {
					GameProgressData.Instance.SetDress ("1001", "Hair", hair);
				} else if (i == 4) {
					GameProgressData.Instance.SetDress ("1001", "Socks", sock);
				} else if (i == 5) {
					GameProgressData.Instance.SetDress ("1001", "Shoes", shoe);
				} else if (i == 6) {
					GameProgressData.Instance.SetDress ("1001", "Floral", floral);
				} else if (i == 7) {
					GameProgressData.Instance.SetDress ("1001", "Brow", brow);
				} else if (i == 20) {
					GameProgressData.Instance.SetDress ("1001", "Headwear", headWear);
				}
				 else {
					GameProgressData.Instance.SetDress ("1001", ((QueenRole.E_DressUpTye)i).ToString (), string.Empty);
				}
			}
		}
		// The skin index is the role's position, 1 to 3, taken from its parent's name.
		GameProgressData.Instance.SaveRoleSkin(int.Parse(lastRole.transform.parent.name));
		lastRole.SaveHairColor ();
		// Sets the new role's starting progress to fixed values: fans, ranking, collected hearts
		// and nation score.
		PlayerPrefs.SetInt ("Fans", 700);
		GameProgressData.Instance.SaveRanking (187);
		GameProgressData.Instance.SaveCollectHeart (0);

        PlayerPrefs.SetInt("NationScore", 0);
		GameProgressData.Instance.SaveNationScore (200);
		// The saved role name comes from the same template, in Chinese or English to match the
		// game language.
		if (GameUtils.IsChinese ()) 
		{
			GameProgressData.Instance.SaveRoleName (VirtualCharacterTemplate.Tem (lastRole.queeKey).Chinesename);
		} 
		else 
		{
			GameProgressData.Instance.SaveRoleName (VirtualCharacterTemplate.Tem (lastRole.queeKey).Englishname);
		}
	}
}
