/*
 * Bundles the arguments for creating a workflow task into one immutable object and checks them
 * once in the constructor, so consumers can read every property without further null checks. The
 * workflow id must not be the empty Guid, and the task identifier, definition detail and
 * connection must be non-null. Each of these rejections throws ArgumentNullException, the empty
 * Guid included. ContextId and the token are stored unchecked.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core.Service.Application;

namespace Welvidex.Opentree.Desktop
{
    public class CreateWorkflowTaskUowInput
    {
        public long ContextId { get; }
        public System.Guid WorkflowId { get; }
        public ITaskIdentifier TaskIdentifier { get; }
        public TaskDefinitionDetailDto TaskDefinitionDetail { get; }
        public IClusterModel Connection { get; }
        public System.Threading.CancellationToken CancellationToken { get; }

        public CreateWorkflowTaskUowInput(long contextId, System.Guid workflowId, ITaskIdentifier taskIdentifier, TaskDefinitionDetailDto taskDefinitionDetail, IClusterModel connection, System.Threading.CancellationToken cancellationToken)
        {
            if (workflowId == System.Guid.Empty) { throw new System.ArgumentNullException(nameof(workflowId)); }
            WorkflowId = workflowId;
            ContextId = contextId;
            TaskIdentifier = taskIdentifier ?? throw new System.ArgumentNullException(nameof(taskIdentifier));
            TaskDefinitionDetail = taskDefinitionDetail ?? throw new System.ArgumentNullException(nameof(taskDefinitionDetail));
            Connection = connection ?? throw new System.ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }
}
