/*
 * Asks the connected cluster's view service to navigate to a location taken from the command-line
 * arguments. Run parses an optional argument named path and strips any trailing directory
 * separators from it. It then sends the result in a RequestNavigationRequest through a ViewApi.
 * The ViewApi is opened with the connection identity and the shared SSL-validation flag.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.CommandLine;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using GetArguments = Welvidex.Opentree.CommandLine.GetArguments;
using Path = System.IO.Path;
using RequestNavigationRequest = Welvidex.Opentree.Application.RequestNavigationRequest;

namespace Welvidex.Opentree.Desktop.Core
{
    public class RequestNavigationUowInput
    {
        public IClusterModel Connection { get; }
        public System.Threading.CancellationToken CancellationToken { get; }

        public RequestNavigationUowInput(IClusterModel connection, System.Threading.CancellationToken cancellationToken)
        {
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    class RequestNavigationUow : IRequestNavigationUow
    {

        private readonly IRequestNavigationUowAggregateService _ioc;
        private readonly RequestNavigationUowInput _input;

        public RequestNavigationUow(IRequestNavigationUowAggregateService ioc, RequestNavigationUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task Run()
        {
            StringBuilder sb = new StringBuilder();
            GetArguments args = new GetArguments(sb, new IArgument[]
            {
                new Argument { ArgumentName = "path", Description = "Open at path", Optional = true }
            });
            // Execute has to run before ArgumentContainer is read. The path argument is optional,
            // so the next line checks Contains before it calls GetArgument.
            args.Execute();
            Serilog.Log.Debug($"{this}: {args.ArgumentContainer}");

            // Trailing separators of both kinds are removed. On Windows, C:\Data\ becomes C:\Data,
            // and on Unix docs/reports// becomes docs/reports. A bare / trims to an empty string,
            // which is the same value sent when no path argument is given.
            var path = args.ArgumentContainer.Contains("path") ? args.ArgumentContainer.GetArgument("path").ActualValue.TrimEnd(new[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar }) : string.Empty;

            using var viewApi = new ViewApi(await _input.Connection.Directory().GetServiceAddress(ViewApi.WellKnownServiceName, _input.CancellationToken), _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation);
            await viewApi.RequestNavigation(new RequestNavigationRequest { Path = path }, _input.CancellationToken);
        }
    }
}
