/*
 * Checks UI and animation components against an orthographic camera on which one unit is one
 * pixel, using hand-built hierarchies. It covers drags and taps on shelf items and check boxes,
 * state badges, trays sliding in and out, a mouth clip ending in idle, a lock removed by a
 * purchase, and a heart flying to the star bar. Each test resets the player loop first and builds
 * the objects the component finds by name. It then advances game time with Frame or Run before
 * asserting.
 */
using UnityEngine;
using Xunit;

public class GameTests
{
    // An orthographic UI camera where one world unit is one screen pixel.
    static void MakeUICamera()
    {
        var go = new GameObject("UICamera");
        // At z -10 the camera looks at objects placed at z 0.
        go.transform.position = new Vector3(0f, 0f, -10f);
        Camera cam = go.AddComponent<Camera>();
        cam.orthographic = true;
        // orthographicSize is half the view height in world units, so a 1024 px screen gives 512,
        // and the view is 1024 units tall.
        cam.orthographicSize = Screen.height / 2f;
        go.AddComponent<UICamera>();
    }

    // A shelf entry as its prefab holds it: layer > ItemsList > item, with its badges and a
    // draggable icon.
    static ScrollItem MakeScrollItem()
    {
        var layer = new GameObject("Layer");
        layer.AddComponent<UIPanel>();
        var list = new GameObject("ItemsList");
        list.transform.parent = layer.transform;
        list.AddComponent<UIPanel>();
        var go = new GameObject("Item");
        go.transform.parent = list.transform;
        // Names ending in Lab get a UILabel and the rest a UISprite, matching the badge test,
        // which reads Lock and GetFree as sprites and LevelLab as a label.
        foreach (string name in new[] { "New", "Lock", "GetFree", "Icon", "Selected", "Level", "Cost", "LevelLab", "CostLab" })
        {
            var child = new GameObject(name);
            child.transform.parent = go.transform;
            if (name.EndsWith("Lab")) child.AddComponent<UILabel>(); else child.AddComponent<UISprite>();
        }
        GameObject icon = go.transform.Find("Icon").gameObject;
        // The collider and DragObject on Icon are what UICamera.Drag on the icon acts on.
        icon.AddComponent<BoxCollider>();
        icon.AddComponent<DragObject>();
        ScrollItem item = go.AddComponent<ScrollItem>();
        // LevelCondition "1" is what the LevelLimit state later shows as "Lv.1".
        item.Template = new ScrollItemTemplate
        {
            key = "hat01", CanDrag = true, Icon = "hat01", IconDrag = "", Offset = "", Collision = "",
            CollisionIcon = "", DesignIcon = "", PropIcon = "", LevelCondition = "1",
        };
        item.MDragValue = new Vector2(0f, 50f);
        return item;
    }

    [Fact]
    public void ScrollItemIconDroppedOnTargetStaysThereAndGoesBackOtherwise()
    {
        // The same drag runs twice, with OnMoveEnd answering true and then false. OnReturnBack
        // must be raised in both cases.
        foreach (bool accepted in new[] { true, false })
        {
            PlayerLoop.Reset();
            MakeUICamera();
            ScrollItem item = MakeScrollItem();
            bool returned = false;
            item.OnMoveEnd += (sender, pos) => accepted;
            item.OnReturnBack += sender => returned = true;
            PlayerLoop.Frame();
            Transform icon = item.mIcon.transform;
            Vector3 start = icon.localPosition;

            // With one unit per pixel, a 300 px drag upward leaves an accepted icon above y 200.
            UICamera.Drag(icon.gameObject, new Vector2(0f, 300f));
            PlayerLoop.Run(1f);

            Assert.True(returned);
            if (accepted)
            {
                // An accepted drop moves the icon from ItemsList up to Layer, the item's
                // grandparent.
                Assert.Equal(item.transform.parent.parent, icon.parent);
                Assert.True(icon.position.y > 200f);
            }
            else
            {
                // A rejected drop puts the icon back under the item, within 0.01 of its starting
                // local position, with its collider enabled.
                Assert.Equal(item.transform, icon.parent);
                Assert.True(Vector3.Distance(start, icon.localPosition) < 0.01f);
                Assert.True(icon.GetComponent<Collider>().enabled);
            }
        }
    }

