using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The phone pop-up with the player's saved dance videos, newest first, one VideoItem a video:
/// its snapshot, the time it was recorded and its number. Play replays the video in the dance
/// scene it was recorded in, and the home scene opens the phone again on the way back; delete
/// drops the video. The list is the one the home scene read (P000Scenes.phoneTextureList...), with
/// the videos saved since then added. Closing calls back with the number of videos left.
/// </summary>
public class PhoneWindow : PopupBoxBase
{
    [HideInInspector]
    public PBase curGame;
    [HideInInspector]
    public ED_Void_I clickCallback;

    protected UIGrid mGrid;

    public static void ShowPhoneWindow(PBase pbase, ED_Void_I callback)
    {
        GameObject root = GameObject.Find("UI Root/Screen_Center");
        GameObject go = NGUITools.AddChild(root, Resources.Load("UI/Prefabs/P013/p013_Phone") as GameObject);
        go.transform.localPosition = new Vector3(0, 0f, -600);

        PhoneWindow pw = go.GetComponent<PhoneWindow>();
        pw.curGame = pbase;
        pw.clickCallback = callback;
        pw.Show();
    }

    protected override void SuperAwake()
    {
        base.SuperAwake();
        mMask.gameObject.AddComponent<NGUIEventDelegate>().OnTouchEnd += (sender) => { Close(); };
        WJUtils.FindComponent<UIButton>(gameObject, "Btn_Close").onClick.Add(new EventDelegate(this, "Close"));

        for (int i = P000Scenes.maxVedioNum; i < GameProgressData.VideoIndex; i++)
        {
            if (PlayerPrefs.GetInt(GameProgressData.PhotoData + i) == 1)
            {
                P000Scenes.phoneTextureList.Add(GameUtils.GetTextureFrom(GameProgressData.VideoName + i));
                P000Scenes.phoneTimeList.Add(PlayerPrefs.GetFloat("VideoTime" + i));
                P000Scenes.phoneIndexList.Add(i);
            }
        }
        P000Scenes.maxVedioNum = GameProgressData.VideoIndex;

        mGrid = WJUtils.FindComponent<UIGrid>(gameObject, "Grid");
        for (int i = P000Scenes.phoneIndexList.Count - 1; i >= 0; i--)
        {
            VideoItem item = WJUtils.InstantiatePrefab("UI/Prefabs/P013/VideoItem", mGrid.gameObject).AddComponent<VideoItem>();
            item.index = i;
            item.videoNum = P000Scenes.phoneIndexList[i];
            item.textureVideo.mainTexture = P000Scenes.phoneTextureList[i];
            // The saved time counts minutes, so what is left over a whole day is the hour and minute.
            int minutes = (int)P000Scenes.phoneTimeList[i] % (24 * 60);
            item.information.text = (minutes / 60).ToString("00") + ":" + (minutes % 60).ToString("00");
            item.videoIndex.text = (item.videoNum + 1).ToString();
            item.playClick += OnPlayVideo;
            item.deleteVide += OnDeleteVideo;
        }
        mGrid.Reposition();
    }

    protected void OnPlayVideo(VideoItem item)
    {
        curGame.SetSceneTouchEnable(false);
        GameProgressData.CurrentVideoIndex = item.videoNum;
        GameProgressData.PlayVedioScene = "Play";
        curGame.GotoScene("P001_0" + PlayerPrefs.GetString("SceneNum" + item.videoNum), "LoadingScene");
    }

    protected void OnDeleteVideo(VideoItem item)
    {
        PlayerPrefs.SetInt(GameProgressData.PhotoData + item.videoNum, 0);
        int at = P000Scenes.phoneIndexList.IndexOf(item.videoNum);
        P000Scenes.phoneIndexList.RemoveAt(at);
        P000Scenes.phoneTextureList.RemoveAt(at);
        P000Scenes.phoneTimeList.RemoveAt(at);
        item.transform.parent = null;
        Destroy(item.gameObject);
        mGrid.Reposition();
    }

    protected void Close()
    {
        Common.PlaySoundEffect("Common:002");
        Hide(delegate
        {
            if (clickCallback != null)
                clickCallback(P000Scenes.phoneIndexList.Count);
        }, true);
    }
}
