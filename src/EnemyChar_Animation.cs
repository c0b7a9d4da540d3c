/*
 * Plays looping Spine animations on track 0 of this object's skeleton, either the inspector-chosen
 * climb clip or the fall clip. Awake caches the SkeletonAnimation state and skeleton, so the start
 * methods work only after Awake has run.
 */
using UnityEngine;
using Spine.Unity;
using Spine;
using Spine.Unity.Playables;

public class EnemyChar_Animation : MonoBehaviour
{
   
    [Spine.Unity.SpineAnimation] public string ClimbAnimation;
    [Spine.Unity.SpineAnimation]  public string FallAnimation;
    SkeletonAnimation skeletonAnimation;
    public Spine.AnimationState animationState ;
    public Spine.Skeleton skeleton;
    
     void Awake()
    {
        
         skeletonAnimation = GetComponent<SkeletonAnimation>();
        animationState = skeletonAnimation.AnimationState;
        skeleton = skeletonAnimation.Skeleton;
        
    }
    private void Start()
    {
      
    }

    public void StartClimbingAnimation()
    {
        // Setting track 0 replaces whatever animation was looping there.
        animationState.SetAnimation(0, ClimbAnimation, true);
    }
    public void StartfallingAnimation()
    {
        animationState.SetAnimation(0, FallAnimation, true);
    }
}
