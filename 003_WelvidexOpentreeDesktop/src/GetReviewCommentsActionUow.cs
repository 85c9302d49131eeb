/*
 * Fetches the review comments for one child task item from the documents service.
 * GetReviewCommentsActionUowInput bundles the item, the cluster connection and a cancellation
 * token. GetReviewCommentsActionUow takes that input plus an aggregate service, and its Run looks
 * up the service address through the connection's directory and then makes a single request.
 */
using System;
using System.Threading.Tasks;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop
{
    public class GetReviewCommentsActionUowInput
    {
        #region Properties

        public ActionInformation ActionInformation { get; }
        public ActionTaskItem Item { get; }
        public IClusterModel Connection { get; }
        public System.Threading.CancellationToken CancellationToken { get; }

        #endregion

        #region Constructors

        /// <summary>
        /// Null for any of the three reference arguments throws at once, so Run can dereference
        /// them without checks. The token is a struct and may be CancellationToken.None.
        /// </summary>
        public GetReviewCommentsActionUowInput(ActionInformation actionInformation, ActionTaskItem item, IClusterModel connection, System.Threading.CancellationToken cancellationToken)
        {
            ActionInformation = actionInformation ?? throw new ArgumentNullException(nameof(actionInformation));
            Item = item ?? throw new System.ArgumentNullException(nameof(item));
            Connection = connection ?? throw new System.ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }

        #endregion
    }

    [IocType]
    internal class GetReviewCommentsActionUow : IGetReviewCommentsActionUow
    {
        #region Fields

        private readonly IGetReviewCommentsActionUowAggregateService _ioc;
        private readonly GetReviewCommentsActionUowInput _input;

        #endregion

        #region Constructors

        public GetReviewCommentsActionUow(IGetReviewCommentsActionUowAggregateService ioc, GetReviewCommentsActionUowInput input)
        {
            _ioc = ioc ?? throw new System.ArgumentNullException(nameof(ioc));
            _input = input ?? throw new System.ArgumentNullException(nameof(input));
        }

        #endregion

        #region Public Methods

        public async Task<ReviewCommentsActionGetResponse> Run()
        {
            // The address is resolved again on every Run, so each call uses the directory's
            // current entry for the documents service.
            Uri serviceAddress = await _input.Connection.Directory().GetServiceAddress(DocumentsApi.WellKnownServiceName, _input.CancellationToken);

            // The client is disposed when Run returns, after the awaited request completes or
            // throws. The SSL flag is read from the core model's service.
            using var documentsApi = new DocumentsApi(serviceAddress, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation);
            return await documentsApi.GetReviewCommentsAction(_input.Item.InstanceId, _input.Item.ChildId, _input.Item.ChildTaskId, _input.CancellationToken);
        }
        #endregion
    }
}
