/*
 * Version history node: a version name, a list of date-group history event view models, and a
 * settable expansion flag.
 */
using System.Collections.Generic;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
	public interface IDocumentVersionHistoryViewModel : IViewModel
	{
		string VersionName { get; }

		List<IHistoryEventDateGroupViewModel> HistoryEvents { get; }

		bool IsExpanded { get; set; }
	}
}
