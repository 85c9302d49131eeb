/*
 * Carries a stage DTO, a cluster connection and a cancellation token to a stage view model. A null
 * stage or connection throws ArgumentNullException; the token may be the default value.
 */
using Welvidex.Opentree.Application;
using System;
using System.Threading;

namespace Welvidex.Opentree.Desktop
{
    public class WorkflowStageViewModelInput
    {
        public WorkflowStageDto StageDto { get; }

        public IClusterModel Connection { get; }

        public CancellationToken CancellationToken { get; }

        public WorkflowStageViewModelInput(WorkflowStageDto stageDto, IClusterModel connection, CancellationToken cancellationToken)
        {
            StageDto = stageDto ?? throw new ArgumentNullException(nameof(stageDto));

            Connection = connection ?? throw new ArgumentNullException(nameof(connection));

            CancellationToken = cancellationToken;
        }
    }
}
