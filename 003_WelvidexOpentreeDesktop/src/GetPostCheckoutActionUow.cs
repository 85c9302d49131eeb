/*
 * Reads from the documents service what should happen on the client after a checkout, for one
 * action task item. Run finds the service address by its well-known name and builds a DocumentsApi
 * client with the connection's identity and the core model's SSL-validation flag. It returns the
 * server's PostCheckoutActionGetResponse, and the client is disposed when Run finishes.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using Welvidex.Opentree.WebApi;

namespace Welvidex.Opentree.Desktop;

/// <summary>
/// Reference arguments are checked for null. The token is stored as given and also governs the
/// address lookup.
/// </summary>
public class GetPostCheckoutActionUowInput {
    public ActionInformation ActionInformation { get; }

    public ActionTaskItem Item { get; }

    public IClusterModel Connection { get; }

    public CancellationToken CancellationToken { get; }

    public GetPostCheckoutActionUowInput(
        ActionInformation actionInformation,
        ActionTaskItem item,
        IClusterModel connection,
        CancellationToken cancellationToken) {
        ActionInformation = actionInformation ?? throw new ArgumentNullException(nameof(actionInformation));
        Item = item ?? throw new ArgumentNullException(nameof(item));
        Connection = connection ?? throw new ArgumentNullException(nameof(connection));
        CancellationToken = cancellationToken;
    }
}

[IocType]
internal class GetPostCheckoutActionUow :
    IGetPostCheckoutActionUow {
    private readonly IGetPostCheckoutActionUowAggregateService _ioc;
    private readonly GetPostCheckoutActionUowInput _input;

    public GetPostCheckoutActionUow(
        IGetPostCheckoutActionUowAggregateService ioc,
        GetPostCheckoutActionUowInput input) {
        _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
        _input = input ?? throw new ArgumentNullException(nameof(input));
    }

    public async Task<PostCheckoutActionGetResponse> Run() {
        Uri applicationService = await _input.Connection.Directory().GetServiceAddress(DocumentsApi.WellKnownServiceName, _input.CancellationToken);
        using DocumentsApi documentApi = new DocumentsApi(
            applicationService,
            _input.Connection.Identity(),
            _ioc.CoreModel.Service().DisableSSLValidation);
        // The action is addressed by the item's InstanceId, ChildId and ChildTaskId. A cancelled
        // token cancels both this call and the lookup before it.
        return await documentApi.GetPostCheckoutAction(
            _input.Item.InstanceId,
            _input.Item.ChildId,
            _input.Item.ChildTaskId,
            _input.CancellationToken);
    }
}
