/*
 * Builds the view model for an OR criteria container: the base receives the conjunction and view
 * id, and the container starts hidden and does not allow mode changes. Its single criteria item
 * comes from the aggregate service, which receives this container as owner.
 */
namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using Autofac.Extras.Bootstrap;

    [IocType]
    internal class OrCriteriaContainerViewModel : AbstractCriteriaContainerViewModel, IOrCriteriaContainerViewModel
    {
        private readonly IOrCriteriaContainerViewModelAggregateService _ioc;
        private readonly OrCriteriaContainerViewModelInput _input;

        public OrCriteriaContainerViewModel(IOrCriteriaContainerViewModelAggregateService ioc, OrCriteriaContainerViewModelInput input)
            : base(ioc, input?.Conjunction, input.ViewId)
        {
            this._ioc = ioc ?? throw new System.ArgumentNullException(nameof(ioc));
            this._input = input ?? throw new System.ArgumentNullException(nameof(input));

            this.VisibleByDefault = false;
            this.AllowModeChange = false;
            this.CriteriaItem = this._ioc.CreateOrCriteriaItemViewModel(this);
        }
    }
}
