/*
 * Action view model contract for choosing a reference checkout policy. It exposes the current
 * ReferenceRelationshipType, five read-only counts and an UpdatePolicy command.
 */
using System.Runtime.CompilerServices;
using System.Windows.Input;

using Welvidex.Opentree.Application.Common;

using JetBrains.Annotations;

namespace Welvidex.Opentree.Desktop
{
	using ICommand = System.Windows.Input.ICommand;

	public interface IPromptForReferencePolicyActionViewModel : IActionViewModel
	{
		ReferenceRelationshipType ReferenceCheckoutPolicy { get; }

		int BoundCount { get; }

		int DirectCount { get; }

		int NestedCount { get; }

		int NonBoundReferenceCount { get; }

		int SelectedCount { get; }

		ICommand UpdatePolicy { get; }
	}
}
