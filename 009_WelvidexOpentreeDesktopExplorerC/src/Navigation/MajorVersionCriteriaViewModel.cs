/*
 * Builds the major version criterion. Its DTO is MajorVersionCriteriaDto, and each new conjunction
 * receives one version container created from the conjunction and _input's view id, connection and
 * cancellation token.
 */
using System;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    [IocType(Key = "MajorVersionAvailableCriteriaViewModel")]
    class MajorVersionCriteriaViewModel : AbstractCriteriaViewModel, IMajorVersionCriteriaViewModel
    {
        #region Private Fields
        private readonly IMajorVersionCriteriaViewModelAggregateService _ioc;
        private readonly CriteriaViewModelInput _input;
        #endregion Private Fields
        #region Public Properties
        public override Type TypeDto => typeof(MajorVersionCriteriaDto);
        #endregion Public Properties
        #region Public Constructors
        public MajorVersionCriteriaViewModel(IMajorVersionCriteriaViewModelAggregateService ioc, CriteriaViewModelInput input) : base(ioc)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
            // The DTO type is the only thing separating this class from the minor version
            // criterion, which creates the same kind of version container.
            Criteria = new MajorVersionCriteriaDto();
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
