/*
 * Message carrying the id of a user task to remove; an empty Guid is rejected with
 * ArgumentNullException.
 */
using System;

namespace Welvidex.Opentree.Desktop
{
    public class DemandUserTaskRemovalMessage
    {
        public Guid UserTaskId { get; }

        public DemandUserTaskRemovalMessage(Guid userTaskId)
        {
            if (userTaskId == Guid.Empty) throw new ArgumentNullException(nameof(userTaskId));

            UserTaskId = userTaskId;
        }
    }
}
