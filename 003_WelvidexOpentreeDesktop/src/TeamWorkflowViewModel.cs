/*
 * Root of the workflow rights tree for one workflow. Initialize builds stage nodes on a
 * thread-pool thread, leaving out stages without viable tasks and stages that are the review stage
 * of a document request review task. For each kept task whose identifier is a document request
 * review identifier, it then rebuilds that task's review stage with a single synthetic viable task
 * made from the review's first subtask and named after the review. Check changes fan out to every
 * stage, and GetViableTask returns a pruned copy of the tree down to one matching task.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Identity;

namespace Welvidex.Opentree.Desktop
{
	using ICommand = System.Windows.Input.ICommand;

	internal class TeamWorkflowViewModel : AbstractWorkflowViewModel
	{
		private readonly IManageWorkflowRightsViewModelAggregateService      _ioc;
		private          Application.WorkflowDto                             _workflowDto;
		private          Func<string, RightDto, bool, System.Threading.Tasks.Task> _viableTaskHasChanged;

		public override ICommand IsCheckedCommand { get; }

		/// <summary>
		/// Pruned copy holding the workflow's name and id and one matching stage.
		/// </summary>
		private TeamWorkflowViewModel(TeamWorkflowViewModel workflow, TeamWorkflowStageViewModel stage)
		{
			Name = workflow.Name;
			Id   = workflow.Id;

			Items.Add(stage);
		}

		public TeamWorkflowViewModel(IManageWorkflowRightsViewModelAggregateService    ioc,
		                             Application.WorkflowDto     workflowDto,
		                             Func<string, RightDto, bool, Task> viableTaskHasChanged)
		{
			_ioc                 = ioc              ?? throw new ArgumentNullException(nameof(ioc));
			_workflowDto         = workflowDto      ?? throw new ArgumentNullException(nameof(workflowDto));
			_viableTaskHasChanged = viableTaskHasChanged ?? throw new ArgumentNullException(nameof(viableTaskHasChanged));

			Name = _workflowDto.Name;
			Id   = _workflowDto.Id;

			IsCheckedCommand = new RelayCommand(async o =>
			{
				// Each stage applies the state to its own tasks before the next stage starts.
				foreach (TeamWorkflowStageViewModel item in Items)
				{
					await item.SetIsChecked((bool?)o);
				}
			}, o => !IsBusy);
		}

		public async Task<bool> Initialize(CancellationToken cancellationToken)
		{
			await Task.Run(() =>
			{
				// Cleared first so a repeated call does not duplicate stages.
				Items.Clear();

				// Review stage ids of all document request review tasks; those stages are rebuilt
				// later instead of taken as they are.
				var reviewStageIds = _workflowDto.Tasks.Select(task => task.Detail)
				                                 .OfType<DocumentRequestReviewTaskDefinitionDetailDto>()
				                                 .Select(detail => detail.ReviewStageId)
				                                 .ToArray();

				// Example: a stage with two viable tasks whose id is some review task's
				// ReviewStageId is skipped here and later added with one synthetic task.
				foreach (Application.WorkflowStageDto workflowStageDto in _workflowDto.Stages.Where(w => w.ViableTasks.Count > 0 && !reviewStageIds.Any(id => w.StageId.Equals(id))))
				{
					var workflowStageViewModel = new TeamWorkflowStageViewModel(_ioc, this, workflowStageDto, _viableTaskHasChanged);

					if (workflowStageViewModel.Initialize())
					{
						Items.Add(workflowStageViewModel);
					}
				}

				// Snapshot taken before the loop, because AddReviewViableTask appends new stages
				// to Items while it runs.
				var reviewViableTasks =
					Items.SelectMany(stage => stage.Items)
					     .OfType<TeamViableTaskViewModel>()
					     .Where(task => task.TaskIdentifier is DocumentRequestReviewTaskIdentifier)
					     .ToArray();

				for (var i = 0; i < reviewViableTasks.Count(); i++)
				{
					// The task node's id is the review task's definition id, used to look it up
					// again.
					AddReviewViableTask(reviewViableTasks[i].Id);
				}
			}, cancellationToken);

			return Items.Count > 0;
		}

		private void AddReviewViableTask(Guid requestReviewId)
		{
			// Requires exactly one task definition with this id and at least one subtask;
			// otherwise Single or First throws and the error leaves Initialize.
			TaskDefinitionDto reviewTask = _workflowDto.Tasks.Single(task => task.TaskDefinitionId.Equals(requestReviewId));
			var reviewTaskDetail = reviewTask.Detail as DocumentRequestReviewTaskDefinitionDetailDto;

			TaskDefinitionDto requestTask = _workflowDto.Tasks.Single(task => task.TaskDefinitionId.Equals(reviewTask.Subtasks.First()));

			// A review stage absent from the workflow is skipped without adding anything.
			WorkflowStageDto reviewStage = _workflowDto.Stages.FirstOrDefault(stage => stage.StageId.Equals(reviewTaskDetail.ReviewStageId));
			if (reviewStage == null)
			{
				return;
			}

			// Takes the id and identifier of the request subtask but the display name of the
			// review.
			var viableTask = new ViableTaskDto
			{
				TaskIdentity = new TaskIdentityDto
				{
					TaskDefinitionId = requestTask.TaskDefinitionId,
					TaskIdentifier = requestTask.TaskIdentifier,
					Name = reviewTaskDetail.ReviewName
				}
			};

			// Overwrites the stage's viable tasks on the workflow data itself, not on a copy.
			reviewStage.ViableTasks = new List<ViableTaskDto> {viableTask};

			var reviewTaskViewModel = new TeamWorkflowStageViewModel(_ioc, this, reviewStage, _viableTaskHasChanged);

			if (reviewTaskViewModel.Initialize())
			{
				Items.Add(reviewTaskViewModel);
			}
		}

		/// <summary>
		/// Walks stages in order and wraps the first matching stage in a new workflow node; returns
		/// null when none matches.
		/// </summary>
		public override IWorkFlowItem GetViableTask(string uri)
		{
			foreach (TeamWorkflowStageViewModel item in Items)
			{
				if (item.GetViableTask(uri) is TeamWorkflowStageViewModel workflowStageViewModel)
				{
					return new TeamWorkflowViewModel(this, workflowStageViewModel);
				}
			}

			return null;
		}
	}
}
