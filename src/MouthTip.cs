/*
 * Drives the mouth layer of a CustomAnimator added in Awake. A RandomIdleController added
 * alongside it fires RandomPlay on a timer, and CanSpeak overrides that with a held speaking
 * state.
 */
using UnityEngine;

/// <summary>
/// 张嘴提示器
/// </summary>
public class MouthTip : MonoBehaviour {

	protected CustomAnimator mAnimator;
	protected RandomIdleController randomIdle;
	private bool canSpeak = false;
	/// <summary>
	/// Layer and intervalTimes are read once in Awake, so later changes don't reach the animator or
	/// the timer.
	/// </summary>
	public int Layer = 2;
	public float intervalTimes = 8f;
	
	public bool CanSpeak
	{
		get
		{
			return canSpeak;
		}
		set
		{
			canSpeak = value;
			if (canSpeak)
			{
				if (randomIdle != null && mAnimator != null)
				{
					randomIdle.isEnable = false;
					mAnimator.PlayAnimation("mouth", 4, null);
				}
			}
			else
			{
				mAnimator.PlayAnimation("mouth", 100, null);
				randomIdle.isEnable = true;
			}
		}
	}

	void Awake()
	{
		mAnimator = this.gameObject.AddComponent<CustomAnimator>();
		mAnimator.currentLayer = Layer;
		randomIdle = this.gameObject.AddComponent<RandomIdleController>();
		randomIdle.OnTrigger += RandomPlay;
		randomIdle.isEnable = true;
		randomIdle.intervalTime = intervalTimes;
	}

	protected void RandomPlay()
	{
		if (mAnimator.IsPlaying("idle", Layer))
		{
			// Integer Random.Range excludes 4, so state 1, 2 or 3 plays, and on completion the
			// mouth returns to state 100.
			mAnimator.PlayAnimation("mouth", Random.Range(1, 4), (a) => {
				mAnimator.PlayAnimation("mouth", 100, null);
				randomIdle.isEnable = true;
			});
		}
	}
}
