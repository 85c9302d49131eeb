/*
 * Criteria view model for user-based lists: each new conjunction gets a user criteria container
 * and a hidden date-time criteria container, both tied to the input's view id. The list type
 * passed to the user container depends on the runtime class name.
 */
using System;
using Welvidex.Opentree.Desktop.ExplorerControl.Navigation;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
	abstract class AbstractUserCriteriaViewModel : AbstractCriteriaViewModel
	{
		private readonly IUserCriteriaViewModelAggregateService _ioc;
		private readonly CriteriaViewModelInput _input;

		public AbstractUserCriteriaViewModel(IUserCriteriaViewModelAggregateService ioc, CriteriaViewModelInput input) :
			base(ioc)
		{
			_ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
			_input = input ?? throw new ArgumentNullException(nameof(input));

			MonitorCriteriaItemChange = true;
		}

		protected override void AddNewConjunction(IConjunctionViewModel conjunction)
		{
			UserListType userListType = UserListType.Created;
			// An unmatched name leaves the default Created, and LastEditedCriteriaViewModel yields
			// LastEdited.
			switch (GetType().Name)
			{
				case nameof(ILastEditedCriteriaViewModel):
				case nameof(LastEditedCriteriaViewModel):
					userListType = UserListType.LastEdited;
					break;
				case nameof(IAvailableCriteriaViewModel):
					userListType = UserListType.Availability;
					break;
				case nameof(ICreatedCriteriaViewModel):
					userListType = UserListType.Created;
					break;
			}
			conjunction.CriteriaContainers.Add(
				_ioc.CreateUserCriteriaContainerViewModel(
					new UserCriteriaContainerViewModelInput(
						userListType,
						conjunction,
						_input.ViewId,
						_input.Connection,
						_input.CancellationToken)));
			var dateCriteriaContainer = _ioc.CreateDateTimeCriteriaContainerViewModel(new DateTimeCriteriaContainerViewModelInput(conjunction, _input.ViewId));
			// Starts hidden and becomes visible when its mode changes later or, since monitoring
			// is on, when its item value changes after the first one.
			dateCriteriaContainer.VisibleByDefault = false;
			conjunction.CriteriaContainers.Add(dateCriteriaContainer);
			AddLogicElements(conjunction);
		}
	}
}
