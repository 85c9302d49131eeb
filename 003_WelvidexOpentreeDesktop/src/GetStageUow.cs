/*
 * Fetches a single stage from the stage service. GetStageUowInput carries the checked context id,
 * stage id, cluster connection and token. On Run, GetStageUow asks the connection's directory for
 * the stage service's address and opens a StageApi client with the connection's identity. It
 * returns the service's response, and the client is disposed when Run finishes.
 */
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using Microsoft.AspNetCore.Mvc;

namespace Welvidex.Opentree.Desktop
{
    public class GetStageUowInput
    {
        public long ContextId { get; }
        public System.Guid StageId { get; }
        public IClusterModel Connection { get; }
        public System.Threading.CancellationToken CancellationToken { get; }
        public GetStageUowInput(long contextId,System.Guid stageId, IClusterModel connection, System.Threading.CancellationToken cancellationToken)
        {
            // An empty Guid is treated as missing and reported as ArgumentNullException, like the
            // null checks below.
            if (stageId == System.Guid.Empty) { throw new System.ArgumentNullException(nameof(stageId)); }
            StageId = stageId;
            ContextId = contextId;
            Connection = connection ?? throw new System.ArgumentNullException(nameof(connection)); 
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Api Client implicitly added Async suffix to public members")]
    internal class GetStageUow : IGetStageUow
    {
        private readonly IGetStageUowAggregateService _ioc;
        private readonly GetStageUowInput _input;

        public GetStageUow(IGetStageUowAggregateService ioc, GetStageUowInput input)
        {
            _ioc = ioc ?? throw new System.ArgumentNullException(nameof(ioc));
            _input = input ?? throw new System.ArgumentNullException(nameof(input));
        }

        public async Task<GetStageResponse> Run()
        {
            var uri = await _input.Connection.Directory().GetServiceAddress(StageApi.WellKnownServiceName, _input.CancellationToken);
            // The SSL-validation switch is read from the aggregate service's core model, not from
            // the input. The using block disposes the client even if GetStage throws or is
            // cancelled.
            using (var api = new StageApi(uri, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation))
            {
                return await api.GetStage(_input.ContextId, _input.StageId, _input.CancellationToken);
            }
        }
    }
}
