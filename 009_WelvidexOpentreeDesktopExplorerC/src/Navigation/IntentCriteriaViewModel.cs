/*
 * Builds the intent criterion. Its DTO is IntentCriteriaDto, and each new conjunction receives one
 * intent container created by the aggregate service from the conjunction plus the view id,
 * connection and cancellation token held in _input.
 */
using System;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    [IocType(Key = "IntentAvailableCriteriaViewModel")]
    class IntentCriteriaViewModel : AbstractCriteriaViewModel, IIntentCriteriaViewModel
    {
        #region Private Fields
        private readonly IIntentCriteriaViewModelAggregateService _ioc;
        /// <summary>
        /// Kept for AddNewConjunction, which reads the view id, connection and cancellation token
        /// from it each time a conjunction is added.
        /// </summary>
        private readonly CriteriaViewModelInput _input;
        #endregion Private Fields
        #region Public Properties
        public override Type TypeDto => typeof(IntentCriteriaDto);
        #endregion Public Properties
        #region Public Constructors
        public IntentCriteriaViewModel(IIntentCriteriaViewModelAggregateService ioc, CriteriaViewModelInput input) : base(ioc)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
            Criteria = new IntentCriteriaDto();
        }
        #endregion Public Constructors
        #region Protected Methods
        protected override void AddNewConjunction(IConjunctionViewModel conjunction)
        {
            if (conjunction == null) throw new ArgumentNullException(nameof(conjunction));
            // Only this one container is added; AddLogicElements is not called for intent
            // conjunctions.
            conjunction.CriteriaContainers.Add(
                _ioc.CreateIntentCriteriaContainerViewModel(
                    new IntentCriteriaContainerViewModelInput(conjunction, _input.ViewId, _input.Connection, _input.CancellationToken)
                )
            );
        }
        #endregion Protected Methods
    }
}
