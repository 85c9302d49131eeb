/*
 * Declares the selection ribbon group, with commands to select, select none, invert the selection
 * and show a toast, and its aggregate service, which supplies the messenger, a Windows notifier
 * and a notification template.
 */
using System.Windows.Input;
using Autofac.Extras.Bootstrap;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;
using Welvidex.Opentree.Desktop.Core.Service;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    public interface ISelectRibbonGroupViewModel : IRibbonGroupViewModel
    {
        ICommand SelectCommand { get; }

        ICommand SelectNoneCommand { get; }

        ICommand InvertSelectionCommand { get; }

        ICommand ToastCommand { get; }
    }

    [IocAggregateService(AggregateServiceInstanceScope.PerDependency)]
    internal interface ISelectRibbonGroupViewModelAggregateService
    {
        IApplicationMessenger ApplicationMessenger { get; set; }

        IWindowsNotifier WindowsNotifier { get; set; }

        IWindowsNotificationTemplate WindowsNotificationTemplate { get; set; }
    }
}
