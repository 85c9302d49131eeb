using Autofac.Extras.Bootstrap;
using Serilog;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.WebApi;

using System;
using System.IO;
using System.Threading;
using System.Windows.Input;
using System.Threading.Tasks;
using System.Windows.Threading;


namespace Welvidex.Opentree.Desktop
{
	using ICommand = System.Windows.Input.ICommand;

	/// <summary>
	/// Drives one upload for one task. It shows pending, progress, complete, error or cancelled
	/// summaries and reports the outcome to the server.
	/// </summary>
	[IocType(Key = "UploadDocumentActionIdentifier")]
	internal class UploadDocumentActionViewModel : AbstractViewModel, IUploadDocumentActionViewModel
	{
		private readonly IUploadDocumentActionViewModelAggregateService _ioc;
		private readonly OverviewActionViewModelInput _input;
		/// <summary>
		/// The private token source lets the Cancel command stop the upload without cancelling the
		/// caller's token.
		/// </summary>
		private readonly CancellationTokenSource _viewModelCancellationTokenSource;
		private readonly CancellationTokenSource _combinedTokenSource;

		private IFileTransferDetailsViewModel _detailsViewModel;
		private IFileTransferProgressSummaryViewModel _progressSummaryViewModel;

		public bool AllowAutoselect => true;

		public bool SupportsMultiple => false;

		public ActionInformation ActionInformation => _input.ActionInformation;

		public ActionTaskItem ActionTaskItem => _input.ActionTaskItem;

		public IViewModel Details
		{
			get => _detailsViewModel;
			private set
			{
				_detailsViewModel = (IFileTransferDetailsViewModel)value;
				OnPropertyChanged();
			}
		}

		public ICommand Cancel { get; }

		public UploadDocumentActionViewModel(IUploadDocumentActionViewModelAggregateService ioc, OverviewActionViewModelInput input)
		{
			_ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
			_input = input ?? throw new ArgumentNullException(nameof(input));

			_viewModelCancellationTokenSource = new CancellationTokenSource();

			// The linked token fires when either the Cancel command or the caller cancels. The UI
			// dispatch and the transfer both observe it.
			_combinedTokenSource = CancellationTokenSource.CreateLinkedTokenSource(
				_viewModelCancellationTokenSource.Token, _input.CancellationToken);

			Cancel = new RelayCommand(
				async o => await CancelImpl()
			);
		}

		/// <summary>
		/// Builds the detail views, fetches upload details and then starts the transfer. Each
		/// failure kind maps to its own summary and server report.
		/// </summary>
		public async Task Initialise()
		{
			OperationStarted();
			try
			{
				try
				{
					Log.Debug($"{this}: Get upload details");

					// View models bound to the view are created on the dispatcher thread. The
					// summary starts as pending until the details arrive.
					await _dispatcherProvider.InvokeAsync(
						() =>
						{
							_progressSummaryViewModel = _ioc.CreateFileTransferProgressSummaryViewModel.Invoke(
								new FileTransferProgressSummaryViewModelInput());

							_detailsViewModel = _ioc.CreateFileTransferDetailsViewModel.Invoke(new
								FileTransferDetailsViewModelInput(string.Empty, DateTime.Now));
							_detailsViewModel.Summary =
								_ioc.CreateFileTransferPendingSummaryViewModel.Invoke(
									new FileTransferPendingSummaryViewModelInput());

							Details = _detailsViewModel;
						},
						DispatcherPriority.Normal,
						_combinedTokenSource.Token);

					var getActionResponse = await _ioc.GetUploadDocumentActionUow.Invoke(
						new GetUploadDocumentActionUowInput(ActionInformation,
						ActionTaskItem,
						_input.Connection, _input.CancellationToken)).Run();

					Log.Debug($"{this}: Setup transfer summary");

					// Only the file name is shown. The full path, after environment variables are
					// expanded, is what gets uploaded.
					_detailsViewModel.Filename = Path.GetFileName(getActionResponse.LocalPath);
					_detailsViewModel.StartTime = DateTime.Now;
					_detailsViewModel.Summary = _progressSummaryViewModel;

					Upload(getActionResponse);
				}
				catch (WebApiFaultException fex)
				{
					Log.Warning($"{this}: An error occurred whilst uploading");
					Log.Error(fex.ToString());

					await FaultedImpl(fex);
				}
				catch (OperationCanceledException)
				{
					Log.Warning($"{this}: Upload cancelled");

					await CancelImpl();
				}
				catch (Exception ex)
				{
					Log.Warning($"{this}: An error occurred whilst uploading");
					Log.Error(ex.ToString());

					await FaultedImpl(ex);
				}
			}
			finally
			{
				OperationEnded();
			}
		}

