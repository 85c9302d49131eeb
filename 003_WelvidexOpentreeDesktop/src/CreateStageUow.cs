/*
 * Creates a named stage under a numeric context id. Run resolves the stage service address through
 * the connection's directory and builds a StageApi with the connection identity and the core
 * model's SSL-validation flag. It posts a CreateStageRequest carrying the name and returns the
 * service's response unchanged.
 */
namespace Welvidex.Opentree.Desktop
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using Autofac.Extras.Bootstrap;
    using Core.Service.Application;

    public class CreateStageUowInput
    {
        public long ContextId { get; }
        public string Name { get; }
        public IClusterModel Connection { get; }
        public CancellationToken CancellationToken { get; }

        /// <summary>
        /// Only null is rejected. An empty name and any context id, including zero or a negative
        /// value, are passed on to the service.
        /// </summary>
        public CreateStageUowInput(long contextId, string name, IClusterModel connection, CancellationToken cancellationToken)
        {
            this.ContextId = contextId;
            this.Name = name ?? throw new ArgumentNullException(nameof(name));
            this.Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class CreateStageUow : ICreateStageUow
    {
        private readonly ICreateStageUowAggregateService _ioc;
        private readonly CreateStageUowInput _input;

        public CreateStageUow(ICreateStageUowAggregateService ioc, CreateStageUowInput input)
        {
            this._ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            this._input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task<Opentree.Application.CreateStageResponse> Run()
        {
            var uri  = await this._input.Connection.Directory().GetServiceAddress(StageApi.WellKnownServiceName, this._input.CancellationToken);
            var api = new StageApi(uri, this._input.Connection.Identity(), this._ioc.CoreModel.Service().DisableSSLValidation);

            using (api)
            {
                // The response is awaited inside the using block, so the client is disposed only
                // after the reply arrives or the call fails.
                return await api.CreateStage(this._input.ContextId, new Opentree.Application.CreateStageRequest{ Name = this._input.Name }, this._input.CancellationToken);
            }
        }
    }
}
