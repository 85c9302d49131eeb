/*
 * Dependencies of a template criteria item: the application messenger and a factory that builds a
 * template picker view model from a TemplatePickerViewModelInput.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core;
using System;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    [IocAggregateService(AggregateServiceInstanceScope.PerDependency)]
    internal interface ITemplateCriteriaItemViewModelAggregateService
    {
        IApplicationMessenger ApplicationMessenger { get; set; }
        Func<TemplatePickerViewModelInput, ITemplatePickerViewModel> CreateTemplatePickerViewModel { get; set; }
    }
}
