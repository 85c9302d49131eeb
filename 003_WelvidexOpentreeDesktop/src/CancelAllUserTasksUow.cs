/*
 * A unit of work that asks the user API to cancel all tasks for the given connection. The input
 * holds the cluster connection, which must not be null, and a token. Run first resolves the folder
 * API's service address through the connection's directory. It then opens a UserApi with the
 * connection's identity and the core service's SSL-validation setting, and sends one
 * CancelAllTasks request. The UserApi is disposed once that request completes or throws, and the
 * same token governs both the lookup and the request.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core;
using Welvidex.Opentree.Desktop.Core.Service.Application;

namespace Welvidex.Opentree.Desktop
{
    public class CancelAllUserTasksUowInput
    {
        public IClusterModel Connection { get; }
        public CancellationToken CancellationToken { get; }

        public CancelAllUserTasksUowInput(IClusterModel connection, CancellationToken cancellationToken)
        {
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class CancelAllUserTasksUow : ICancelAllUserTasksUow
    {
        private readonly ICancelAllUserTasksUowAggregateService _ioc;
        private readonly CancelAllUserTasksUowInput _input;

        public CancelAllUserTasksUow(ICancelAllUserTasksUowAggregateService ioc, CancelAllUserTasksUowInput input)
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
                await userApi.CancelAllTasks(_input.CancellationToken);
            }
        }
    }
}
