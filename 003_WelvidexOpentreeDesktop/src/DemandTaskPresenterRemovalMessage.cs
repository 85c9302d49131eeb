/*
 * Message carrying a task identity; unlike its sibling messages, it stores the value as given,
 * with no null check.
 */
using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    public class DemandTaskPresenterRemovalMessage
    {
        public TaskIdentityDto TaskIdentity { get; }

        public DemandTaskPresenterRemovalMessage(TaskIdentityDto taskIdentity)
        {
            TaskIdentity = taskIdentity;
        }
    }
}
