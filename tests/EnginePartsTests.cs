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
}
