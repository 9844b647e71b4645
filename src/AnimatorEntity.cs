/*
 * Wraps the Animator on the same object so that states can be started by name and a callback
 * raised when a layer finishes its state. PlayAnimation records the requested state for a layer,
 * resets that layer's flags and turns on polling. Update then checks every layer each frame and
 * counts a completion in one of two cases: a transition away from the recorded state has ended, or
 * the state's normalized time has passed mAniOverProgress times mLoopCount. On each completion it
 * raises the three events and then OnNotifyAnimationCompleted. InitAnimator sizes the per-layer
 * arrays in Awake, so PlayAnimation must not run before it. Subclasses can run code before and
 * after the polling through OnPreTick and OnTick.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class AnimatorEntity : MonoBehaviour {

	#region public callback
	public delegate void AnimationStateCompleted();
	public delegate void AnimationStateCompletedWithName(string name,AnimatorEntity sender);
	public delegate void AnimationStateCompletedWithGameObejct(GameObject go);
	public event AnimationStateCompleted OnAnimationCompleted;
	public event AnimationStateCompletedWithName OnAnimationCompletedWithName;
	public event AnimationStateCompletedWithGameObejct OnAnimationCompletedWithGameObejct;
	#endregion

	#region public prop

	public Animator mAnimator;

	#endregion

	#region protected prop

	protected int mLoopCount;
	protected bool mOpenStateTest;
	/// <summary>
	/// The completion threshold in normalized time is this value times mLoopCount. With 0.9 and 2
	/// loops the layer completes once normalizedTime exceeds 1.8. PlayAnimation overwrites this
	/// value on every call, and both settings are shared by all layers.
	/// </summary>
	protected float mAniOverProgress = 0.9f;
	protected string mDelayAniName = string.Empty;
	protected string[] mLastStateName;
	/// <summary>
	/// Set while the layer is transitioning out of its recorded state. When that transition ends,
	/// the layer counts as completed even if the time threshold was never reached.
	/// </summary>
	protected bool[] mLayerStateIsInTranslated;
	/// <summary>
	/// Latches after a completion so the time test does not fire again on every later frame. Only
	/// PlayAnimation clears it.
	/// </summary>
	protected bool[] mLayerStateCompleted;

	protected AnimatorStateInfo[] mLastAnimatorStateInfo;

	protected string mCurAnimationName = string.Empty;
	
	#endregion

	#region constructors and destructors
	// Use this for initialization
	void Awake () {

		InitAnimator ();
	}
	#endregion

	#region notification handlers

	// Update is called once per frame
	void Update () {
		OnPreTick ();

		if (mOpenStateTest) {		
			if (mAnimator!=null){
				
				AnimatorStateInfo aniInfo;

				for (int i=0;i<mAnimator.layerCount;i++){
					bool isTriggleCallBack = false;

					if(mAnimator.IsInTransition(i)){
						aniInfo = mAnimator.GetNextAnimatorStateInfo(i);
						
						// The layer is only marked as leaving when the transition targets some
						// other state and the current state is still the recorded one. A
						// cross-fade into the recorded state therefore marks nothing.
						if(!mLayerStateIsInTranslated[i]&&!aniInfo.IsName(mLastStateName[i])){
							mLastAnimatorStateInfo[i] = mAnimator.GetCurrentAnimatorStateInfo(i);
							if(mLastAnimatorStateInfo[i].IsName(mLastStateName[i])){
								mLayerStateIsInTranslated[i] = true;
							}
						}	
					}
					else{
						aniInfo = mAnimator.GetCurrentAnimatorStateInfo(i);						
						// A transition that left the recorded state has now finished, so this
						// counts as completion.
						if(mLayerStateIsInTranslated[i]){
							
							mLayerStateIsInTranslated[i] = false;
							isTriggleCallBack = true;
						}
						else if(!mLayerStateCompleted[i]&&aniInfo.IsName(mLastStateName[i])&&aniInfo.normalizedTime > mAniOverProgress*mLoopCount){
							isTriggleCallBack = true;
						}	
					}

					if(isTriggleCallBack){
						mLayerStateIsInTranslated[i] = false;
						mLayerStateCompleted[i] = true;
						if(OnAnimationCompleted != null){
							OnAnimationCompleted();
						}
						if(OnAnimationCompletedWithName != null){
							OnAnimationCompletedWithName(mLastStateName[i],this);
						}
						if(OnAnimationCompletedWithGameObejct != null){
							OnAnimationCompletedWithGameObejct(this.gameObject);
						}
						// The hook runs after all external listeners have been called.
						OnNotifyAnimationCompleted(mLastStateName[i]);
					}

					
				}
				
			}
		}

		OnTick ();
	}
	#endregion

	#region framework methods

	protected virtual void InitAnimator(){
		mAnimator = gameObject.GetComponent<Animator> ();

		// Every per-layer array has layerCount entries, so a layerIndex at or above that count
		// throws in PlayAnimation.
		mLastStateName = new string[mAnimator.layerCount];
		mLastAnimatorStateInfo = new AnimatorStateInfo[mAnimator.layerCount];
		mLayerStateIsInTranslated = new bool[mAnimator.layerCount];
		mLayerStateCompleted = new bool[mAnimator.layerCount];
		for (int i=0;i<mAnimator.layerCount;i++){
			mLayerStateIsInTranslated[i] = false;
			// Starting from empty names makes the first PlayAnimation for a new name cross-fade
			// instead of restarting.
			mLastStateName[i]=string.Empty;
		}
	}



	protected virtual void OnTick(){
	}

	protected virtual void OnPreTick(){
	}

	#endregion

	#region helper prop

	protected virtual void OnNotifyAnimationCompleted(string name){}
	#endregion

	#region helper methods

	protected void DelayPlay(){
		
		// A delayed play always uses a 0.1 transition, one loop and a full-progress threshold.
		PlayAnimation (mDelayAniName,0.1f,1,1f);
			}

	public void DelayPlayAnimation(float delay,string name){
		mDelayAniName = name;
		// Invoke finds the method by its name string. A second call made before the first fires
		// overwrites mDelayAniName, so both invocations play the newer name.
		this.Invoke ("DelayPlay", delay);
	}

	public string GetCurAnimationName(){
		return mCurAnimationName;
	}

	/// <summary>
	/// Plays the animation.
	/// </summary>
	/// <returns>The animation.</returns>
	/// <param name="name">Name.</param>
	/// <param name="transitionDuration">Transition duration.</param>
	/// <param name="loopCount">Loop count.</param>
	/// <param name="aniOverProgress">Ani over progress.</param>
	public virtual bool PlayAnimation(string name,float transitionDuration = 0.1f,int loopCount = 1,float aniOverProgress=1f,bool canOverplay=true,int layerIndex = 0){


		if(mAnimator!=null){
			// With canOverplay false, a state that is current or part of a running transition is
			// left alone and the call returns false.
			if(!canOverplay&&IsPlaying(name)){
				return false;
			}

			// When the layer already holds this name, Play restarts the state at normalized time
			// 0. Otherwise the new state is cross-faded in over transitionDuration.
			if(mLastStateName[layerIndex] == name){
				mAnimator.Play(name,layerIndex,0);
			}else{
				mAnimator.CrossFade(name,transitionDuration);
			}

			mLastStateName[layerIndex] = name;
			mCurAnimationName = name;
			mAniOverProgress = aniOverProgress;
			mLoopCount = loopCount;
			mOpenStateTest = true;

			mLayerStateIsInTranslated[layerIndex] = false;
			mLayerStateCompleted[layerIndex] = false;
			return true;
		}
		return false;
	}

	public virtual void StopAnimation(){
		if (mAnimator != null) {
		}
	}

	/// <summary>
	/// Determines whether this instance is playing the specified name layerIndex.
	/// </summary>
	/// <returns><c>true</c> if this instance is playing the specified name layerIndex; otherwise, <c>false</c>.</returns>
	/// <param name="name">Name.</param>
	/// <param name="layerIndex">Layer index.</param>
	public bool IsPlaying(string name,int layerIndex=0){
		var isPlaying = false;
		if(mAnimator!=null){

			AnimatorStateInfo st;

			// During a transition, both the source state and the destination state count as
			// playing.
			if(mAnimator.IsInTransition(layerIndex)){
				AnimatorStateInfo st2 = mAnimator.GetNextAnimatorStateInfo(layerIndex);
				st = mAnimator.GetCurrentAnimatorStateInfo(layerIndex);
				
				if(st.IsName(name) ||  st2.IsName(name)){
					isPlaying = true;	
				}
				
			}else{
				st = mAnimator.GetCurrentAnimatorStateInfo(layerIndex);
				if(st.IsName(name)){
					isPlaying = true;
				}
			}
		}
		return isPlaying;
	}
	
	public void PauseAnimation()
	{
		if (mAnimator != null) {
			// Pausing sets the speed to zero. ResumeAnimation always restores a speed of 1, not
			// whatever speed was set before the pause.
			mAnimator.speed = 0.0f;
		}
	}
	
	public void ResumeAnimation()
	{
		if (mAnimator != null) {
			mAnimator.speed = 1.0f;
		}
	}

	#endregion

}
