/*
 * Deletes one stage from a context. Run resolves the stage service address through the
 * connection's directory and builds a StageApi with the connection identity and SSL-validation
 * setting. It calls DeleteStage with the context and stage ids, passing the same cancellation
 * token to both awaits.
 */
namespace Welvidex.Opentree.Desktop
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using Autofac.Extras.Bootstrap;
    using Core.Service.Application;
    using Microsoft.AspNetCore.Mvc;

    public class DeleteStageUowInput
    {
        public long ContextId { get; }
        public Guid StageId { get; }
        public IClusterModel Connection { get; }
        public CancellationToken CancellationToken { get; }

        public DeleteStageUowInput(long contextId, Guid stageId, IClusterModel connection, CancellationToken cancellationToken)
        {
            // An empty stage id throws ArgumentNullException, while the context id is accepted as
            // given.
            if (stageId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(stageId));
            }

            this.StageId = stageId;
            this.ContextId = contextId;
            this.Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class DeleteStageUow : IDeleteStageUow
    {
        private readonly IDeleteStageUowAggregateService _ioc;
        private readonly DeleteStageUowInput _input;

        public DeleteStageUow(IDeleteStageUowAggregateService ioc, DeleteStageUowInput input)
        {
            this._ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            this._input = input ?? throw new ArgumentNullException(nameof(input));
        }

        /// <summary>
        /// The ASP.NET Core ActionResult from the API is returned as is. Deciding whether it means
        /// success is left to the caller.
        /// </summary>
        public async Task<ActionResult> Run()
        {
            var uri  = await this._input.Connection.Directory().GetServiceAddress(StageApi.WellKnownServiceName, this._input.CancellationToken);
            var api = new StageApi(uri, this._input.Connection.Identity(), this._ioc.CoreModel.Service().DisableSSLValidation);

            // The using block disposes the client after DeleteStage completes or throws.
            using (api)
            {
                return await api.DeleteStage(this._input.ContextId, this._input.StageId, this._input.CancellationToken);
            }
        }
    }
}
