/*
 * Ribbon group contract exposing three WPF commands: copy links, copy and paste.
 */
using System.Windows.Input;

namespace Welvidex.Opentree.Desktop
{
	using ICommand = System.Windows.Input.ICommand;

	public interface IClipboardRibbonGroupViewModel : IRibbonGroupViewModel
   {
      ICommand CopyLinksCommand { get; }

      ICommand CopyCommand { get; }

      ICommand PasteCommand { get; }
	}
}