    [Fact]
    public void ScrollItemShowsOnlyTheBadgeOfItsStateAfterEachChange()
    {
        PlayerLoop.Reset();
        MakeUICamera();
        ScrollItem item = MakeScrollItem();
        UISprite locked = item.transform.Find("Lock").GetComponent<UISprite>();
        UISprite getFree = item.transform.Find("GetFree").GetComponent<UISprite>();

        // After each state change, half a second lets the badge alphas settle, and exactly one
        // badge should show.
        item.CurState = ScrollItem.State.Locked;
        PlayerLoop.Run(0.5f);
        Assert.Equal(1f, locked.alpha);
        Assert.Equal(0f, getFree.alpha);

        item.CurState = ScrollItem.State.GetFree;
        PlayerLoop.Run(0.5f);
        Assert.Equal(0f, locked.alpha);
        Assert.Equal(1f, getFree.alpha);

        item.CurState = ScrollItem.State.LevelLimit;
        PlayerLoop.Run(0.5f);
        // The label text comes from the template's LevelCondition of 1.
        UILabel level = item.transform.Find("LevelLab").GetComponent<UILabel>();
        Assert.Equal("Lv.1", level.text);
        Assert.Equal(1f, level.alpha);
    }

    [Fact]
    public void CheckBoxTakesATapButNoTouchThatMoved()
    {
        // A plain tap must select the box, while a touch that moved must leave it unselected.
        foreach (bool moved in new[] { false, true })
        {
            PlayerLoop.Reset();
            MakeUICamera();
            var parent = new GameObject("Boxes");
            var go = new GameObject("Box");
            go.transform.parent = parent.transform;
            go.AddComponent<NGUIEventDelegate>();
            RotateCheckBox box = go.AddComponent<RotateCheckBox>();
            var button = new GameObject("UnSelected");
            button.AddComponent<UISprite>();
            box.UnSelectedButton = button.AddComponent<UIButton>();
            PlayerLoop.Frame();

            // The moving touch starts on the box's collider 200 px to the left and ends on the box.
            if (moved)
            {
                go.AddComponent<BoxCollider>().center = new Vector3(-200f, 0f, 0f);
                UICamera.Drag(go, new Vector2(200f, 0f));
            }
            else
            {
                UICamera.Tap(go);
            }

            // The box is selected exactly when the touch did not move.
            Assert.Equal(!moved, box.IsSelected);
        }
    }

    [Fact]
    public void TrayWaitsOffScreenSlidesInToItsPlaceAndOutAgain()
    {
        PlayerLoop.Reset();
        MakeUICamera();
        var go = new GameObject("Tray");
        var controlRoot = new GameObject("ControlRoot");
        controlRoot.transform.parent = go.transform;
        var tool = new GameObject("Tool");
        tool.transform.parent = controlRoot.transform;
        Collider collider = tool.AddComponent<BoxCollider>();
        TrayContainer tray = go.AddComponent<TrayContainer>();
        // The tray is already off screen to the right when it is added, before any frame runs.
        Assert.True(go.transform.localPosition.x > 0f);

        bool movedIn = false;
        tray.MoveIn(() => movedIn = true);
        PlayerLoop.Run(1f);
        Assert.True(movedIn);
        // After moving in, the tray sits at its local origin and its tool's collider is on.
        Assert.True(go.transform.localPosition.magnitude < 0.01f);
        Assert.True(collider.enabled);

        tray.MoveOut();
        PlayerLoop.Run(1f);
        Assert.True(go.transform.localPosition.x > 0f);
        // Moving out returns the tray to positive x and leaves the tool's collider disabled.
        Assert.False(collider.enabled);
    }

