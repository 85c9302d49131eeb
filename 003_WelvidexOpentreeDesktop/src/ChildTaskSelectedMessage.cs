/*
 * Message pairing an ActionInformation with task items, neither of which may be null. Because the
 * items are a params array, calling with no items yields an empty array, while an explicit null
 * array throws.
 */
using System;
using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    public class ChildTaskSelectedMessage
    {
        public ActionInformation ActionInformation { get; }

        public ActionTaskItem[] TaskItems { get; }

        public ChildTaskSelectedMessage(ActionInformation actionInformation, params ActionTaskItem[] taskItems)
        {
            ActionInformation = actionInformation ?? throw new ArgumentNullException(nameof(actionInformation));
            TaskItems = taskItems ?? throw new ArgumentNullException(nameof(taskItems));
        }
    }
}
