/*
 * Renames a stage through the stage service. RenameStageUowInput holds the checked context id,
 * stage id, new name, connection and token. RenameStageUow.Run looks up the stage service address
 * in the connection's directory and opens a StageApi client with the connection's identity. It
 * sends a RenameStageRequest carrying the new name and hands back the service's ActionResult. The
 * client lives only for that one call.
 */
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using Microsoft.AspNetCore.Mvc;

namespace Welvidex.Opentree.Desktop
{
    public class RenameStageUowInput
    {
        public long ContextId { get; }
        public System.Guid StageId { get; }
        public string Name { get; }
        public IClusterModel Connection { get; }
        public System.Threading.CancellationToken CancellationToken { get; }
        public RenameStageUowInput(long contextId, System.Guid stageId,string name, IClusterModel connection, System.Threading.CancellationToken cancellationToken)
        {
            if (stageId == System.Guid.Empty) { throw new System.ArgumentNullException(nameof(stageId)); }
            StageId = stageId;
            // Only null is rejected; an empty or whitespace name is passed on to the service as it
            // is.
            Name = name?? throw new System.ArgumentNullException(nameof(name));
            ContextId = contextId;
            Connection = connection ?? throw new System.ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Api Client implicitly added Async suffix to public members")]
    internal class RenameStageUow : IRenameStageUow
    {
        private readonly IRenameStageUowAggregateService _ioc;
        private readonly RenameStageUowInput _input;

        public RenameStageUow(IRenameStageUowAggregateService ioc, RenameStageUowInput input)
        {
            _ioc = ioc ?? throw new System.ArgumentNullException(nameof(ioc));
            _input = input ?? throw new System.ArgumentNullException(nameof(input));
        }

        public async Task<ActionResult> Run()
        {
            // The address is resolved on every Run rather than kept, so each rename goes to
            // whatever address the directory reports at that moment.
            var uri = await _input.Connection.Directory().GetServiceAddress(StageApi.WellKnownServiceName, _input.CancellationToken);
            using (var api = new StageApi(uri, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation))
            {
                var request = new RenameStageRequest { NewName = _input.Name };
                // The result is returned without inspection, so interpreting its status is left to
                // the caller. Exceptions and cancellation from the call propagate out of Run,
                // after the client is disposed.
                var response = await api.RenameStage(_input.ContextId, _input.StageId, request, _input.CancellationToken);
                return response;
            }
        }
    }
}
