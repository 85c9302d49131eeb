/*
 * Lets the user pick a copy intent together with a template or import filetype from a tree, then
 * posts that choice. Initialise and the Refresh command both run RefreshImpl. RefreshImpl fetches
 * the intent tree and source document and rebuilds Intents on the dispatcher. SelectedItem holds
 * the current choice, and Next is enabled only when that choice is a template or filetype node and
 * no operation is running. NextImpl turns the node and its parent intent into a
 * SelectedCopyIntentDto and posts it for the first item.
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

    [IocType(Key = "SelectCopyIntentActionIdentifier")]
    internal class SelectCopyIntentActionViewModel : AbstractViewModel, ISelectCopyIntentActionViewModel
    {
        private readonly ISelectCopyIntentActionViewModelAggregateService _ioc;

        private readonly ActionViewModelInput _input;

        public SelectCopyIntentActionViewModel(ISelectCopyIntentActionViewModelAggregateService ioc, ActionViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            Next = new RelayCommand(
                async o =>
                {
                    // Template and filetype nodes get the intent they were added under as
                    // ParentNode in RefreshImpl, so this cast yields that intent; the canExecute
                    // check below limits SelectedItem to those two kinds.
                    await NextImpl(SelectedItem.ParentNode as ITreeNodeWithChildrenViewModel, SelectedItem);
                },
                o => !IsBusy && SelectedItem != null && (SelectedItem is ITemplateViewModel || SelectedItem is IImportFiletypeViewModel)
            );

            Refresh = new RelayCommand(
                async o => { await RefreshImpl(); },
                o => !IsBusy
            );
        }

        public bool AllowAutoselect => true;


        public bool SupportsMultiple => false;


        public ActionInformation ActionInformation => _input.ActionInformation;


        public IList<ActionTaskItem> Items => _input.Items;


        public bool IsFinalAction => false;


        public ObservableCollection<ITreeNodeWithChildrenViewModel> Intents { get; } = new ObservableCollection<ITreeNodeWithChildrenViewModel>();

        public PasteSourceDocumentDto SourceDocument { get; set; }

        private ITreeNodeViewModel _selectedItem;
        public ITreeNodeViewModel SelectedItem
        {
            get => _selectedItem;
            set
            {
                _selectedItem = value;
                OnPropertyChanged(nameof(SelectedItem));
            }
        }

        public ICommand Refresh { get; }


        public ICommand Back { get; }


        public ICommand Next { get; }

        
        public async Task Initialise()
        {
            await RefreshImpl();
        }

        private async Task RefreshImpl()
        {
            OperationStarted();

            try
            {
                // Only the first item is queried, and SourceDocument is set here, outside the
                // dispatcher call, before the tree is rebuilt.
                var getSelectCopyIntentsResponse = await _ioc.GetSelectCopyIntentsUow(new GetSelectCopyIntentsUowInput(ActionInformation, Items.First(), _input.Connection, _input.CancellationToken)).Run();
                SourceDocument = getSelectCopyIntentsResponse.SourceDocument;

                await _dispatcherProvider.InvokeAsync(() =>
                {
                    // Clearing first makes each refresh replace the whole tree and drop the
                    // previous selection.
                    Intents.Clear();
                    SelectedItem = null;

                    // Maps intent ids to the nodes already built; a child is pushed only after its
                    // parent has been added, so the parent lookup below finds it, while a repeated
                    // intent id makes Add throw ArgumentException.
                    var treeNodesById = new Dictionary<long, ITreeNodeWithChildrenViewModel>();
                    var stack = new Stack<(DocumentCopyIntentDto Parent, DocumentCopyIntentDto Intent)>(getSelectCopyIntentsResponse.IntentTree.Select(i => (new DocumentCopyIntentDto { Id = -2L }, i)));
                    while (stack.Any())
                    {
                        var (parentInt, currentInt) = stack.Pop();

                        // Roots get no tree parent, so they are not attached to any node's
                        // Children.
                        var treeParent = parentInt.Id == -2L ? default : treeNodesById[parentInt.Id];
                        // An intent with any child templates becomes a TemplateIntentViewModel;
                        // otherwise it becomes an ImportIntentViewModel that carries its target
                        // stages.
                        var treeInt = currentInt.ChildTemplates.Any() ? (ITreeNodeWithChildrenViewModel)new TemplateIntentViewModel(currentInt.Id, currentInt.Name) : new ImportIntentViewModel(currentInt.Id, currentInt.Name, currentInt.TargetStages);

                        // Add this node the parent
                        if (treeParent != null)
                        {
                            treeParent.Children.Add(treeInt);
                            treeInt.ParentNode = treeParent;
                        }
                        treeNodesById.Add(currentInt.Id, treeInt);

                        foreach (var template in currentInt.ChildTemplates)
                        {
                            var treeTemplate = new TemplateViewModel(template.IntentTreeNodeId, template.Id, template.Name);
                            treeInt.Children.Add(treeTemplate);
                            treeTemplate.ParentNode = treeInt;
                            // Every template is marked selected and assigned to SelectedItem, so
                            // after the rebuild SelectedItem is the last template built in walk
                            // order, or null if there are none.
                            treeTemplate.IsSelected = true;
                            SelectedItem = treeTemplate;
                        }

                        // Filetypes are added after the templates and are never preselected.
                        foreach (var filetype in currentInt.Filetypes)
                        {
                            var treeFiletype = new ImportFiletypeViewModel(filetype.IntentTreeNodeId, filetype.Id, filetype.Name);
                            treeInt.Children.Add(treeFiletype);
                            treeFiletype.ParentNode = treeInt;
                        }

                        // Children are popped next, depth first, and land in this node's Children
                        // after its templates and filetypes, in reverse of ChildIntents order.
                        foreach (var child in currentInt.ChildIntents)
                        {
                            stack.Push((currentInt, child));
                        }

                        if (parentInt.Id == -2L)
                        {
                            Intents.Add(treeInt);
                        }
                    }

                }, System.Windows.Threading.DispatcherPriority.Normal, _input.CancellationToken);
            }
            catch(Exception e)
            {
                Log.Warning($"{this}: Refresh Failed");
                Log.Error(e.ToString());
                // The error is rethrown after logging, so Initialise and the Refresh command see
                // the failure.
                throw;
            }
            finally
            {
                OperationEnded();
            }
        }

        /// <summary>
        /// Implementation of what to do when next is clicked.
        /// </summary>
        private async Task NextImpl(ITreeNodeWithChildrenViewModel selectedIntent, ITreeNodeViewModel selectedNode)
        {
            // A template or filetype whose ParentNode is not an intent with children arrives here
            // as null and is rejected.
            if (selectedIntent is null)
            {
                throw new ArgumentNullException(nameof(selectedIntent));
            }

            if (selectedNode is null)
            {
                throw new ArgumentNullException(nameof(selectedNode));
            }

            OperationStarted();

            try
            {
                // Whichever of FileTypeId and TemplateId does not apply is sent as -1; for
                // example, filetype 7 under intent 3 gives FileTypeId 7, TemplateId -1 and
                // IntentId 3. A node of neither kind leaves the DTO null, and the input
                // constructor then throws ArgumentNullException.
                SelectedCopyIntentDto selectCopyIntentDto = null;
                if (selectedNode is IImportFiletypeViewModel filetype)
                {
                    selectCopyIntentDto = new SelectedCopyIntentDto
                    {
                        FileTypeId = filetype.Id,
                        IntentTreeNodeId = filetype.IntentTreeNodeId,
                        IntentId = selectedIntent.Id,
                        TemplateId = -1L
                    };
                }
                else if (selectedNode is ITemplateViewModel template)
                {
                    selectCopyIntentDto = new SelectedCopyIntentDto
                    {
                        FileTypeId = -1L,
                        IntentTreeNodeId = template.IntentTreeNodeId,
                        IntentId = selectedIntent.Id,
                        TemplateId = template.Id
                    };
                }

                // This is posted for the first item only, and there is no catch, so a failure
                // reaches the command after the finally block has run.
                await _ioc.PostSelectCopyIntentUow(new PostSelectCopyIntentUowInput(ActionInformation, Items.First(), selectCopyIntentDto, _input.Connection, _input.CancellationToken)).Run();
            }
            finally
            {
                OperationEnded();
            }
        }
    }

}
