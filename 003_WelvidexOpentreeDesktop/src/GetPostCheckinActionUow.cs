using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using Welvidex.Opentree.WebApi;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Input to the unit of work
    /// </summary>
    public class GetPostCheckinActionUowInput
    {
        /// <summary>
        /// Information about the action
        /// </summary>
        public ActionInformation ActionInformation { get; }

        /// <summary>
        /// Item being processed by the action at the time
        /// </summary>
        public ActionTaskItem Item { get; }

        /// <summary>
        /// WebAPI connection
        /// </summary>
        public IClusterModel Connection { get; }

        /// <summary>
        /// Abort token.
        /// </summary>
        public CancellationToken CancellationToken { get; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="actionInformation">Action information</param>
        /// <param name="item">Item being processed</param>
        /// <param name="connection">WebAPI connection</param>
        /// <param name="cancellationToken">Abort token.</param>
        public GetPostCheckinActionUowInput(
            ActionInformation actionInformation,
            ActionTaskItem item,
            IClusterModel connection,
            CancellationToken cancellationToken)
        {
            // All references are required; the token may be default, meaning no cancellation.
            ActionInformation = actionInformation ?? throw new ArgumentNullException(nameof(actionInformation));
            Item = item ?? throw new ArgumentNullException(nameof(item));
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    /// <summary>
    /// Asks the server for the post-checkin action of one child task, identified by instance, child
    /// and child task ids.
    /// </summary>
    [IocType]
    class GetPostCheckinActionUow : IGetPostCheckinActionUow
    {
        /* Fields */
        private readonly IGetPostCheckinActionUowAggregateService _ioc;
        private readonly GetPostCheckinActionUowInput _input;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="ioc">IOC</param>
        /// <param name="input">Input</param>
        public GetPostCheckinActionUow(IGetPostCheckinActionUowAggregateService ioc, GetPostCheckinActionUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        /// <inheritdoc/>
        public async Task<PostCheckinActionGetResponse> Run()
        {
            // The documents service address is looked up per run rather than cached.
            var baseUri = await _input.Connection.Directory().GetServiceAddress(DocumentsApi.WellKnownServiceName, _input.CancellationToken);

            // Run the update on the service
            using var documentApi = new DocumentsApi(
                 baseUri,
                 _input.Connection.Identity(),
                  _ioc.CoreModel.Service().DisableSSLValidation);

            // The result is returned as received; callers read IsDirectStore and LocalPath from
            // it.
            var result = await documentApi.GetPostCheckinAction(
                _input.Item.InstanceId,
                _input.Item.ChildId,
                _input.Item.ChildTaskId,
                _input.CancellationToken);

            return result;
        }
    }
}
