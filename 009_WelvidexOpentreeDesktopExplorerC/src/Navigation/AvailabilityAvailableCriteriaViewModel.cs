/*
 * A view model for one availability search criterion, registered in the container under the name
 * of AvailabilityCriteriaDto. It holds a new AvailabilityCriteriaDto and builds its criteria
 * selector when it is constructed.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
	[IocType(Key = nameof(AvailabilityCriteriaDto))]
	internal class AvailabilityAvailableCriteriaViewModel : AbstractViewModel, IAvailabilityAvailableCriteriaViewModel
	{
		private readonly IAvailabilityAvailableCriteriaViewModelAggregateService _ioc;
		private readonly AvailableCriteriaViewModelInput _input;

		public ICriteriaSelectorViewModel Selector { get; }
		public CriteriaDto Criteria { get; } = new AvailabilityCriteriaDto();

		public AvailabilityAvailableCriteriaViewModel(IAvailabilityAvailableCriteriaViewModelAggregateService ioc, AvailableCriteriaViewModelInput input)
		{
			this._ioc = ioc ?? throw new System.ArgumentNullException(nameof(ioc));
			this._input = input ?? throw new System.ArgumentNullException(nameof(input));

			// The selector is handed this view model together with the input's view id, connection
			// and cancellation token, so it is created already tied to this criterion.
			this.Selector = this._ioc.CreateCritieriaSelectorViewModel(new CriteriaSelectorViewModelInput(this, this._input.ViewId, this._input.Connection, this._input.CancellationToken));
		}
	}
}
