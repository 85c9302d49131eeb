/*
 * Loads the data for an add-comment task action: the input object carries the action information,
 * cluster connection and cancellation token, and Run looks up the user service address in the
 * connection's directory, opens a UserApi client with the connection's identity, then requests the
 * action by its user task id. The client lives only for one Run and is disposed when it returns or
 * throws.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Welvidex.Opentree.Desktop
{
    public class GetAddCommentToTaskActionUowInput
    {
        public ActionInformation ActionInformation { get; }

        public IClusterModel Connection { get; }

        public CancellationToken CancellationToken { get; }

        /// <summary>
        /// Action information and connection are required and throw ArgumentNullException when
        /// null; the token is a value type and is kept as given.
        /// </summary>
        public GetAddCommentToTaskActionUowInput(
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
    internal class GetAddCommentToTaskActionUow : IGetAddCommentToTaskActionUow
    {
        private readonly IGetAddCommentToTaskActionUowAggregateService _ioc;
        private readonly GetAddCommentToTaskActionUowInput _input;

        public GetAddCommentToTaskActionUow(
            IGetAddCommentToTaskActionUowAggregateService ioc,
            GetAddCommentToTaskActionUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task<AddCommentToTaskActionGetResponse> Run()
        {
            // The address is resolved on every call to Run; nothing is cached between runs.
            var baseAddress = await _input.Connection.Directory().GetServiceAddress(
                UserApi.WellKnownServiceName,
                _input.CancellationToken);

            using var client = new UserApi(
                baseAddress,
                _input.Connection.Identity(),
                _ioc.CoreModel.Service().DisableSSLValidation);

            return await client.GetAddCommentToTaskAction(
                _input.ActionInformation.UserTaskId,
                _input.CancellationToken);
        }
    }
}
