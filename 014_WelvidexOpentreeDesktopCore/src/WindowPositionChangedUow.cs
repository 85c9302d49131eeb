namespace Welvidex.Opentree.Desktop.Core
{
    using Autofac.Extras.Bootstrap;
    using System;
    using System.Threading.Tasks;
    using Welvidex.Opentree.Desktop.Core.Service.Application;

    /// <summary>Concrete Implementation for IIocNamingDomainEnum.WindowPositionChanged unit of work.</summary>
    [IocType]
    internal class WindowPositionChangedUow : IWindowPositionChangedUow
    {
        private readonly IWindowPositionChangedUowAggregateService _ioc;
        private readonly WindowPositionChangedUowInput _input;

        /// <summary>Initializes a new instance of the <see cref="WindowPositionChangedUow" /> class.</summary>
        /// <param name="ioc">Instance of dependencies required for WindowPositionChanged unit of work.</param>
        /// <param name="input">Instance of data input required to configure WindowPositionChanged unit of work instance.</param>
        public WindowPositionChangedUow(IWindowPositionChangedUowAggregateService ioc, WindowPositionChangedUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        /// <summary>Runs WindowPositionChanged unit of work instance.</summary>
        /// <returns>A task containing the eventual execution against the unit of work instance.</returns>
        public async Task Run()
        {
            // The address is looked up on every run, and the lookup honours the same cancellation
            // token as the update.
            var svcAddress = await _input.Connection.Directory().GetServiceAddress(UserApi.WellKnownServiceName, _input.CancellationToken);

            // A fresh client is made per update and disposed once the call completes or fails.
            using (var service = new UserApi(svcAddress, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation))
            {
                // Left and Top are forwarded unchanged; any range checks belong to the input or
                // the service.
                await service.WindowPositionChanged(_input.Left, _input.Top, _input.CancellationToken);
            }
        }
    }
}
