/*
 * Message naming a child task by id; Guid.Empty is rejected with ArgumentNullException.
 */
using System;

namespace Welvidex.Opentree.Desktop
{
    public class ChildTaskRemovedMessage
    {
        public Guid ChildTaskId { get; }

        public ChildTaskRemovedMessage(Guid childTaskId)
        {
            if (childTaskId == Guid.Empty) throw new ArgumentNullException(nameof(childTaskId));

            ChildTaskId = childTaskId;
        }
    }
}
