// Stand-in for Spine.AnimationState (spine-csharp runtime).
using System.Collections.Generic;

namespace Spine
{
    /// <summary>
    /// Remembers the animation set on each track; a new SetAnimation on a track replaces the last.
    /// </summary>
    public class AnimationState
    {
        readonly Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            var entry = new TrackEntry(animationName);
            tracks[trackIndex] = entry;
            return entry;
        }

        /// <summary>The entry last set on the track, or null if none.</summary>
        public TrackEntry GetCurrent(int trackIndex)
        {
            TrackEntry entry;
            return tracks.TryGetValue(trackIndex, out entry) ? entry : null;
        }
    }
}
