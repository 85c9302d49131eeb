/*
 * Declares the settings main menu, a settings container holding category option view models and a
 * command to select one, and its aggregate service. The service supplies the messenger and view
 * mediator, factories for the account, security and workflow category options, and a factory for
 * the settings view model itself.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Autofac.Extras.Bootstrap;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    public interface ISettingsMainMenuViewModel : ISettingsContainerViewModel
    {
        ObservableCollection<ICategoryOptionViewModel> Options { get; }

        ICommand SelectOption { get; }
    }

    [IocAggregateService(AggregateServiceInstanceScope.PerDependency)]
    internal interface ISettingsMainMenuViewModelAggregateService
    {
        IApplicationMessenger ApplicationMessenger { get; set; }

        IViewMediator ViewMediator { get; set; }

        Func<AccountCategoryOptionViewModelInput, IAccountCategoryOptionViewModel> CreateAccountCategoryOptionViewModel { get; set; }

        Func<SecurityCategoryOptionViewModelInput, ISecurityCategoryOptionViewModel> CreateSecurityCategoryOptionViewModel{ get; set; }

        Func<WorkflowCategoryOptionViewModelInput, IWorkflowCategoryOptionViewModel> CreateWorkflowCategoryOptionViewModel{ get; set; }

        Func<SettingsViewModelInput, ISettingsViewModel> CreateSettingsViewModel { get; set; }
    }
}
