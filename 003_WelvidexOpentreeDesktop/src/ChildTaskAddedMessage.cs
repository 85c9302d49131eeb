/*
 * Message carrying a newly added child task view model; null is rejected.
 */
using System;

namespace Welvidex.Opentree.Desktop
{
    public class ChildTaskAddedMessage
    {
        public IChildTaskViewModel ChildTask { get; }

        public ChildTaskAddedMessage(IChildTaskViewModel childTask)
        {
            ChildTask = childTask ?? throw new ArgumentNullException(nameof(childTask));
        }
    }
}
