/*
 * Lets the user pick one template under a template intent for the first action task item, then
 * posts that choice. Initialise and Refresh share RefreshImpl. RefreshImpl fetches the intent
 * tree, then on the dispatcher rebuilds Intents depth-first, using an explicit stack and a
 * dictionary from intent id to node. Next is enabled only for a template leaf and sends the leaf's
 * intent tree node id, its parent intent's id and its own id. Both operations wrap their work in
 * OperationStarted and OperationEnded; refresh errors are logged and rethrown, and post errors
 * simply propagate.
 */
namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows.Input;
    using Autofac.Extras.Bootstrap;
    using Serilog;
    using Welvidex.Opentree;
    using Welvidex.Opentree.Desktop.Common;

    [IocTypeAttribute(Key = "SelectTemplateIntentActionIdentifier")]
    class SelectTemplateIntentActionViewModel : AbstractViewModel, ISelectTemplateIntentActionViewModel
    {
        /// <summary>
        /// Sentinel parent id for top-level entries: a placeholder dto with this id stands for no
        /// parent. Intent ids from the server must differ from it, or that intent's children would
        /// be treated as top-level.
        /// </summary>
        const long RootNodeId = -2;

        readonly ISelectTemplateIntentActionViewModelAggregateService _ioc;
        readonly ActionViewModelInput _input;

        ITreeNodeViewModel _selectedItem;
        bool _isEmpty;

        public bool AllowAutoselect => true;

        public bool SupportsMultiple => false;

        public ActionInformation ActionInformation => _input.ActionInformation;

        public IList<ActionTaskItem> Items => _input.Items;

        public bool IsFinalAction => false;

        public bool IsEmpty
        {
            get
            {
                return _isEmpty;
            }

            set
            {
                _isEmpty = value;
                OnPropertyChanged(nameof(IsEmpty));
            }
        }

        public ITreeNodeViewModel SelectedItem
        {
            get
            {
                return _selectedItem;
            }

            set
            {
                _selectedItem = value;
                OnPropertyChanged(nameof(SelectedItem));
            }
        }

        public ICommand Refresh { get; }

        public ICommand Back { get; }

        public ICommand Next { get; }

        public ObservableCollection<ITemplateIntentViewModel> Intents { get; } = new ObservableCollection<ITemplateIntentViewModel>();

        public SelectTemplateIntentActionViewModel(
            ISelectTemplateIntentActionViewModelAggregateService ioc,
            ActionViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            // Both casts yield null when the selection is not a template or its parent is not a
            // template intent, and NextImpl then throws ArgumentNullException.
            Next = new RelayCommand(
                async (o) =>
                {
                    await NextImpl(SelectedItem.ParentNode as ITemplateIntentViewModel, SelectedItem as ITemplateViewModel);
                },
                (o) =>
                {
                    // Only a template leaf can be submitted; selecting an intent node leaves Next
                    // disabled.
                    return
                        IsBusy == false &&
                        SelectedItem != null &&
                        SelectedItem is ITemplateViewModel;
                });

            Refresh = new RelayCommand(
                async (o) =>
                {
                    await RefreshImpl();
                },
                (o) => IsBusy == false);
        }

        public async Task Initialise()
        {
            await RefreshImpl();
        }

        async Task RefreshImpl()
        {
            OperationStarted();

            try
            {
                // The fetch runs off the dispatcher, with only the first task item; the tree
                // rebuild is marshalled onto the dispatcher below.
                var getSelectTemplateIntentsResponse =
                    await _ioc.GetSelectTemplateIntentsUow(
                        new GetSelectTemplateIntentsUowInput(
                            ActionInformation,
                            _input.Items.First(),
                            _input.Connection,
                            _input.CancellationToken)).Run();

                await _dispatcherProvider.InvokeAsync(
                    () =>
                    {
                        Intents.Clear();

                        SelectedItem = null;

                        // Maps each intent id already handled to its node, so a child popped later
                        // can find its parent. A repeated intent id makes Add throw.
                        var nodes = new Dictionary<long, ITemplateIntentViewModel>();

                        // Each root is paired with a fresh placeholder dto whose Id is RootNodeId.
                        // The stack pops the last entry first, so roots given as [A, B] end up in
                        // Intents as [B, A].
                        var stack = new Stack<(Application.DocumentTemplateIntentDto, Application.DocumentTemplateIntentDto)>(
                            getSelectTemplateIntentsResponse.IntentTree.Select(i =>
                                (new Application.DocumentTemplateIntentDto { Id = RootNodeId }, i)));

                        while (stack.Any())
                        {
                            var top = stack.Pop();

                            var parentIntentDto = top.Item1;
                            var intentDto = top.Item2;

                            // The lookup succeeds for non-root entries because a child is pushed
                            // only after its parent has been added to nodes.
                            ITemplateIntentViewModel parentIntentVm = parentIntentDto.Id != RootNodeId ? nodes[parentIntentDto.Id] : null;

                            var intentVm = new TemplateIntentViewModel(intentDto.Id, intentDto.Name);

                            if (parentIntentVm != null)
                            {
                                parentIntentVm.Children.Add(intentVm);
                                intentVm.ParentNode = parentIntentVm;
                            }

                            // Registered before its child intents are pushed, so they can find
                            // this node when popped.
                            nodes.Add(intentDto.Id, intentVm);

                            foreach (var templateDto in intentDto.ChildTemplates)
                            {
                                var templateVm = new TemplateViewModel(templateDto.IntentTreeNodeId, templateDto.Id, templateDto.Name);

                                intentVm.Children.Add(templateVm);

                                templateVm.ParentNode = intentVm;
                            }

                            foreach (var childIntentDto in intentDto.ChildIntents)
                            {
                                // The child is paired with its parent's dto, not the view model;
                                // the parent node is found through nodes by dto Id.
                                stack.Push((intentDto, childIntentDto));
                            }

                            // Top-level intents are added to Intents only after their templates
                            // are attached, but their child intents are attached later to this
                            // same instance.
                            if (parentIntentDto.Id == RootNodeId)
                            {
                                Intents.Add(intentVm);
                            }
                        }

                        // Counts only top-level intents; an intent with no templates still makes
                        // the tree non-empty.
                        IsEmpty = Intents.Count == 0;
                    },
                    System.Windows.Threading.DispatcherPriority.Normal,
                    _input.CancellationToken);
            }
            catch (Exception ex)
            {
                // Logged and rethrown so the awaiting command or Initialise caller sees the
                // failure; finally still ends the busy state.
                Log.Warning($"{this}: Refresh Failed");
                Log.Error(ex.ToString());
                throw;
            }
            finally
            {
                OperationEnded();
            }
        }

        /// <summary>
        /// The argument checks run before OperationStarted, so a null argument throws without
        /// touching the busy state.
        /// </summary>
        async Task NextImpl(ITemplateIntentViewModel selectedIntent, ITemplateViewModel selectedTemplate)
        {
            if (selectedIntent == null)
            {
                throw new ArgumentNullException(nameof(selectedIntent));
            }

            if (selectedTemplate == null)
            {
                throw new ArgumentNullException(nameof(selectedTemplate));
            }

            OperationStarted();

            try
            {
                // There is no catch: server errors propagate to the command after finally has
                // ended the busy state.
                await _ioc.PostSelectTemplateIntentUow(
                        new PostSelectTemplateIntentUowInput
                        (
                            ActionInformation,
                            _input.Items.First(),
                            selectedTemplate.IntentTreeNodeId,
                            selectedIntent.Id,
                            selectedTemplate.Id,
                            _input.Connection,
                            _input.CancellationToken)).Run();
            }
            finally
            {
                OperationEnded();
            }
        }
    }
}
