using System.IO;
using UnityEngine;
using Xunit;

public class LibsTests
{
    [Fact]
    public void DiaryTurnsItsPageWhenTheBookAnimationCompletes()
    {
        PlayerLoop.Reset();
        new GameObject("PBase").AddComponent<P014Scenes>();
        PlayerLoop.Run(0.5f);
        GameObject diary = GameObject.Find("UI Root/p014_Diary");
        UISprite head = diary.transform.Find("Bg_photo/photo").GetComponent<UISprite>();
        string firstPage = head.spriteName;

        UICamera.Tap(diary.transform.Find("button_right").gameObject);

        Assert.NotEqual(firstPage, head.spriteName);
        Assert.Equal(MaleRoleTemplate.Tem("MaleRole02").Icon, head.spriteName);
    }

    [Fact]
    public void TitleCutSceneShowsItsLinesOnScheduleUntilNextStopsThem()
    {
        PlayerLoop.Reset();
        new GameObject("Cameras").AddComponent<CgCamera>();
        TitleCgScenes scene = new GameObject("PBase").AddComponent<TitleCgScenes>();
        PlayerLoop.Run(2.1f);
        GameObject content = GameObject.Find("UI Root").FindGameObjectByNameInAllChildren("frame_lovetalk").FindGameObjectByName("content");
        System.Func<string, bool> shown = line => content.FindGameObjectByNameInAllChildren(line).activeSelf;
        Assert.True(shown("chat_001"));
        shown("chat_022");
        shown("chat_002");

        PlayerLoop.Run(2.4f);
        Assert.True(shown("chat_022"));
        Assert.False(shown("chat_001"));

        UICamera.Tap(scene.nextButton);
        PlayerLoop.Run(3f);
        Assert.False(shown("chat_002"));
        LoadingScene.IsLoading = false;
    }

    [Fact]
    public void QueensLookIsSavedToAPlistAndReadBack()
    {
        PlayerLoop.Reset();
        Texture2D paint = new Texture2D(2, 2);
        paint.SetPixel(0, 0, Color.red);
        paint.Apply();
        File.WriteAllBytes(Application.persistentDataPath + "/Lipstick.png", paint.EncodeToPNG());
        QueenRole queen = QueenRole.Create(GameObject.Find("Art"));
        PlayerLoop.Frame();
        string dir = Application.persistentDataPath + "/look";

        queen.SaveRolePList(dir);
        QueenRole other = QueenRole.Create(GameObject.Find("Art"));
        PlayerLoop.Frame();
        other.LoadRolePList(dir);

        Renderer lipstick = WJUtils.FindGameObjectByNameInAllChildren(other.gameObject, "Lipstick").GetComponent<Renderer>();
        Assert.Equal(Color.red, ((Texture2D)lipstick.material.GetTexture("_MainTex")).GetPixel(0, 0));
    }
}
