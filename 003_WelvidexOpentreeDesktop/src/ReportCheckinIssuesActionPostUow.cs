using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core.Service.Application;

using System;
using System.Threading.Tasks;


namespace Welvidex.Opentree.Desktop
{
	/// <summary>
	/// Immutable request data for posting a check-in issue report. The connection, item and action
	/// information must not be null. The token may be the default, non-cancellable one.
	/// </summary>
	public class ReportCheckinIssuesActionPostUowInput
	{
		public ActionInformation ActionInformation { get; }
		public ActionTaskItem Item { get; }
		public IClusterModel Connection { get; }
		public System.Threading.CancellationToken CancellationToken { get; }

		public ReportCheckinIssuesActionPostUowInput(ActionInformation actionInformation, ActionTaskItem item, IClusterModel connection, System.Threading.CancellationToken cancellationToken)
		{
			ActionInformation = actionInformation ?? throw new ArgumentNullException(nameof(actionInformation));
			Item = item ?? throw new ArgumentNullException(nameof(item));
			Connection = connection ?? throw new ArgumentNullException(nameof(connection));
			CancellationToken = cancellationToken;
		}
	}

	/// <summary>
	/// Built per call by the container; one instance posts the report confirmation for exactly one
	/// task item.
	/// </summary>
	[IocType]
	internal class ReportCheckinIssuesActionPostUow : IReportCheckinIssuesActionPostUow
	{
		private readonly IReportCheckinIssuesActionPostUowAggregateService _ioc;
		private readonly ReportCheckinIssuesActionPostUowInput _input;

		public ReportCheckinIssuesActionPostUow(IReportCheckinIssuesActionPostUowAggregateService ioc, ReportCheckinIssuesActionPostUowInput input)
		{
			_ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
			_input = input ?? throw new ArgumentNullException(nameof(input));
		}

		/// <summary>
		/// Completes with no result. A failure from address lookup or the post propagates to the
		/// caller unchanged.
		/// </summary>
		public async Task Run()
		{
			var apiUri = await _input.Connection.Directory()
				.GetServiceAddress(DocumentsApi.WellKnownServiceName, _input.CancellationToken);

			// The address is looked up on every run rather than cached, so a moved service is
			// picked up on the next call.
			using (var documentApi = new DocumentsApi(apiUri, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation))
			{
				await documentApi.ReportCheckinIssuesActionPost(
					_input.Item.InstanceId, _input.Item.ChildId, _input.Item.ChildTaskId, _input.CancellationToken);
			}
		}
	}
}
