/*
 * Supplies the startup window's code-behind and its required input. The view takes the view model
 * from the input, sets it as the data context before loading its XAML, and exposes DataContext
 * through IView.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;
using System;

namespace Welvidex.Opentree.Desktop
{
	public class StartupViewInput
	{
		public IStartupViewModel ViewModel { get; }

		public StartupViewInput(IStartupViewModel viewModel)
		{
			ViewModel = viewModel ?? throw new ArgumentNullException(nameof(viewModel));
		}
	}

	/// <summary>
	/// Interaction logic for StartupView.xaml
	/// </summary>
	[Autofac.Extras.Bootstrap.IocType]
	internal partial class StartupView : IStartupView
	{
		internal StartupView(StartupViewInput input)
		{
			// StartupViewInput already rejects a null view model, so only a null input reaches
			// this throw.
			var viewModel = input?.ViewModel ?? throw new ArgumentNullException(nameof(input));
			// Set before InitializeComponent, so the XAML's bindings find the view model when they
			// are created.
			DataContext = viewModel;
			InitializeComponent();
		}

		object IView.DataContext { get => DataContext; set => DataContext = value; }
	}
}
