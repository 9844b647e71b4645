// Stands in for the Spine runtime's TrackEntry: one animation queued on a track of an AnimationState.
namespace Spine
{
    public class TrackEntry
    {
        internal int trackIndex;
        internal string animationName;
        internal bool loop;
        internal bool completed;
    }
}
