/*
 * Plays random idle clips on four men found under this object.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class ManAnimationManager : MonoBehaviour 
{
	protected List<CustomAnimator> manList = new List<CustomAnimator>();
	public RandomIdleController manRandom = new RandomIdleController();

	void Awake()
	{
		// Collects CH_Man_01 to CH_Man_04 by name; each must exist and carry a CustomAnimator.
		for (int i = 1; i < 5; i++)
		{
			GameObject temp = WJUtils.FindGameObjectByNameInAllChildren(this.gameObject, "CH_Man_0" + i);
			manList.Add(temp.GetComponent<CustomAnimator>());
		}

		manRandom = GetComponent<RandomIdleController>();
		manRandom.OnTrigger += RandomIdle;
		manRandom.isEnable = true;
	}

	protected void RandomIdle()
	{
		CustomAnimator curAnimator = manList[WJUtils.RandomInt(4)];
		if (curAnimator.gameObject.name.EndsWith("1"))
		{
			curAnimator.transform.DOLocalRotate(new Vector3(0, 337, 0), 0.5f);
		}
		// Random.Range with ints excludes the upper bound, so clips 1 to 4 are possible. The man
		// named ending in "1" turns to 337 degrees and back. Afterwards clip 100 plays and the
		// controller is re-enabled.
		curAnimator.PlayAnimation("man", Random.Range(1,5), (CustomAnimator a)=> { if (curAnimator.gameObject.name.EndsWith("1")){ curAnimator.transform.DOLocalRotate(new Vector3(0, 0, 0), 0.5f); }
			curAnimator.PlayAnimation("man", 100, null); manRandom.isEnable = true; });
	}
}
