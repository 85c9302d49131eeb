/*
 * Marker types for the states a background operation reports. The manager view model tells them
 * apart by runtime type. Only the failed and progress states carry data, and that data can be set
 * only within this assembly.
 */
using System;

namespace Welvidex.Opentree.Desktop
{
    public abstract class BackgroundOperationState
    {
    }

    public class BackgroundOperationCancelledState : BackgroundOperationState
    {
    }

    public class BackgroundOperationStartedState : BackgroundOperationState
    {
    }

    public class BackgroundOperationCompletedState : BackgroundOperationState
    {
    }

    public class BackgroundOperationPendingState : BackgroundOperationState
    {
    }

    public class BackgroundOperationFailedState : BackgroundOperationState
    {
        public Exception? Error { get; internal set; }
    }

    public class BackgroundOperationProgressState : BackgroundOperationState
    {
        public int Progress { get; internal set; }
    }
}
