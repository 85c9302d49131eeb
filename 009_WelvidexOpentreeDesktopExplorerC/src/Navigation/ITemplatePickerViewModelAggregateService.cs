using Autofac.Extras.Bootstrap;
using System;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    /// <summary>
    /// An IoC service-locator for dependencies of <see cref="TemplatePickerViewModel"/>.
    /// </summary>
    [IocAggregateService(AggregateServiceInstanceScope.PerDependency)]
    internal interface ITemplatePickerViewModelAggregateService
	{
        /// <summary>
        /// The Autofac function to create new <see cref="IGetTemplateCriteriaItemsUow"/>.
        /// </summary>
        Func<GetTemplateCriteriaItemsUowInput, Owned<IGetTemplateCriteriaItemsUow>> GetTemplateCriteriaItemsUow { get; set; }

    }
}
