/*
 * Fetches the add-documents action for a user task: Run resolves the user service base address
 * from the connection's directory, creates a UserApi client carrying the connection's identity and
 * the DisableSSLValidation setting from the core model's service, and returns the response for the
 * action's UserTaskId. The same cancellation token flows into both the address lookup and the
 * request.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Welvidex.Opentree.Desktop
{
    public class GetAddDocumentsToTaskActionUowInput
    {
        public ActionInformation ActionInformation { get; }

        public IClusterModel Connection { get; }

        public CancellationToken CancellationToken { get; }

        /// <summary>
        /// A null action information or connection throws ArgumentNullException at construction, so
        /// Run can dereference both without further checks.
        /// </summary>
        public GetAddDocumentsToTaskActionUowInput(
            ActionInformation actionInformation,
            IClusterModel connection,
            CancellationToken cancellationToken)
        {
            ActionInformation = actionInformation ?? throw new ArgumentNullException(nameof(actionInformation));
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class GetAddDocumentsToTaskActionUow : IGetAddDocumentsToTaskActionUow
    {
        private readonly IGetAddDocumentsToTaskActionUowAggregateService _ioc;
        private readonly GetAddDocumentsToTaskActionUowInput _input;

        public GetAddDocumentsToTaskActionUow(
            IGetAddDocumentsToTaskActionUowAggregateService ioc,
            GetAddDocumentsToTaskActionUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task<AddDocumentToTaskActionGetResponse> Run()
        {
            var baseAddress = await _input.Connection.Directory().GetServiceAddress(
                UserApi.WellKnownServiceName,
                _input.CancellationToken);

            // The using declaration disposes the client when Run exits, after the awaited request
            // has completed or failed.
            using var client = new UserApi(
                baseAddress,
                _input.Connection.Identity(),
                _ioc.CoreModel.Service().DisableSSLValidation);

            return await client.GetAddDocumentsToTaskAction(
                _input.ActionInformation.UserTaskId,
                _input.CancellationToken);
        }
    }
}
