// Stands in for Unity Standard Assets' AbstractTargetFollower: a camera rig base that follows its target each frame.
using UnityEngine;

namespace UnityStandardAssets.Cameras
{
    public abstract class AbstractTargetFollower : MonoBehaviour
    {
        [SerializeField] protected Transform m_Target;

        protected abstract void FollowTarget(float deltaTime);

        void LateUpdate()
        {
            if (m_Target != null)
                FollowTarget(Time.deltaTime);
        }
    }
}
