/*
 * Builds the template criterion. Each new conjunction gets one template container, created by the
 * aggregate service from the conjunction and _input's view id, connection and cancellation token,
 * and AddLogicElements then runs on that conjunction.
 */
using System;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    [IocType(Key = "TemplateAvailableCriteriaViewModel")]
    class TemplateCriteriaViewModel : AbstractCriteriaViewModel, ITemplateCriteriaViewModel
    {
        #region Private Fields
        private readonly ITemplateCriteriaViewModelAggregateService _ioc;
        private readonly CriteriaViewModelInput _input;
        #endregion Private Fields
        #region Public Properties
        public override Type TypeDto => typeof(TemplateCriteriaDto);
        #endregion Public Properties
        #region Public Constructors
        public TemplateCriteriaViewModel(ITemplateCriteriaViewModelAggregateService ioc, CriteriaViewModelInput input) : base(ioc)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
            // Item-change monitoring is switched on before the DTO is assigned, in the same order
            // as the availability and type criteria.
            MonitorCriteriaItemChange = true;
            Criteria = new TemplateCriteriaDto();
        }
        #endregion Public Constructors
        #region Protected Methods
        protected override void AddNewConjunction(IConjunctionViewModel newConjunction)
        {
            if (newConjunction == null) throw new ArgumentNullException(nameof(newConjunction));
            newConjunction.CriteriaContainers.Add(
                _ioc.CreateTemplateCriteriaContainerViewModel(
                    new TemplateCriteriaContainerViewModelInput(newConjunction, _input.ViewId, _input.Connection, _input.CancellationToken)
                )
            );
            // Runs after the container is added, so the conjunction already holds the template
            // container when AddLogicElements receives it.
            AddLogicElements(newConjunction);
        }
        #endregion Protected Methods
    }
}
