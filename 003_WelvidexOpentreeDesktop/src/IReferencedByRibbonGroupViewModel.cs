/*
 * Ribbon group contract that lists DocumentReferenceDto items in an ObservableCollection, so bound
 * views see additions and removals. It also has a settable SelectedReference and Detach and
 * LocateDocument commands.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;

using Welvidex.Opentree.Application;

using JetBrains.Annotations;

namespace Welvidex.Opentree.Desktop
{
	using ICommand = System.Windows.Input.ICommand;

	public interface IReferencedByRibbonGroupViewModel : IRibbonGroupViewModel
	{
		ObservableCollection<DocumentReferenceDto> ReferencedBy { get; }

		DocumentReferenceDto SelectedReference { get; set; }

		ICommand Detach { get; }

		ICommand LocateDocument { get; }
	}
}
