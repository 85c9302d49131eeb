/*
 * Builds the source criterion. Each new conjunction gets one source container, built only from the
 * conjunction and the view id, and AddLogicElements then runs on that conjunction.
 */
using System;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    [IocType(Key = "SourceAvailableCriteriaViewModel")]
    class SourceCriteriaViewModel : AbstractCriteriaViewModel, ISourceCriteriaViewModel
    {
        #region Private Fields
        private readonly ISourceCriteriaViewModelAggregateService _ioc;
        /// <summary>
        /// Only ViewId is read from the input; unlike most sibling criteria, no connection or
        /// cancellation token reaches the source container.
        /// </summary>
        private readonly CriteriaViewModelInput _input;
        #endregion Private Fields
        #region Public Properties
        public override Type TypeDto => typeof(SourceCriteriaDto);
        #endregion Public Properties
        #region Public Constructors
        public SourceCriteriaViewModel(ISourceCriteriaViewModelAggregateService ioc, CriteriaViewModelInput input) : base(ioc)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
            Criteria = new SourceCriteriaDto();
        }
        #endregion Public Constructors
        #region Protected Methods
        protected override void AddNewConjunction(IConjunctionViewModel newConjunction)
        {
            if (newConjunction == null) throw new ArgumentNullException(nameof(newConjunction));
            newConjunction.CriteriaContainers.Add(
                _ioc.CreateSourceCriteriaContainerViewModel(
                    new SourceCriteriaContainerViewModelInput(newConjunction, _input.ViewId)
                )
            );
            // Runs after the container is added, so the conjunction already holds the source
            // container when AddLogicElements receives it.
            AddLogicElements(newConjunction);
        }
        #endregion Protected Methods
    }
}
