/*
 * Posts the add-documents action for a user task: Run resolves the user service address through
 * the connection's directory, creates a UserApi client with the connection identity and the core
 * model's DisableSSLValidation flag, and posts by the action's UserTaskId alone. It returns no
 * result, so completing without an exception is the only outcome the caller sees.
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
    public class PostAddDocumentsToTaskActionUowInput
    {
        public ActionInformation ActionInformation { get; }

        public IClusterModel Connection { get; }

        public CancellationToken CancellationToken { get; }

        /// <summary>
        /// Requires action information and connection, throwing ArgumentNullException for either
        /// being null; a default cancellation token is accepted.
        /// </summary>
        public PostAddDocumentsToTaskActionUowInput(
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
    internal class PostAddDocumentsToTaskActionUow : IPostAddDocumentsToTaskActionUow
    {
        private readonly IPostAddDocumentsToTaskActionUowAggregateService _ioc;
        private readonly PostAddDocumentsToTaskActionUowInput _input;

        public PostAddDocumentsToTaskActionUow(
            IPostAddDocumentsToTaskActionUowAggregateService ioc,
            PostAddDocumentsToTaskActionUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task Run()
        {
            var baseAddress = await _input.Connection.Directory().GetServiceAddress(
                UserApi.WellKnownServiceName,
                _input.CancellationToken);

            using var client = new UserApi(
                baseAddress,
                _input.Connection.Identity(),
                _ioc.CoreModel.Service().DisableSSLValidation);

            // Only the user task id and the token are sent; this input carries no document list,
            // so the request cannot include one.
            await client.PostAddDocumentsToTaskAction(
                _input.ActionInformation.UserTaskId,
                _input.CancellationToken);
        }
    }
}
