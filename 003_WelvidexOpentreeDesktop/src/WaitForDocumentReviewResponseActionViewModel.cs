/*
 * Backs a workflow step that waits for reviewers to respond to a review-comments action. At
 * construction it creates its own cancellation source and links it with the input's token, so one
 * token covers both. The shown members expose the action metadata and the task items. Initialise
 * loads nothing and returns an already completed task.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using Microsoft.AspNetCore.SignalR.Client;
using Serilog;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    /// <summary>
    /// The view model that waits for someone to respond to a user review comments action.
    /// </summary>
    [IocType(Key = "WaitForDocumentReviewResponseActionIdentifier")]
    internal class WaitForDocumentReviewResponseActionViewModel : AbstractViewModel, IWaitForDocumentReviewResponseActionViewModel
    {
        #region Fields
        private readonly IWaitForDocumentReviewResponseActionViewModelAggregateService _ioc;
        private readonly ActionViewModelInput _input;

        // Cancel if the viewmodel is disposed
        private readonly CancellationTokenSource _viewModelCancellationTokenSource;

        // Cancel if the viewmodel is disposed OR if the UOW has been cancelled
        private readonly CancellationTokenSource _combinedTokenSource;
        #endregion

        #region Constructors
        public WaitForDocumentReviewResponseActionViewModel(
            IWaitForDocumentReviewResponseActionViewModelAggregateService ioc,
            ActionViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            _viewModelCancellationTokenSource = new CancellationTokenSource();
            // The linked source's token is cancelled as soon as either of its source tokens is
            // cancelled, and it never resets once cancelled.
            _combinedTokenSource = CancellationTokenSource.CreateLinkedTokenSource(_viewModelCancellationTokenSource.Token, _input.CancellationToken);
        }
        #endregion

        #region Delegated Properties
        public bool AllowAutoselect => true;
        public bool SupportsMultiple => false;
        public ActionInformation ActionInformation => _input.ActionInformation;
        public System.Collections.Generic.IList<ActionTaskItem> Items => _input.Items;

        public bool IsFinalAction => false;
        #endregion

        #region Commands
        public ICommand Back { get; }
        public ICommand Next { get; }
        #endregion

        #region Public Methods
        /// <summary>
        /// Completes synchronously, so showing this step starts no request.
        /// </summary>
        public Task Initialise()
        {
            return Task.CompletedTask;
        }
        #endregion
    }
}
