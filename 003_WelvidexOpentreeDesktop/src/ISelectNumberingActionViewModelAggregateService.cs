/*
 * Groups what a numbering selection view model consumes: the application messenger, a factory for
 * the numbering view model, and factories for the get and post units of work of the action.
 */
using System;
using System.Windows;
using Autofac.Extras.Bootstrap;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;
using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    [IocAggregateService(InstanceScope = AggregateServiceInstanceScope.PerDependency)]
    internal interface ISelectNumberingActionViewModelAggregateService
    {
        IApplicationMessenger ApplicationMessenger { get; set; }

        Func<NumberingViewModelInput, INumberingViewModel> CreateNumberingViewModel { get; set; }

        /// <summary>
        /// Both unit-of-work factories return Owned wrappers, so the caller governs when each unit
        /// is released.
        /// </summary>
        Func<GetSelectNumberingActionUowInput, Owned<IGetSelectNumberingActionUow>> GetSelectNumberingActionUow { get; set; }

        Func<PostSelectNumberingActionUowInput, Owned<IPostSelectNumberingActionUow>> PostSelectNumberingActionUow { get; set; }
    }
}
