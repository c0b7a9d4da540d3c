// Stand-in for Spine.Unity.SkeletonAnimation (spine-unity runtime).
using UnityEngine;

namespace Spine.Unity
{
    /// <summary>
    /// A Spine skeleton on a GameObject. Its AnimationState and Skeleton exist from construction,
    /// so other scripts can read them in Awake. They are not serialized fields, so a clone gets its own.
    /// </summary>
    public class SkeletonAnimation : MonoBehaviour
    {
        public Spine.AnimationState AnimationState { get; } = new Spine.AnimationState();
        public Spine.Skeleton Skeleton { get; } = new Spine.Skeleton();
    }
}
