/*
 * Bundles the workflows settings content view model's dependencies: an application messenger and
 * factories for workflow units of work and view models.
 */
using System;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core;
using Welvidex.Opentree.Desktop.Settings.Workflow.Stages.ViewModel;

namespace Welvidex.Opentree.Desktop
{
	[IocAggregateService(AggregateServiceInstanceScope.LifetimeScope)]
	internal interface IWorkflowsSettingsContentViewModelAggregateService
	{
		IApplicationMessenger ApplicationMessenger { get; set; }

		/// <summary>
		/// Unit-of-work factories return Owned wrappers; the view model factory returns the bare
		/// interface.
		/// </summary>
		Func<CreateWorkflowUowInput, Owned<ICreateWorkflowUow>> CreateWorkflowUow { get; set; }
		Func<GetWorkflowsUowInput, Owned<IGetWorkflowsUow>> GetWorkflowsUow { get; set; }
		Func<WorkflowViewModelInput, IWorkflowViewModel> CreateWorkflowViewModel { get; set; }
		Func<GetWorkflowUowInput, Owned<IGetWorkflowUow>> GetWorkflowUow { get; set; }
	}
}
