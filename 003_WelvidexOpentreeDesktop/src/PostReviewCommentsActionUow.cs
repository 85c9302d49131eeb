/*
 * Sends a post-review-comments request for one child task item to the documents service.
 * PostReviewCommentsActionUowInput holds the item, the cluster connection and a cancellation
 * token. PostReviewCommentsActionUow.Run resolves the documents service address through the
 * connection's directory, then issues the request and hands no result back to its caller.
 */
using System;
using System.Threading.Tasks;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop
{
    public class PostReviewCommentsActionUowInput
    {
        #region Properties

        public ActionInformation ActionInformation { get; }
        public ActionTaskItem Item { get; }
        public IClusterModel Connection { get; }
        public System.Threading.CancellationToken CancellationToken { get; }

        #endregion

        #region Constructors

        /// <summary>
        /// Null arguments throw ArgumentNullException immediately, so any constructed input carries
        /// an item and a connection.
        /// </summary>
        public PostReviewCommentsActionUowInput(ActionInformation actionInformation, ActionTaskItem item, IClusterModel connection, System.Threading.CancellationToken cancellationToken)
        {
            ActionInformation = actionInformation ?? throw new ArgumentNullException(nameof(actionInformation));
            Item = item ?? throw new System.ArgumentNullException(nameof(item));
            Connection = connection ?? throw new System.ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }

        #endregion
    }

    [IocType]
    internal class PostReviewCommentsActionUow : IPostReviewCommentsActionUow
    {
        #region Fields

        private readonly IPostReviewCommentsActionUowAggregateService _ioc;
        private readonly PostReviewCommentsActionUowInput _input;

        #endregion

        #region Constructors

        public PostReviewCommentsActionUow(IPostReviewCommentsActionUowAggregateService ioc, PostReviewCommentsActionUowInput input)
        {
            _ioc = ioc ?? throw new System.ArgumentNullException(nameof(ioc));
            _input = input ?? throw new System.ArgumentNullException(nameof(input));
        }

        #endregion

        #region Public Methods

        public async Task Run()
        {
            // The same token goes to both the address lookup and the request, so one cancellation
            // stops whichever step is running.
            Uri serviceAddress = await _input.Connection.Directory().GetServiceAddress(DocumentsApi.WellKnownServiceName, _input.CancellationToken);

            // `using var` disposes the client at the end of Run, including when the request
            // throws.
            using var documentsApi = new DocumentsApi(serviceAddress, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation);
            await documentsApi.PostReviewCommentsAction(_input.Item.InstanceId, _input.Item.ChildId, _input.Item.ChildTaskId, _input.CancellationToken);
        }
        #endregion
    }
}
