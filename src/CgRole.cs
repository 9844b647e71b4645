/*
 * After the base start, deactivates every direct child of the objects named location_l_hand and
 * location_r_hand found under this role.
 */
using UnityEngine;

public class CgRole : QueenRole {

		protected override void SuperStart() {
				base.SuperStart ();
				var l_hand = WJUtils.FindGameObjectByNameInAllChildren (this.gameObject, "location_l_hand");
				var r_hand = WJUtils.FindGameObjectByNameInAllChildren (this.gameObject, "location_r_hand");
				DestoryChild (l_hand);
				DestoryChild (r_hand);
		}

		protected void DestoryChild(GameObject go) {
				if (go.transform.childCount != 0) {
						for (var i = 0; i < go.transform.childCount; i++) {
								go.transform.GetChild (i).gameObject.SetActive (false);
						}
				}
		}
}
