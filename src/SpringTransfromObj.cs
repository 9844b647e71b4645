/*
 * In Awake, rebinds each collider of the SpringSkeleton on this object to the Transform whose name
 * sits at the same index in transfromObj. The search runs beneath an ancestor nine levels up. If
 * the two lists differ in length, an error is logged and nothing is bound. When that ancestor's
 * parent is on layer 8, every collider radius is also enlarged.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using DG.Tweening;
using TORVILOR;

public class SpringTransfromObj : MonoBehaviour {

	protected SpringSkeleton mSpring;
	public List<string> transfromObj = new List<string>();

	void Awake(){
		mSpring = GetComponent<SpringSkeleton> ();
		// If any parent along the chain is missing, this throws a NullReferenceException.
		var cgObject = this.transform.parent.parent.parent.parent.parent.parent.parent.parent.parent;
		if (transfromObj.Count == mSpring.SpringColliders.Length) {
			for (var i = 0; i < transfromObj.Count; i++) {
				mSpring.SpringColliders [i].transform = WJUtils.FindGameObjectByNameInAllChildren (cgObject.gameObject, transfromObj [i]).transform;
			}
			if (cgObject != null && cgObject.parent != null) {
				if (cgObject.parent.gameObject.layer.Equals(8)) {
					Debug.Log ("Quee in NGUI!");
					for (var i = 0; i < transfromObj.Count; i++) {
						// An ancestor with an x scale of exactly 800 grows the radii by 1.8. Any
						// other scale grows them by 1.125.
						if (cgObject.transform.localScale.x == 800f) {
							mSpring.SpringColliders [i].Radius *= 1.8f;
						} else {
							mSpring.SpringColliders [i].Radius *= 1.125f;
						}
					}
				}
			}
		} else {
			Debug.LogError ("弹性骨骼缺少Transfrom");
		}
	}

	/// <summary>
	/// Recurses upward and returns the first ancestor carrying a QueenRole, or null when it reaches
	/// the root.
	/// </summary>
	protected Transform FindParentByComponent(GameObject go) {
		Transform t = go.transform.parent;
		if (t == null) {
			Debug.Log ("1#: " );
			return null;
		} else if (t != null) {
			Debug.Log ("2#: " + t.name);
			if (t.GetComponent<QueenRole> () != null) {
				return t;
			} else {
				return FindParentByComponent (t.gameObject);
			}
		}
		return null;
	}

}
