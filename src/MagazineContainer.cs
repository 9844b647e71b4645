using UnityEngine;

/// <summary>
/// The photo studio's sky picker: a pop-up of magazine covers Magazine1 to Magazine3, one a sky.
/// Tapping a cover closes it and calls back with that cover's number; closing it otherwise calls
/// back with 0, which the studio takes as the first sky. Then the studio's bar comes in.
/// </summary>
public class MagazineContainer : PopupBoxBase
{
    [HideInInspector]
    public P008Scenes curGame;
    [HideInInspector]
    public ED_Void_I clickCallback;

    public static void ShowMagazineContainer(P008Scenes cur, ED_Void_I callback)
    {
        GameObject go = NGUITools.AddChild(GameObject.Find("UI Root"), Resources.Load("UI/Prefabs/P008/MagazineContainer") as GameObject);
        go.transform.localPosition = new Vector3(0, 0f, -600);

        MagazineContainer mc = go.GetComponent<MagazineContainer>();
        mc.curGame = cur;
        mc.clickCallback = callback;
        mc.Show();
    }

    protected override void SuperAwake()
    {
        base.SuperAwake();
        for (int i = 1; i < 4; i++)
        {
            WJUtils.FindComponent<UIButton>(gameObject, "Magazine" + i).onClick.Add(new EventDelegate(this, "OnButtonClick"));
        }
        WJUtils.FindComponent<UIButton>(gameObject, "Btn_Close").onClick.Add(new EventDelegate(this, "OnButtonClick"));
    }

    public void OnButtonClick()
    {
        string name = UIButton.current.name;
        int index = name.StartsWith("Magazine") ? int.Parse(name.Substring("Magazine".Length)) : 0;
        Common.PlaySoundEffect("Common:003");
        Hide(delegate
        {
            if (clickCallback != null)
                clickCallback(index);
            curGame.Show();
        }, true);
    }
}
