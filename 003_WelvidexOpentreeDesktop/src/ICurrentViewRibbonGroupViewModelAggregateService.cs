/*
 * Transient aggregate service for the current-view ribbon group. It bundles the messenger, a
 * view-not-found exception handler and a column factory. It adds factories returning Owned units
 * of work to list, select and delete column configurations and to get all column definitions, plus
 * plain factories for column group, configurable column and properties view models.
 */
using System;

using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;
using Welvidex.Opentree.Desktop.ExplorerControl.GridView;

namespace Welvidex.Opentree.Desktop
{
	[IocAggregateService(AggregateServiceInstanceScope.Transient)]
	internal interface ICurrentViewRibbonGroupViewModelAggregateService
	{
		IApplicationMessenger ApplicationMessenger { get; set; }

		IViewNotFoundExceptionHandler ViewNotFoundExceptionHandler { get; set; }

		Func<GetAvailableColumnConfigurationsUowInput, Owned<IGetAvailableColumnConfigurationsUow>> GetAvailableColumnConfigurationsUow { get; set; }

		Func<SelectColumnConfigurationUowInput, Owned<ISelectColumnConfigurationUow>> SelectColumnConfigurationUow { get; set; }

		Func<DeleteColumnConfigurationUowInput, Owned<IDeleteColumnConfigurationUow>> DeleteColumnConfigurationUow { get; set; }

		IColumnFactory ColumnFactory { get; set; }

		Func<ColumnGroupViewModelInput, IColumnGroupViewModel> CreateColumnDefinitionGroupViewModel { get; set; }

		Func<ConfigurableColumnViewModelInput, IConfigurableColumnViewModel> CreateConfigurableColumnViewModel { get; set; }

		/// <summary>
		/// The declaration wraps across two lines but is a single factory property.
		/// </summary>
		Func<ColumnConfigurationPropertiesViewModelInput, IColumnConfigurationPropertiesViewModel>
			CreatePropertiesViewModel { get; set; }

		/// <summary>
		/// Lacks the Uow suffix of its siblings, yet still returns an Owned unit of work.
		/// </summary>
		Func<GetAllColumnDefinitionsUowInput, Owned<IGetAllColumnDefinitionsUow>> GetAllColumnDefinitions { get; set; }
	}
}
