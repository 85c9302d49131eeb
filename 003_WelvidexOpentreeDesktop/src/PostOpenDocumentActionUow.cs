/*
 * Tells the documents service that the open step for one task item has finished. The input class
 * carries the action, the item, the connection and a token. Run resolves the documents service
 * address through the connection's directory, builds a DocumentsApi client with the connection
 * identity and the SSL-validation setting, and posts the item's identifiers. Nothing is returned,
 * and exceptions are not caught here.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using Serilog;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Parameters for one post, fixed at construction. Null references are rejected; the token may
    /// be default.
    /// </summary>
    public class PostOpenDocumentActionUowInput
    {
        public ActionInformation ActionInformation { get; }

        public ActionTaskItem Item { get; }

        public IClusterModel Connection { get; }

        public CancellationToken CancellationToken { get; }

        public PostOpenDocumentActionUowInput(
			ActionInformation actionInformation,
			ActionTaskItem          item,
            IClusterModel           connection,
            CancellationToken       cancellationToken)
        {
            ActionInformation = actionInformation ?? throw new ArgumentNullException(nameof(actionInformation));
            Item              = item              ?? throw new ArgumentNullException(nameof(item));
            Connection        = connection        ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    /// <summary>
    /// Created through the container and bound to a single input for its lifetime.
    /// </summary>
    [IocType]
    internal class PostOpenDocumentActionUow
        : IPostOpenDocumentActionUow
    {
        private readonly IPostOpenDocumentActionUowAggregateService _ioc;
        private readonly PostOpenDocumentActionUowInput             _input;

        public PostOpenDocumentActionUow(
            IPostOpenDocumentActionUowAggregateService ioc,
            PostOpenDocumentActionUowInput             input)
        {
            _ioc   = ioc   ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task Run()
        {
            Log.Debug($"{this}: {_input.Item} open task completed");
            // The address is resolved on each run, using the same token as the post.
            var apiAddress = await _input.Connection
                                               .Directory()
                                               .GetServiceAddress(DocumentsApi.WellKnownServiceName, _input.CancellationToken);

            // The client is disposed when Run leaves, including when the post throws.
            using var documentApi = new DocumentsApi(apiAddress, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation);
            // The same three identifiers as in the get step pick out the item whose open step is
            // being completed.
            await documentApi.PostOpenDocumentAction(
                _input.Item.InstanceId,
                _input.Item.ChildId,
                _input.Item.ChildTaskId,
                _input.CancellationToken);
        }
    }
}
