using Autofac.Extras.Bootstrap;

namespace Welvidex.Quatator.Desktop.Core.Service.Identity
{
    /// <summary>
    /// Aggregate service supplying the shared CoreModel to the trusted domain provider command.
    /// </summary>
    [IocAggregateService]
    interface IGetTrustedDomainProviderCommandAggregateService
    {
        ICoreModel CoreModel { get; set; }
    }
}
