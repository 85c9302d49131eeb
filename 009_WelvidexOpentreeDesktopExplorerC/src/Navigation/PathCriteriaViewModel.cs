/*
 * Builds a path criterion that remembers the path container it last created and can hand back the
 * criteria DTO with the folder mode forced to In. AddNewConjunction creates the container through
 * the aggregate service, publishes it through PathCriteriaContainer with a change notification,
 * then adds it to the conjunction. Reset later works on the DTO produced by GetCriteriaDto, not on
 * these view models.
 */
using System;
using System.Linq;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    [IocType(Key = "AvailabilityPathCriteriaViewModel")]
    class PathCriteriaViewModel : AbstractCriteriaViewModel, IPathCriteriaViewModel
    {
        #region Private Fields
        private readonly IPathCriteriaViewModelAggregateService _ioc;
        private readonly CriteriaViewModelInput _input;
        /// <summary>
        /// Replaced on every AddNewConjunction call, so with several conjunctions it refers only to
        /// the most recently created container.
        /// </summary>
        private IPathCriteriaContainerViewModel _pathCriteriaContainer;
        #endregion Private Fields
        #region Public Properties
        public IPathCriteriaContainerViewModel PathCriteriaContainer
        {
            get => _pathCriteriaContainer;
            private set
            {
                _pathCriteriaContainer = value;
                OnPropertyChanged();
            }
        }
        public override Type TypeDto => typeof(PathCriteriaDto);
        #endregion Public Properties
        #region Public Constructors
        public PathCriteriaViewModel(IPathCriteriaViewModelAggregateService ioc, CriteriaViewModelInput input) : base(ioc)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
            Criteria = new PathCriteriaDto();
        }
        #endregion Public Constructors
        #region Protected Methods
        protected override void AddNewConjunction(IConjunctionViewModel conjunction)
        {
            if (conjunction == null) throw new ArgumentNullException(nameof(conjunction));
            PathCriteriaContainer = _ioc.CreatePathCriteriaContainerViewModel(
                new PathCriteriaContainerViewModelInput(conjunction, _input.ViewId, _input.Connection, _input.CancellationToken)
            );
            // Added after the property is set, so listeners to the change notification see the
            // container before the conjunction holds it. AddLogicElements is not called here.
            conjunction.CriteriaContainers.Add(PathCriteriaContainer);
        }
        #endregion Protected Methods
        /// <summary>
        /// Returns the current criteria with the folder path container's CurrentMode set to
        /// FolderMode.In. The change is made on the DTO returned by GetCriteriaDto, not on the view
        /// model.
        /// </summary>
        public CriteriaDto Reset()
        {
            CriteriaDto currentCriteria = GetCriteriaDto();
            // At least one conjunction of the DTO must hold a PathCriteriaContainerDto. Only the
            // first such conjunction, and its first path container, is changed.
            ConjunctionDto conjunction = currentCriteria.Conjunctions.FirstOrDefault(c => c.CriteriaContainers.Any(e => e is PathCriteriaContainerDto));
            PathCriteriaContainerDto foldPath = conjunction.CriteriaContainers.OfType<PathCriteriaContainerDto>().First();
            foldPath.CurrentMode = FolderMode.In;
            return currentCriteria;
        }
    }
}
