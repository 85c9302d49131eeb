namespace Welvidex.Opentree.Desktop.Core
{
    using System;
    using System.Threading.Tasks;
    using Autofac.Extras.Bootstrap;
    using Welvidex.Opentree.Desktop.Core.Service.Application;
    using Welvidex.Opentree.Application;

    /// <summary>Concrete Implementation for IIocNamingDomainEnum.CreateColumnConfiguration unit of work.</summary>
    [IocType]
    internal class CreateColumnConfigurationUow : ICreateColumnConfigurationUow
    {
        private readonly ICreateColumnConfigurationUowAggregateService _ioc;
        private readonly CreateColumnConfigurationUowInput _input;

        /// <summary>Initializes a new instance of the <see cref="CreateColumnConfigurationUow" /> class.</summary>
        /// <param name="ioc">Instance of dependencies required for CreateColumnConfiguration unit of work.</param>
        /// <param name="input">Instance of data input required to configure CreateColumnConfiguration unit of work instance.</param>
        public CreateColumnConfigurationUow(ICreateColumnConfigurationUowAggregateService ioc, CreateColumnConfigurationUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        /// <summary>Runs CreateColumnConfiguration unit of work instance.</summary>
        /// <returns>A task containing the eventual execution against the unit of work instance.</returns>
        public async Task<ColumnConfiguration> Run()
        {
            // The address is resolved on each run rather than cached, and the lookup honours the
            // same cancellation token.
            var svcAddress = await _input.Connection.Directory().GetServiceAddress(ViewApi.WellKnownServiceName, _input.CancellationToken);

            using (var service = new ViewApi(svcAddress, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation))
            {
                // Name, columns and sort order are passed as given and may be null, since the
                // input does not check them.
                var reqCreate = new CreateColumnConfigurationRequest
                {
                    Name = _input.Name,
                    Columns = _input.Columns,
                    Source = ContainerConfigurationSourceDto.Custom,
                    SortOrder = _input.SortOrder
                };

                // Returns the configuration as the service created it, not the request that was
                // sent.
                ColumnConfiguration cfgCreated = await service.CreateColumnConfiguration(_input.ViewId, reqCreate, _input.CancellationToken);
                return cfgCreated;
            }
        }
    }
}
