/*
 * Sets up a clickable role and ensures the "Quee" object under UI Root has a HandFloral.
 * SuperStart adds a collider, an AnimatorEntity, a click delegate and a five-second
 * RandomIdleController. Both random ticks and clicks play a "Spec_0" animation, then return to
 * "Idle" through completion handlers.
 */
using UnityEngine;

public class P000Role : QueenRole {

	protected RandomIdleController randomIdleController;
	protected NGUIEventDelegate dragObject;
	protected AnimatorEntity mAnimatorEntity;
	protected GameObject queeRole;
	/// <summary>
	/// Cleared while a tap animation plays so that repeated clicks don't stack; the tap's
	/// completion handler sets it back.
	/// </summary>
	protected bool canClick = true;

	public AnimatorEntity OldAnimatorEntity
	{
		get
		{
			return mAnimatorEntity;
		}
	}

	protected override void SuperAwake()
	{
		base.SuperAwake();

		if (transform.parent.name == "Screen_Center")
		{
			InitPosition();
		}
		queeRole = WJUtils.FindGameObjectByNameInAllChildren(GameObject.Find("UI Root"), "Quee");

		if (queeRole.GetComponent<HandFloral>() == null)
		{
			queeRole.AddComponent<HandFloral>();
		}
	}

	protected override void SuperStart()
	{
		base.SuperStart();

		BoxCollider boxCollider = this.gameObject.AddComponent<BoxCollider>();
		boxCollider.center = new Vector3(0.021f, 0.785f, -0.0079f);
		boxCollider.size = new Vector3(364/1000f, 1547/1000f, 2691/10000f);

		mAnimatorEntity = this.gameObject.AddComponent<AnimatorEntity>();
		dragObject = this.gameObject.AddComponent<NGUIEventDelegate>();
		dragObject.OnSingleClick += OnClickRole;
		randomIdleController = this.gameObject.AddComponent<RandomIdleController>();
		randomIdleController.OnTrigger += RandomAnimation;
		randomIdleController.isEnable = true;
		randomIdleController.intervalTime = 5;
	}

	protected void OnClickRole(NGUIEventDelegate sender)
	{
		Common.PlaySoundEffect("Common:003");
		// Disabled even when the click is ignored; the running tap's completion handler turns it
		// back on.
		randomIdleController.isEnable = false;

		if (canClick)
		{
			canClick = false;

			int num = WJUtils.RandomInt(3) + 1;
			OldAnimatorEntity.PlayAnimation("Spec_0" + num, 0.1f, 1, 1f, true, 0);
			// The handler removes itself after its one run.
			AnimatorEntity.AnimationStateCompleted onTapCompleted = null;
			onTapCompleted = delegate()
			{
				OldAnimatorEntity.OnAnimationCompleted -= onTapCompleted;
				GoBackNormalIdle();
				canClick = true;
				randomIdleController.isEnable = true;
			};
			OldAnimatorEntity.OnAnimationCompleted += onTapCompleted;
		}
	}

	protected void GoBackNormalIdle()
	{
		// Unsubscribing serves the random path, where this method is the subscribed handler;
		// removing a delegate that isn't subscribed does nothing.
		OldAnimatorEntity.OnAnimationCompleted -= GoBackNormalIdle;
		OldAnimatorEntity.PlayAnimation("Idle", 0.1f, 1, 1f, true, 0);
		randomIdleController.isEnable = true;
	}

	protected void RandomAnimation()
	{
		if (OldAnimatorEntity.IsPlaying("Idle", 0))
		{
			int num = WJUtils.RandomInt(4) + 1;
			OldAnimatorEntity.PlayAnimation("Spec_0" + num, 0.1f, 1, 1f, true, 0);
			OldAnimatorEntity.OnAnimationCompleted += GoBackNormalIdle;
		}
	}

	protected void InitPosition()
	{
		float aspect = (float)Screen.width / (float)Screen.height;
		int aspect_inter = (int)Mathf.Round(aspect * 100);
		aspect = aspect_inter / 100f;

		// Aspect is rounded to two decimals, then matched to the nearer of 1.8 and 1.3, with ties
		// going to 1.3. 1024x768 gives 1.33 and shifts right by 0.2; 1920x1080 gives 1.78 and
		// stays.
		if (Mathf.Abs(aspect - 1.8f) >= Mathf.Abs(aspect - 1.3f))
		{
			transform.position += new Vector3(0.2f, 0f, 0f);
		}
	}
}
