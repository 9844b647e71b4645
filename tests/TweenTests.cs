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
        ScoreDialog.ShowDialog(null, () => next++, () => { }, 2);
        Transform stars = GameObject.Find("UI Root").GetComponentInChildren<ScoreDialog>().transform.Find("Stars");
        Transform shadows = stars.parent.Find("StarShadow");

        // The popup grows in over 0.6 s; then the first star takes 0.5 s to land on its shadow.
        PlayerLoop.Run(0.9f);
        Assert.True(stars.GetChild(0).gameObject.activeSelf);
        Assert.False(stars.GetChild(1).gameObject.activeSelf);
        PlayerLoop.Run(0.3f);
        Assert.False(shadows.GetChild(0).GetComponent<UISprite>().enabled);
        Assert.True(stars.GetChild(1).gameObject.activeSelf);
        Assert.True(shadows.GetChild(1).GetComponent<UISprite>().enabled);

        PlayerLoop.Run(0.5f);
        Assert.Equal(shadows.GetChild(1).localPosition, stars.GetChild(1).localPosition);
        Assert.False(shadows.GetChild(1).GetComponent<UISprite>().enabled);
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
        popup.Hide(() => hidden++, true);
        PlayerLoop.Run(1f);
        Assert.Equal(0, showed);
        Assert.Equal(1, hidden);
        Assert.True(popup == null);
    }
}
