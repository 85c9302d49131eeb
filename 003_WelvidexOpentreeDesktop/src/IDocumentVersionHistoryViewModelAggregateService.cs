/*
 * Aggregate service with one factory that creates history event date group view models from their
 * input.
 */
using System;
namespace Welvidex.Opentree.Desktop
{
	[Autofac.Extras.Bootstrap.IocAggregateService]
	internal interface IDocumentVersionHistoryViewModelAggregateService
	{
		Func<HistoryEventDateGroupViewModelInput, IHistoryEventDateGroupViewModel> CreateHistoryEventDateGroupViewModel { get; set; }
	}
}
