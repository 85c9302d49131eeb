/*
 * Bundles what a workflow row needs: the target view id, the context id, the settings root, the
 * workflow DTO, the connection and the cancellation token.
 */
using Welvidex.Opentree.Application;
using System;
using System.Threading;

namespace Welvidex.Opentree.Desktop
{
    public class WorkflowViewModelInput
    {
        public Guid ViewId { get; }

        public long ContextId { get; }

        public ISettingsContainerViewModel RootModel { get; }

        public WorkflowDto Workflow { get; }

        public IClusterModel Connection { get; }

        public CancellationToken CancellationToken { get; }

        public WorkflowViewModelInput(Guid viewId, long contextId, ISettingsContainerViewModel rootModel, WorkflowDto workflow, IClusterModel connection, CancellationToken cancellationToken)
        {
            // An empty Guid counts as missing and throws ArgumentNullException. ContextId has no
            // check, so zero and negative values pass. The other references must be non-null.
            if (viewId == Guid.Empty)
                throw new ArgumentNullException(nameof(viewId));
            ViewId = viewId;

            ContextId = contextId;

            RootModel = rootModel ?? throw new ArgumentNullException(nameof(rootModel));

            Workflow = workflow ?? throw new ArgumentNullException(nameof(workflow));

            Connection = connection ?? throw new ArgumentNullException(nameof(connection));

            CancellationToken = cancellationToken;
        }
    }
}
