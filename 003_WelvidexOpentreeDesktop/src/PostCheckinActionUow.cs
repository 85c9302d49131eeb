using System;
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
    public class PostCheckinActionUowInput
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
        public PostCheckinActionUowInput(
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
    /// Tells the server the post-checkin action for one child task has been carried out; it returns
    /// no data.
    /// </summary>
    [IocType]
    class PostCheckinActionUow : IPostCheckinActionUow
    {
        /* Fields */
        private readonly IPostCheckinActionUowAggregateService _ioc;
        private readonly PostCheckinActionUowInput _input;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="ioc">IOC</param>
        /// <param name="input">Input</param>
        public PostCheckinActionUow(IPostCheckinActionUowAggregateService ioc, PostCheckinActionUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        /// <inheritdoc/>
        public async Task Run()
        {
            // The documents service address is looked up each time before the call.
            var baseUri = await _input.Connection.Directory().GetServiceAddress(DocumentsApi.WellKnownServiceName, _input.CancellationToken);

            // Run the update on the service
            using var documentApi = new DocumentsApi(
                 baseUri,
                 _input.Connection.Identity(),
                  _ioc.CoreModel.Service().DisableSSLValidation);

            // Identified by the same three ids used to fetch the post-checkin action.
            await documentApi.PostCheckinAction(
                _input.Item.InstanceId,
                _input.Item.ChildId,
                _input.Item.ChildTaskId, _input.CancellationToken);
        }
    }
}
