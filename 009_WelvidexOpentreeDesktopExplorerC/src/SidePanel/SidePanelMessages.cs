/*
 * Messages for the side panel task lifecycle: start, complete and cancel carry a non-null task
 * view model, and close carries nothing. SidePanelViewModel opens the panel on start and closes it
 * on the other three.
 */
namespace Welvidex.Opentree.Desktop.ExplorerControl.SidePanel
{
    using System;

    public class SidePanelTaskCancelledMessage
    {
        public IDisplayInSidePanelViewModel Task { get; }

        public SidePanelTaskCancelledMessage(IDisplayInSidePanelViewModel task)
        {
            Task = task ?? throw new ArgumentNullException(nameof(task));
        }
    }

    /// <summary>
    /// Closes the panel without naming a task.
    /// </summary>
    public class SidePanelTaskCloseMessage
    {
    }

    public class SidePanelTaskCompleteMessage
    {
        public IDisplayInSidePanelViewModel Task { get; }

        public SidePanelTaskCompleteMessage(IDisplayInSidePanelViewModel task)
        {
            Task = task ?? throw new ArgumentNullException(nameof(task));
        }
    }

    public class SidePanelTaskStartMessage
    {
        public IDisplayInSidePanelViewModel Task { get; }

        public SidePanelTaskStartMessage(IDisplayInSidePanelViewModel task)
        {
            Task = task ?? throw new ArgumentNullException(nameof(task));
        }
    }
}
