/*
 * Wraps a Spine SkeletonAnimation for one character. Each Start method sets a looping clip on
 * track 0, which replaces the current one. Walk takes a speed, and climb is fixed at 1.5. Start
 * caches the animation state and skeleton, builds the helmet table and applies the saved helmet,
 * so the other methods need Start to have run first. Non-player characters wave until rescued and
 * idle after.
 */
using Spine.Unity;
using System.Collections.Generic;
using UnityEngine;


public class CharacterAnimation : MonoBehaviour
{
    #region Animations
    [SpineAnimation]
    public string WalkAnimation;

    [SpineAnimation]
    public string IdleAnimation;

    [SpineAnimation]
    public string FallingAnimation;

    [SpineAnimation]

    public string ClimbingAnimation;

    [SpineAnimation]
    public string SlidingAnimation;
    [SpineAnimation]
    public string HandWaveAnimation;
    #endregion

    [SpineSlot]
    public string HelmetSlot;

    [SpineAttachment(slotField: "Helmet11", currentSkinOnly: true)]
    public string[] helmets;



    SkeletonAnimation skeletonAnimation;
    public Spine.AnimationState animationState;
    public Spine.Skeleton skeleton;
    [SerializeField] bool isplayer;
    public bool isRescued;
    /// <summary>
    /// Maps a selected helmet number from 0 to 9 to an index in helmets. For example, selection 3
    /// shows helmets[0].
    /// </summary>
    Dictionary<int, int> helmateMapping = new Dictionary<int, int>();
    


    /// <summary>
    /// Dictionary.Add throws on a duplicate key, so this can run only once per instance. Start is
    /// its only caller.
    /// </summary>
    void SetMappingData()
    {
        helmateMapping.Add(0, 1);
        helmateMapping.Add(1, 6);
        helmateMapping.Add(2, 3);
        helmateMapping.Add(3, 0);
        helmateMapping.Add(4, 7);
        helmateMapping.Add(5, 4);
        helmateMapping.Add(6, 5);
        helmateMapping.Add(7, 8);
        helmateMapping.Add(8, 9);
        helmateMapping.Add(9, 2);
    }



    // Use this for initialization
    void Start()
    {
        skeletonAnimation = GetComponent<SkeletonAnimation>();
        animationState = skeletonAnimation.AnimationState;
        skeleton = skeletonAnimation.Skeleton;
        SetMappingData();

        ChangeHelmet(DataManager.me.currentHalmet);
		MyDebug.LogYellow ("InStart Helmet:" + DataManager.me.currentHalmet);

        if (!isplayer && !isRescued)
        {
			MyDebug.LogBlue ("in is not player");
            StartHandWaveAnimation();
        }
        else if (!isplayer && isRescued)
        {
            StartIdleAnimation();
        }
    }

    public void StartAnimation(float speed)
    {
		MyDebug.LogYellow ("InStartAnim Helmet:" + DataManager.me.currentHalmet);
        // Setting timeScale on the returned track entry changes only this clip's speed. A value of
        // 1 plays at normal speed.
        animationState.SetAnimation(0, WalkAnimation, true).timeScale = speed;
    }
    public void StartHandWaveAnimation()
    {
        animationState.SetAnimation(0, HandWaveAnimation, true);
    }
    public void StartIdleAnimation()
    {
        animationState.SetAnimation(0, IdleAnimation, true);
    }
    public void StartFallingAnimation()
    {
        animationState.SetAnimation(0, FallingAnimation, true);
    }

    public void StartClimbingAnimation()
    {
        animationState.SetAnimation(0, ClimbingAnimation, true).timeScale = 1.5f;
    }

    public void StartSlidingAnimation()
    {
        animationState.SetAnimation(0, SlidingAnimation, true);
    }


    #region HELMET_PROPERTY
    /// <summary>
    /// Only the player's skeleton changes. A selection outside 0 to 9 throws KeyNotFoundException,
    /// and helmets must hold at least 10 entries.
    /// </summary>
    public void ChangeHelmet(int selectedHelmet)
    {
		MyDebug.LogGreen ("Change HElmet:" + selectedHelmet + ">"+isplayer);
        if (isplayer)
        {
            int helmetNo = 0;
            helmetNo = helmateMapping[selectedHelmet];
            skeleton.SetAttachment(HelmetSlot, helmets[helmetNo]);
        }
    }
    #endregion
}
