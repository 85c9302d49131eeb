/*
 * Declares the workflows settings content view model, a settings container that also exposes an
 * add command.
 */
using System.Windows.Input;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
	using ICommand = System.Windows.Input.ICommand;

	public interface IWorkflowsSettingsContentViewModel : ISettingsContainerViewModel
	{
		ICommand AddCommand { get; }
	}
}
