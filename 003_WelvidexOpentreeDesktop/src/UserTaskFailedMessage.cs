/*
 * Message reporting a user task's failures. The id must not be Guid.Empty and the list must not be
 * null. The id has a public setter, so receivers can change it, while the list reference is
 * read-only.
 */
using System;
using System.Collections.Generic;
using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    public class UserTaskFailedMessage
    {
        public Guid UserTaskId { get; set; }

        public List<ITaskFailure> Failures { get; }

        public UserTaskFailedMessage(Guid userTaskId, List<ITaskFailure> failures)
        {
            if (userTaskId == Guid.Empty) throw new ArgumentNullException(nameof(userTaskId));
            Failures = failures ?? throw new ArgumentNullException(nameof(failures));

            UserTaskId = userTaskId;
        }
    }
}
