/*
 * Declares the stages settings content, a settings container with add and delete commands, and its
 * aggregate service supplying the messenger and Owned factories for units of work that create,
 * delete, list, fetch and rename stages.
 */
using System;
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

    public interface IStagesSettingsContentViewModel : ISettingsContainerViewModel
    {
        ICommand AddCommand { get; }

        ICommand DeleteCommand { get; }
    }

    [IocAggregateService(AggregateServiceInstanceScope.PerDependency)]
    internal interface IStagesSettingsContentViewModelAggregateService
    {
        IApplicationMessenger ApplicationMessenger { get; set; }

        /// <summary>
        /// Each factory call yields a new Owned unit, so every stage operation runs in its own unit
        /// whose lifetime the caller controls.
        /// </summary>
        Func<CreateStageUowInput, Owned<ICreateStageUow>> CreateStageUow { get; set; }

        Func<DeleteStageUowInput, Owned<IDeleteStageUow>> DeleteStageUow { get; set; }

        Func<GetStagesUowInput, Owned<IGetStagesUow>> GetStagesUow { get; set; }

        Func<GetStageUowInput, Owned<IGetStageUow>> GetStageUow { get; set; }

        Func<RenameStageUowInput, Owned<IRenameStageUow>> RenameStageUow { get; set; }
    }
}
