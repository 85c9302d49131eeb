/*
 * Fetches the review-document action for one task item from the documents service.
 * GetReviewDocumentActionUowInput carries the checked arguments for a single request.
 * GetReviewDocumentActionUow pairs that input with an aggregate of services. Its Run method
 * resolves the service address through the connection and then queries the documents API.
 */
using Autofac.Extras.Bootstrap;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Welvidex.Opentree.Desktop
{
    public class GetReviewDocumentActionUowInput
    {
        public ActionInformation ActionInformation { get; }
        public ActionTaskItem Item { get; }
        public IClusterModel Connection { get; }
        public CancellationToken CancellationToken { get; }

        /// <summary>
        /// Every reference argument is required and throws ArgumentNullException when null; the
        /// token is kept as given, so passing a default token leaves the request uncancellable.
        /// </summary>
        public GetReviewDocumentActionUowInput(ActionInformation actionInformation, ActionTaskItem item, IClusterModel connection, CancellationToken cancellationToken)
        {
            ActionInformation = actionInformation ?? throw new ArgumentNullException(nameof(actionInformation));
            Item = item ?? throw new ArgumentNullException(nameof(item));
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    class GetReviewDocumentActionUow : IGetReviewDocumentActionUow
    {
        private readonly IGetReviewDocumentActionUowAggregateService _ioc;
        private readonly GetReviewDocumentActionUowInput _input;

        public GetReviewDocumentActionUow(IGetReviewDocumentActionUowAggregateService ioc, GetReviewDocumentActionUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task<Welvidex.Opentree.Application.ReviewDocumentActionGetResponse> Run()
        {
            Uri address;
            // The address is resolved on every Run under the API's well-known service name, and
            // the same token covers both the lookup and the request.
            address = await _input.Connection.Directory().GetServiceAddress(Core.Service.Application.DocumentsApi.WellKnownServiceName, _input.CancellationToken);
            using Core.Service.Application.DocumentsApi documentApi = new Core.Service.Application.DocumentsApi(address, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation);
            // The client created just above is disposed only after this awaited call completes;
            // InstanceId, ChildId and ChildTaskId together select the action.
            return await documentApi.GetReviewDocumentAction(_input.Item.InstanceId, _input.Item.ChildId, _input.Item.ChildTaskId, _input.CancellationToken);
        }
    }
}
