/*
 * Ribbon group contract for managing column configurations. It holds column groups, a properties
 * view model and the list of available configurations with the current one. It also tracks open,
 * unsaved-change, renaming and available-values flags, and exposes commands to show, save, delete,
 * rename and configure columns, plus handlers for selection, the Enter key and lost focus.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;

using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
	using ICommand = System.Windows.Input.ICommand;

	public interface ICurrentViewRibbonGroupViewModel : IRibbonGroupViewModel
	{
		ObservableCollection<IColumnGroupViewModel> Columns { get; }

		IColumnConfigurationPropertiesViewModel Properties { get; set; }

		bool IsOpen { get; set; }

		bool UnsavedChanges { get; set; }

		bool Renaming { get; set; }

		string Name { get; set; }

		ObservableCollection<ColumnConfigurationSummaryDto> AvailableColumnConfigurations { get; }

		/// <summary>
		/// Current has no setter, so callers cannot replace it through this interface.
		/// </summary>
		ColumnConfigurationSummaryDto Current { get; }

		bool IsAvailableValuesOpen { get; set; }

		bool HasAvailableValues { get; set; }

		ICommand ShowColumnConfigurationCommand { get; }

		ICommand SaveColumnConfigurationCommand { get; }

		ICommand DeleteColumnConfigurationCommand { get; }

		ICommand RenameColumnConfigurationCommand { get; }

		ICommand SelectedValueChanged { get; }

		ICommand EnterKeyCommand { get; }

		ICommand LostFocusCommand { get; }

		ICommand ConfigureColumn { get; }

		ICommand ShowPropertiesColumnListCommand { get; }
	}
}
