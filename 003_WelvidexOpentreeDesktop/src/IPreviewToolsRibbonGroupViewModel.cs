/*
 * Ribbon group contract for preview tools, with four read-only commands for stepping and screen
 * size and two get-only flags about the preview pane.
 */
using System.Windows.Input;

using JetBrains.Annotations;

namespace Welvidex.Opentree.Desktop
{
	using ICommand = System.Windows.Input.ICommand;

	public interface IPreviewToolsRibbonGroupViewModel : IRibbonGroupViewModel
	{
		ICommand PreviousCommand { get; }

		ICommand NextCommand { get; }

		ICommand MaximizeScreenCommand { get; }

		ICommand MinimizeScreenCommand { get; }

		bool PreviewPaneToggled { get; }

		bool CanPreviewPaneBeToggled { get; }
	}
}
