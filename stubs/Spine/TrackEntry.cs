// Stand-in for Spine.TrackEntry (spine-csharp runtime).
namespace Spine
{
    /// <summary>One animation playing on a track, with its playback speed.</summary>
    public class TrackEntry
    {
        public float timeScale = 1f;

        public TrackEntry(string animationName)
        {
            AnimationName = animationName;
        }

        public string AnimationName { get; }
    }
}
