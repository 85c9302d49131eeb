using Autofac.Extras.Bootstrap;

namespace Welvidex.Quatator.Desktop.Core.Service.Identity
{
    /// <summary>
    /// Aggregate service bundling the shared CoreModel dependency for the cabinet access-token
    /// command.
    /// </summary>
    [IocAggregateService]
    interface IGetCabinetAccessTokenCommandAggregateService
    {
        ICoreModel CoreModel { get; set; }
    }
}
