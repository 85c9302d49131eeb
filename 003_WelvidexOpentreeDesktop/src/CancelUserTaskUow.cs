/*
 * A unit of work that sends a cancel request for a single task id. The input rejects a null
 * connection, and rejects an empty Guid with ArgumentNullException. Run resolves the folder API's
 * address from the connection's directory and builds a UserApi from that address, the connection's
 * identity and the SSL-validation flag in the core service settings. It then passes the task id
 * and token to CancelTask. The token applies to both the address lookup and the cancel call, and
 * the API object is disposed afterwards.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core;
using Welvidex.Opentree.Desktop.Core.Service.Application;

namespace Welvidex.Opentree.Desktop
{
    public class CancelUserTaskUowInput
    {
        public Guid UserTaskId { get; }
        public IClusterModel Connection { get; }
        public CancellationToken CancellationToken { get; }

        public CancelUserTaskUowInput(Guid userTaskId, IClusterModel connection, CancellationToken cancellationToken)
        {
            // Guid.Empty counts as a missing id here.
            if (userTaskId == Guid.Empty) throw new ArgumentNullException(nameof(userTaskId));

            this.UserTaskId = userTaskId;
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class CancelUserTaskUow : ICancelUserTaskUow
    {
        private readonly ICancelUserTaskUowAggregateService _ioc;
        private readonly CancelUserTaskUowInput _input;

        public CancelUserTaskUow(ICancelUserTaskUowAggregateService ioc, CancelUserTaskUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task Run()
        {
            var userApiUrl = await _input.Connection
                .Directory()
                .GetServiceAddress(FolderApi.WellKnownServiceName, _input.CancellationToken);

            using (var userApi = new UserApi(userApiUrl, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation))
            {
                await userApi.CancelTask(_input.UserTaskId, _input.CancellationToken);
            }
        }
    }
}
