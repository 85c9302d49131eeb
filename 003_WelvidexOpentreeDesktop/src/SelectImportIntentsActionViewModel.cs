/*
 * Lets the user pick one filetype under an import intent for the first action task item, then
 * sends that choice to the server. Initialise and Refresh both run RefreshImpl. RefreshImpl
 * fetches the intent tree and the import files through a unit of work, then rebuilds Intents on
 * the dispatcher, with intents as branches and filetypes as leaves. Next is enabled only for a
 * selected filetype leaf; NextImpl pairs that leaf with its parent intent and the first stored
 * import file and posts a single selection. Both operations wrap their work in OperationStarted
 * and OperationEnded, and the commands refuse to run while IsBusy.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Serilog;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    [IocType(Key = "SelectImportIntentsActionIdentifier")]
    internal class SelectImportIntentsActionViewModel : AbstractViewModel, ISelectImportIntentsActionViewModel
    {
        private readonly ISelectImportIntentsActionViewModelAggregateService _ioc;
        private readonly ActionViewModelInput _input;

        private ITreeNodeViewModel _selectedItem;
        /// <summary>
        /// Import files kept from the last refresh. NextImpl reads only the first entry, so Next
        /// relies on a refresh having filled this list.
        /// </summary>
        private IList<DocumentImportFileDto> _files;
        private bool _isEmpty;

        public ObservableCollection<IImportIntentViewModel> Intents { get; }
            = new ObservableCollection<IImportIntentViewModel>();

        public bool AllowAutoselect => true;

        public bool SupportsMultiple => false;

        public ActionInformation ActionInformation => _input.ActionInformation;

        public IList<ActionTaskItem> Items => _input.Items;

        public bool IsFinalAction => false;

        public ITreeNodeViewModel SelectedItem
        {
            get => _selectedItem;
            set { _selectedItem = value; OnPropertyChanged(nameof(SelectedItem)); }
        }

        public bool IsEmpty
        {
            get => _isEmpty;
            set { _isEmpty = value; OnPropertyChanged(nameof(IsEmpty)); }
        }

        public ICommand Refresh { get; }

        public ICommand Back { get; }

        public ICommand Next { get; }

        public SelectImportIntentsActionViewModel(ISelectImportIntentsActionViewModelAggregateService ioc, ActionViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
            // Both casts yield null when the selection is not a filetype or its parent is not an
            // intent, and NextImpl then throws ArgumentNullException. The CanExecute predicate
            // below allows only filetype leaves.
            Next = new RelayCommand(async o => await NextImpl(SelectedItem.ParentNode as IImportIntentViewModel, SelectedItem as IImportFiletypeViewModel),
                o => !IsBusy && SelectedItem != null && SelectedItem is IImportFiletypeViewModel);
            Refresh = new RelayCommand(async o => await RefreshImpl(), o => !IsBusy);
        }

        public async Task Initialise()
        {
            await RefreshImpl();
        }

        private async Task RefreshImpl()
        {
            OperationStarted();
            try
            {
                // Only the first task item is sent, which fits SupportsMultiple being false. The
                // fetch runs off the dispatcher; only the rebuild below is marshalled onto it.
                var getSelectImportIntentsResponse = await _ioc.GetSelectImportIntentsUow(new GetSelectImportIntentsUowInput(ActionInformation, Items.First(), _input.Connection, _input.CancellationToken)).Run();
                _files = getSelectImportIntentsResponse.ImportFiles;

                // Intents and SelectedItem are bound to the view, so they change on the dispatcher
                // thread. The action's cancellation token is passed along with the callback.
                await _dispatcherProvider.InvokeAsync(() =>
                {
                    Intents.Clear();
                    SelectedItem = null;
                    // Depth-first walk with an explicit stack, seeded with each root intent paired
                    // with a null parent; a null parent marks a top-level node. Because the stack
                    // pops the last entry first, roots given as [A, B] end up in Intents as [B,
                    // A], and child intents are likewise added in reverse order.
                    var stack = new Stack<(ImportIntentViewModel parentIntent, DocumentImportIntentDto intent)>(getSelectImportIntentsResponse.IntentTree.Select(i => ((ImportIntentViewModel)null, i)));
                    while (stack.Any())
                    {
                        var (parentIntent, intent) = stack.Pop();
                        // A parent model always exists before its children are handled, because
                        // children are pushed only after their parent's model is built.
                        var intentModel = new ImportIntentViewModel(intent.Id, intent.Name, intent.TargetStages);
                        if (parentIntent == null)
                        {
                            Intents.Add(intentModel);
                        }
                        else
                        {
                            parentIntent.Children.Add(intentModel);
                            // ParentNode links let Next reach the owning intent from a selected
                            // filetype leaf.
                            intentModel.ParentNode = parentIntent;
                        }
                        // A filetype is added to its intent's Children before any child intents,
                        // so filetypes come first under each intent.
                        foreach (var filetype in intent.Filetypes)
                        {
                            var filetypeModel = new ImportFiletypeViewModel(filetype.IntentTreeNodeId, filetype.Id, filetype.Name);
                            intentModel.Children.Add(filetypeModel);
                            filetypeModel.ParentNode = intentModel;
                        }
                        foreach (var childIntent in intent.ChildIntents)
                        {
                            stack.Push((intentModel, childIntent));
                        }
                    }
                    // Counts only top-level intents; one intent with no filetypes still makes the
                    // tree non-empty.
                    IsEmpty = Intents.Count == 0;
                }, System.Windows.Threading.DispatcherPriority.Normal, _input.CancellationToken);
            }
            catch (Exception e)
            {
                Log.Warning($"{this}: Refresh failed");
                Log.Error(e.ToString());
                // The exception is rethrown after logging, so it reaches the awaiting command.
                // OperationEnded still runs in finally.
                throw;
            }
            finally
            {
                OperationEnded();
            }
        }

        private async Task NextImpl(IImportIntentViewModel selectedIntent, IImportFiletypeViewModel selectedFiletype)
        {
            if (selectedIntent == null)
            {
                throw new ArgumentNullException(nameof(selectedIntent));
            }

            if (selectedFiletype == null)
            {
                throw new ArgumentNullException(nameof(selectedFiletype));
            }

            OperationStarted();
            try
            {
                var importIntents = new[]
                {
                    new SelectedIntentDto
                    {
                        // First throws InvalidOperationException when the refresh returned no
                        // import files, before anything is posted.
                        FileId = _files.First().Id,
                        FileTypeId = selectedFiletype.Id,
                        IntentTreeNodeId = selectedFiletype.IntentTreeNodeId,
                        IntentId = selectedIntent.Id
                    }
                };
                // There is no catch here: server errors propagate to the command, and finally only
                // clears the busy state.
                await _ioc.PostSelectImportIntentsUow(new PostSelectImportIntentsUowInput(ActionInformation, Items.First(), importIntents, _input.Connection, _input.CancellationToken)).Run();
            }
            finally
            {
                OperationEnded();
            }
        }
    }
}
