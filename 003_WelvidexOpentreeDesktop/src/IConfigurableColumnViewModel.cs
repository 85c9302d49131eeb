/*
 * Tree node wrapping one grid column view model, with a settable visible position.
 */
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.ExplorerControl.GridView;

namespace Welvidex.Opentree.Desktop
{
	public interface IConfigurableColumnViewModel : ITreeNodeViewModel
	{
		IGridColumnViewModel Column { get; }

		int VisiblePosition { get; set; }
	}
}
