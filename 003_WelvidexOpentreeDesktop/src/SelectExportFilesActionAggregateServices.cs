/*
 * Three aggregates for the export files action. The get and post units of work each receive the
 * core model, and the view model receives the messenger, the ViewMediator, factories for both
 * units of work, column definition loading and a column factory.
 */
using System;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;
using Welvidex.Opentree.Desktop.ExplorerControl;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// The two unit-of-work aggregates give no instance scope, unlike the view model aggregate.
    /// </summary>
    [IocAggregateService]
    internal interface ISelectExportFilesActionGetUowAggregateService
    {
        ICoreModel CoreModel { get; set; }
    }

    [IocAggregateService]
    internal interface ISelectExportFilesActionPostUowAggregateService
    {
        ICoreModel CoreModel { get; set; }
    }

    [IocAggregateService(InstanceScope = AggregateServiceInstanceScope.InstancePerViewModel)]
    internal interface ISelectExportFilesActionViewModelAggregateService
    {
        IApplicationMessenger ApplicationMessenger { get; set; }

        IViewMediator ViewMediator { get; set; }

        Func<SelectExportFilesActionGetUowInput, Owned<ISelectExportFilesActionGetUow>> SelectExportFilesActionGetUow { get; set; }

        Func<SelectExportFilesActionPostUowInput, Owned<ISelectExportFilesActionPostUow>> SelectExportFilesActionPostUow { get; set; }

        /// <summary>
        /// This factory is named GetAllColumnDefinitions and leaves off the Uow suffix the others
        /// use. It returns an Owned unit of work that the caller disposes.
        /// </summary>
        Func<GetAllColumnDefinitionsUowInput, Owned<IGetAllColumnDefinitionsUow>> GetAllColumnDefinitions { get; set; }

        /// <summary>
        /// The column factory is supplied as a service instance, not as a delegate that takes an
        /// input.
        /// </summary>
        IColumnFactory ColumnFactory { get; set; }
    }
}
