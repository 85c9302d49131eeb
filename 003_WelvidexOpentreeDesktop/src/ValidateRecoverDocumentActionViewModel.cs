/*
 * Validate-and-recover action view model that only exposes the action information and task item
 * from its input. Initialise and OnNext complete immediately without any service call.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
	[IocType(Key = "ValidateRecoverDocumentActionIdentifier")]
	internal class ValidateRecoverDocumentActionViewModel : AbstractViewModel, IValidateRecoverDocumentActionViewModel
	{
		private readonly OverviewActionViewModelInput _input;

		public ActionInformation ActionInformation => _input.ActionInformation;

		public ActionTaskItem ActionTaskItem => _input.ActionTaskItem;

		/// <summary>
		/// Needs only the input; a null input is rejected.
		/// </summary>
		public ValidateRecoverDocumentActionViewModel(OverviewActionViewModelInput input)
		{
			_input = input ?? throw new ArgumentNullException(nameof(input));
		}

		public Task Initialise()
		{
			return Task.CompletedTask;
		}

		public Task OnNext()
		{
			return Task.CompletedTask;
		}
	}
}
