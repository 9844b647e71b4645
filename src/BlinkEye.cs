/*
 * Runs a timed blink on animator layer 1. An Update timer idles for intervalTime, replays "Blink"
 * at full layer weight for durationTime, then resets to "Idle" at weight zero. Setting EnableTip
 * restarts the timer, and turning it off forces idle at once.
 */
using UnityEngine;

public class BlinkEye : MonoBehaviour {
	float currentTime  = 0f;
	protected Animator mAnimator = null;

	public float intervalTime = 2f;
	public float durationTime = 0.333f;
	protected bool tipRun = true;
	
	public bool EnableTip{
		set{
			currentTime = 0f;
			tipRun = value;
			if(!value)
			{
				mAnimator.Play("Idle",1);
				mAnimator.SetLayerWeight(1,0);
			}
		}
		
		get{return tipRun;}
	}
	
	// Use this for initialization
	void Awake () {
		mAnimator = GetComponent<Animator>();
		mAnimator.SetLayerWeight(1,0);
	}
	
	// Update is called once per frame
	void Update () {
		if(!tipRun) return;
		
		if(currentTime >= intervalTime)
		{
			// With the defaults, frames where the timer is from 2 s up to 2.333 s play Blink, and
			// the first frame at or past 2.333 s starts a new cycle.
			if(currentTime >=intervalTime+durationTime)
			{
				currentTime = 0;
				mAnimator.SetLayerWeight(1,0);
				mAnimator.Play("Idle",1);
			}
			else
			{
				mAnimator.speed = 1;
				mAnimator.SetLayerWeight(1,1);
				mAnimator.Play("Blink",1); 
			}
		}
		
		currentTime += Time.deltaTime;
	}
}
