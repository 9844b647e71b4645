using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class TweenTests
{
    [Fact]
    public void ScoreDialogFliesStarsInOneByOneUpToTheStarCountThenMovesOn()
    {
        PlayerLoop.Reset();
        // The prefab holds three stars and three shadows; the rest of it is blank placeholders.
        Transform prefab = Resources.Load<GameObject>("UI/Prefabs/P006/ScoreDialog").transform;
        for (int i = 0; i < 3; i++)
        {
            prefab.Find("Stars/Star" + i);
            prefab.Find("StarShadow/Shadow" + i);
        }
        int next = 0;
        // Asks for 2 stars; next counts the hand-offs to the next step and must stay 0 until the
        // stars and the praise are done.
        ScoreDialog.ShowDialog(null, () => next++, () => { }, 2);
        Transform stars = GameObject.Find("UI Root").GetComponentInChildren<ScoreDialog>().transform.Find("Stars");
        Transform shadows = stars.parent.Find("StarShadow");

        // The popup grows in over 0.6 s; then the first star takes 0.5 s to land on its shadow.
        PlayerLoop.Run(0.9f);
        // At 0.9 s the popup has grown in (0.6 s) and the first star is 0.3 s into its 0.5 s
        // flight.
        Assert.True(stars.GetChild(0).gameObject.activeSelf);
        Assert.False(stars.GetChild(1).gameObject.activeSelf);
        // At 1.2 s the first star has landed (0.6 + 0.5 = 1.1 s) and its shadow is hidden, while
        // the second star flies toward its shadow, which is still shown.
        PlayerLoop.Run(0.3f);
        Assert.False(shadows.GetChild(0).GetComponent<UISprite>().enabled);
        Assert.True(stars.GetChild(1).gameObject.activeSelf);
        Assert.True(shadows.GetChild(1).GetComponent<UISprite>().enabled);

        PlayerLoop.Run(0.5f);
        Assert.Equal(shadows.GetChild(1).localPosition, stars.GetChild(1).localPosition);
        Assert.False(shadows.GetChild(1).GetComponent<UISprite>().enabled);
        // With a star count of 2 the third star never starts, though its shadow stays shown.
        Assert.False(stars.GetChild(2).gameObject.activeSelf);
        Assert.True(shadows.GetChild(2).GetComponent<UISprite>().enabled);
        Assert.Equal(0, next);

        // The praise shows, and the dialog hides itself and hands on to the next step once.
        PlayerLoop.Run(5f);
        Assert.Equal(1, next);
        Assert.Null(Object.FindObjectOfType<ScoreDialog>());
    }

    [Fact]
    public void HidingAPopupMidShowStopsTheShowWithoutItsCallback()
    {
        PlayerLoop.Reset();
        PopupBoxBase popup = new GameObject("popup").AddComponent<PopupBoxBase>();
        int showed = 0, hidden = 0;
        popup.Show(() => showed++, PopupBoxBase.PopupMode.RotateMoveWithAlpha);
        PlayerLoop.Run(0.3f);
        // Hidden 0.3 s into the show with true, the popup must drop the show callback, call the
        // hide callback once and be destroyed.
        popup.Hide(() => hidden++, true);
        PlayerLoop.Run(1f);
        Assert.Equal(0, showed);
        Assert.Equal(1, hidden);
        // Compared with == because a destroyed Unity object equals null only through its
        // overloaded operator.
        Assert.True(popup == null);

        // Hidden without destroy and shown again, the content comes back to its place.
        popup = new GameObject("popup").AddComponent<PopupBoxBase>();
        Transform content = popup.transform.Find("content");
        popup.Show(null, PopupBoxBase.PopupMode.RotateMoveWithAlpha);
        PlayerLoop.Run(1f);
        popup.Hide();
        PlayerLoop.Run(1f);
        popup.Show(null, PopupBoxBase.PopupMode.RotateMoveWithAlpha);
        PlayerLoop.Run(1f);
        Assert.True(content.localPosition.magnitude < 0.01f);
    }

    [Fact]
    public void MeltingIceFadesOutWhileTheWaterFadesInOverItsSecondHalf()
    {
        PlayerLoop.Reset();
        var mask = new GameObject("mask");
        mask.AddComponent<UITexture>();
        IceInformation info = mask.AddComponent<IceInformation>();
        PlayerLoop.Frame();
        UISprite ice = mask.transform.Find("ice").GetComponent<UISprite>();
        UISprite water = mask.transform.Find("water").GetComponent<UISprite>();
        info.ChangeTexture();

        // The checks at 0.9, 1.5 and 2.1 s bracket the melt: ice partly faded while the water is
        // at 0, then the water partly in while the ice is still active, then the ice off at 0 and
        // the water at 1.
        PlayerLoop.Run(0.9f);
        Assert.InRange(ice.alpha, 0.1f, 0.9f);
        Assert.Equal(0f, water.alpha);
        PlayerLoop.Run(0.6f);
        Assert.InRange(water.alpha, 0.1f, 0.9f);
        Assert.True(ice.gameObject.activeSelf);
        PlayerLoop.Run(0.6f);
        Assert.False(ice.gameObject.activeSelf);
        Assert.Equal(0f, ice.alpha);
        Assert.Equal(1f, water.alpha);
    }

    [Fact]
    public void DraggingTheDressUpRoleTurnsItAndResetTurnsItBackOverTime()
    {
        PlayerLoop.Reset();
        P004Role role = new GameObject("role").AddComponent<P004Role>();
        PlayerLoop.Frame();
        // 100 px to the right turns the role 25 degrees the other way.
        UICamera.Drag(role.gameObject, new Vector2(100, 0));
        PlayerLoop.Run(0.3f);
        // localEulerAngles reports a turn of -25 degrees as 335.
        Assert.InRange(role.transform.localEulerAngles.y, 334.9f, 335.1f);

        role.ResetLookAt();
        PlayerLoop.Run(0.3f);
        // After 0.3 s of reset the role has turned partway back but is not yet facing forward.
        Assert.InRange(role.transform.localEulerAngles.y, 340f, 359.9f);
        PlayerLoop.Run(0.4f);
        float y = role.transform.localEulerAngles.y;
        // Facing forward can read as just under 360, so both ends are accepted.
        Assert.True(y < 0.01f || y > 359.99f, "facing " + y);
    }
}
