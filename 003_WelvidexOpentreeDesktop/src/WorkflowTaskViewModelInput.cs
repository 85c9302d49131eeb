/*
 * Carries a task definition, a cluster connection and a cancellation token to a task view model.
 * The constructor throws ArgumentNullException for a null definition or connection; the token may
 * be the default value.
 */
using Welvidex.Opentree.Application;
using System;
using System.Threading;

namespace Welvidex.Opentree.Desktop
{
    public class WorkflowTaskViewModelInput
    {
        public TaskDefinitionDto TaskDefinitionDto { get; }

        public IClusterModel Connection { get; }

        public CancellationToken CancellationToken { get; }

        public WorkflowTaskViewModelInput(TaskDefinitionDto taskDefinitionDto, IClusterModel connection, CancellationToken cancellationToken)
        {
            TaskDefinitionDto = taskDefinitionDto ?? throw new ArgumentNullException(nameof(taskDefinitionDto));

            Connection = connection ?? throw new ArgumentNullException(nameof(connection));

            CancellationToken = cancellationToken;
        }
    }
}
