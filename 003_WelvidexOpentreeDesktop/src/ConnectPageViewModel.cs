/*
 * Drives the connect step of the startup wizard. When the page is shown, it reads the saved
 * service address, waits three seconds and connects automatically unless cancelled; the user can
 * instead type an address and connect by hand. Both paths run the connect unit of work, then move
 * the owning wizard to its next page, or finish it when no pages remain. The automatic attempt
 * uses a token source created on each visit and linked with the page's input token, so NavigatedTo
 * must run before NavigateForwards or the cancel command touch it.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;
using Welvidex.Opentree.Desktop.Core.Service;
using MahApps.Metro.Controls;
using Serilog;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace Welvidex.Opentree.Desktop
{
	using ICommand = System.Windows.Input.ICommand;

	[Autofac.Extras.Bootstrap.IocType]
	internal class ConnectPageViewModel : AbstractWizardPageViewModel, IConnectPageViewModel
	{
		private readonly IConnectPageViewModelAggregateService _ioc;
		private readonly ConnectPageViewModelInput _input;
		/// <summary>
		/// Cancelling this stops only the automatic attempt. A manual connect watches the input
		/// token alone.
		/// </summary>
		private CancellationTokenSource _autoConnectCancellationTokenSource;
		private CancellationTokenSource _combinedCancellationTokenSource;

		public IList<IMessageViewModel> Messages { get; } = new ObservableCollection<IMessageViewModel>();

		private string _url;
		public string Url
		{
			get
			{
				return _url;
			}
			set
			{
				// Skipping equal values avoids raising PropertyChanged when the same address is
				// assigned again.
				if (_url == value)
				{
					return;
				}

				_url = value;
				OnPropertyChanged();
			}
		}

		private bool _automaticallyConnecting;
		public bool AutomaticallyConnecting
		{
			get
			{
				return _automaticallyConnecting;
			}
			set
			{
				_automaticallyConnecting = value;
				OnPropertyChanged();
			}
		}

		private bool _manualConnectEnabled;
		public bool ManualConnectEnabled
		{
			get
			{
				return _manualConnectEnabled;
			}
			set
			{
				_manualConnectEnabled = value;
				OnPropertyChanged();
			}
		}

		public ICommand ManualConnect { get; }

		public ICommand CancelAutomaticConnect { get; }

		public ConnectPageViewModel(IConnectPageViewModelAggregateService ioc, ConnectPageViewModelInput input)
		{
			_ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
			_input = input ?? throw new ArgumentNullException(nameof(input));
			// Disabled while an operation is running, so a manual connect cannot start during the
			// automatic attempt or another manual one.
			ManualConnect = new RelayCommand(async (o) => { await ManualConnectService(); }, (o) => { return !IsBusy; });
			// Flips the flags at once, so the page switches to manual mode before the background
			// task unwinds.
			CancelAutomaticConnect = new RelayCommand((o) => { AutomaticallyConnecting = false; ManualConnectEnabled = true; _autoConnectCancellationTokenSource.Cancel(); });
		}

		public override void Complete(CancelEventArgs e)
		{
			if (_autoConnectCancellationTokenSource != null) { _autoConnectCancellationTokenSource.Cancel(); }
		}

		public override void Cancel(CancelEventArgs e)
		{
			if (_autoConnectCancellationTokenSource != null)
			{
				_autoConnectCancellationTokenSource.Cancel();
			}
		}

		/// <summary>
		/// Stops any pending automatic attempt before the wizard moves on.
		/// </summary>
		public override void NavigateForwards(CancelEventArgs e)
		{
			_autoConnectCancellationTokenSource.Cancel();
			base.NavigateForwards(e);
		}

		public override void NavigatedTo()
		{
			_autoConnectCancellationTokenSource = new CancellationTokenSource();

			// Linked so that cancelling either the page's token or the internal one cancels the automatic connect
			_combinedCancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(_input.CancellationToken, _autoConnectCancellationTokenSource.Token);

			// While connecting, the wizard allows only cancelling. A successful connect later
			// opens forward navigation or completion.
			Owner.CanComplete = false;
			Owner.CanCancel = true;
			Owner.CanGoForwards = false;
			Owner.CanGoBackwards = false;

			_ = Task.Run(async () =>
			{
				OperationStarted();
				try
				{
					// If either linked token was cancelled before the task ran, nothing is
					// attempted and finally restores the flags.
					if (_combinedCancellationTokenSource.Token.IsCancellationRequested)
					{
						return;
					}

					ManualConnectEnabled = false;
					AutomaticallyConnecting = true;
					ApplicationSettings settings = await _ioc.ApplicationInfo.GetSettings();
					Url = settings.OpentreeServiceUri;
					// With no saved address there is nothing to try automatically, and the finally
					// block re-enables manual connect.
					if (string.IsNullOrWhiteSpace(Url))
					{
						return;
					}

					// The three-second pause gives the user a window to cancel. Cancelling ends
					// the delay with TaskCanceledException, which is caught below.
					await Task.Delay(TimeSpan.FromSeconds(3), _combinedCancellationTokenSource.Token);
					if (_combinedCancellationTokenSource.Token.IsCancellationRequested)
					{
						return;
					}

					await _ioc.ConnectToServiceUow(new ConnectToServiceUowInput(new Uri(Url), _combinedCancellationTokenSource.Token)).Run();
					if (_combinedCancellationTokenSource.IsCancellationRequested)
					{
						return;
					}

					// Advances to the next wizard page when one exists; otherwise it enables and
					// runs Finish.
					if (Owner.MorePagesAvailable())
					{
						Owner.CanGoForwards = true;
						Owner.NavigateForwards.Execute(null);
					}
					else
					{
						Owner.CanComplete = true;
						Owner.Finish.Execute(null);
					}
				}
				catch (TaskCanceledException)
				{
					Log.Debug($"{this}: Manual connect task was cancelled.");
				}
				catch (OperationCanceledException)
				{
					Log.Debug($"{this}: Manual connect operation was cancelled");
				}
				catch (Exception innerE)
				{
					Log.Warning($"{this}: Connect failed");
					Log.Error(innerE.ToString());
				}
				finally
				{
					// Runs on every exit, including the early returns, so the manual button and
					// busy state are restored.
					ManualConnectEnabled = true;
					AutomaticallyConnecting = false;
					OperationEnded();
				}
			}, _combinedCancellationTokenSource.Token).FailFastOnException();
		}

		/// <summary>
		/// Connects to the typed address with the page's input token only. The address is stored as
		/// the new setting only after the connect returns, because a throw from Run skips the save.
		/// </summary>
		private async Task ManualConnectService()
		{
			try
			{
				OperationStarted();

				await _ioc.ConnectToServiceUow(new ConnectToServiceUowInput(new Uri(Url), _input.CancellationToken)).Run();
				await _ioc.ApplicationInfo.UpdateOpentreeServiceUri(Url);
				if (_input.CancellationToken.IsCancellationRequested)
				{
					return;
				}

				if (Owner.MorePagesAvailable())
				{
					Owner.CanGoForwards = true;
					Owner.NavigateForwards.Execute(null);
				}
				else
				{
					Owner.CanComplete = true;
					Owner.Finish.Execute(null);
				}
			}
			catch (CannotConnectException)
			{
				// A failed connect is reported as an error message added through the dispatcher,
				// since Messages is an observable collection.
				_dispatcherProvider.Invoke(() => Messages.Add(new MessageViewModel() { IsMainMessage = false, Message = "Connect failed.", Status = new ErrorStatus(), Arrangement = Arrangement.Horizontal }));
			}
			catch (UriFormatException)
			{
				// A malformed address makes the Uri constructor throw before any connect is
				// attempted.
				_dispatcherProvider.Invoke(() => Messages.Add(new MessageViewModel() { IsMainMessage = false, Message = "Invalid address.", Status = new ErrorStatus(), Arrangement = Arrangement.Horizontal }));
			}
			catch (TaskCanceledException)
			{
				Log.Information($"{this}: Manual connect was cancelled.");
			}
			catch (OperationCanceledException)
			{
				Log.Information($"{this}: Manual connect was cancelled");
			}
			finally
			{
				OperationEnded();
			}
		}
	}
}
