/*
 * Criteria view model for version searches: each new conjunction gets one version criteria
 * container built from the view id, connection and token of this model's input, followed by the
 * base's logic elements.
 */
using System;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation.SearchCriteria.DocumentSearch.Framework
{
    class AbstractVersionCriteriaViewModel : AbstractCriteriaViewModel
    {
        //Fields
        
        private readonly IAbstractVersionCriteriaViewModelAggregateService _ioc;
        private readonly CriteriaViewModelInput _input;

        //Constructors

        public AbstractVersionCriteriaViewModel(IAbstractVersionCriteriaViewModelAggregateService ioc, CriteriaViewModelInput input) : base(ioc)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
            // Set after the base constructor has run, so each instance has it true once
            // construction finishes.
            MonitorCriteriaItemChange = true;
        }

        //Properties

        public override Type TypeDto
        {
            get;
        }

        //Methods
       
        protected override void AddNewConjunction(IConjunctionViewModel newConjunction)
        {
            newConjunction.CriteriaContainers.Add(_ioc.CreateVersionCriteriaContainerViewModel(new VersionCriteriaContainerViewModelInput(newConjunction, _input.ViewId, _input.Connection, _input.CancellationToken)));
            AddLogicElements(newConjunction);
        }
    }
}
