/*
 * Connects the desktop client to a cluster at a given base URI. Execute first copies the
 * AllowUntrustedSSL application setting into the shared DisableSSLValidation flag, which later
 * view-service calls and the instance ServiceExists also read. It then probes the identity,
 * secured application and secured communication services at the same time. Only when all three
 * exist does it create a new cluster model, store it as NetworkDomain.Connection and set its root
 * address.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core.Service;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using Serilog;
using System;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;

namespace Welvidex.Opentree.Desktop.Core.Service
{
    public class ConnectToServiceCommandInput
    {

        public Uri Uri { get; }
        public System.Threading.CancellationToken CancellationToken { get; }

        public ConnectToServiceCommandInput(Uri uri, System.Threading.CancellationToken cancellationToken)
        {
            Uri = uri ?? throw new ArgumentNullException(nameof(uri));
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    class ConnectToServiceCommand : IConnectToServiceCommand
    {

        private readonly IConnectToServiceCommandAggregateService _ioc;
        private readonly ConnectToServiceCommandInput _input;

        public ConnectToServiceCommand(IConnectToServiceCommandAggregateService ioc, ConnectToServiceCommandInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task Execute()
        {
            var applicationSettings = await _ioc.ApplicationInfo.GetSettings();
            // The flag is set before the probes below, so they and every later ViewApi use the
            // setting read here.
            _ioc.CoreModel.Service().DisableSSLValidation = applicationSettings.AllowUntrustedSSL;
            // validation of cloud cert might be disabled
            if (_ioc.CoreModel.Service().DisableSSLValidation)
            {
                Log.Debug($"{this}: Setting untrusted ssl");
            }

            // validating identity, application, and communication services
            var basePath = _input.Uri.AbsoluteUri;
            var identityDiscoveryTask = NetworkDomain.ServiceExists(basePath, "/Identity", _ioc.CoreModel.Service().DisableSSLValidation, _input.CancellationToken);
            var applicationDiscoveryTask = NetworkDomain.ServiceExists(basePath, "/Application/Secured", _ioc.CoreModel.Service().DisableSSLValidation, _input.CancellationToken);
            var communicationDiscoveryTask = NetworkDomain.ServiceExists(basePath, "/Communication/Secured", _ioc.CoreModel.Service().DisableSSLValidation, _input.CancellationToken);

            await Task.WhenAll(identityDiscoveryTask, applicationDiscoveryTask, communicationDiscoveryTask);

            // All three probes must succeed. ServiceExists turns errors and cancellation into
            // false, so a cancelled connect also ends in CannotConnectException rather than a
            // cancellation exception.
            if (!identityDiscoveryTask.Result || !applicationDiscoveryTask.Result || !communicationDiscoveryTask.Result)
            {
                throw new CannotConnectException();
            }

            // The connection is replaced only after validation, so a failed attempt leaves the
            // previous Connection in place.
            _ioc.NetworkDomain.Connection = _ioc.CreateClusterModel();
            _ioc.NetworkDomain.Connection.Directory().SetClusterRootAddress(basePath, _ioc.CoreModel.Service().DisableSSLValidation);
        }
    }
}
