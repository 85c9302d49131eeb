/*
 * Leaf node of the workflow rights tree, standing for one viable task inside a stage. Initialize
 * builds a task definition view model keyed by the type name of the task identifier and formats
 * the task's workflow URI from the parent's workflow id, the stage id and this task's id. Checking
 * or unchecking builds a workflow right carrying that URI, passes it to the change callback, then
 * sets the local check state and pushes it up to the parent stage. GetViableTask matches a URI
 * against this task.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Settings.Workflow;
using Welvidex.Opentree.Identity;
using Type = System.Type;

namespace Welvidex.Opentree.Desktop
{
	using ICommand = System.Windows.Input.ICommand;

	internal class TeamViableTaskViewModel : AbstractWorkflowViewModel
	{
		private readonly IManageWorkflowRightsViewModelAggregateService _ioc;
		private          TeamWorkflowStageViewModel                     _parent;
		private          ITaskDefinitionViewModel                      _taskDefinition;
		private          Application.ViableTaskDto                      _viableTaskDto;
		/// <summary>
		/// Callback shared down the tree; receives the task URI, the right and whether the right is
		/// granted.
		/// </summary>
		private          Func<string, RightDto, bool, System.Threading.Tasks.Task> _viableTaskHasChanged;
		/// <summary>
		/// Set by Initialize and used both as the right's URI and for matching in GetViableTask.
		/// </summary>
		private          string                                        _uri;

		public ITaskDefinitionViewModel TaskDefinition
		{
			get => _taskDefinition;
			set
			{
				_taskDefinition = value;
				OnPropertyChanged(nameof(TaskDefinition));
			}
		}

		public ITaskIdentifier TaskIdentifier => _viableTaskDto.TaskIdentity.TaskIdentifier;

		public override ICommand IsCheckedCommand { get; }

		/// <summary>
		/// Copies only the name, id and task definition; the service, parent, task data, callback
		/// and URI stay unset.
		/// </summary>
		public TeamViableTaskViewModel(TeamViableTaskViewModel task)
		{
			Name           = task.Name;
			Id             = task.Id;
			TaskDefinition = task.TaskDefinition;
		}

		public TeamViableTaskViewModel(IManageWorkflowRightsViewModelAggregateService ioc,
		                               TeamWorkflowStageViewModel                     parent,
		                               Application.ViableTaskDto                      viableTaskDto,
		                               Func<string, RightDto, bool, Task>             viableTaskHasChanged)
		{
			_ioc                 = ioc              ?? throw new ArgumentNullException(nameof(ioc));
			_parent              = parent           ?? throw new ArgumentNullException(nameof(parent));
			_viableTaskDto       = viableTaskDto    ?? throw new ArgumentNullException(nameof(viableTaskDto));
			_viableTaskHasChanged = viableTaskHasChanged ?? throw new ArgumentNullException(nameof(viableTaskHasChanged));

			// The task definition id becomes this node's id and the last part of its workflow URI.
			Id = _viableTaskDto.TaskIdentity.TaskDefinitionId;

			IsCheckedCommand = new RelayCommand(async o =>
			{
				// A null or false parameter both count as unchecked.
				await SetWorkflowRightStatus((bool?)o == true);
			}, o => !IsBusy);
		}

		public void Reset()
			=> _parent.SetRootCheckBox(null);

		public void SetCheckBox(bool? state)
		{
			IsChecked = state;
			_parent.SetRootCheckBox(state);
		}

		/// <summary>
		/// The callback gets state == true, so null is sent as not granted, while IsChecked still
		/// receives the original value, which may be null.
		/// </summary>
		public async Task SetWorkflowRightStatus(bool? state)
		{
			var right = new RightDto
			{
				AppliesTo   = ProductSecurableTypes.QuatatorAccount,
				Description = "",
				Identifier  = new ApplicationWorkflowRightIdentifier(),
				Name        = "Workflow Right",
				Uri         = _uri
			};

			await _viableTaskHasChanged(_uri, right, state == true);

			SetCheckBox(state);
		}

		/// <summary>
		/// Any exception is swallowed and reported as false through a missing task definition; if
		/// creation throws, _uri is never set. The parent stage keeps only tasks that return true.
		/// </summary>
		public bool Initialize()
		{
			try
			{
				TaskDefinition = _ioc.CreateTaskDefinitionViewModel(new TaskDefinitionViewModelInput(_viableTaskDto), new IocKey(TaskIdentifier.GetType().Name)).ResolvedType;
				_uri           = ProductRights.FormatWorkflowUri(_parent.WorkflowId, _parent.Id, Id);
			}
			catch { }

			return TaskDefinition != null;
		}

		/// <summary>
		/// Returns null unless the URI equals this task's URI exactly; on a match the parsed
		/// workflow, stage and task ids must all equal the parent workflow id, the parent stage id
		/// and this id to check the box, otherwise it is cleared, and the result is pushed up to
		/// the parent.
		/// </summary>
		public override IWorkFlowItem GetViableTask(string uri)
		{
			if (!_uri.Equals(uri))
			{
				return null;
			}

			(Guid workflowId, Guid stageId, Guid taskId) = ProductRights.ParseWorkflowUri(_uri = uri);

			if (workflowId.Equals(_parent.WorkflowId) && stageId.Equals(_parent.Id) && taskId.Equals(Id))
			{
				IsChecked = true;
			}
			else
			{
				IsChecked = false;
			}

			_parent.SetRootCheckBox(IsChecked);

			return this;
		}
	}
}
