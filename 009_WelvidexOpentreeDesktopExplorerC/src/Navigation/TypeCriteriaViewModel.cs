/*
 * Builds the file type criterion, whose DTO is FileTypeCriteriaDto. Each new conjunction gets one
 * type container, created by the aggregate service from the conjunction and _input's view id,
 * connection and cancellation token, and AddLogicElements then runs on that conjunction.
 */
using System;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    [IocType(Key = "TypeAvailableCriteriaViewModel")]
    class TypeCriteriaViewModel : AbstractCriteriaViewModel, ITypeCriteriaViewModel
    {
        #region Private Fields
        private readonly ITypeCriteriaViewModelAggregateService _ioc;
        private readonly CriteriaViewModelInput _input;
        #endregion Private Fields
        #region Public Properties
        public override Type TypeDto => typeof(FileTypeCriteriaDto);
        #endregion Public Properties
        #region Public Constructors
        public TypeCriteriaViewModel(ITypeCriteriaViewModelAggregateService ioc, CriteriaViewModelInput input) : base(ioc)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
            // Item-change monitoring is switched on before the DTO is assigned, as in the
            // availability and template criteria.
            MonitorCriteriaItemChange = true;
            Criteria = new FileTypeCriteriaDto();
        }
        #endregion Public Constructors
        #region Protected Methods
        protected override void AddNewConjunction(IConjunctionViewModel conjunction)
        {
            if (conjunction == null) throw new ArgumentNullException(nameof(conjunction));
            conjunction.CriteriaContainers.Add(
                _ioc.CreateTypeCriteriaContainerViewModel(
                    new TypeCriteriaContainerViewModelInput(conjunction, _input.ViewId, _input.Connection, _input.CancellationToken)
                )
            );
            // Runs after the container is added, so the conjunction already holds the type
            // container when AddLogicElements receives it.
            AddLogicElements(conjunction);
        }
        #endregion Protected Methods
    }
}
