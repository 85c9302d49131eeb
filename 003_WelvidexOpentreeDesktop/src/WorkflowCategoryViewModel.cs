/*
 * Runs the workflow settings category, made of a header holding the available contexts, a list of
 * menu options and the content page of the selected option. NavigateTo rebuilds the options on the
 * dispatcher for the header's chosen context, or context 1 when none is chosen. It then selects
 * the first option, which sets ContentItem and loads that page. HomeCommand builds the settings
 * main menu, sends it through the messenger under this ViewId and loads it. Refresh is forwarded
 * only when the content page is a settings container.
 */
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    public class WorkflowCategoryViewModelInput
    {
        public System.Guid ViewId { get; }
        public IClusterModel Connection { get; }
        public System.Threading.CancellationToken CancellationToken { get; }


        public WorkflowCategoryViewModelInput(
            System.Guid viewId,
            IClusterModel connection, System.Threading.CancellationToken cancellationToken)
        {
            if (viewId == System.Guid.Empty) { throw new System.ArgumentNullException(nameof(viewId)); }
            ViewId = viewId;

            Connection = connection ?? throw new System.ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;

        }
    }
    [IocType]
    internal class WorkflowCategoryViewModel : AbstractCategoryViewModel, IWorkflowCategoryViewModel 
    {
        private readonly IWorkflowCategoryViewModelAggregateService _ioc;
        private readonly WorkflowCategoryViewModelInput _input;

        private IViewModel _contentItem;

        public IViewModel ContentItem
        {
            get => _contentItem;
            private set
            {
                _contentItem = value;
                OnPropertyChanged(nameof(ContentItem));
            }
        }

        public ICommand HomeCommand { get; }

        public ICommand SelectOption { get; }

        public IViewModel Header { get; } = new WorkflowCategoryHeaderViewModel();

        public System.Collections.Generic.IList<IMenuItemViewModel> Options { get; } = new System.Collections.ObjectModel.ObservableCollection<IMenuItemViewModel>();


        public WorkflowCategoryViewModel(IWorkflowCategoryViewModelAggregateService ioc,
            WorkflowCategoryViewModelInput input)
        {
            _ioc = ioc ?? throw new System.ArgumentNullException(nameof(ioc));
            _input = input ?? throw new System.ArgumentNullException(nameof(input));

            // The main menu view model is created on the dispatcher at ContextIdle priority. It is
            // sent as a GotoSettingMessage addressed with ViewId before its NavigateTo runs, so it
            // is sent before its data is loaded.
            HomeCommand = new RelayCommand(async (o) =>
            {
                OperationStarted();
                try
                {
                    var settings = await _dispatcherProvider.InvokeAsync(() => _ioc.CreateSettingsMainMenuViewModel(new SettingsMainMenuViewModelInput(_input.ViewId, _input.Connection, _input.CancellationToken)), System.Windows.Threading.DispatcherPriority.ContextIdle, _input.CancellationToken);
                    _ioc.ApplicationMessenger.Send(new GotoSettingMessage(settings), _input.ViewId);

                    await settings.NavigateTo();

                }
                finally
                {
                    OperationEnded();
                }
            }, (o) => !IsBusy);

            SelectOption = new RelayCommand(async (o) =>
            {
                // A parameter that is not a menu item is ignored; CanExecute already rules out
                // null.
                if (!(o is IMenuItemViewModel menu))
                {
                    return;
                }

                OperationStarted();
                try
                {
                    var selectedItem = menu.Item;

                    // ContentItem changes and raises PropertyChanged before loading starts, and if
                    // loading throws, the new page stays selected.
                    ContentItem = selectedItem;

                    await selectedItem.NavigateTo();
                }
                finally
                {
                    OperationEnded();
                }
            }, (o) => !IsBusy && o != null);

        }

        public async Task Refresh()
        {
            if (ContentItem is ISettingsContainerViewModel container)
            {
                await container.Refresh();
            }
        }

        public async Task NavigateTo()
        {
            OperationStarted();
            // Header is always a WorkflowCategoryHeaderViewModel, but its WorkflowItem starts out
            // null. Until one is set, the context falls back to 1, the id of the single context
            // the header lists.
            var contextId = ((WorkflowCategoryHeaderViewModel)Header)?.WorkflowItem?.ContextId ?? 1;
            try
            {
                // This view model passes itself as the root model of each option, and the first
                // option, Stages, is selected at once. Options.First cannot fail because two items
                // were just added.
                await _dispatcherProvider.InvokeAsync(() =>
                {
                    Options.Clear();
                    Options.Add(_ioc.CreateStagesMenuItemViewModel(new StagesMenuItemViewModelInput(_input.ViewId, contextId, this, _input.Connection, _input.CancellationToken)));
                    Options.Add(_ioc.CreateWorkflowsMenuItemViewModel(new WorkflowsMenuItemViewModelInput(_input.ViewId, contextId, this, _input.Connection, _input.CancellationToken)));
                    SelectOption.Execute(Options.First());

                }, System.Windows.Threading.DispatcherPriority.ContextIdle, _input.CancellationToken);
            }
            finally
            {
                OperationEnded();
            }
        }
    }

    /// <summary>
    /// Header of the category: it lists the contexts to choose from and holds the chosen one in
    /// WorkflowItem, which NavigateTo reads.
    /// </summary>
    internal class WorkflowCategoryHeaderViewModel : AbstractViewModel
    {

        private ContextViewModel _workflowItem;

        public ContextViewModel WorkflowItem
        {
            get => _workflowItem;
            set
            {
                _workflowItem = value;
                OnPropertyChanged(nameof(WorkflowItem));
            }
        }

        public System.Collections.Generic.IList<ContextViewModel> WorkflowContext { get; } = new System.Collections.ObjectModel.ObservableCollection<ContextViewModel>();

        public WorkflowCategoryHeaderViewModel()
        {
            // Only one context, with id 1, is listed, and none is selected at first.
            WorkflowContext.Add(new ContextViewModel { ContextId = 1, Name = "CAD Context" });
        }
    }

    internal class ContextViewModel : AbstractViewModel
    {
        public long ContextId { get; set; }
        public string Name { get; set; }
    }


}
