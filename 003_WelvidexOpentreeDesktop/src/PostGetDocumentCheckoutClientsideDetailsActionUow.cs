/*
 * Sends the client-side state of each checkout document to the documents service for one action
 * task item. The input object rejects null references and carries the list built by the checkout
 * details view model, together with the action information, item, connection and token. Run
 * resolves the service address by its well-known name and builds a DocumentsApi client with the
 * connection's identity and SSL-validation flag. It then posts the list and disposes the client.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using Welvidex.Opentree.WebApi;

namespace Welvidex.Opentree.Desktop;

public class PostGetDocumentCheckoutClientsideDetailsActionUowInput {
    /// <summary>
    /// The list is held by reference, not copied, so changes the caller makes to it before Run
    /// appear in what is posted.
    /// </summary>
    public List<DocumentClientsideStateDto> Files { get; }

    public ActionInformation ActionInformation { get; }

    public ActionTaskItem Item { get; }

    public IClusterModel Connection { get; }

    public CancellationToken CancellationToken { get; }

    public PostGetDocumentCheckoutClientsideDetailsActionUowInput(
        List<DocumentClientsideStateDto> files,
        ActionInformation actionInformation,
        ActionTaskItem item,
        IClusterModel connection,
        CancellationToken cancellationToken) {
        Files = files ?? throw new ArgumentNullException(nameof(files));
        ActionInformation = actionInformation ?? throw new ArgumentNullException(nameof(actionInformation));
        Item = item ?? throw new ArgumentNullException(nameof(item));
        Connection = connection ?? throw new ArgumentNullException(nameof(connection));
        CancellationToken = cancellationToken;
    }
}

[IocType]
internal class PostGetDocumentCheckoutClientsideDetailsActionUow :
    IPostGetDocumentCheckoutClientsideDetailsActionUow {
    private readonly IPostGetDocumentCheckoutClientsideDetailsActionUowAggregateService _ioc;
    private readonly PostGetDocumentCheckoutClientsideDetailsActionUowInput _input;

    public PostGetDocumentCheckoutClientsideDetailsActionUow(
        IPostGetDocumentCheckoutClientsideDetailsActionUowAggregateService ioc,
        PostGetDocumentCheckoutClientsideDetailsActionUowInput input) {
        _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
        _input = input ?? throw new ArgumentNullException(nameof(input));
    }
    
    public async Task Run() {
        Uri applicationService = await _input.Connection.Directory().GetServiceAddress(DocumentsApi.WellKnownServiceName, _input.CancellationToken);
        using DocumentsApi documentApi = new DocumentsApi(
            applicationService,
            _input.Connection.Identity(),
            _ioc.CoreModel.Service().DisableSSLValidation);
        // The list is passed first, then the item's InstanceId, ChildId and ChildTaskId address
        // the action. An empty list is sent as is, since nothing here checks its count.
        await documentApi.PostGetDocumentCheckoutClientsideDetailsAction(
            _input.Files,
            _input.Item.InstanceId,
            _input.Item.ChildId,
            _input.Item.ChildTaskId,
            _input.CancellationToken);
    }
}
