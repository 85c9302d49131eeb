/*
 * Drives the add-comment step of an action for a single selected task item. Initialise goes
 * through RefreshImpl, which asks the get unit of work for the action's current state, and the
 * Next command sends the bound Comment through the post unit of work. Both calls take the first
 * entry of the input's Items together with its connection and cancellation token. Each call is
 * wrapped in OperationStarted/OperationEnded, and Next is enabled only while IsBusy is false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using JetBrains.Annotations;
using Serilog;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    /// <summary>
    /// The Key makes this a keyed registration, so the container resolves this view model by that
    /// identifier string.
    /// </summary>
    [IocType(Key = "AddCommentToDocumentActionIdentifier"), UsedImplicitly]
    internal class AddCommentToDocumentActionViewModel : AbstractViewModel, IAddCommentToDocumentActionViewModel
    {
        public AddCommentToDocumentActionViewModel([NotNull] IAddCommentToDocumentActionViewModelAggregateService ioc, [NotNull] ActionViewModelInput input) {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            // Items.First() throws on an empty list, so the input must hold at least one item.
            // Only that first item is posted, which matches SupportsMultiple being false. The
            // finally block runs OperationEnded even when the post throws.
            Next = new RelayCommand(async o => {

                OperationStarted();
                try {
                    await _ioc.PostAddCommentToDocumentActionUow(
                        new PostAddCommentToDocumentActionUowInput(ActionInformation, _input.Items.First(), Comment, _input.Connection, _input.CancellationToken)).Run();
                } finally {
                    OperationEnded();
                }
            }, o => !IsBusy);
        }

        public async Task Initialise() {
            await RefreshImpl();
        }

        public bool AllowAutoselect => true;

        public bool SupportsMultiple => false;

        public ActionInformation ActionInformation => _input.ActionInformation;

        public IList<ActionTaskItem> Items => _input.Items;

        public bool IsFinalAction => false;

        /// <summary>
        /// The setter raises the change notification on every assignment, even when the new value
        /// equals the old one.
        /// </summary>
        public string Comment {
            get => _comment;
            set {
                _comment = value;
                OnPropertyChanged();
            }
        }

        public ICommand Back { get; }

        public ICommand Next { get; }

        /// <summary>
        /// Uses the same first-item rule as Next. OperationEnded sits in a finally block, so a
        /// failed fetch still ends the operation before the exception reaches Initialise.
        /// </summary>
        private async Task RefreshImpl() {
            OperationStarted();
            try {
                AddCommentToDocumentActionGetResponse getActionResponse = await _ioc.GetAddCommentToDocumentActionUow(new GetAddCommentToDocumentActionUowInput(this.ActionInformation, _input.Items.First(),
                    _input.Connection, _input.CancellationToken)).Run();
                    } finally {
                OperationEnded();
            }
        }

        private readonly IAddCommentToDocumentActionViewModelAggregateService _ioc;
        private readonly ActionViewModelInput _input;
        private string _comment;
    }
}
