/*
 * Fetches the approver-selection data for one workflow task from the documents web service. A
 * caller builds a GetSelectDocumentApproverActionUowInput. Run resolves the documents service
 * address through the connection's directory and opens a DocumentsApi client under the connection
 * identity. It then requests the action using the task item's instance, child and child-task ids
 * and returns the response unchanged.
 */
using System;
using System.Threading;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.WebApi;

namespace Welvidex.Opentree.Desktop.Core
{
    public class GetSelectDocumentApproverActionUowInput
    {
        public ActionInformation ActionInformation { get; }
        public ActionTaskItem Item { get; }
        public IClusterModel Connection { get; }
        public CancellationToken CancellationToken { get; }

        /// <summary>
        /// actionInformation, item and connection are required and throw ArgumentNullException when
        /// null. The cancellation token is a value type, so CancellationToken.None is accepted.
        /// </summary>
        public GetSelectDocumentApproverActionUowInput(
            ActionInformation actionInformation,
            ActionTaskItem item,
            IClusterModel connection,
            CancellationToken cancellationToken)
        {
            ActionInformation = actionInformation ?? throw new ArgumentNullException(nameof(actionInformation));
            Item = item ?? throw new ArgumentNullException(nameof(item));
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class GetSelectDocumentApproverActionUow : IGetSelectDocumentApproverActionUow
    {
        #region Fields
        private readonly IGetSelectDocumentApproverActionUowAggregateService _ioc;

        private readonly GetSelectDocumentApproverActionUowInput _input;
        #endregion

        #region Constructors
        public GetSelectDocumentApproverActionUow(
            IGetSelectDocumentApproverActionUowAggregateService ioc,
            GetSelectDocumentApproverActionUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }
        #endregion

        #region IUnitOfWork<SelectDocumentApproverActionGetResponse> Implementation
        /// <summary>
        /// Both the address lookup and the API call receive the input's cancellation token. Nothing
        /// is caught here, so a failed lookup, a failed request or a cancellation propagates to the
        /// caller through the returned task.
        /// </summary>
        public async Task<SelectDocumentApproverActionGetResponse> Run()
        {
            var identity = _input.Connection.Identity();
            var directory = _input.Connection.Directory();

            var documentApiAddress = await directory.GetServiceAddress(DocumentsApi.WellKnownServiceName, _input.CancellationToken);

            // Whether SSL validation is skipped follows the core model's DisableSSLValidation
            // setting, read each time Run executes. The client is disposed when the method
            // returns, after the response has been awaited.
            using var documentApi = new DocumentsApi(
                documentApiAddress,
                identity,
                _ioc.CoreModel.Service().DisableSSLValidation);

            var response = await documentApi.GetSelectDocumentApproverAction(
                                        _input.Item.InstanceId,
                                        _input.Item.ChildId,
                                        _input.Item.ChildTaskId,
                                        _input.CancellationToken);
            return response;
        }
        #endregion
    }
}
