/*
 * A ranking-list row component: on wake it finds its child widgets and forwards clicks on its
 * video sprite as its own OnClick event carrying the row. OnDataChanged fills the rank, name and
 * fan labels and the board sprite from a RankData. RankData builds a row's values either from a
 * virtual character template or from the player's saved progress. Generate can build a row
 * straight from a prefab, while RankWindow adds this component to prefabs it instantiates and
 * hands RankData objects to its ScrollViewSwapper.
 */
using UnityEngine;

public class RankItem : DirtyObject 
{
    /// <summary>
    /// Raised from OnVideoClick with this row as the argument.
    /// </summary>
    public event EventNormal OnClick;
    public delegate void EventNormal(RankItem item);
        
    public VirtualCharacterTemplate Template;

    /// <summary>
    /// Stays -1 until OnDataChanged copies the row's RankData index.
    /// </summary>
    public int index = -1;
    public UISprite mVideo;

    protected UILabel mRank;
    protected UISprite mRankBoard;
    protected UILabel mName;
    protected UILabel mFans;

    protected UISprite mBack;

    public bool mIsMoved;

    protected bool mIsClick;

    protected Vector2 mLastTouchPos = Vector2.zero;
    private Vector2 mDragValue = Vector2.zero;
    public float moveMinDistance = 25;

    public string key = string.Empty;

	protected int originDepth;
	protected bool action;
    [HideInInspector]
    public bool isSelf;
    public GameObject up;
    public GameObject down;
    protected bool isUp;
    protected int playerIndex;
	protected Vector3 lastViewPos=Vector3.zero;

    public Vector2 MDragValue
    {
        get { return mDragValue; }
        set { mDragValue = value; }
    }

    /// <summary>
    /// Instantiates the prefab under parent and adds a RankItem. Unity runs Awake inside
    /// AddComponent on an active object, so the child lookups are done before the template, drag
    /// value, key and rank below are set.
    /// </summary>
    public static RankItem Generate(string prefabPath, string dressKey, Transform parent, Vector3 localPos, Vector2 dragValue, int playerRank)
    {
        RankItem item;
        GameObject go = WJUtils.InstantiatePrefab(prefabPath, parent.gameObject);
        go.transform.localPosition = localPos;
        item = go.AddComponent<RankItem>();
        item.Template = VirtualCharacterTemplate.Tem(dressKey);
        item.MDragValue = dragValue;
        item.key = dressKey;
        item.playerIndex = playerRank;
        return item;
    }

    /// <summary>
    /// Children are found by fixed names, so the prefab needs video, rank, board_rank, name and
    /// fans children. The video sprite must carry a DragObject, or the next lines throw.
    /// </summary>
    void Awake()
    {
		mVideo = WJUtils.FindComponent<UISprite>(this.gameObject, "video");
		
		mRank = WJUtils.FindComponent<UILabel>(gameObject, "rank");
		mRankBoard = WJUtils.FindComponent<UISprite>(gameObject, "board_rank");
		mName = WJUtils.FindComponent<UILabel>(gameObject, "name");
		mFans = WJUtils.FindComponent<UILabel>(gameObject, "fans");

        DragObject dobj = mVideo.GetComponent<DragObject>();
        dobj.IsSmoothMove = true;
        dobj.OnClick += OnVideoClick;
        
        dobj.TouchIncreaseZorder = 0;
        originDepth = mVideo.depth;
    }

    /// <summary>
    /// Plays the click sound, then raises OnClick with this row; with no subscriber only the sound
    /// plays.
    /// </summary>
    protected bool OnVideoClick(DragObject sender)
    {
        Common.PlaySoundEffect("Common:003");
        if (OnClick != null)
        {
            OnClick(this);
        }
        return false;
    }

    private void OnDataChanged(RankData rd)
    {
        mRank.text = rd.rank.ToString();
		mName.text = rd.name.ToString();
		mFans.text = rd.fans.ToString();

		// Ranks 1 to 3 get their own boards, rank_01 to rank_03, and hide the numeric label. Every
		// other value, including 0 or negatives, uses rank_04 and shows the number.
		if (rd.rank == 1)
        {
            mRankBoard.spriteName = "rank_01";
            mRank.gameObject.SetActive(false);
        }
        else if (rd.rank == 2)
        {
            mRankBoard.spriteName = "rank_02";
            mRank.gameObject.SetActive(false);
        }
        else if (rd.rank == 3)
        {
            mRankBoard.spriteName = "rank_03";
            mRank.gameObject.SetActive(false);
        }
        else
        {
            mRankBoard.spriteName = "rank_04";
            mRank.gameObject.SetActive(true);
        }

		index = rd.index;
		isSelf = rd.isself;
		
		// Exactly one of back and back_a is active, and back_a marks the player's own row.
		WJUtils.FindGameObjectByName(this.gameObject, "back").SetActive(!isSelf);
		WJUtils.FindGameObjectByName(this.gameObject, "back_a").SetActive(isSelf);
		
		// The particle plays once per RankData: isplay is cleared on the passed object, so a later
		// call with the same data does not replay it.
		if (isSelf && rd.isplay)
		{	
			Common.ShowParticles("Particles/P012/P012_Move", this.gameObject).Play();
			rd.isplay = false;
		}
    }
}

/// <summary>
/// Plain row values; rank and index both come from the same position argument.
/// </summary>
class RankData
{
	public int index;
    public int rank;
    public string name;
    public string nation;
    public int fans;
	public bool isself;
	public bool isplay;
	
	public RankData(VirtualCharacterTemplate vv, int ii, bool isPlayParticle = false)
	{
		rank = ii;
        nation = vv.country;
		fans = vv.fans;
        index = ii;

		// The language setting is lowercased before the compare, so chinese in any case picks the
		// Chinese name, and any other language falls back to the English name.
		string language = TORVILOR.IScriptableObjectReader<TORVILOR.SettingReader, TORVILOR.SettingAsset>.ScriptableObject.Language.ToString().ToLower();
		if(language == "chinese")
        	name = vv.Chinesename;
		else
        	name = vv.Englishname;
        	
		isself = false;
		isplay = isPlayParticle;
	}
        
	/// <summary>
	/// Builds the player's row from saved progress, and here nation holds the country's icon name.
	/// When isPlayerSelf is false no field is set, so all keep their defaults.
	/// </summary>
	public RankData(bool isPlayerSelf ,int ii, bool isPlayParticle = false)
	{
		if(isPlayerSelf)
		{
			rank = ii;
        	nation=CountryTemplate.Tem(GameProgressData.Instance.GetNation()).Icon;
			fans  = GameProgressData.Instance.GetFans();
        	index = ii;
        	name = GameProgressData.Instance.GetRoleName();
			isself = true;
       		// isplay becomes true only when the particle flag was passed.
       		if(isPlayerSelf&&isPlayParticle)
			{
				isplay = true;
			}
			else
			{
				isplay = false;
			}
		}
	}
}
