/*
 * Edits which workflow rights a role holds. Initialize loads all workflows, sorted by name, into
 * Items as TeamWorkflowViewModel trees. SelectNodes builds SelectedItems, a smaller tree of
 * workflows, stages and tasks taken from the role's existing workflow rights. When a task's check
 * state changes in a workflow tree, ViableTaskHasChanged adds or removes the right on the server,
 * updates RoleDto.Rights, and adds the task to the selection tree or removes it from there.
 * SelectedItemsEmpty is kept in step with whether that selection has any entries.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Identity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Bundles what the view model needs. An empty view id is rejected with ArgumentNullException,
    /// the same as the null references.
    /// </summary>
    public class ManageWorkflowRightsViewModelInput
    {
        public Guid ViewId { get; }

        public IRoleViewModel RoleModel { get; }

        public IClusterModel Connection { get; }

        public CancellationToken CancellationToken { get; }

        public ManageWorkflowRightsViewModelInput(Guid viewId, IRoleViewModel roleModel, IClusterModel connection, CancellationToken cancellationToken)
        {
            if (viewId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(viewId));
            }
            ViewId = viewId;
            RoleModel = roleModel ?? throw new ArgumentNullException(nameof(roleModel));
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class ManageWorkflowRightsViewModel : AbstractViewModel, IManageWorkflowRightsViewModel
    {
        private readonly IManageWorkflowRightsViewModelAggregateService _ioc;
        private readonly ManageWorkflowRightsViewModelInput _input;
        private GetWorkflowsResponse _workflowResponse;
        private bool _isExpanded;
        private bool _selectedItemsEmpty;

        public bool IsExpanded
        {
            get => _isExpanded;
            set
            {
                _isExpanded = value;
                OnPropertyChanged(nameof(IsExpanded));
            }
        }

        public bool SelectedItemsEmpty
        {
            get => _selectedItemsEmpty;
            set
            {
                _selectedItemsEmpty = value;
                OnPropertyChanged(nameof(SelectedItemsEmpty));
            }
        }

        public IList<IWorkFlowItem> SelectedItems { get; } = new ObservableCollection<IWorkFlowItem>();

        public IList<IWorkFlowItem> Items { get; } = new ObservableCollection<IWorkFlowItem>();

        public ManageWorkflowRightsViewModel(IManageWorkflowRightsViewModelAggregateService ioc, ManageWorkflowRightsViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task Initialize()
        {
            // The selection is reset before the workflow query, so it is already empty while that
            // call is pending.
            _workflowResponse = new GetWorkflowsResponse();
            SelectedItemsEmpty = true;
            SelectedItems.Clear();
            _workflowResponse = await _ioc.GetWorkflowsUow(new GetWorkflowsUowInput(1, _input.Connection, _input.CancellationToken)).Run();
            Items.Clear();

            foreach (WorkflowDto workflowDto in _workflowResponse.Workflows.OrderBy(w => w.Name))
            {
                try
                {
                    // Each workflow gets ViableTaskHasChanged as its callback, so check changes
                    // anywhere in its tree are reported back here.
                    TeamWorkflowViewModel model = new TeamWorkflowViewModel(_ioc, workflowDto, ViableTaskHasChanged);
                    // Only workflows whose Initialize returns true are shown. An exception from
                    // one workflow is swallowed and that workflow is skipped, so the rest still
                    // load.
                    bool result = await model.Initialize(_input.CancellationToken);
                    if (result)
                    {
                        Items.Add(model);
                    }
                }
                catch
                {
                }
            }
        }

        public async Task SelectNodes()
        {
            OperationStarted();
            try
            {
                SelectedItems.Clear();
                // The flag is false while the rebuild runs and is set from the real count at the
                // end.
                SelectedItemsEmpty = false;

                // Workflows are loaded lazily on first use; if loading yields none, the next call
                // loads them again.
                if (Items.Count == 0)
                {
                    await Initialize();
                }
                await _dispatcherProvider.InvokeAsync(
                    () =>
                    {
                        // Only rights whose identifier is an ApplicationWorkflowRightIdentifier
                        // are considered. Each such right is offered to every workflow, and
                        // AddToSelection ignores the workflows that do not return a match.
                        foreach (RightDto rightDto in _input.RoleModel.RoleDto.Rights.Where(
                            r => r.Identifier is ApplicationWorkflowRightIdentifier))
                        {
                            foreach (TeamWorkflowViewModel workflow in Items)
                            {
                                AddToSelection(rightDto.Uri, workflow);
                            }
                        }
                        SelectedItemsEmpty = SelectedItems.Count == 0;
                    }, _input.CancellationToken);
            }
            finally
            {
                OperationEnded();
            }
        }

        /// <summary>
        /// The uri is split into workflow, stage and task-definition ids. Checking a task adds the
        /// right on the server, then to RoleDto.Rights, then to the selection tree; First throws if
        /// no loaded workflow has that id. Unchecking removes the right on the server, then the
        /// first local right with an equal Uri, then the task from the selection tree.
        /// </summary>
        private async Task ViableTaskHasChanged(string uri, RightDto rightDto, bool state)
        {
            (Guid workflowId, Guid stageId, Guid taskDefinitionId) = ProductRights.ParseWorkflowUri(uri);

            if (state)
            {
                await _ioc.AddRoleRightUow(new AddRoleRightUowInput(_input.RoleModel.TeamDto, _input.RoleModel.RoleDto, uri, _input.Connection, _input.CancellationToken)).Run();

                _input.RoleModel.RoleDto.Rights.Add(rightDto);

                AddToSelection(uri, Items.First(w => w.Id.Equals(workflowId)) as TeamWorkflowViewModel);
            }
            else
            {
                await _ioc.RemoveRoleRightUow(new RemoveRoleRightUowInput(_input.RoleModel.TeamDto, _input.RoleModel.RoleDto, uri, _input.Connection, _input.CancellationToken)).Run();

                RightDto dto = _input.RoleModel.RoleDto.Rights.FirstOrDefault(r => r.Uri.Equals(uri));
                if (dto != default)
                {
                    _input.RoleModel.RoleDto.Rights.Remove(dto);
                }

                RemoveSelection(workflowId, stageId, taskDefinitionId);
            }
            SelectedItemsEmpty = SelectedItems.Count == 0;
        }

        /// <summary>
        /// Merges one path into SelectedItems. The code expects GetViableTask to return a workflow
        /// whose first stage holds the matching task. A workflow not yet selected is added whole.
        /// If its stage is already selected, only the task is added to it. Otherwise the stage is
        /// added under the existing workflow.
        /// </summary>
        private void AddToSelection(string uri, TeamWorkflowViewModel workflow)
        {
            IWorkFlowItem viableTask = workflow.GetViableTask(uri);
            if (!(viableTask is TeamWorkflowViewModel selectedWorkflow))
            {
                return;
            }

            IWorkFlowItem workFlowItem = SelectedItems.FirstOrDefault(w => w.Id.Equals(selectedWorkflow.Id));
            if (workFlowItem == null)
            {
                SelectedItems.Add(selectedWorkflow);
                return;
            }

            if (workFlowItem.Items.FirstOrDefault(s => s.Id.Equals(selectedWorkflow.Items.First().Id)) is TeamWorkflowStageViewModel stage)
            {
                stage.Items.Add(selectedWorkflow.Items.First().Items.First());
            }
            else
            {
                workFlowItem.Items.Add(selectedWorkflow.Items.First());
            }
        }

        /// <summary>
        /// Removes the task, then drops its stage if that leaves the stage empty, then drops the
        /// workflow if that leaves it with no stages. Pruning goes bottom-up so no empty branch
        /// stays visible.
        /// </summary>
        private void RemoveSelection(Guid workflowId, Guid stageId, Guid taskDefinitionId)
        {
            if (!(SelectedItems.FirstOrDefault(w => w.Id.Equals(workflowId)) is TeamWorkflowViewModel workflowModel))
            {
                return;
            }

            if (workflowModel.Items.FirstOrDefault(s => s.Id.Equals(stageId)) is TeamWorkflowStageViewModel stageModel)
            {
                IWorkFlowItem taskModel = stageModel.Items.FirstOrDefault(t => t.Id.Equals(taskDefinitionId));
                stageModel.Items.Remove(taskModel);

                if (stageModel.Items.Count == 0)
                {
                    workflowModel.Items.Remove(stageModel);
                }
            }

            if (workflowModel.Items.Count == 0)
            {
                SelectedItems.Remove(workflowModel);
            }
        }
    }
}
