/*
 * Groups the dependencies of a workflows menu item view model into one interface that the
 * container builds per lifetime scope.
 */
using System;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core;
using Welvidex.Opentree.Desktop.Settings.Workflow.Stages.ViewModel;

namespace Welvidex.Opentree.Desktop
{
	[IocAggregateService(AggregateServiceInstanceScope.LifetimeScope)]
	internal interface IWorkflowsMenuItemViewModelAggregateService
	{
		Func<WorkflowsSettingsContentViewModelInput, IWorkflowsSettingsContentViewModel> CreateWorkflowsSettingsContentViewModel { get; set; }
	}
}
