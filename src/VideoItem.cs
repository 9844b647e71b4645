/*
 * A video list entry that finds its child widgets by name in Awake. It plays a click sound and
 * turns play and delete button clicks into playClick and deleteVide events that carry the item
 * itself.
 */
using UnityEngine;

public class VideoItem : MonoBehaviour
{

    public int index = -1;

    [HideInInspector]
    public UITexture textureVideo;
    [HideInInspector]
    public UILabel information;
    [HideInInspector]
    public UILabel videoIndex;

    [HideInInspector]
	public int videoNum = -1;

    protected UIButton btn_play;
    protected UIButton btn_delete;


    public delegate void EventNormal(VideoItem item);

    public event EventNormal playClick;
    public event EventNormal deleteVide;

    void Awake()
    {
        textureVideo = WJUtils.FindComponent<UITexture>(this.gameObject, "Texture_video");
        btn_play = WJUtils.FindComponent<UIButton>(this.gameObject, "Btn_play");
        btn_delete = WJUtils.FindComponent<UIButton>(this.gameObject, "Btn_delete");
        information = WJUtils.FindComponent<UILabel>(this.gameObject, "information");
        videoIndex = WJUtils.FindComponent<UILabel>(this.gameObject, "videl_name_number");

        // EventDelegate binds by method name string, so renaming ClickPlay or DeleteVideo breaks
        // these bindings without a compile error.
        btn_play.onClick.Add(new EventDelegate(this, "ClickPlay"));
        btn_delete.onClick.Add(new EventDelegate(this, "DeleteVideo"));
    }

	void Start ()
	{
	}

    protected void ClickPlay()
    {
        Common.PlaySoundEffect("Common:001");

        // With no listener attached, only the sound plays.
        if (playClick != null)
            playClick(this);
    }

    protected void DeleteVideo()
    {
        Common.PlaySoundEffect("Common:001");

        if (deleteVide != null)
            deleteVide(this);
    }
}
