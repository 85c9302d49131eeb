/*
 * Criteria view model for text searches: each new conjunction gets one text criteria container
 * built from the input's view id, connection and cancellation token.
 */
using Welvidex.Opentree.Desktop.ExplorerControl.Navigation;
using System;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
	abstract class AbstractTextCriteriaViewModel : AbstractCriteriaViewModel
	{
		private readonly ITextCriteriaViewModelAggregateService _ioc;
		private readonly CriteriaViewModelInput _input;

		public AbstractTextCriteriaViewModel(ITextCriteriaViewModelAggregateService ioc, CriteriaViewModelInput input) :
			base(ioc)
		{
			_ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
			_input = input ?? throw new ArgumentNullException(nameof(input));

			// With monitoring on, each criteria item's Value change calls ValueChanged here and,
			// after its first value, reveals its container.
			MonitorCriteriaItemChange = true;
		}

		protected override void AddNewConjunction(IConjunctionViewModel newConjunction)
		{
			if (newConjunction == null)
			{
				throw new ArgumentNullException(nameof(newConjunction));
			}

			newConjunction.CriteriaContainers.Add(_ioc.CreateTextCriteriaContainerViewModel(new TextCriteriaContainerViewModelInput(newConjunction, _input.ViewId, _input.Connection, _input.CancellationToken)));
			AddLogicElements(newConjunction);
		}
	}
}
