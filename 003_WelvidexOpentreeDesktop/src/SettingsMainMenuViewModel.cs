/*
 * Top-level settings menu that lists the account, security and workflow categories and opens the
 * one that is selected. NavigateTo rebuilds the options on the dispatcher from the shared view id,
 * connection and token. SelectOption asks the chosen option for its container view model and
 * announces it with a GotoSettingMessage that names this menu as the return target, then navigates
 * into it. Refresh has nothing to reload and completes at once.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Windows.Threading;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    public class SettingsMainMenuViewModelInput
    {
        public Guid ViewId { get; }
        public IClusterModel Connection { get; }
        public CancellationToken CancellationToken { get; }

        public SettingsMainMenuViewModelInput(
            Guid viewId,
            IClusterModel connection,
            CancellationToken cancellationToken)
        {
            if (viewId == Guid.Empty)
            {
                // An empty view id throws ArgumentNullException; the id keys each message this
                // menu sends.
                throw new ArgumentNullException(nameof(viewId));
            }

            ViewId = viewId;
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class SettingsMainMenuViewModel : AbstractViewModel, ISettingsMainMenuViewModel
    {
        private readonly ISettingsMainMenuViewModelAggregateService _ioc;
        private readonly SettingsMainMenuViewModelInput _input;

        /// <summary>
        /// After each NavigateTo it holds exactly three entries, in account, security, workflow
        /// order.
        /// </summary>
        public ObservableCollection<ICategoryOptionViewModel> Options { get; } = new ObservableCollection<ICategoryOptionViewModel>();

        public ICommand SelectOption { get; }

        public SettingsMainMenuViewModel(
            ISettingsMainMenuViewModelAggregateService ioc,
            SettingsMainMenuViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            // The parameter is cast directly, so a non-null value that is not an
            // ICategoryOptionViewModel throws InvalidCastException. The can-execute check blocks
            // null and busy states.
            SelectOption = new RelayCommand(async o =>
            {
                {
                    OperationStarted();
                    try
                    {
                        var option = (ICategoryOptionViewModel) o;
                        // The option's view model is created on the dispatcher with the menu's
                        // cancellation token; the message is sent only after creation succeeds.
                        var viewModel = await _dispatcherProvider.InvokeAsync(() => option.GetViewModel(),
                            DispatcherPriority.Normal,
                            _input.CancellationToken);
                        // This menu is recorded as the ReturnViewModel, whereas the security
                        // category's home command sends null.
                        _ioc.ApplicationMessenger.Send(new GotoSettingMessage(viewModel, this), _input.ViewId);
                        // The message goes out before the category's NavigateTo is awaited, so
                        // receivers see the new view model before its options are filled.
                        await viewModel.NavigateTo();
                    }
                    finally
                    {
                        // Runs even when the cast or creation throws, so the busy state never
                        // stays set.
                        OperationEnded();
                    }
                }
            }, o => !IsBusy && o != null);
        }

        /// <summary>
        /// No state here depends on changing data, so refreshing is an already completed task.
        /// </summary>
        public Task Refresh()
        {
            return Task.CompletedTask;
        }

        public async Task NavigateTo()
        {
            // The busy state set here also disables SelectOption while the option list is being
            // rebuilt.
            OperationStarted();
            try
            {
                await _dispatcherProvider.InvokeAsync(
                    () =>
                    {
                        // Clearing first keeps repeated navigation from duplicating the Account,
                        // Security and Workflow entries.
                        Options.Clear();
                        Options.Add(
                            _ioc.CreateAccountCategoryOptionViewModel(
                                new AccountCategoryOptionViewModelInput(
                                    _input.ViewId,
                                    _input.Connection,
                                    _input.CancellationToken)));
                        Options.Add(
                            _ioc.CreateSecurityCategoryOptionViewModel(
                                new SecurityCategoryOptionViewModelInput(
                                    _input.ViewId,
                                    _input.Connection,
                                    _input.CancellationToken)));
                        Options.Add(
                            _ioc.CreateWorkflowCategoryOptionViewModel(
                                new WorkflowCategoryOptionViewModelInput(
                                    _input.ViewId,
                                    _input.Connection,
                                    _input.CancellationToken)));
                    },
                    DispatcherPriority.Normal,
                    _input.CancellationToken);
            }
            finally
            {
                OperationEnded();
            }
        }
    }
}
