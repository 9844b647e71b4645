// Stands in for Spine-Unity's SkeletonAnimation: a skeleton without art whose AnimationState runs on the player loop.
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        public bool loop;
        public Skeleton skeleton = new Skeleton();
        public Spine.AnimationState state = new Spine.AnimationState();

        public Skeleton Skeleton { get { return skeleton; } }

        public Spine.AnimationState AnimationState { get { return state; } }

        public string AnimationName
        {
            get
            {
                TrackEntry entry = state.GetCurrent(0);
                return entry == null ? null : entry.animationName;
            }
            set
            {
                if (value == AnimationName) return;
                if (string.IsNullOrEmpty(value))
                    state.ClearTrack(0);
                else
                    state.SetAnimation(0, value, loop);
            }
        }

        void Update()
        {
            // Only the state advances here; Spine-Unity also scales the delta by timeScale and
            // poses the skeleton.
            state.Update(Time.deltaTime);
        }
    }
}
