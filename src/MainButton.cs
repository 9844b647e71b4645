/*
 * Looks up the head sprite, name label and two info objects by child name, then fills in the name
 * and head from GameProgressData. On the first run of the main scene, every UIButton under this
 * object is disabled before that, and nothing here turns them back on.
 */
using UnityEngine;


/// <summary>
/// 主场景的主要提示区域， 在预制体上的按钮组上
/// </summary>
public class MainButton : MonoBehaviour {

	protected UISprite roleHead;
	protected UILabel roleName;
	[HideInInspector]
	public GameObject storeInfo;
	[HideInInspector]
	public GameObject diaryInfo;
	protected UILabel rankTitle;

	protected void Awake()
	{
		roleHead = WJUtils.FindComponent<UISprite>(gameObject, "info_head");
		roleName = WJUtils.FindComponent<UILabel>(gameObject, "txt_name");
		storeInfo = WJUtils.FindGameObjectByName(gameObject, "storeInfo");
		diaryInfo = WJUtils.FindGameObjectByName(gameObject, "diaryInfo");

		if (Singleton<GameProgressData>.Instance.IsFirstRunMainScene())
		{
			UIButton[] buttons = GetComponentsInChildren<UIButton>();
			foreach (var btn in buttons)
			{
				btn.enabled = false;
			}
		}

		UpdateInfo();
	}

	public void UpdateInfo()
	{
		roleName.text = Singleton<GameProgressData>.Instance.GetRoleName();
		// The skin value is appended to the sprite prefix, so a skin of 2 selects "infor_head02".
		roleHead.spriteName = "infor_head0" + Singleton<GameProgressData>.Instance.GetRoleSkin();
	}
}
