/*
 * Builds a criterion whose DTO is IDLGroupCriteriaDto and gives each new conjunction one
 * container. That container comes from the aggregate service's
 * CreateIntentCriteriaContainerViewModel, fed with an IdlGroupCriteriaContainerViewModelInput
 * built from the conjunction and _input's view id, connection and cancellation token.
 */
using System;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    [IocType(Key = "IdlGroupAvailableCriteriaViewModel")]
    class IdlGroupCriteriaViewModel : AbstractCriteriaViewModel, IIdlGroupCriteriaViewModel
    {
        #region Private Fields
        private readonly IIdlGroupCriteriaViewModelAggregateService _ioc;
        private readonly CriteriaViewModelInput _input;
        #endregion Private Fields
        #region Public Properties
        public override Type TypeDto => typeof(IDLGroupCriteriaDto);
        #endregion Public Properties
        #region Public Constructors
        public IdlGroupCriteriaViewModel(IIdlGroupCriteriaViewModelAggregateService ioc, CriteriaViewModelInput input) : base(ioc)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
            // This constructor leaves MonitorCriteriaItemChange unset, unlike the availability,
            // template and type criteria.
            Criteria = new IDLGroupCriteriaDto();
        }
        #endregion Public Constructors
        #region Protected Methods
        protected override void AddNewConjunction(IConjunctionViewModel conjunction)
        {
            if (conjunction == null) throw new ArgumentNullException(nameof(conjunction));
            // Only this one container is added, and AddLogicElements is not called on the
            // conjunction here.
            conjunction.CriteriaContainers.Add(
                _ioc.CreateIntentCriteriaContainerViewModel(
                    new IdlGroupCriteriaContainerViewModelInput(conjunction, _input.ViewId, _input.Connection, _input.CancellationToken)
                )
            );
        }
        #endregion Protected Methods
    }
}
