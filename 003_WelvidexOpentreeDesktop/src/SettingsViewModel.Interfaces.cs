/*
 * Declares the settings view model, which shows one current child view model, offers a back
 * command and is initialised asynchronously with a selected category, together with its aggregate
 * service. That service combines shared services such as the view mediator, application info,
 * network domain and settings with factories for message boxes, the main menu and an account
 * category view model.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Autofac.Extras.Bootstrap;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;
using Welvidex.Opentree.Desktop.Core.Service;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    public interface ISettingsViewModel : IViewModel
    {
        IViewModel CurrentView { get; set; }

        ICommand BackToCommand { get; }

        Task Initialise(IViewModel selectedCategory);
    }

    [IocAggregateService(AggregateServiceInstanceScope.PerDependency)]
    internal interface ISettingsViewModelAggregateService
    {
        IViewMediator ViewMediator { get; set; }

        IApplicationInfo ApplicationInfo { get; set; }

        INetworkDomain NetworkDomain { get; set; }

        IApplicationMessenger ApplicationMessenger { get; set; }

        ISettings Settings { get; set; }

        /// <summary>
        /// The message box view model and view factories come as a pair, one for each side of the
        /// dialog.
        /// </summary>
        Func<MessageBoxViewModelInput, IMessageBoxViewModel> CreateMessageBoxViewModel { get; set; }

        Func<MessageBoxViewInput, IMessageBoxView> CreateMessageBoxView { get; set; }

        Func<SettingsMainMenuViewModelInput, ISettingsMainMenuViewModel> CreateSettingsMainMenuViewModel { get; set; }

        Func<AccountCategoryViewModelInput, IAccountCategoryViewModel> CreateAbstractSettingsCategoriesViewModel { get; set; }
    }
}
