// Stands in for the Spine runtime's AnimationState: animations have no art and last no time, so each
// completes on the first update after it is set; Start, Complete and End fire as Spine fires them.
using System.Collections.Generic;

namespace Spine
{
    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);

        public event TrackEntryDelegate Start, Complete, End;

        readonly Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            ClearTrack(trackIndex);
            TrackEntry entry = new TrackEntry { trackIndex = trackIndex, animationName = animationName, loop = loop };
            tracks[trackIndex] = entry;
            if (Start != null) Start(entry);
            return entry;
        }

        public TrackEntry GetCurrent(int trackIndex)
        {
            TrackEntry entry;
            tracks.TryGetValue(trackIndex, out entry);
            return entry;
        }

        public void ClearTrack(int trackIndex)
        {
            TrackEntry entry = GetCurrent(trackIndex);
            if (entry == null) return;
            tracks.Remove(trackIndex);
            if (End != null) End(entry);
        }

        public void ClearTracks()
        {
            foreach (int trackIndex in new List<int>(tracks.Keys))
                ClearTrack(trackIndex);
        }

        /// <summary>Called each frame by SkeletonAnimation: a looping animation completes every update,
        /// any other once.</summary>
        public void Update(float delta)
        {
            foreach (TrackEntry entry in new List<TrackEntry>(tracks.Values))
            {
                if (GetCurrent(entry.trackIndex) != entry || (entry.completed && !entry.loop)) continue;
                entry.completed = true;
                if (Complete != null) Complete(entry);
            }
        }
    }
}
