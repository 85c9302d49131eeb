/*
 * Declares an aggregate-service interface whose only member is a settable ICoreModel property.
 */
using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop.Core.Service.Identity
{
    [IocAggregateService]
    interface IGetTrustedDomainProviderCommandAggregateService
    {
        ICoreModel CoreModel { get; set; }
    }
}
