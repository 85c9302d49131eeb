/*
 * View model for the final step of a task action that edits keywords on a folder: Initialise
 * fetches the keyword groups through a get unit, then on the dispatcher builds a keywords view
 * model whose callbacks add, update and delete values through separate patch units as the user
 * edits. Next checks that all mandatory keywords have values, showing a warning dialog when any
 * are missing and otherwise posting the action through a post unit. Every unit targets only the
 * first item of the shared input, alongside its action information, connection and cancellation
 * token.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Windows.Threading;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    [IocType(Key = "UpdateFolderKeywordsActionIdentifier")]
    internal class UpdateFolderKeywordsActionViewModel : AbstractViewModel, IUpdateFolderKeywordsActionViewModel
    {
        private readonly IUpdateFolderKeywordsActionViewModelAggregateService _ioc;
        private readonly ActionViewModelInput _input;

        /// <summary>
        /// Assigned by Initialise on the dispatcher; Next reads it, so Next must not run before
        /// Initialise has assigned it.
        /// </summary>
        private IKeywordsViewModel _keywords;

        public UpdateFolderKeywordsActionViewModel(
            IUpdateFolderKeywordsActionViewModelAggregateService ioc,
            ActionViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            // Next runs only while IsBusy is false, and the whole validation or post happens
            // inside one OperationStarted scope that is disposed even when the dialog or the post
            // throws.
            Next = new RelayCommand(
                async o =>
                {
                    using (OperationStarted())
                    {
                        // Missing mandatory values block the post: the warning is shown instead
                        // and the command ends without running the post unit.
                        if (!Keywords.AllMandatorySet())
                        {
                            // Dialog creation and display are marshalled onto the dispatcher at
                            // normal priority, bound to the action's cancellation token.
                            await _dispatcherProvider.InvokeAsync(
                                () =>
                                {
                                    const string title = "Required keyword values are not set";
                                    const string message = "Please review the required keywords and provide values";

                                    // The only button offered is OK.
                                    var availableButtons = new[]
                                    {
                                        new AvailableButton(
                                            MessageBoxReturn.Ok,
                                            true)
                                    };

                                    var warning = _ioc.CreateMessageBoxViewModel(
                                        new MessageBoxViewModelInput(
                                            title,
                                            message,
                                            availableButtons,
                                            false,
                                            false,
                                            new WarningStatus(),
                                            string.Empty));

                                    // ShowDialog receives this view model and a message box view
                                    // wrapping the warning model.
                                    _ioc.ViewMediator.ShowDialog(
                                        this,
                                        _ioc.CreateMessageBoxView(new MessageBoxViewInput(warning)));
                                },
                                DispatcherPriority.Normal,
                                _input.CancellationToken);
                        }
                        else
                        {
                            // Items.First() throws InvalidOperationException when the item list is
                            // empty, so the step needs at least one item, and any further items
                            // are not used.
                            using var owned = _ioc.UpdateFolderKeywordsActionPostUow(
                                new UpdateFolderKeywordsActionPostUowInput(
                                    ActionInformation,
                                    Items.First(),
                                    _input.Connection,
                                    _input.CancellationToken));

                            await owned.Run();
                        }
                    }
                },
                o => !IsBusy);
        }

        public bool AllowAutoselect => true;

        public bool SupportsMultiple => false;

        public ActionInformation ActionInformation => _input.ActionInformation;

        public IList<ActionTaskItem> Items => _input.Items;

        /// <summary>
        /// This step reports itself as final, unlike the comment and document steps, which return
        /// false.
        /// </summary>
        public bool IsFinalAction => true;

        public IKeywordsViewModel Keywords
        {
            get => _keywords;
            set
            {
                _keywords = value;
                OnPropertyChanged(nameof(Keywords));
            }
        }

        public ICommand Back { get; }

        public ICommand Next { get; }

        /// <summary>
        /// The get unit runs on the calling context; only building the keywords view model and
        /// calling its Initialise are marshalled to the dispatcher, with the fetched response
        /// captured by the lambda.
        /// </summary>
        public async Task Initialise()
        {
            using (OperationStarted())
            {
                using var owned = _ioc.UpdateFolderKeywordsActionGetUow(
                    new UpdateFolderKeywordsActionGetUowInput(
                        ActionInformation,
                        Items.First(),
                        _input.Connection,
                        _input.CancellationToken));

                var response = await owned.Run();

                // Must get back on UI thread
                await _dispatcherProvider.InvokeAsync(
                    () =>
                    {
                        // Assigning through the property raises the change notification before
                        // Keywords.Initialise is called on the new model.
                        Keywords = _ioc.CreateKeywordsViewModel(
                            new KeywordsViewModelInput(
                                response.KeywordGroups,
                                new KeywordUpdateCallback
                                {
                                    ValueAdded = async input =>
                                    {
                                        // Each added value becomes its own add-patch call carrying
                                        // the keyword id, parent value id and text, and the unit's
                                        // result is returned to the keywords view model.
                                        using (OperationStarted())
                                        {
                                            using var owned = _ioc.UpdateFolderKeywordsActionAddPatchUow(
                                                new UpdateFolderKeywordsActionAddPatchUowInput(
                                                    ActionInformation,
                                                    Items.First(),
                                                    input.KeywordId,
                                                    input.ParentKeywordValueId,
                                                    input.Value,
                                                    _input.Connection,
                                                    _input.CancellationToken));

                                            return await owned.Run();
                                        }
                                    },
                                    ValueUpdated = async input =>
                                    {
                                        // An update addresses an existing value by KeywordValueId
                                        // together with its parent and new text; nothing is
                                        // returned.
                                        using (OperationStarted())
                                        {
                                            using var owned = _ioc.UpdateFolderKeywordsActionUpdatePatchUow(
                                                new UpdateFolderKeywordsActionUpdatePatchUowInput(
                                                    ActionInformation,
                                                    Items.First(),
                                                    input.KeywordValueId,
                                                    input.ParentKeywordValueId,
                                                    input.Value,
                                                    _input.Connection,
                                                    _input.CancellationToken));
                                         
                                            await owned.Run();
                                        }
                                    },
                                    ValueDeleted = async input =>
                                    {
                                        // A deletion needs only the value id; like the other
                                        // callbacks it targets the first item inside its own
                                        // OperationStarted scope.
                                        using (OperationStarted())
                                        {
                                            using var owned = _ioc.UpdateFolderKeywordsActionDeletePatchUow(
                                                new UpdateFolderKeywordsActionDeletePatchUowInput(
                                                    ActionInformation, 
                                                    Items.First(), 
                                                    input.KeywordValueId,
                                                    _input.Connection,
                                                    _input.CancellationToken));

                                            await owned.Run();
                                        }
                                    }
                                },
                                _input.CancellationToken));

                        // Called after the assignment, inside the same dispatcher callback.
                        Keywords.Initialise();
                    },
                    DispatcherPriority.Normal,
                    _input.CancellationToken);
            }
        }
    }
}
