/*
 * Middle level of the workflow rights tree: one stage holding the viable tasks that survived
 * initialisation. Initialize builds a task node for each viable task, keeps those whose own
 * Initialize succeeds and derives the stage's check state from its children. A check change on the
 * stage is applied to each task in turn and then passed up to the parent workflow. GetViableTask
 * returns a copy of the stage that holds only the task matching a URI.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Identity;

namespace Welvidex.Opentree.Desktop
{
	using ICommand = System.Windows.Input.ICommand;

	internal class TeamWorkflowStageViewModel : AbstractWorkflowViewModel
	{
		private readonly IManageWorkflowRightsViewModelAggregateService _ioc;
		private          TeamWorkflowViewModel                          _parent;
		private          Application.WorkflowStageDto                   _workflowStageDto;
		private          Func<string, RightDto, bool, System.Threading.Tasks.Task> _viableTaskHasChanged;
		/// <summary>
		/// Workflow id is read from the parent on each access, so it cannot disagree with the
		/// parent node.
		/// </summary>
		public           Guid                                   WorkflowId => _parent.Id;

		public override ICommand IsCheckedCommand { get; }

		/// <summary>
		/// Builds a pruned copy: the stage's name and id plus a copy of the single matched task.
		/// </summary>
		private TeamWorkflowStageViewModel(TeamWorkflowStageViewModel stage, TeamViableTaskViewModel task)
		{
			Name = stage.Name;
			Id   = stage.Id;

			Items.Add(new TeamViableTaskViewModel(task));
		}

		public TeamWorkflowStageViewModel(IManageWorkflowRightsViewModelAggregateService ioc, TeamWorkflowViewModel parent, Application.WorkflowStageDto workflowStageDto, Func<string, RightDto, bool, Task> viableTaskHasChanged)
		{
			_ioc                = ioc               ?? throw new ArgumentNullException(nameof(ioc));
			_parent             = parent            ?? throw new ArgumentNullException(nameof(parent));
			_workflowStageDto   = workflowStageDto  ?? throw new ArgumentNullException(nameof(workflowStageDto));
			_viableTaskHasChanged = viableTaskHasChanged ?? throw new ArgumentNullException(nameof(viableTaskHasChanged));

			Id   = _workflowStageDto.StageId;
			Name = _workflowStageDto.StageName;

			IsCheckedCommand = new RelayCommand(async o =>
			{
				await SetIsChecked((bool?)o);
			}, o => !IsBusy);
		}

		public bool Initialize()
		{
			foreach (ViableTaskDto viableTaskDto in _workflowStageDto.ViableTasks)
			{
				// Each task is guarded on its own, so a task that throws is skipped and the rest
				// are still added.
				try
				{
					var viableTaskViewModel = new TeamViableTaskViewModel(_ioc, this, viableTaskDto, _viableTaskHasChanged);

					if (viableTaskViewModel.Initialize())
					{
						Items.Add(viableTaskViewModel);
					}
				}
				catch { }
			}

			// True if any kept task is checked, otherwise false; this step never sets null.
			SetRootCheckBox(Items.Any(i => i.IsChecked == true));

			// A stage with no kept tasks reports false, and the workflow then leaves it out.
			return Items.Count > 0;
		}

		/// <summary>
		/// Updates this node and forwards the same state to the parent workflow, so a change
		/// bubbles up to the root.
		/// </summary>
		public override void SetRootCheckBox(bool? state)
		{
			base.SetRootCheckBox(state);
			_parent.SetRootCheckBox(state);
		}

		public async Task SetIsChecked(bool? state)
		{
			IsChecked = state;

			// Tasks are updated one after another, each awaiting its callback before the next
			// starts.
			foreach (TeamViableTaskViewModel item in Items)
			{
				await item.SetWorkflowRightStatus(state);
			}

			_parent.SetRootCheckBox(state);
		}

		/// <summary>
		/// Returns a copy built from the first task that matches, or null when none does.
		/// </summary>
		public override IWorkFlowItem GetViableTask(string uri)
		{
			foreach (TeamViableTaskViewModel item in Items)
			{
				if (item.GetViableTask(uri) is TeamViableTaskViewModel task)
				{
					return new TeamWorkflowStageViewModel(this, task);
				}
			}

			return null;
		}
	}
}
