namespace Welvidex.Opentree.Desktop.Core
{
    using Autofac.Extras.Bootstrap;
    using System;
    using System.Threading.Tasks;
    using Welvidex.Opentree.Desktop.Core.Service.Application;

    /// <summary>Concrete Implementation for IIocNamingDomainEnum.WindowDimensionsChanged unit of work.</summary>
    [IocType]
    internal class WindowDimensionsChangedUow : IWindowDimensionsChangedUow
    {
        private readonly IWindowDimensionsChangedUowAggregateService _ioc;
        private readonly WindowDimensionsChangedUowInput _input;

        /// <summary>Initializes a new instance of the <see cref="WindowDimensionsChangedUow" /> class.</summary>
        /// <param name="ioc">Instance of dependencies required for WindowDimensionsChanged unit of work.</param>
        /// <param name="input">Instance of data input required to configure WindowDimensionsChanged unit of work instance.</param>
        public WindowDimensionsChangedUow(IWindowDimensionsChangedUowAggregateService ioc, WindowDimensionsChangedUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        /// <summary>Runs WindowDimensionsChanged unit of work instance.</summary>
        /// <returns>A task containing the eventual execution against the unit of work instance.</returns>
        public async Task Run()
        {
            // The address is resolved by well-known name on every run, so each change report pays
            // for a directory lookup.
            var svcAddress = await _input.Connection.Directory().GetServiceAddress(UserApi.WellKnownServiceName, _input.CancellationToken);

            // A new client is made per report and disposed right after, even on failure or
            // cancellation.
            using (var service = new UserApi(svcAddress, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation))
            {
                // Sizes are sent as given; the input does not check their range.
                await service.WindowDimensionsChanged(_input.WindowWidth, _input.WindowHeight, _input.CancellationToken);
            }
        }
    }
}
