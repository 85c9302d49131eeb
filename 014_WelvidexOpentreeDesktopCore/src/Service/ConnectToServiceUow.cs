/*
 * Runs a connect-to-service command for a cluster URI. ConnectToServiceUowInput refuses a null URI
 * and carries a cancellation token. Run builds a ConnectToServiceCommandInput from the same
 * values, gets a command from the aggregate service's ConnectToService factory and awaits its
 * Execute. Any CannotConnectException or other failure passes through to the caller.
 */
using System;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop.Core.Service
{
    public class ConnectToServiceUowInput
    {

        public Uri Uri { get; }
        public System.Threading.CancellationToken CancellationToken { get; }

        public ConnectToServiceUowInput(Uri uri, System.Threading.CancellationToken cancellationToken)
        {
            Uri = uri ?? throw new ArgumentNullException(nameof(uri));
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    class ConnectToServiceUow : IConnectToServiceUow
    {

        private readonly IConnectToServiceUowAggregateService _ioc;
        private readonly ConnectToServiceUowInput _input;

        public ConnectToServiceUow(IConnectToServiceUowAggregateService ioc, ConnectToServiceUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task Run()
        {
            // The URI and token are copied into a new command input, so the command never sees
            // this unit of work's input object.
            await _ioc.ConnectToService(new ConnectToServiceCommandInput(_input.Uri, _input.CancellationToken)).Execute();
        }
    }
}
