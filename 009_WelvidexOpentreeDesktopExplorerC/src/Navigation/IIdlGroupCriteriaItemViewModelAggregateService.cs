/*
 * Gathers what an idl group criteria item view model needs: a messenger and a factory that turns
 * an IdlGroupPickerViewModelInput into a picker view model. The aggregate is marked for
 * per-dependency scope.
 */
namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using System;
    using Autofac.Extras.Bootstrap;
    using Welvidex.Opentree.Desktop.Core;

    #region Class(es)

    /// <summary>
    /// IIdlGroupCriteriaItemViewModelAggregateService
    /// </summary>
    [IocAggregateService(AggregateServiceInstanceScope.InstancePerDependency)]
    internal interface IIdlGroupCriteriaItemViewModelAggregateService
    {
        /// <summary>
        /// Messenger reached through this aggregate, beside the picker factory, for sending or
        /// receiving application messages.
        /// </summary>
        IApplicationMessenger ApplicationMessenger { get; set; }
        /// <summary>
        /// Gets or sets the CreateIdlGroupPickerViewModel function.
        /// </summary>
        Func<IdlGroupPickerViewModelInput, IIdlGroupPickerViewModel> CreateIdlGroupPickerViewModel { get; set; }
    }
    #endregion
}
