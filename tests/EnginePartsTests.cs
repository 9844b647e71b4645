using System.IO;
using UnityEngine;
using Xunit;

public class EnginePartsTests
{
    // Hair colouring (P003): a brush point through the main camera hits the hair's mesh collider,
    // and each second-uv tile it lands on counts once towards coverage; a point off the mesh paints nothing.
    [Fact]
    public void HairBrushCountsTheTileItHitsThroughTheMainCamera()
    {
        PlayerLoop.Reset();
        var hair = new GameObject("CurHair");
        hair.transform.position = new Vector3(0f, 0f, 5f);
        var quad = new Vector3[] { new Vector3(-1f, -1f, 0f), new Vector3(-1f, 1f, 0f), new Vector3(1f, 1f, 0f), new Vector3(1f, -1f, 0f) };
        hair.AddComponent<MeshFilter>().sharedMesh = new Mesh
        {
            vertices = quad,
            triangles = new int[] { 0, 1, 2, 0, 2, 3 },
            uv2 = new Vector2[] { new Vector2(0f, 0f), new Vector2(0f, 1f), new Vector2(1f, 1f), new Vector2(1f, 0f) },
        };
        hair.AddComponent<MeshRenderer>();
        CurHair brush = hair.AddComponent<CurHair>();
        PlayerLoop.Frame();

        Camera cam = Camera.main;
        Vector3 centre = cam.ScreenToWorldPoint(new Vector3(Screen.width / 2f, Screen.height / 2f, cam.nearClipPlane));
        Assert.True(brush.DrawPoint(centre, Color.red, Vector2.one));
        Assert.True(brush.DrawPoint(centre, Color.red, Vector2.one));
        Assert.False(brush.IsFinishDraw(2f / 25f));
        Assert.True(brush.DrawPoint(new Vector3(0.6f, 0.6f, 5f), Color.red, Vector2.one));
        Assert.True(brush.IsFinishDraw(2f / 25f));
        Assert.False(brush.IsFinishDraw(3f / 25f));

        Vector3 corner = cam.ScreenToWorldPoint(new Vector3(0f, 0f, cam.nearClipPlane));
        Assert.False(brush.DrawPoint(corner, Color.red, Vector2.one));
    }

    // Photo studio (P008): the screen captured through the main camera, cut to the photo frame and
    // saved, is a real PNG that reads back at the cut size with its pixels.
    [Fact]
    public void CapturedPhotoIsSavedAsAPngThatReadsBack()
    {
        PlayerLoop.Reset();
        Screenshot.CaptureScreen(Camera.main);
        Texture2D photo = Screenshot.ClipCaptureScreenTexture(172, 100, 680, 660);
        photo.SetPixel(3, 4, Color.red);
        string path = Path.Combine(Application.persistentDataPath, "photo0.png");
        Assert.True(Screenshot.SaveLastScreenshot(path));

        var back = new Texture2D(2, 2);
        Assert.True(back.LoadImage(File.ReadAllBytes(path)));
        Assert.Equal(680, back.width);
        Assert.Equal(660, back.height);
        Assert.Equal(Color.red, back.GetPixel(3, 4));
        Assert.Equal(new Color(0f, 0f, 0f, 1f), back.GetPixel(5, 4));
    }
}
