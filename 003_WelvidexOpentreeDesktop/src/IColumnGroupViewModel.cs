/*
 * Column group tree node with children, adding an int Selected and a view model for its name.
 */
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
	public interface IColumnGroupViewModel : ITreeNodeWithChildrenViewModel
	{
		int Selected { get; }
		IViewModel NameViewModel{ get; }
	}
}
