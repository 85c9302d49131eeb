namespace Welvidex.Opentree.Desktop.Core
{
    using Autofac.Extras.Bootstrap;
    using System;
    using System.Threading.Tasks;
    using Welvidex.Opentree.Desktop.Core.Service.Application;

    /// <summary>Concrete Implementation for IIocNamingDomainEnum.CloseView unit of work.</summary>
    [IocType]
    internal class CloseViewUow : ICloseViewUow
    {
        private readonly ICloseViewUowAggregateService _ioc;
        private readonly CloseViewUowInput _input;

        /// <summary>Initializes a new instance of the <see cref="CloseViewUow" /> class.</summary>
        /// <param name="ioc">Instance of dependencies required for CloseView unit of work.</param>
        /// <param name="input">Instance of data input required to configure CloseView unit of work instance.</param>
        public CloseViewUow(ICloseViewUowAggregateService ioc, CloseViewUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        /// <summary>Runs CloseView unit of work instance.</summary>
        /// <returns>A task containing the eventual execution against the unit of work instance.</returns>
        public async Task Run()
        {
            // The service address is looked up by well-known name on every run, so it follows
            // directory changes between calls.
            var svcAddress = await _input.Connection.Directory().GetServiceAddress(ViewApi.WellKnownServiceName, _input.CancellationToken);

            // The client lives only for this one call and is disposed even if the close fails or
            // is cancelled.
            using (var service = new ViewApi(svcAddress, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation))
            {
                await service.CloseView(_input.ViewId, _input.CancellationToken);
            }
        }
    }
}
