/*
 * Fallback overview action view model that only exposes the action information and task item from
 * its input; Initialise and OnNext do no work and return already completed tasks, so awaiting them
 * finishes at once.
 */
namespace Welvidex.Opentree.Desktop
{
	using System;
	using System.Threading.Tasks;
	using Autofac.Extras.Bootstrap;
	using Desktop.Common;
	using Application;

	[IocType]
	class DefaultOverviewActionViewModel : AbstractViewModel, IDefaultOverviewActionViewModel
	{
		private readonly OverviewActionViewModelInput _input;

		public ActionInformation ActionInformation => _input.ActionInformation;

		public ActionTaskItem ActionTaskItem => _input.ActionTaskItem;

		public DefaultOverviewActionViewModel(OverviewActionViewModelInput input)
		{
			_input = input ?? throw new ArgumentNullException(nameof(input));
		}
		public Task Initialise() => Task.CompletedTask;

		public Task OnNext() => Task.CompletedTask;
	}
}
