/*
 * Declares a test interactive action view model, holding the comment being typed, the list of
 * comments and a command to add one, and its aggregate service with the messenger and Owned
 * factories for get, post and patch units of work.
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

    public interface ITestInteractiveActionViewModel : IActionViewModel
    {
        string Comment { get; set; }

        ObservableCollection<string> Comments { get;  }

        ICommand AddComment { get; }
    }

    [IocAggregateService(AggregateServiceInstanceScope.PerDependency)]
    internal interface ITestInteractiveActionViewModelAggregateService
    {
        IApplicationMessenger ApplicationMessenger { get; set; }

        Func<GetTestInteractiveActionUowInput, Owned<IGetTestInteractiveActionUow>> GetTestInteractiveActionUow { get; set; }

        Func<PostTestInteractiveActionUowInput, Owned<IPostTestInteractiveActionUow>> PostTestInteractiveActionUow { get; set; }

        /// <summary>
        /// Alongside get and post it adds a patch unit of work, built from its own input type.
        /// </summary>
        Func<PatchTestInteractiveActionUowInput, Owned<IPatchTestInteractiveActionUow>> PatchTestInteractiveActionUow { get; set; }
    }
}
