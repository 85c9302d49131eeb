/*
 * Document history contract: an id and name, a list of version history view models, and the
 * selected history event.
 */
using System.Collections.Generic;
using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop
{
	public interface IDocumentHistoryViewModel
	{
		long DocumentId { get; set; }

		string DocumentName { get; set; }

		IList<IDocumentVersionHistoryViewModel> Versions { get; }

		IHistoryEventViewModel SelectedEvent { get; set; }
	}
}
