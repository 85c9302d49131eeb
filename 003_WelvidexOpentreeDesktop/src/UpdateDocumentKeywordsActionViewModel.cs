/*
 * Drives the keyword-editing step of an action on a single task item. Initialise fetches keyword
 * groups through the Get unit and then, on the dispatcher, builds a keywords view model. Its add,
 * update and delete callbacks each send a patch straight away. Next posts the action only when
 * every mandatory keyword has a value; otherwise it shows a warning dialog and stops. Every server
 * call works on Items.First() and is bracketed by OperationStarted and OperationEnded. Next reads
 * Keywords, which only Initialise assigns, so Initialise must have completed first.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;
using Serilog;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    /// <summary>
    /// The key ties this view model to the action identifier of the same name when the container
    /// resolves it.
    /// </summary>
    [IocType(Key = "UpdateDocumentKeywordsActionIdentifier")]
    internal class UpdateDocumentKeywordsActionViewModel : AbstractViewModel, IUpdateDocumentKeywordsActionViewModel
    {
        private readonly IUpdateDocumentKeywordsActionViewModelAggregateService _ioc;

        private readonly ActionViewModelInput _input;

        public bool AllowAutoselect => true;

        public bool SupportsMultiple => false;

        public ActionInformation ActionInformation => _input.ActionInformation;

        public System.Collections.Generic.IList<ActionTaskItem> Items => _input.Items;

        public bool IsFinalAction => true;

        /// <summary>
        /// Null until Initialise runs on the dispatcher.
        /// </summary>
        private IKeywordsViewModel _keywords;

        public IKeywordsViewModel Keywords
        {
            get => _keywords; set
            {
                // Raising the change lets the view rebind when Initialise replaces the editor.
                _keywords = value;
                OnPropertyChanged(nameof(Keywords));
            }
        }

        public ICommand Back { get; }

        public ICommand Next { get; }

        public UpdateDocumentKeywordsActionViewModel(
            IUpdateDocumentKeywordsActionViewModelAggregateService ioc,
            ActionViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            // Runs the mandatory-value check and, only if it passes, the final post.
            // OperationEnded runs in the finally block, on every path.
            Next = new RelayCommand(async (o) =>
            {
                OperationStarted();
                try
                {
                    // The check stays on the client. The server is not asked whether the keywords
                    // are complete.
                    if (!Keywords.AllMandatorySet())
                    {
                        // The warning dialog is shown through the dispatcher and is owned by this
                        // view model.
                        await _dispatcherProvider.InvokeAsync(() =>
                        {
                            var warningHeading = "Required keyword values are not set";
                            var warningDetail = "Please review the required keywords and provide values";
                            var warningMessage = _ioc.CreateMessageBoxViewModel(new MessageBoxViewModelInput(warningHeading, warningDetail, new[] { new AvailableButton(MessageBoxReturn.OK, true) }, false, false, new WarningStatus(), string.Empty));
                            _ioc.ViewMediator.ShowDialog(this, _ioc.CreateMessageBoxView(new MessageBoxViewInput(warningMessage)));
                        }, cancellationToken: _input.CancellationToken);
                        // Returning here skips the post, so an incomplete action is never
                        // submitted. The finally block still ends the operation.
                        return;
                    }

                    // Items.First() throws if Items is empty. SupportsMultiple is false, so only
                    // the first item is ever acted on.
                    await _ioc.UpdateDocumentKeywordsActionPostUow(new UpdateDocumentKeywordsActionPostUowInput(this.ActionInformation, Items.First(), _input.Connection, _input.CancellationToken)).Run();
                }
                finally
                {
                    OperationEnded();
                }
            }, _ =>
                {
                    // Next can execute only while IsBusy is false.
                    return !IsBusy;
                });
        }

        public async Task Initialise()
        {
            OperationStarted();
            try
            {
                // The keyword data is fetched first. The editor is then created on the dispatcher,
                // because Keywords raises property changes for the view.
                var details = await _ioc.UpdateDocumentKeywordsActionGetUow(new UpdateDocumentKeywordsActionGetUowInput(this.ActionInformation, Items.First(), _input.Connection, _input.CancellationToken)).Run();

                await _dispatcherProvider.InvokeAsync(() =>
            {
                Keywords = _ioc.CreateKeywordsViewModel(
                    new KeywordsViewModelInput(details.KeywordGroups, new KeywordUpdateCallback()
                    {
                        ValueAdded = async (input) =>
                        {
                            OperationStarted();
                            try
                            {
                                // The add unit's result is handed back to the keywords view model.
                                var result = await _ioc.UpdateDocumentKeywordsActionAddPatchUow(new UpdateDocumentKeywordsActionAddPatchUowInput(this.ActionInformation, Items.First(), input.KeywordId, input.ParentKeywordValueId, input.Value, _input.Connection, _input.CancellationToken)).Run();
                                return result;
                            }
                            finally
                            {
                                OperationEnded();
                            }
                        },
                        ValueUpdated = async (input) =>
                        {
                            OperationStarted();
                            try
                            {
                                // ParentKeywordValueId is passed as the defined keyword value id.
                                // The update unit treats -1 as a free-text change using
                                // input.Value.
                                await _ioc.UpdateDocumentKeywordsActionUpdatePatchUow(new UpdateDocumentKeywordsActionUpdatePatchUowInput(this.ActionInformation, Items.First(), input.KeywordValueId, input.ParentKeywordValueId, input.Value, _input.Connection, _input.CancellationToken)).Run();
                            }
                            finally
                            {
                                OperationEnded();
                            }
                        },
                        ValueDeleted = async (input) =>
                        {
                            OperationStarted();
                            try
                            {
                                // A deletion needs only the keyword value id, so the callback's
                                // other fields are not forwarded.
                                await _ioc.UpdateDocumentKeywordsActionDeletePatchUow(new UpdateDocumentKeywordsActionDeletePatchUowInput(this.ActionInformation, Items.First(), input.KeywordValueId, _input.Connection, _input.CancellationToken)).Run();
                            }
                            finally
                            {
                                OperationEnded();
                            }
                        }
                    }, _input.CancellationToken));

                // The editor is initialised immediately after it is assigned, still on the
                // dispatcher, so it is ready before the view reads it.
                Keywords.Initialise();
            }, cancellationToken: _input.CancellationToken);


            }
            finally
            {
                // The operation ends even if the fetch or the dispatcher call throws, so a failed
                // Initialise does not leave the view model marked busy.
                OperationEnded();
            }

        }
    }
}
