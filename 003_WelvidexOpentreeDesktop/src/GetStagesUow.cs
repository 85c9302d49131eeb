/*
 * Fetches the stages of one context. Run looks up the stage service through the connection's
 * directory, builds a StageApi with the connection identity and SSL-validation flag, and returns
 * GetStages' response.
 */
namespace Welvidex.Opentree.Desktop
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using Autofac.Extras.Bootstrap;
    using Core.Service.Application;

    public class GetStagesUowInput
    {
        public long ContextId { get; }
        public IClusterModel Connection { get; }
        public CancellationToken CancellationToken { get; }

        /// <summary>
        /// Only the connection is checked. Any context id is forwarded to the service.
        /// </summary>
        public GetStagesUowInput(long contextId, IClusterModel connection, CancellationToken cancellationToken)
        {
            this.ContextId = contextId;
            this.Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class GetStagesUow : IGetStagesUow
    {
        private readonly IGetStagesUowAggregateService _ioc;
        private readonly GetStagesUowInput _input;

        public GetStagesUow(IGetStagesUowAggregateService ioc, GetStagesUowInput input)
        {
            this._ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            this._input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task<Opentree.Application.GetStagesResponse> Run()
        {
            var uri  = await this._input.Connection.Directory().GetServiceAddress(StageApi.WellKnownServiceName, this._input.CancellationToken);
            var api = new StageApi(uri, this._input.Connection.Identity(), this._ioc.CoreModel.Service().DisableSSLValidation);

            // The awaited call stays inside the using block, so disposal follows the response or
            // the exception.
            using (api)
            {
                return await api.GetStages(this._input.ContextId, this._input.CancellationToken);
            }
        }
    }
}
