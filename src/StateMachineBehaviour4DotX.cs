/*
 * Animator state enter, update and exit callbacks are emulated by polling every Animator layer
 * once per frame instead of relying on StateMachineBehaviour assets. Start sizes three per-layer
 * arrays to the Animator's layer count. Update then compares each layer's current or next state
 * name hash with the last one it reported. The virtual On* methods raise the matching events, so
 * users can either subscribe to the events or override the methods. During a transition the next
 * state is reported, so a state's enter fires before the previous state's exit.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class StateMachineBehaviour4DotX : MonoBehaviour
{
    private Animator mAnimator;
    /// <summary>
    /// Last state name hash reported per layer; it starts at -1 so the first Update reports an
    /// enter.
    /// </summary>
    private int[] mLayerLastStateNameHash;
    /// <summary>
    /// State that was current when a layer's transition began, kept so it can be passed to
    /// OnStateExit once the transition ends.
    /// </summary>
    private AnimatorStateInfo[] mLayerLastStateInfos;
    private bool[] mLayerStateIsInTranslated;

    public event EventSMB4DotX onStateEnter;
    public event EventSMB4DotX onStateExit;
    public event EventSMB4DotX onStateUpdate;

    public delegate void EventSMB4DotX(Animator animator, AnimatorStateInfo stateInfo, int layerIndex);

    /// <summary>
    /// The three On* methods raise the events when they have subscribers; subclasses can override
    /// them instead.
    /// </summary>
    public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (onStateEnter != null)
            onStateEnter(animator, stateInfo, layerIndex);
    }

    public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (onStateUpdate != null)
            onStateUpdate(animator, stateInfo, layerIndex);
    }

    public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (onStateExit != null)
            onStateExit(animator, stateInfo, layerIndex);
    }

    void Start()
    {
        mAnimator = gameObject.GetComponent<Animator>();
        mLayerLastStateNameHash = new int[mAnimator.layerCount];
        mLayerLastStateInfos = new AnimatorStateInfo[mAnimator.layerCount];
        mLayerStateIsInTranslated = new bool[mAnimator.layerCount];
        for (int i = 0; i < mAnimator.layerCount; ++i)
        {
            mLayerLastStateNameHash[i] = -1;
            mLayerStateIsInTranslated[i] = false;
        }
    }

    void Update()
    {
        {
            var cnt = mAnimator.layerCount;
            for (int i = 0; i < cnt; i++)
            {
                AnimatorStateInfo stateInfo;
                // While blending, the target state is treated as the layer's state, so
                // OnStateEnter fires when the transition starts, not when it ends.
                if (mAnimator.IsInTransition(i))
                {
                    stateInfo = mAnimator.GetNextAnimatorStateInfo(i);

                    // The state is captured only on the transition's first frame, so it stays the
                    // state being left rather than changing during the blend.
                    if (!mLayerStateIsInTranslated[i])
                    {
                        mLayerLastStateInfos[i] = mAnimator.GetCurrentAnimatorStateInfo(i);
                        mLayerStateIsInTranslated[i] = true;
                    }
                }
                else
                {
                    stateInfo = mAnimator.GetCurrentAnimatorStateInfo(i);
                    if (mLayerStateIsInTranslated[i])
                    {
                        mLayerStateIsInTranslated[i] = false;
                        // Exit is reported after the blend finishes. For A to B the order is enter
                        // B, updates B, exit A, and then B continues to update.
                        OnStateExit(mAnimator, mLayerLastStateInfos[i], i);
                    }

                }

                // On a changed hash the new state is recorded and reported as entered; otherwise
                // every frame reports an update for the same state.
                if (stateInfo.nameHash != mLayerLastStateNameHash[i])
                {
                    mLayerLastStateNameHash[i] = stateInfo.nameHash;
                    OnStateEnter(mAnimator, stateInfo, i);
                }
                else
                {
                    OnStateUpdate(mAnimator, stateInfo, i);
                }
            }
        }

    }
}
