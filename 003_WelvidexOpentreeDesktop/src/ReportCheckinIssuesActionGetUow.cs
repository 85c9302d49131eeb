using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core.Service.Application;

using System;
using System.Threading.Tasks;


namespace Welvidex.Opentree.Desktop
{
	/// <summary>
	/// Registered with the container by attribute; built per call with its input, so each instance
	/// serves one request.
	/// </summary>
	[IocType]
	internal class ReportCheckinIssuesActionGetUow : IReportCheckinIssuesActionGetUow
	{
		private readonly IReportCheckinIssuesActionGetUowAggregateService _ioc;
		private readonly ReportCheckinIssuesActionGetUowInput _input;

		public ReportCheckinIssuesActionGetUow(IReportCheckinIssuesActionGetUowAggregateService ioc, ReportCheckinIssuesActionGetUowInput input)
		{
			_ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
			_input = input ?? throw new ArgumentNullException(nameof(input));
		}

		/// <summary>
		/// Resolves the documents service address first, then fetches the check-in issue report for
		/// the task item. Cancellation of the input token aborts either step.
		/// </summary>
		public async Task<Application.ReportCheckinIssuesActionGetResponse> Run()
		{
			var apiUri = await _input.Connection.Directory()
				.GetServiceAddress(DocumentsApi.WellKnownServiceName, _input.CancellationToken);

			// The client is disposed once the response has been read.
			using (var documentApi = new DocumentsApi(apiUri, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation))
			{
				var response = await documentApi.ReportCheckinIssuesActionGet(
					_input.Item.InstanceId, _input.Item.ChildId, _input.Item.ChildTaskId, _input.CancellationToken);

				return response;
			}
		}
	}
}
