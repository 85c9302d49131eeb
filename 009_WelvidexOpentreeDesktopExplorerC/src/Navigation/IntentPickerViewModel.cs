/*
 * Lets the user pick one intent from a tree of intents loaded from a unit of work.
 * IntentPickerViewModelInput validates and carries the view id, connection and cancellation token.
 * ShowDialog opens the picker and, while AvailableIntents is empty, starts PopulateList on a pool
 * thread. PopulateList turns the nested DTOs into Intent nodes on the dispatcher, with top-level
 * nodes in AvailableIntents and children under their parent. Selecting a node through SelectedView
 * stores the node's Content and sets Value from it.
 */
namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using Autofac.Extras.Bootstrap;
    using Welvidex.Opentree.Application;
    using Welvidex.Opentree.Desktop.Common;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows.Threading;

    public class IntentPickerViewModelInput
    {
        public Guid ViewId { get; }
        public IClusterModel Connection { get; }
        public CancellationToken CancellationToken { get; }
        public IntentPickerViewModelInput(Guid viewId, IClusterModel connection, CancellationToken cancellationToken)
        {
            // An empty view id and a null connection are both rejected with ArgumentNullException.
            // The token is taken as is.
            if (viewId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(viewId));
            }
            ViewId = viewId;
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));

            CancellationToken = cancellationToken;
        }
    }
    /// <summary>
    /// Tree node for the picker. Content is the selectable display item, and Intents holds the
    /// child nodes that PopulateList fills in.
    /// </summary>
    public class Intent : AbstractViewModel
    {
        public TextCritieraItemDisplayValueViewModel Content { get; set; }
        public IList<Intent> Intents { get; } = new ObservableCollection<Intent>();
    }

    [IocType]
    internal class IntentPickerViewModel : AbstractPickerViewModel, IIntentPickerViewModel
    {
        public IList<Intent> AvailableIntents { get; } = new ObservableCollection<Intent>();
        public bool DialogClosed { get; private set; }

        private readonly IIntentPickerViewModelAggregateService _ioc;
        private readonly IntentPickerViewModelInput _input;

        private IViewModel _selectedView;
        private CriteriaItemValueDto _value;
        public CriteriaItemValueDto Value
        {
            get { return _value; }
            set
            {
                _value = value;
                OnPropertyChanged(nameof(Value));
            }
        }
        public IViewModel SelectedView
        {
            get { return _selectedView; }
            set
            {
                // Only Intent nodes are accepted. Anything else, including null, returns early and
                // leaves both SelectedView and Value unchanged.
                if (!(value is Intent intent))
                {
                    return;
                }
                // The node's Content is stored, not the node itself, so SelectedView returns the
                // display item rather than the Intent passed in.
                _selectedView = intent.Content;
                // At this point value is always a non-null Intent, so a node whose Content is not
                // a TextCritieraItemDisplayValueViewModel, including a null Content, clears Value.
                if (_selectedView is TextCritieraItemDisplayValueViewModel textCritieraItemDisplayValueViewModel)
                {
                    this.Value = textCritieraItemDisplayValueViewModel.Value as CriteriaItemValueDto;
                }
                else if (value != null)
                {
                    this.Value = null;
                }
            }
        }

        public IntentPickerViewModel(IIntentPickerViewModelAggregateService ioc, IntentPickerViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public override void ShowDialog()
        {
            this.DialogClosed = false;
            IsOpen = true;
            // Loading happens only while there are no top-level intents, so later opens reuse the
            // built tree.
            if (!this.AvailableIntents.Any())
            {
                Task.Run(() => PopulateList());
            }
        }

        private async Task PopulateList()
        {
            // The finally block pairs this call with OperationEnded whether the fetch succeeds,
            // throws or is cancelled.
            base.OperationStarted();
            try
            {
                GetIntentCriteriaItemsResponse intentItems = await _ioc.GetIntentCriteriaItemsUow(new GetIntentCriteriaItemsUowInput(_input.ViewId, _input.Connection, _input.CancellationToken)).Run();

                await _dispatcherProvider.InvokeAsync(() =>
                {
                    // The tree is built with an explicit stack of (parent node, child DTOs) pairs
                    // instead of recursion. A null parent marks the top level.
                    Stack<(Intent parentIntent, IList<IntentDto> intentDtos)> itemStack = new Stack<(Intent, IList<IntentDto>)>();
                    // The stack is seeded with the top-level DTO list and no parent.
                    itemStack.Push((null, intentItems.Intents));
                    while (itemStack.Any())
                    {
                        var item = itemStack.Pop();
                        var parentIntent = item.parentIntent;
                        var intents = item.intentDtos;

                        foreach (var intent in intents)
                        {
                            Intent displayedIntent = new Intent()
                            {
                                Content = new TextCritieraItemDisplayValueViewModel(new CriteriaItemValueDto { Id = intent.Id, Name = intent.Name })
                            };
                            // A null parent means the node belongs at the top level. Otherwise the
                            // node goes into its parent's Intents.
                            if (parentIntent == null == true)
                            {
                                AvailableIntents.Add(displayedIntent);
                            }
                            else
                            {
                                parentIntent.Intents.Add(displayedIntent);
                            }
                            // Children are pushed only after their parent node exists, so they can
                            // attach to it when popped. For top-level [A, B] with children [a1]
                            // and [b1], A and B are added first, then B's entry is popped and b1
                            // goes under B, then a1 under A. Each child list keeps its DTO order.
                            if (intent.Intents.Any())
                            {
                                itemStack.Push((displayedIntent, intent.Intents));
                            }
                        }
                    }
                }, DispatcherPriority.Normal, _input.CancellationToken);
            }
            finally
            {
                base.OperationEnded();
            }
        }
    }
}
