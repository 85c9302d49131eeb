/*
 * Gathers what a keyword criteria item view model needs: a factory that builds a keyword value
 * picker from a KeywordValuePickerViewModelInput, plus a messenger. The aggregate is marked for
 * per-dependency scope.
 */
namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using System;
    using Autofac.Extras.Bootstrap;
    using Welvidex.Opentree.Desktop.Core;

    #region Class(es)

    /// <summary>
    /// IKeywordCriteriaItemViewModelAggregateService
    /// </summary>
    [IocAggregateService(AggregateServiceInstanceScope.InstancePerDependency)]
    internal interface IKeywordCriteriaItemViewModelAggregateService
    {
        /// <summary>
        /// Gets or sets the CreateKeywordValuePickerViewModel function.
        /// </summary>
        public Func<KeywordValuePickerViewModelInput, IKeywordValuePickerViewModel> CreateKeywordValuePickerViewModel { get; set; }

        /// <summary>
        /// Messenger reached through this aggregate, beside the keyword value picker factory, for
        /// application messages.
        /// </summary>
        IApplicationMessenger ApplicationMessenger { get; set; }
    }
    #endregion
}
