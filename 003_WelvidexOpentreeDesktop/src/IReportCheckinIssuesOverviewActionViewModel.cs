/*
 * Overview action contract that shows checkin issues as an untyped observable collection of
 * objects and offers a Next command.
 */
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;

using JetBrains.Annotations;

namespace Welvidex.Opentree.Desktop
{
	using ICommand = System.Windows.Input.ICommand;

	public interface IReportCheckinIssuesOverviewActionViewModel : IOverviewActionViewModel
	{
		ObservableCollection<object> Issues { get; }

		ICommand Next { get; }
	}
}
