/*
 * Message carrying a user task together with its child task list. Both must be non-null, an empty
 * list is accepted, and the list is held by reference rather than copied.
 */
using System;
using System.Collections.Generic;
using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    public class ContinueActiveTaskMessage
    {
        public UserTaskDto UserTask { get; }

        public IList<ChildTaskDto> ChildTasks { get; }

        public ContinueActiveTaskMessage(UserTaskDto userTask, IList<ChildTaskDto> childTasks)
        {
            UserTask = userTask ?? throw new ArgumentNullException(nameof(userTask));
            ChildTasks = childTasks ?? throw new ArgumentNullException(nameof(childTasks));
        }
    }
}
