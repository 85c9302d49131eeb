/*
 * Overview action contract that adds only a Next command to IOverviewActionViewModel.
 */
using System.Runtime.CompilerServices;
using System.Windows.Input;

using JetBrains.Annotations;

namespace Welvidex.Opentree.Desktop
{
	using ICommand = System.Windows.Input.ICommand;

	public interface IReviewDocumentOverviewActionViewModel : IOverviewActionViewModel
	{
		ICommand Next { get; }
	}
}
