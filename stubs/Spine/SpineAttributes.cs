// Stand-in for the spine-unity inspector attributes (SpineAnimation, SpineSlot, SpineAttachment).
using System;

namespace Spine.Unity
{
    /// <summary>Marks a string field as the name of a skeleton animation.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class SpineAnimationAttribute : Attribute
    {
    }

    /// <summary>Marks a string field as the name of a skeleton slot.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class SpineSlotAttribute : Attribute
    {
    }

    /// <summary>Marks a string field as the name of an attachment, optionally of the slot named by slotField.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class SpineAttachmentAttribute : Attribute
    {
        public SpineAttachmentAttribute(string slotField = "", bool currentSkinOnly = false)
        {
            SlotField = slotField;
            CurrentSkinOnly = currentSkinOnly;
        }

        public string SlotField { get; }
        public bool CurrentSkinOnly { get; }
    }
}

namespace Spine.Unity.Playables
{
}
