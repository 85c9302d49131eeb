/*
 * Declares the contract of a view model that lists viable tasks for the user to choose between,
 * and the aggregate of services its implementation receives, which holds only the messenger.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Serilog;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    //this service must have unique parameter signature,
    [IocAggregateService(InstanceScope = AggregateServiceInstanceScope.NewInstancePerAggregate)]
    interface IExclusiveChoiceActionViewModelAggregateService
    {
        /// <summary>
        /// The messenger for issuing MVVM messages.
        /// </summary>
        IApplicationMessenger ApplicationMessenger { get; set; }
    }

    public interface IExclusiveChoiceActionViewModel : IActionViewModel, IViewModel
    {
        /// <summary>
        /// Being observable, this list lets the view update as task choices are added or removed.
        /// </summary>
        ObservableCollection<ViableTaskDto> Actions { get; }
        ICommand StartTask { get; }
        ICommand Refresh { get; }
    }
}
