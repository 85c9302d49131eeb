/*
 * Immutable input for a workflow view model. It carries the view id, context id, root settings
 * container, workflow DTO, cluster connection and cancellation token, and the constructor
 * validates all but the last two value fields.
 */
using System;
using System.Threading;
using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop.Settings.Workflow.Stages.ViewModel
{
    public class WorkflowViewModelInput
    {
        public Guid ViewId { get; }

        public long ContextId { get; }

        public ISettingsContainerViewModel RootModel { get; }

        public WorkflowDto Workflow { get; }

        public IClusterModel Connection { get; }

        public CancellationToken CancellationToken { get; }

        public WorkflowViewModelInput(
            Guid viewId,
            long contextId,
            ISettingsContainerViewModel rootModel,
            WorkflowDto workflow,
            IClusterModel connection,
            CancellationToken cancellationToken)
        {
            // An empty Guid is treated like a missing argument and raises ArgumentNullException
            // naming viewId.
            if (viewId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(viewId));
            }

            ViewId = viewId;
            // ContextId is a long with no range check, so zero and negative values are accepted.
            ContextId = contextId;
            RootModel = rootModel ?? throw new ArgumentNullException(nameof(rootModel));
            Workflow = workflow ?? throw new ArgumentNullException(nameof(workflow));
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }
}
