/*
 * Ribbon group contract with a single command for closing the search tab.
 */
using System.Windows.Input;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
	using ICommand = System.Windows.Input.ICommand;

	public interface ICloseSearchRibbonGroupViewModel : IRibbonGroupViewModel
	{ 
		ICommand CloseSearchTab { get; }
	}
}
