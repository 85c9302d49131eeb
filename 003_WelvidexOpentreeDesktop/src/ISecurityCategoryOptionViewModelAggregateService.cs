/*
 * Dependencies of the security category option view model: a single factory that builds one
 * security category view model from its input, scoped per view model.
 */
using System;
using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop
{
    [IocAggregateService(AggregateServiceInstanceScope.InstancePerViewModel)]
    internal interface ISecurityCategoryOptionViewModelAggregateService
    {
        Func<SecurityCategoryViewModelInput, ISecurityCategoryViewModel> CreateSecurityCategoryViewModel { get; set; }
    }
}
