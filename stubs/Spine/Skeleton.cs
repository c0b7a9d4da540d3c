// Stand-in for Spine.Skeleton (spine-csharp runtime).
using System.Collections.Generic;

namespace Spine
{
    /// <summary>Remembers the attachment shown in each slot.</summary>
    public class Skeleton
    {
        readonly Dictionary<string, string> attachments = new Dictionary<string, string>();

        public void SetAttachment(string slotName, string attachmentName)
        {
            attachments[slotName] = attachmentName;
        }

        /// <summary>The attachment last set in the slot, or null if none.</summary>
        public string GetAttachmentName(string slotName)
        {
            string name;
            return attachments.TryGetValue(slotName, out name) ? name : null;
        }
    }
}
