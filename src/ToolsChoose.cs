/*
 * Popup that shows three tool prefabs chosen by number. ShowToolsChoose adds the popup under "UI
 * Root", hands it the game, callback and number list, and shows it. SuperAwake finds the three
 * anchors and SuperStart places one tool at each.
 */
using UnityEngine;
using System.Collections.Generic;
public class ToolsChoose : PopupBoxBase
{
    protected GameObject pos01;
    protected GameObject pos02;
    protected GameObject pos03;
    protected string pathTool = "UI/Prefabs/P002/Tool_0";
    [HideInInspector]
    public List<int> chooseList = new List<int>();
    [HideInInspector]
    public PMiniGame curGame;
    [HideInInspector]
    public ED_Void clickCallback;

    /// <summary>
    /// Fields are set right after the prefab is added, and SuperStart reads chooseList afterwards.
    /// </summary>
    public static void ShowToolsChoose(PMiniGame cur, List<int> lis, ED_Void callback = null)
    {
        GameObject uiRoot = GameObject.Find("UI Root");
        uiRoot = NGUITools.AddChild(uiRoot, Resources.Load("UI/Prefabs/P002/ToolsChoose") as GameObject);
        ToolsChoose tempBox = uiRoot.GetComponent<ToolsChoose>();
        tempBox.curGame = cur;
        tempBox.clickCallback = callback;
        tempBox.chooseList = lis;
        tempBox.Show(null, PopupBoxBase.PopupMode.ScaleOutbackWithAlpha);

    }
    protected override void SuperAwake()
    {
        base.SuperAwake();
        pos01 = WJUtils.FindGameObjectByName(mContent, "pos01");
        pos02 = WJUtils.FindGameObjectByName(mContent, "pos02");
        pos03 = WJUtils.FindGameObjectByName(mContent, "pos03");

    }
    protected override void SuperStart()
    {
        base.SuperStart();
        // The prefab path is pathTool followed by the number, so 3 loads
        // "UI/Prefabs/P002/Tool_03"; chooseList needs at least three entries.
        WJUtils.InstantiatePrefab(pathTool + chooseList[0], pos01);
        WJUtils.InstantiatePrefab(pathTool + chooseList[1], pos02);
        WJUtils.InstantiatePrefab(pathTool + chooseList[2], pos03);

    }
}