		private async Task Upload(Application.UploadDocumentActionGetResponse getActionResponse)
		{
			OperationStarted();
			try
			{
				try
				{
					Log.Debug($"{this}: Begin upload");

					// Progress callbacks write straight into the progress summary, which the view
					// shows.
					await _ioc.UploadUow.Invoke(
						new UploadUowInput(
							Environment.ExpandEnvironmentVariables(getActionResponse.LocalPath),
							getActionResponse.FileTransferTicketId,
							p => _progressSummaryViewModel.Progress = p,
							_input.Connection,
							_combinedTokenSource.Token)).Run();

					Log.Debug($"{this}: Upload Complete");

					await CompletedImpl();
				}
				catch (WebApiFaultException fex)
				{
					Log.Warning($"{this}: An error occurred whilst uploading");
					Log.Error(fex.ToString());

					await FaultedImpl(fex);
				}
				catch (OperationCanceledException)
				{
					Log.Warning($"{this}: Upload cancelled");

					await CancelImpl();
				}
				catch (Exception ex)
				{
					Log.Warning($"{this}: An error occurred whilst uploading");
					Log.Error(ex.ToString());

					await FaultedImpl(ex);
				}
			}
			finally
			{
				OperationEnded();
			}
		}

		public Task OnNext()
		{
			return Task.CompletedTask;
		}

		/// <summary>
		/// Shows the complete summary, then reports success to the server.
		/// </summary>
		private async Task CompletedImpl()
		{
			_detailsViewModel.Summary = await _dispatcherProvider.InvokeAsync(() =>
					_ioc.CreateFileTransferCompleteSummaryViewModel.Invoke(
						new FileTransferCompleteSummaryViewModelInput()),
				DispatcherPriority.Normal,
				_combinedTokenSource.Token);

			// Uses the caller's token rather than the linked one, so the report is not dropped by
			// the local Cancel command.
			await _ioc.PostUploadDocumentActionUow.Invoke(
				new PostUploadDocumentActionUowInput(
					ActionInformation,
					ActionTaskItem,
					true,
					_input.Connection, _input.CancellationToken)).Run();
		}

		/// <summary>
		/// Shows the error summary and reports failure.
		/// </summary>
		private async Task FaultedImpl(Exception ex)
		{
			if (ex == null)
			{
				throw new ArgumentNullException(nameof(ex));
			}

			await _dispatcherProvider.InvokeAsync(
				() =>
				{
					// The details may not exist yet if the failure came before the first
					// dispatcher block ran.
					if (null == _detailsViewModel)
					{
						_detailsViewModel = _ioc.CreateFileTransferDetailsViewModel.Invoke(
							new FileTransferDetailsViewModelInput(string.Empty, DateTime.Now));
					}

					_detailsViewModel.Summary = _ioc.CreateFileTransferErrorSummaryViewModel.Invoke(
						new FileTransferErrorSummaryViewModelInput());
				},
				DispatcherPriority.Normal,
				_combinedTokenSource.Token);

			await _ioc.PostUploadDocumentActionUow.Invoke(
				new PostUploadDocumentActionUowInput(
					ActionInformation,
					ActionTaskItem,
					false, _input.Connection, _input.CancellationToken)).Run();
		}

		/// <summary>
		/// The cancelled summary is dispatched before the linked source is cancelled. Done in the
		/// other order, that dispatch would itself be cancelled. After a cancel by the caller it is
		/// dispatched without a token, so the summary is still shown.
		/// </summary>
		private async Task CancelImpl()
		{
			_detailsViewModel.Summary = await _dispatcherProvider.InvokeAsync(() =>
					_ioc.CreateFileTransferCancelledSummaryViewModel.Invoke(
						new FileTransferCancelledSummaryViewModelInput()),
				DispatcherPriority.Normal,
				_input.CancellationToken.IsCancellationRequested ? CancellationToken.None : _combinedTokenSource.Token);

			// Stops any transfer still running on the linked token. Cancelling a source that is
			// already cancelled has no further effect.
			_combinedTokenSource.Cancel();

			// Reported without a token, so the server still learns of the cancellation after the
			// local cancel above, or after a cancel by the caller.
			await _ioc.PostUploadDocumentActionUow.Invoke(
				new PostUploadDocumentActionUowInput(
					ActionInformation,
					ActionTaskItem,
					false, _input.Connection, CancellationToken.None)).Run();
		}
	}
}
