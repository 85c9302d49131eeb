/*
 * Sends the user's chosen approvers for one workflow task to the documents web service. The input
 * object carries the task item and the approver ids. Run looks up the documents service address
 * through the connection's directory and opens a DocumentsApi client under the connection
 * identity. It then posts the ids against the item's instance, child and child-task ids; no data
 * comes back, so completion of the returned task is the only result.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.WebApi;

namespace Welvidex.Opentree.Desktop.Core
{
    public class PostSelectDocumentApproverActionUowInput
    {
        public ActionInformation ActionInformation { get; }
        public ActionTaskItem Item { get; }
        public IList<long> ApproverIds { get; }
        public IClusterModel Connection { get; }
        public CancellationToken CancellationToken { get; }

        /// <summary>
        /// approverIds must be non-null but may be empty. The list is stored by reference, so its
        /// contents at the time Run is called are what gets posted.
        /// </summary>
        public PostSelectDocumentApproverActionUowInput(
            ActionInformation actionInformation,
            ActionTaskItem item,
            IList<long> approverIds,
            IClusterModel connection,
            CancellationToken cancellationToken)
        {
            ActionInformation = actionInformation ?? throw new ArgumentNullException(nameof(actionInformation));
            Item = item ?? throw new ArgumentNullException(nameof(item));
            ApproverIds = approverIds ?? throw new ArgumentNullException(nameof(approverIds));
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class PostSelectDocumentApproverActionUow : IPostSelectDocumentApproverActionUow
    {
        #region Fields
        private readonly IPostSelectDocumentApproverActionUowAggregateService _ioc;

        private readonly PostSelectDocumentApproverActionUowInput _input;
        #endregion

        #region Constructors
        public PostSelectDocumentApproverActionUow(
            IPostSelectDocumentApproverActionUowAggregateService ioc,
            PostSelectDocumentApproverActionUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }
        #endregion

        #region IUnitOfWork Implementation
        /// <summary>
        /// Errors from the address lookup or the post are not caught and propagate to the caller.
        /// The client is disposed when the method returns.
        /// </summary>
        public async Task Run()
        {
            var identity = _input.Connection.Identity();
            var directory = _input.Connection.Directory();

            var documentApiAddress = await directory.GetServiceAddress(DocumentsApi.WellKnownServiceName, _input.CancellationToken);

            using var documentApi = new DocumentsApi(
                documentApiAddress,
                identity,
                _ioc.CoreModel.Service().DisableSSLValidation);

            // The ids are passed in the caller's order. SelectDocumentApproverActionViewModel, for
            // example, sends the selected approvers in the order they appear in its list.
            await documentApi.PostSelectDocumentApproverAction(
                _input.Item.InstanceId,
                _input.Item.ChildId,
                _input.Item.ChildTaskId,
                _input.ApproverIds,
                _input.CancellationToken);
        }
        #endregion
    }
}
