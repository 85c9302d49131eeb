/*
 * Aggregate service whose one factory builds a version history view model from its input record.
 */
using System;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
	[IocAggregateService]
	internal interface IDocumentHistoryViewModelAggregateService
	{
		Func<DocumentVersionHistoryViewModelInput, IDocumentVersionHistoryViewModel> CreateDocumentVersionHistoryViewModel { get; set; }
	}
}