    // The tray's float, stopped as it slides out, kills every tween on its transform 0.3 s later;
    // the slide goes on off screen and ends with its callback.
    [Fact]
    public void ToolTraySlidesAllTheWayOutAfterItsFloatIsStopped()
    {
        PlayerLoop.Reset();
        MakeUICamera();
        var go = new GameObject("Tray1");
        var controlRoot = new GameObject("ControlRoot");
        controlRoot.transform.parent = go.transform;
        // These children, and BgRoot/finger below, are the parts PFTrayContainer looks up.
        foreach (string name in new[] { "iconBack", "shadow", "Icon" })
        {
            var sprite = new GameObject(name);
            sprite.transform.parent = controlRoot.transform;
            sprite.AddComponent<UISprite>();
            sprite.AddComponent<BoxCollider>();
        }
        var bgRoot = new GameObject("BgRoot");
        bgRoot.transform.parent = go.transform;
        new GameObject("finger").transform.parent = bgRoot.transform;
        PFTrayContainer tray = go.AddComponent<PFTrayContainer>();
        tray.mTargetFingerPosObj = new GameObject("Target");
        PlayerLoop.Frame();
        // The position after the first frame is the off-screen spot that the slide out must reach
        // again, within 0.01.
        Vector3 outside = go.transform.localPosition;

        tray.MoveIn();
        PlayerLoop.Run(1f);
        bool movedOut = false;
        tray.MoveOut(() => movedOut = true);
        PlayerLoop.Run(1f);
        Assert.True(movedOut);
        Assert.True((go.transform.localPosition - outside).magnitude < 0.01f);
    }

    [Fact]
    public void MouthClipEndsIntoIdleOnlyOnceItHasPlayedOut()
    {
        PlayerLoop.Reset();
        var go = new GameObject("Mouth");
        Animator animator = go.AddComponent<Animator>();
        go.AddComponent<MouthTip>();
        // RandomIdleController is found without being added here, so it comes with MouthTip. An
        // interval of 0.1 s lets a mouth clip be ordered within the 60 frames.
        go.GetComponent<RandomIdleController>().intervalTime = 0.1f;
        // The controller's idle is restarted until the random mouth clip is ordered, so it has just
        // begun then and plays out a second later.
        int mouth = 0;
        for (int i = 0; i < 60 && mouth == 0; i++)
        {
            animator.Play("idle", 2, 0f);
            PlayerLoop.Frame();
            mouth = animator.GetInteger("mouth");
        }
        Assert.InRange(mouth, 1, 3);
        // A 100 s interval keeps a second clip from being ordered while the first plays out.
        go.GetComponent<RandomIdleController>().intervalTime = 100f;

        PlayerLoop.Run(0.5f);
        // At 0.5 s the clip is still playing, so the mouth value is unchanged. By 1.2 s it has
        // played out, and the value is 100, the idle.
        Assert.Equal(mouth, animator.GetInteger("mouth"));
        PlayerLoop.Run(0.7f);
        Assert.Equal(100, animator.GetInteger("mouth"));
    }

    [Fact]
    public void ActionLockGoesAwayOnlyOnceItsPackIsBought()
    {
        // Runs once unbought and once bought. The purchase state is set before the lock exists, so
        // the lock sees it from its first frame.
        foreach (bool bought in new[] { false, true })
        {
            PlayerLoop.Reset();
            Platform.Billing.SetPurchasedForTest(StoreTemplate.Tem("Actions").IapId, bought);
            var go = new GameObject("LockObject");
            go.AddComponent<LockObject>().LockType = Store.StoreType.Actions;
            PlayerLoop.Frame();
            PlayerLoop.Frame();
            // go == null uses Unity's equality for destroyed objects, so it is true only once the
            // lock has been destroyed.
            Assert.Equal(bought, go == null);
        }
    }

    [Fact]
    public void HeartFliesOntoTheStarBarAndReportsItsArrivalOnce()
    {
        PlayerLoop.Reset();
        var star = new GameObject("starPos");
        star.transform.position = new Vector3(3f, 2f, 0f);
        ParabolaMove heart = new GameObject("Heart").AddComponent<ParabolaMove>();
        // The callbacks are attached after Shoot, so the heart must raise them later, from its
        // frames.
        heart.Shoot(star, 1f);
        // As the home scene does: the callbacks are added after Shoot.
        bool started = false;
        int arrived = 0;
        heart.startCall += () => started = true;
        heart.overCall += () => arrived++;

        // Half a second in, the flight has started but cannot have covered the distance of about
        // 3.6 units, since the square root of 3² + 2² is about 3.61.
        PlayerLoop.Run(0.5f);
        Assert.True(started);
        Assert.Equal(0, arrived);
        PlayerLoop.Run(3.5f); // about 3.6 units at 1 unit a second
        // Four seconds in all are enough for the flight, and the arrival callback must have fired
        // once, not once per later frame.
        Assert.Equal(1, arrived);
        Assert.True(Vector3.Distance(star.transform.position, heart.transform.position) < 0.01f);
    }
}
