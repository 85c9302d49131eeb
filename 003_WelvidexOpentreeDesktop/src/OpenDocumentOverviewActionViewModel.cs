/*
 * Runs the open-document action as soon as it is initialised. It asks the server which application
 * and local path to use, opens that file locally, and then reports the open step as done. The
 * three units of work run in that order with the same action, item, connection and input token. If
 * one throws, the ones after it are skipped. Every exception is logged and swallowed, so
 * Initialise itself doesn't fault. OnNext does nothing.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;
using Serilog;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    /// <summary>
    /// Registered under this key so the container resolves it for the matching action identifier.
    /// </summary>
    [IocType(Key = "OpenDocumentActionIdentifier")]
    internal class OpenDocumentOverviewActionViewModel
        : AbstractViewModel,
          IOpenDocumentOverviewActionViewModel
    {
        private readonly IOpenDocumentOverviewActionViewModelAggregateService _ioc;
        private readonly OverviewActionViewModelInput _input;

        /// <summary>
        /// Fixed flags with no state behind them. Back and Next are never assigned in this class.
        /// </summary>
        public bool AllowAutoselect => true;

        public bool SupportsMultiple => false;

        public ActionInformation ActionInformation => _input.ActionInformation;

        public ActionTaskItem ActionTaskItem => _input.ActionTaskItem;

        public bool IsFinalAction => false;

        public ICommand Back { get; }

        public ICommand Next { get; }

        private readonly CancellationTokenSource _viewModelCancellationTokenSource;
        private readonly CancellationTokenSource _combinedTokenSource;

        public OpenDocumentOverviewActionViewModel(IOpenDocumentOverviewActionViewModelAggregateService ioc, OverviewActionViewModelInput input)
        {
            _ioc   = ioc   ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            // A source this view model owns, so it can be cancelled independently of the caller's
            // token.
            _viewModelCancellationTokenSource = new CancellationTokenSource();
            // Cancels when either the own source or the input token cancels.
            _combinedTokenSource = CancellationTokenSource.CreateLinkedTokenSource(_viewModelCancellationTokenSource.Token, _input.CancellationToken);
        }

		public async Task Initialise()
		{
			OperationStarted();
			try
			{
				// The tuple from the get step is deconstructed straight into the arguments for the
				// open step.
				var (application, localPath) = await _ioc.GetOpenDocumentActionUow.Invoke(new GetOpenDocumentActionUowInput(
						ActionInformation,
						ActionTaskItem,
						_input.Connection,
						_input.CancellationToken))
					.Run();

				// The open step logs its own failures and returns normally, so the post step still
				// runs after a missing file or a failed launch.
				await _ioc.OpenDocumentUow.Invoke(new OpenDocumentUowInput(
						localPath,
						application,
						_input.Connection,
						_input.CancellationToken))
					.Run();

				// Completion is reported only after the open step has returned.
				await _ioc.PostOpenDocumentActionUow.Invoke(new PostOpenDocumentActionUowInput(
						ActionInformation,
						ActionTaskItem,
						_input.Connection,
						_input.CancellationToken))
					.Run();
			}
			catch (Exception e)
			{
				Log.Warning($"{this}: An error occurred whilst opening the document");
				Log.Error(e.ToString());
			}
			finally
			{
                // Runs on success and on a swallowed failure alike, so every OperationStarted gets
                // its matching end call.
                OperationEnded();
			}
        }

        public Task OnNext()
        {
            return Task.CompletedTask;
        }
    }
}
