/*
 * Message carrying a user task id; unlike the removal messages, it accepts Guid.Empty.
 */
using System;

namespace Welvidex.Opentree.Desktop
{
    public class StartNewUserTaskMessage
    {
        public Guid UserTaskId { get; }

        public StartNewUserTaskMessage(Guid userTaskId)
        {
            this.UserTaskId = userTaskId;
        }
    }
}
