/*
 * Builds the minor version criterion. Its DTO is MinorVersionCriteriaDto, and each new conjunction
 * receives one version container created from the conjunction and _input's view id, connection and
 * cancellation token.
 */
using System;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    [IocType(Key = "MinorVersionAvailableCriteriaViewModel")]
    class MinorVersionCriteriaViewModel : AbstractCriteriaViewModel, IMinorVersionCriteriaViewModel
    {
        #region Private Fields
        private readonly IMinorVersionCriteriaViewModelAggregateService _ioc;
        private readonly CriteriaViewModelInput _input;
        #endregion Private Fields
        #region Public Properties
        public override Type TypeDto => typeof(MinorVersionCriteriaDto);
        #endregion Public Properties
        #region Public Constructors
        public MinorVersionCriteriaViewModel(IMinorVersionCriteriaViewModelAggregateService ioc, CriteriaViewModelInput input) : base(ioc)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
            // The DTO type is the only thing separating this class from the major version
            // criterion, which creates the same kind of version container.
            Criteria = new MinorVersionCriteriaDto();
        }
        #endregion Public Constructors
        #region Protected Methods
        protected override void AddNewConjunction(IConjunctionViewModel conjunction)
        {
            if (conjunction == null) throw new ArgumentNullException(nameof(conjunction));
            // Exactly one container is added per call, and AddLogicElements is not called on the
            // conjunction.
            conjunction.CriteriaContainers.Add(
                _ioc.CreateVersionCriteriaContainerViewModel(
                    new VersionCriteriaContainerViewModelInput(conjunction, _input.ViewId, _input.Connection, _input.CancellationToken)
                )
            );
        }
        #endregion Protected Methods
    }
}
