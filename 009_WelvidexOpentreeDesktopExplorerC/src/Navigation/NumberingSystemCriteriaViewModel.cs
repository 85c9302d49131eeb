/*
 * Builds the numbering system criterion. Its DTO is NumberingSystemCriteriaDto, and each new
 * conjunction receives one numbering system container created by the aggregate service from the
 * conjunction and _input's view id, connection and cancellation token.
 */
using System;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    [IocType(Key = "NumberingSystemAvailableCriteriaViewModel")]
    class NumberingSystemCriteriaViewModel : AbstractCriteriaViewModel, INumberingSystemCriteriaViewModel
    {
        #region Private Fields
        private readonly INumberingSystemCriteriaViewModelAggregateService _ioc;
        private readonly CriteriaViewModelInput _input;
        #endregion Private Fields
        #region Public Properties
        public override Type TypeDto => typeof(NumberingSystemCriteriaDto);
        #endregion Public Properties
        #region Public Constructors
        public NumberingSystemCriteriaViewModel(INumberingSystemCriteriaViewModelAggregateService ioc, CriteriaViewModelInput input) : base(ioc)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
            // MonitorCriteriaItemChange is left unset here, unlike the availability, template and
            // type criteria.
            Criteria = new NumberingSystemCriteriaDto();
        }
        #endregion Public Constructors
        #region Protected Methods
        protected override void AddNewConjunction(IConjunctionViewModel conjunction)
        {
            if (conjunction == null) throw new ArgumentNullException(nameof(conjunction));
            // Exactly one container is added per call, and AddLogicElements is not called on the
            // conjunction.
            conjunction.CriteriaContainers.Add(
                _ioc.CreateNumberingSystemCriteriaContainerViewModel(
                    new NumberingSystemCriteriaContainerViewModelInput(conjunction, _input.ViewId, _input.Connection, _input.CancellationToken)
                )
            );
        }
        #endregion Protected Methods
    }
}
