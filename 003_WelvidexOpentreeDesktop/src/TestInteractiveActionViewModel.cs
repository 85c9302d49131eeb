/*
 * View model for a test interactive action step that lets the user build up a list of comments for
 * one task item and then submit. Initialise runs RefreshImpl, which loads the comments already on
 * the server into Comments. AddComment patches the typed Comment to the server and then appends it
 * locally, and Next posts the Comment through the post unit of work. Every path uses only the
 * first entry of Items and wraps its server work in OperationStarted/OperationEnded. All changes
 * to Comments go through _dispatcherProvider.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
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

    [IocType(Key = "TestInteractiveActionIdentifier"), UsedImplicitly]
    internal class TestInteractiveActionViewModel : AbstractViewModel, ITestInteractiveActionViewModel
    {
        public TestInteractiveActionViewModel([NotNull] ITestInteractiveActionViewModelAggregateService ioc, [NotNull] ActionViewModelInput input) {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            // Next sends whatever is currently in Comment, including an empty string, because its
            // CanExecute checks only IsBusy. Items.First() requires at least one item.
            Next = new RelayCommand(async o => {

                OperationStarted();
                try {
                    await _ioc.PostTestInteractiveActionUow(
                        new PostTestInteractiveActionUowInput(ActionInformation, _input.Items.First(), Comment, _input.Connection, _input.CancellationToken)).Run();
                } finally {
                    OperationEnded();
                }
            }, o => !IsBusy);

            // Runs in a fixed order: patch on the server, append to Comments, then clear Comment.
            // A failed patch therefore leaves the list unchanged. CanExecute also requires Comment
            // to contain some non-whitespace text.
            AddComment = new RelayCommand(async o => {
                OperationStarted();
                try {
                    await _ioc.PatchTestInteractiveActionUow(new PatchTestInteractiveActionUowInput(ActionInformation, _input.Items.First(),
                        Comment, _input.Connection, _input.CancellationToken)).Run();
                    // The append is passed through _dispatcherProvider and honours the input's
                    // token. The lambda reads Comment when it runs, which is before the line below
                    // clears it.
                    await _dispatcherProvider.InvokeAsync(() => Comments.Add(Comment), cancellationToken: _input.CancellationToken);
                    // Once Comment is empty, the CanExecute condition for AddComment is false
                    // until new text is entered.
                    Comment = string.Empty;
                } catch (Exception e) {
                    // The command has no caller to rethrow to, so the failure is logged and the
                    // typed comment stays for a retry.
                    Log.Warning($"{this}: Add Comment Failed");
                    Log.Error(e.ToString());
                } finally {
                    OperationEnded();
                }
            }, o => !IsBusy && !string.IsNullOrWhiteSpace(Comment));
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
        /// Both commands read Comment. The change notification keeps the text box binding in step
        /// with this setter, including the clear made after a successful add.
        /// </summary>
        public string Comment {
            get => _comment;
            set {
                _comment = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Contains the server's comments after a refresh plus any comments added since then. It is
        /// changed only through _dispatcherProvider.
        /// </summary>
        public ObservableCollection<string> Comments { get; } = new ObservableCollection<string>();

        public ICommand Back { get; }

        public ICommand Next { get; }

        public ICommand AddComment { get; }

        /// <summary>
        /// The list is cleared and refilled inside a single dispatcher call, so it ends up matching
        /// the server's response in full. A failure is logged and then rethrown to Initialise, and
        /// OperationEnded runs in every case.
        /// </summary>
        private async Task RefreshImpl() {
            OperationStarted();
            try {
                var getActionResponse = await _ioc.GetTestInteractiveActionUow(new GetTestInteractiveActionUowInput(this.ActionInformation, _input.Items.First(),
                    _input.Connection, _input.CancellationToken)).Run();

                await _dispatcherProvider.InvokeAsync(() => {
                    Comments.Clear();
                    foreach (var comment in getActionResponse.Comments)
                        Comments.Add(comment);
                }, cancellationToken: _input.CancellationToken);
            } catch (Exception e) {
                Log.Warning($"{this}: Refresh Failed");
                Log.Error(e.ToString());
                throw;
            } finally {
                OperationEnded();
            }
        }


        private readonly ITestInteractiveActionViewModelAggregateService _ioc;
        private readonly ActionViewModelInput _input;
        private string _comment;
    }
}
