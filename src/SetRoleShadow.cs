/*
 * Keeps this shadow under the sibling "Bip001" bone each frame, copying its local x and z with z
 * pulled back 0.2, and holding height and rotation at zero.
 */
using UnityEngine;

public class SetRoleShadow : MonoBehaviour {

	protected Transform bip;
	protected Vector3 bipPos = Vector3.zero;

	protected void Awake()
	{
		bip = WJUtils.FindGameObjectByName(transform.parent.gameObject, "Bip001").transform;
	}

	// Update is called once per frame
	void Update () {
		bipPos = bip.transform.localPosition;
		transform.localPosition = new Vector3(bipPos.x, 0, bipPos.z - 0.2f);
		transform.localEulerAngles = Vector3.zero;
	}
}
