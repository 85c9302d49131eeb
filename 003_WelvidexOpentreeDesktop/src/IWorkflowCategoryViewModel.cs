/*
 * Declares the workflow category view model, which is both a category and a settings container.
 * Also declares two transient aggregates: one with a factory for that category view model, and one
 * for the category itself. The second carries the messenger and factories for the settings main
 * menu and the workflows and stages menu items.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core;
using System;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// The workflow category: stages and workflows of a context.
    /// </summary>
    public interface IWorkflowCategoryViewModel : ICategoryViewModel, ISettingsContainerViewModel
    {
    }

    [IocAggregateService(AggregateServiceInstanceScope.Transient)]
    internal interface IWorkflowCategoryOptionViewModelAggregateService
    {
        Func<WorkflowCategoryViewModelInput, IWorkflowCategoryViewModel> CreateWorkflowCategoryViewModel { get; set; }
    }

    [IocAggregateService(AggregateServiceInstanceScope.Transient)]
    internal interface IWorkflowCategoryViewModelAggregateService
    {
        IApplicationMessenger ApplicationMessenger { get; set; }

        Func<SettingsMainMenuViewModelInput, ISettingsMainMenuViewModel> CreateSettingsMainMenuViewModel { get; set; }

        Func<WorkflowsMenuItemViewModelInput, IWorkflowsMenuItemViewModel> CreateWorkflowsMenuItemViewModel { get; set; }

        Func<StagesMenuItemViewModelInput, IStagesMenuItemViewModel> CreateStagesMenuItemViewModel { get; set; }
    }
}
