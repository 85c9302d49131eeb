/*
 * Criteria view model for version dates: each new conjunction gets one date-time criteria
 * container tied to the input's view id, and item value changes are monitored.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using System;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
	[IocType(Key = "VersionDateAvailableCriteriaViewModel")]
	class VersionDateCriteriaViewModel : AbstractCriteriaViewModel, IVersionDateCriteriaViewModel
	{
		private readonly IVersionDateCriteriaViewModelAggregateService _ioc;
		private readonly CriteriaViewModelInput _input;

		public override Type TypeDto
		{
			get
			{
				return typeof(VersionDateCriteriaDto);
			}
		}

		public VersionDateCriteriaViewModel(IVersionDateCriteriaViewModelAggregateService ioc, CriteriaViewModelInput input) :
			base(ioc)
		{
			_ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
			_input = input ?? throw new ArgumentNullException(nameof(input));

			MonitorCriteriaItemChange = true;

			// GetCriteriaDto writes the conjunctions into this instance, so it must exist before
			// that call; it also makes the result a VersionDateCriteriaDto, matching TypeDto.
			Criteria = new VersionDateCriteriaDto();
		}

		protected override void AddNewConjunction(IConjunctionViewModel newConjunction)
		{
			if (newConjunction == null)
			{
				throw new ArgumentNullException(nameof(newConjunction));
			}

			newConjunction.CriteriaContainers.Add(_ioc.CreateDateTimeCriteriaContainerViewModel(new DateTimeCriteriaContainerViewModelInput(newConjunction, _input.ViewId)));
			AddLogicElements(newConjunction);
		}
	}
}
