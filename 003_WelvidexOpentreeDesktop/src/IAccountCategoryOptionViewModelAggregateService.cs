/*
 * Dependency bundle, marked instance-per-dependency, holding a factory that builds an account
 * category view model from its input object.
 */
using System;
using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop
{
    [IocAggregateService(AggregateServiceInstanceScope.InstancePerDependency)]
    internal interface IAccountCategoryOptionViewModelAggregateService
    {
        Func<AccountCategoryViewModelInput, IAccountCategoryViewModel> CreateAccountSettingsModel { get; set; }
    }
}
