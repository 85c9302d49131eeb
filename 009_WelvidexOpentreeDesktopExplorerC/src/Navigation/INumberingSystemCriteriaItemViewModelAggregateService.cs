/*
 * Gathers what a numbering system criteria item view model needs: a factory, named
 * CreateNumberPickerViewModel, that builds a numbering system picker from its input, plus a
 * messenger. The aggregate is marked for per-dependency scope.
 */
namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using System;
    using Autofac.Extras.Bootstrap;
    using Welvidex.Opentree.Desktop.Core;

    #region Class(es)

    /// <summary>
    /// INumberingSystemCriteriaItemViewModelAggregateService
    /// </summary>
    [IocAggregateService(AggregateServiceInstanceScope.InstancePerDependency)]
    internal interface INumberingSystemCriteriaItemViewModelAggregateService
    {
        /// <summary>
        /// Gets or sets the CreateNumberPickerViewModel function.
        /// </summary>
        public Func<NumberingSystemPickerViewModelInput, INumberingSystemPickerViewModel> CreateNumberPickerViewModel { get; set; }

        /// <summary>
        /// Messenger reached through this aggregate, beside the picker factory, for application
        /// messages.
        /// </summary>
        IApplicationMessenger ApplicationMessenger { get; set; }
    }
    #endregion
}
