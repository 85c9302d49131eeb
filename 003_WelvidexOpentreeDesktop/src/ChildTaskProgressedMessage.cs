/*
 * Message carrying a child task view model whose progress changed; null is rejected.
 */
using System;

namespace Welvidex.Opentree.Desktop
{
    public class ChildTaskProgressedMessage
    {
        public IChildTaskViewModel ChildTask { get; }

        public ChildTaskProgressedMessage(IChildTaskViewModel childTask)
        {
            ChildTask = childTask ?? throw new ArgumentNullException(nameof(childTask));
        }
    }
}
