/*
 * Ribbon group contract with five document commands: check out, check in, force check in, open and
 * copy out.
 */
using System.Windows.Input;

namespace Welvidex.Opentree.Desktop
{
	using ICommand = System.Windows.Input.ICommand;

	public interface IDocumentRibbonGroupViewModel : IRibbonGroupViewModel
	{
		ICommand Checkout { get; }

		ICommand CheckIn { get; }

		ICommand ForceCheckIn { get; }

		ICommand Open { get; }

		ICommand CopyOut { get; }
	}
}
