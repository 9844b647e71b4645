/*
 * On Start, deactivates every direct child of the "location_l_hand" and "location_r_hand" objects
 * found under this object; the children are hidden, not destroyed.
 */
using UnityEngine;

public class WithoutFloral : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GameObject location_l_hand =  WJUtils.FindGameObjectByNameInAllChildren(this.gameObject, "location_l_hand");
		GameObject location_r_hand = WJUtils.FindGameObjectByNameInAllChildren(this.gameObject, "location_r_hand");

		DestoryChild(location_l_hand);
		DestoryChild(location_r_hand);
	}

	protected void DestoryChild(GameObject go)
	{
		if (go.transform.childCount != 0)
		{
			for (int i = 0; i < go.transform.childCount; i++)
			{
				go.transform.GetChild(i).gameObject.SetActive(false);
			}
		}
	}
}
