using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
	/// <summary>
	/// Represents ribbon group header view.
	/// </summary>
	internal class DocumentRibbonGroupHeaderViewModel : AbstractViewModel, IRibbonGroupHeaderViewModel
	{
	}
}
