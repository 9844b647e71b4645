/*
 * Drives two NGUI widgets through simulated frames, taps and drags, and checks where their game
 * objects end up. The message box test checks the label text, which buttons show and which result
 * reaches the callback. The carousel test builds a row and then a column of three items with a
 * shared local helper. Each test calls PlayerLoop.Reset before it builds anything, and
 * PlayerLoop.Run advances time so that the widgets can settle before each assertion.
 */
using UnityEngine;
using Xunit;

public class NguiTests
{
    [Fact]
    public void MessageBoxButtonTapReachesItsNamedHandler()
    {
        PlayerLoop.Reset();
        MessageBox.Result got = 0;
        MessageBox box = MessageBox.Popup("Sure?", (int)MessageBox.Result.Yes, r => got = r);
        PlayerLoop.Run(1f);
        Assert.Equal("Sure?", box.gameObject.FindComponent<UILabel>("Description").text);
        // Only Yes was passed as a button flag, so the No button is expected to be inactive.
        Assert.False(box.gameObject.FindGameObjectByName("No").activeSelf);

        UICamera.Tap(box.gameObject.FindGameObjectByName("Yes"));
        Assert.Equal(MessageBox.Result.Yes, got);
    }

    [Fact]
    public void HomeCarouselFollowsADragSpringsBackInsideItsEdgesAndReportsATap()
    {
        PlayerLoop.Reset();
        GameObject eye = new GameObject("Main Camera");
        eye.tag = "MainCamera";
        eye.AddComponent<Camera>();
        eye.transform.position = new Vector3(0f, 0f, -10f);

        // Builds a scroll view with three collider items and the start, end and midLine markers
        // that its fields require.
        ScrollView3D Build(bool horizontal, Vector2 cell)
        {
            GameObject parent = new GameObject("Carousel");
            GameObject view = NGUITools.AddChild(parent);
            // Kept inactive until every field is set, so that the component's enable-time setup
            // runs with the configured values.
            view.SetActive(false);
            for (int i = 0; i < 3; i++)
            {
                GameObject item = NGUITools.AddChild(view);
                item.name = "item" + i;
                item.AddComponent<BoxCollider>();
                item.AddComponent<ScrollItem3D>();
            }
            ScrollView3D built = view.AddComponent<ScrollView3D>();
            built.horizontal = horizontal;
            built.vertical = !horizontal;
            built.cell = cell;
            built.strength = 2f;
            built.start = NGUITools.AddChild(parent);
            built.end = NGUITools.AddChild(parent);
            // A column's end edge is placed 2 units down, and a row's end edge stays at the
            // origin.
            built.end.transform.position = new Vector3(0f, horizontal ? 0f : -2f, 0f);
            built.midLine = NGUITools.AddChild(parent);
            view.SetActive(true);
            return built;
        }

        ScrollView3D scroll = Build(true, new Vector2(2f, 0f));
        GameObject view = scroll.gameObject;
        int clicked = -1;
        scroll.clickEvent = i => clicked = i;
        PlayerLoop.Run(0.5f);
        // Items are expected to be laid out at index times cell.x, so item2 sits at 2 × 2 = 4.
        Assert.Equal(4f, view.transform.Find("item2").localPosition.x, 3);

        // Dragged left, the carousel follows the finger and settles between its edges.
        UICamera.Drag(view.transform.Find("item1").gameObject, new Vector2(-200f, 0f));
        PlayerLoop.Run(3f);
        Assert.InRange(view.transform.localPosition.x, -4f, -0.5f);

        // Dragged right past its first item, it springs back to the start edge (0.3 further out on a 4:3 screen).
        UICamera.Drag(view.transform.Find("item0").gameObject, new Vector2(1000f, 0f));
        // Right after the drag, before any frame runs, the view is still past its start edge.
        Assert.True(view.transform.localPosition.x > 0.5f);
        PlayerLoop.Run(3f);
        Assert.Equal(0.3f, view.transform.localPosition.x, 2);
        Assert.True(scroll.canScroll);

        UICamera.Tap(view.transform.Find("item2").gameObject);
        Assert.Equal(2, clicked);
        // The row is hidden before the column is built at the same origin.
        view.SetActive(false);

        // A column dragged up inside its edges settles where it was let go, not back at the top.
        ScrollView3D column = Build(false, new Vector2(0f, 2f));
        PlayerLoop.Run(0.5f);
        UICamera.Drag(column.transform.Find("item1").gameObject, new Vector2(0f, 300f));
        PlayerLoop.Run(3f);
        Assert.InRange(column.transform.localPosition.y, 0.2f, 2f);
    }
}
