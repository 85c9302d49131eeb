/*
 * Lists the workflows of one context and keeps that list in step with create and delete messages.
 * NavigateTo loads all workflows through a get unit of work and rebuilds Workflows sorted by name.
 * AddCommand creates a workflow with a numbered, translated default name and broadcasts a
 * WorkflowCreatedNotification. The handlers registered in the constructor then add or remove rows,
 * but only for notifications from this context, so changes reach the list through the messenger
 * and not straight from the commands.
 */
using Welvidex.Opentree.Application;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    [Autofac.Extras.Bootstrap.IocType]
    internal class WorkflowsSettingsContentViewModel : Common.AbstractViewModel, IWorkflowsSettingsContentViewModel
    {
        private readonly IWorkflowsSettingsContentViewModelAggregateService _ioc;
        private readonly WorkflowsSettingsContentViewModelInput _input;

        public ICommand AddCommand { get; }

        public IList<IWorkflowViewModel> Workflows { get; } = new ObservableCollection<IWorkflowViewModel>();

        public WorkflowsSettingsContentViewModel(IWorkflowsSettingsContentViewModelAggregateService ioc, WorkflowsSettingsContentViewModelInput input) : base()
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            AddCommand = new Common.RelayCommand(
                async (o) =>
                {
                    OperationStarted();
                    try
                    {
                        string name = null;
                        // The translated base name is written into name through the ref argument.
                        Bim.Tools.Managed.StringTranslatorCs.StaticTranslateStringFromMdb("New Workflow", "", (long)Bim.Tools.Managed.TranslatorId.CommandLine, ref name);
                        // The suffix counts existing names that contain the base name as a
                        // substring, plus one. For example, with "New Workflow 1" and "New
                        // Workflow 2" already present, count is 3 and the result is "New Workflow
                        // 3".
                        int count = Workflows.Count(w => w.Name.Contains(name)) + 1;
                        name = $"{name} {count}";
                        CreateWorkflowResponse response = await _ioc.CreateWorkflowUow(new CreateWorkflowUowInput(_input.ContextId, name, _input.Connection, _input.CancellationToken)).Run();
                        // Nothing is added to Workflows here; OnWorkflowCreated adds the row when
                        // this message comes back through the messenger.
                        var workflowCreatedNotification = new WorkflowCreatedNotification { WorkflowId = response.Id, WorkflowName = name, ContextId = _input.ContextId, ContextName = name, UserDisplayName = name };
                        _ioc.ApplicationMessenger.Send(workflowCreatedNotification);
                    }
                    finally
                    {
                        OperationEnded();
                    }
                },
                o => !IsBusy);

            // Both handlers are registered against this instance, so they fire for notifications
            // sent by any workflow or add command, including this one.
            _ioc.ApplicationMessenger.Register<WorkflowCreatedNotification>(this, true, OnWorkflowCreated, true);
            _ioc.ApplicationMessenger.Register<WorkflowDeletedNotification>(this, true, OnWorkflowDeleted, true);
        }

        public async Task NavigateTo()
        {
            GetWorkflowsResponse getWorkflowsResponse = await _ioc.GetWorkflowsUow(new GetWorkflowsUowInput(_input.ContextId, _input.Connection, _input.CancellationToken)).Run();
            await _dispatcherProvider.InvokeAsync(() =>
            {
                Workflows.Clear();
                // The initial list is sorted by name, but rows added later by OnWorkflowCreated
                // are appended at the end.
                foreach (WorkflowDto w in getWorkflowsResponse.Workflows.OrderBy(w => w.Name))
                {
                    IWorkflowViewModel viewModel = _ioc.CreateWorkflowViewModel(new WorkflowViewModelInput(_input.ViewId, _input.ContextId, _input.RootModel, w, _input.Connection, _input.CancellationToken));
                    Workflows.Add(viewModel);
                }
            }, System.Windows.Threading.DispatcherPriority.Normal, _input.CancellationToken);
        }
        public async Task Refresh()
        {
            await Task.CompletedTask;
        }

        /// <summary>
        /// Because this handler is async void, the messenger does not await it, and an exception
        /// from the unit of work does not return to the sender. It re-reads the full workflow by id
        /// rather than trusting the notification's fields.
        /// </summary>
        private async void OnWorkflowCreated(WorkflowCreatedNotification n)
        {
            // Creations in other contexts are ignored.
            if (_input.ContextId != n.ContextId)
                return;
            OperationStarted();
            try
            {
                // Like the delete handler, only creations in this context add a row here.
                GetWorkflowResponse response = await _ioc.GetWorkflowUow(new GetWorkflowUowInput(n.ContextId, n.WorkflowId, _input.Connection, _input.CancellationToken)).Run();
                IWorkflowViewModel viewModel = _ioc.CreateWorkflowViewModel(new WorkflowViewModelInput(_input.ViewId, n.ContextId, _input.RootModel, response.Workflow, _input.Connection, _input.CancellationToken));
                Workflows.Add(viewModel);
            }
            finally
            {
                OperationEnded();
            }
        }

        /// <summary>
        /// Finds the row by workflow id. When no row matches, for example after it was already
        /// removed, the list is left unchanged.
        /// </summary>
        private void OnWorkflowDeleted(WorkflowDeletedNotification n)
        {
            if (_input.ContextId != n.ContextId)
                return;
            OperationStarted();
            try
            {
                IWorkflowViewModel workflow = Workflows.FirstOrDefault(w => w.Workflow.Id.Equals(n.WorkflowId));
                if (workflow != null)
                {
                    Workflows.Remove(workflow);
                }
            }
            finally
            {
                OperationEnded();
            }
        }
    }
}
