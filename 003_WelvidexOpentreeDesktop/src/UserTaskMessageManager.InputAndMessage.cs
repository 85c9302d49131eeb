/*
 * Input carrying the view id and cancellation token for UserTaskMessageManager, plus an empty
 * message that only signals a user task has new buffered notifications.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Application.Common;
using Welvidex.Opentree.Core;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    public class UserTaskMessageManagerInput
    {
        public Guid ViewId { get; }

        public CancellationToken CancellationToken { get; }

        public UserTaskMessageManagerInput(Guid viewId, CancellationToken cancellationToken)
        {
            ViewId = viewId;
            CancellationToken = cancellationToken;
        }
    }

    public class UserTaskUpdatedMessage
    {
    }
}
