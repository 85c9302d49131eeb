/*
 * Fetches from the documents service the application and local path to use for opening one task
 * item's document. The input class bundles the action, the item, the cluster connection and a
 * cancellation token. The unit of work resolves the documents service address through the
 * connection's directory and builds a DocumentsApi client from that address, the connection
 * identity and the SSL-validation setting. It then asks for the open action of the item and
 * returns the response's application and path as a tuple.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using Serilog;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Parameters for one run, fixed at construction. Null references are rejected; the token may
    /// be default, which never cancels.
    /// </summary>
    public class GetOpenDocumentActionUowInput
    {
        public ActionInformation ActionInformation { get; }

        public ActionTaskItem Item { get; }

        public IClusterModel Connection { get; }

        public CancellationToken CancellationToken { get; }

        public GetOpenDocumentActionUowInput(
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
    /// Created through the container with its aggregate service and an input, and bound to that
    /// single input for its lifetime.
    /// </summary>
    [IocType]
    internal class GetOpenDocumentActionUow
        : IGetOpenDocumentActionUow
    {
        private readonly IGetOpenDocumentActionUowAggregateService _ioc;
        private readonly GetOpenDocumentActionUowInput             _input;

        public GetOpenDocumentActionUow(
            IGetOpenDocumentActionUowAggregateService ioc,
            GetOpenDocumentActionUowInput             input)
        {
            _ioc   = ioc   ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task<(ApplicationDto Application, string LocalPath)> Run()
        {
            Log.Debug($"{this}: Getting information to open {_input.Item}");
            // The address is looked up again on every run, with the same token used for the lookup
            // and the request.
            var apiAddress = await _input.Connection
                                               .Directory()
                                               .GetServiceAddress(DocumentsApi.WellKnownServiceName, _input.CancellationToken);

            // The client is disposed when Run leaves, whether normally or by exception. Exceptions
            // are not caught here, so they reach the caller.
            using var documentApi = new DocumentsApi(apiAddress, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation);
            // The server identifies the item by its instance, child and child-task identifiers
            // together.
            var       response    = await documentApi.GetOpenDocumentAction(
                                         _input.Item.InstanceId,
                                         _input.Item.ChildId,
                                         _input.Item.ChildTaskId,
                                         _input.CancellationToken);

            // Only these two fields are passed on to the caller.
            return (response.Application, response.LocalPath);
        }
    }
}
