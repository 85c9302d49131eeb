/*
 * Declares the import intent selection action view model, which lists import intents, tracks a
 * selected tree node and offers a refresh command, together with the aggregate service that gives
 * it the messenger and Owned factories for its get and post units of work.
 */
namespace Welvidex.Opentree.Desktop
{
    using System;
    using System.Collections.ObjectModel;
    using System.Windows.Input;
    using Autofac.Extras.Bootstrap;
    using Welvidex.Opentree.Application;
    using Welvidex.Opentree.Desktop.Core;
    using Welvidex.Opentree.Desktop.Common;

    public interface ISelectImportIntentsActionViewModel : IActionViewModel
    {
        ObservableCollection<IImportIntentViewModel> Intents { get; }

        ITreeNodeViewModel SelectedItem { get; set; }

        ICommand Refresh { get; }
    }

    [IocAggregateService(InstanceScope = AggregateServiceInstanceScope.PerDependency)]
    internal interface ISelectImportIntentsActionViewModelAggregateService
    {
        IApplicationMessenger ApplicationMessenger { get; set; }

        Func<GetSelectImportIntentsUowInput, Owned<IGetSelectImportIntentsUow>> GetSelectImportIntentsUow { get; set; }

        Func<PostSelectImportIntentsUowInput, Owned<IPostSelectImportIntentsUow>> PostSelectImportIntentsUow { get; set; }
    }
}
