/*
 * Builds the startup wizard from a connect page and an authentication page, both sharing the
 * caller's cancellation token, and opens it at its start. Closing the window is refused while
 * cancelling is not allowed. Otherwise, once the base wizard handling leaves the close
 * uncancelled, the whole application shuts down.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;
using Welvidex.Opentree.Desktop.Core.Service;
using MahApps.Metro.Controls;
using Serilog;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;

namespace Welvidex.Opentree.Desktop
{
	public class StartupViewModelInput
	{
		public StartupViewModelInput(bool automaticAuthentication, CancellationToken cancellationToken)
		{
			AutomaticAuthentication = automaticAuthentication;
			CancellationToken = cancellationToken;
		}

		public bool AutomaticAuthentication { get; }

		public CancellationToken CancellationToken { get; }
	}

	[Autofac.Extras.Bootstrap.IocType]
	internal class StartupViewModel : AbstractWizardViewModel, IStartupViewModel
	{
		private readonly IStartupViewModelAggregateService _ioc;
		private readonly StartupViewModelInput _input;

		public nint Handle { get; set; }

		public StartupViewModel(IStartupViewModelAggregateService ioc, StartupViewModelInput input)
		{
			_ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
			_input = input ?? throw new ArgumentNullException(nameof(input));

			// Pages are added in order, so the connect page comes before the authentication page.
			Pages.Add(_ioc.CreateConnectPage(new ConnectPageViewModelInput(_input.CancellationToken)));
			Pages.Add(_ioc.CreateAuthenticationPage(new AuthenticationPageViewModelInput(_input.AutomaticAuthentication, _input.CancellationToken)));

			GoToStart.Execute(null);
		}

		public void Loaded(object sender)
		{
		}

		public override void Closing(CancelEventArgs e)
		{
			// A close that is already cancelled, or a wizard that has already finished or been
			// cancelled, needs no further handling.
			if (e.Cancel || Finished || Cancelled)
			{
				return;
			}

			// While CanCancel is false, the close request is refused outright.
			if (!CanCancel)
			{
				e.Cancel = true;
				return;
			}

			base.Closing(e);
			if (e.Cancel)
			{
				return;
			}

			// Reached only when the base handling left the close uncancelled; closing the startup
			// wizard then ends the application.
			System.Windows.Application.Current.Shutdown();
		}
	}
}
