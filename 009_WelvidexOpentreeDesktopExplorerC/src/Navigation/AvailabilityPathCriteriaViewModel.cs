/*
 * Pairs a new PathCriteriaDto with a checkbox selector for one explorer view. Unlike its siblings,
 * it copies the checked and enabled flags from the input into that selector right after creating
 * it.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using System;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    /// <summary>
    /// nameof yields the plain string "PathCriteriaDto", so renaming that enum member changes this
    /// IocType key.
    /// </summary>
    [IocType(Key = nameof(CriteriaType.PathCriteriaDto))]
    internal class AvailabilityPathCriteriaViewModel : AbstractViewModel, IAvailabilityPathCriteriaViewModel
    {
        ////Private fields
        ////Services
        private readonly IAvailabilityPathCriteriaViewModelAggregateService _ioc;

        ////Data
        private readonly AvailableCriteriaViewModelInput _input;
        
        /// <summary>
        /// Represents specific criteria checkbox with his label
        /// </summary>
        public ICriteriaSelectorViewModel Selector { get; }

        /// <summary>
        /// Field initializers run before the constructor body, so this dto already exists when the
        /// selector is handed this instance.
        /// </summary>
        public CriteriaDto Criteria { get; } = new PathCriteriaDto();

        public AvailabilityPathCriteriaViewModel(IAvailabilityPathCriteriaViewModelAggregateService ioc,
                                           AvailableCriteriaViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            Selector = _ioc.CreateCritieriaSelectorViewModel(new CriteriaSelectorViewModelInput(this,
                                                                                                _input.ViewId,
                                                                                                _input.Connection,
                                                                                                _input.CancellationToken));
            // Writing the flags directly only raises property change; no add or remove message
            // goes out, because ToggleSearchCriteria is not called. IsDisabled is the inverse of
            // input.IsEnabled.
            Selector.IsChecked = input.IsChecked;
            Selector.IsDisabled = !input.IsEnabled;
        }
    }
}
