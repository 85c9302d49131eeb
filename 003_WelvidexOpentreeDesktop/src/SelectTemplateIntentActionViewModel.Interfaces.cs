/*
 * Declares the template intent selection action view model, listing template intents with a
 * selected tree node and a refresh command, and its aggregate service holding the messenger plus
 * Owned factories for the get-intents and post-intent units of work.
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

    public interface ISelectTemplateIntentActionViewModel : IActionViewModel
    {
        ObservableCollection<ITemplateIntentViewModel> Intents { get; }

        ITreeNodeViewModel SelectedItem { get; set; }

        ICommand Refresh { get; }
    }

    [IocAggregateService(InstanceScope = AggregateServiceInstanceScope.PerDependency)]
    internal interface ISelectTemplateIntentActionViewModelAggregateService
    {
        IApplicationMessenger ApplicationMessenger { get; set; }

        Func<GetSelectTemplateIntentsUowInput, Owned<IGetSelectTemplateIntentsUow>> GetSelectTemplateIntentsUow { get; set; }

        Func<PostSelectTemplateIntentUowInput, Owned<IPostSelectTemplateIntentUow>> PostSelectTemplateIntentUow { get; set; }
    }
}
