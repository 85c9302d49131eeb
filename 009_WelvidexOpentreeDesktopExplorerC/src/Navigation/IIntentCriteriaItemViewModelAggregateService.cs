/*
 * Gathers what an intent criteria item view model needs: a factory that builds an intent picker
 * from an IntentPickerViewModelInput, plus a messenger. The aggregate is marked for per-dependency
 * scope.
 */
namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using System;
    using Autofac.Extras.Bootstrap;
    using Welvidex.Opentree.Desktop.Core;

    #region Class(es)

    /// <summary>
    /// IIntentCriteriaItemViewModelAggregateService
    /// </summary>
    [IocAggregateService(AggregateServiceInstanceScope.InstancePerDependency)]
    internal interface IIntentCriteriaItemViewModelAggregateService
    {
        /// <summary>
        /// Gets or sets the CreateIntentPickerViewModel function.
        /// </summary>
        public Func<IntentPickerViewModelInput, IIntentPickerViewModel> CreateIntentPickerViewModel { get; set; }

        /// <summary>
        /// Messenger reached through this aggregate, beside the intent picker factory, for
        /// application messages.
        /// </summary>
        IApplicationMessenger ApplicationMessenger { get; set; }
    }
    #endregion
}
