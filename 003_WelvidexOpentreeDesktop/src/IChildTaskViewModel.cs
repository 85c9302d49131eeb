/*
 * Contract for a child task row: a name, a ChildType and a settable overview action view model.
 */
using System.Windows;

using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
	public interface IChildTaskViewModel : IViewModel
	{
		string Name { get; }

		ChildType TaskType { get; }

		IOverviewActionViewModel Action { get; set; }
	}
}
