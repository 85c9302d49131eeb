/*
 * Declares the start check-in overview action, which exposes a Next command, and its aggregate
 * service with the messenger and an Owned factory for the post unit of work of the start check-in
 * action.
 */
using System;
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

    public interface IStartCheckinOverviewActionViewModel : IOverviewActionViewModel
    {
        ICommand Next { get; }
    }

    [IocAggregateService(AggregateServiceInstanceScope.PerDependency)]
    internal interface IStartCheckinOverviewActionViewModelAggregateService
    {
        IApplicationMessenger ApplicationMessenger { get; set; }

        Func<PostStartCheckinActionUowInput, Owned<IPostStartCheckinActionUow>> PostStartCheckinActionUow { get; set; }
    }
}
