/*
 * View model for one child task: Name and TaskType read straight through to the ChildTaskDto in
 * its input, while Action is copied at construction and can later be replaced.
 */
namespace Welvidex.Opentree.Desktop
{
	using System;
	using Application;
	using Autofac.Extras.Bootstrap;
	using Desktop.Common;

	[IocType]
	public class ChildTaskViewModel : AbstractViewModel, IChildTaskViewModel
	{
		readonly ChildTaskViewModelInput _input;
		private IOverviewActionViewModel _action;

		public string Name => _input.ChildTask.ChildName;

		public ChildType TaskType => _input.ChildTask.ChildType;

		public IOverviewActionViewModel Action
		{
			get => _action;
			// Raises change notification so bound views refresh when a different action is
			// assigned.
			set
			{
				_action = value;
				OnPropertyChanged();
			}
		}

		internal ChildTaskViewModel(ChildTaskViewModelInput input)
		{
			_input = input ?? throw new ArgumentNullException(nameof(input));
			Action = input.Action;
		}
	}
}
