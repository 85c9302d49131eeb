using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core.Service.Application;

using System;
using System.Threading.Tasks;


namespace Welvidex.Opentree.Desktop
{
	/// <summary>
	/// Immutable request data for reading the start-check-in action. The action information, item
	/// and connection are required. A default cancellation token is accepted.
	/// </summary>
	public class GetStartCheckinActionUowInput
	{
		public ActionInformation ActionInformation { get; }
		public ActionTaskItem Item { get; }
		public IClusterModel Connection { get; }
		public System.Threading.CancellationToken CancellationToken { get; }

		public GetStartCheckinActionUowInput(ActionInformation actionInformation, ActionTaskItem item, IClusterModel connection, System.Threading.CancellationToken cancellationToken)
		{
			ActionInformation = actionInformation ?? throw new ArgumentNullException(nameof(actionInformation));
			Item = item ?? throw new ArgumentNullException(nameof(item));
			Connection = connection ?? throw new ArgumentNullException(nameof(connection));
			CancellationToken = cancellationToken;
		}
	}

	/// <summary>
	/// Created per call by the container. Each instance reads the start-check-in action for one
	/// task item through a fresh documents client.
	/// </summary>
	[IocType]
	internal class GetStartCheckinActionUow : IGetStartCheckinActionUow
	{
		private readonly IGetStartCheckinActionUowAggregateService _ioc;
		private readonly GetStartCheckinActionUowInput _input;

		public GetStartCheckinActionUow(IGetStartCheckinActionUowAggregateService ioc, GetStartCheckinActionUowInput input)
		{
			_ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
			_input = input ?? throw new ArgumentNullException(nameof(input));
		}

		/// <summary>
		/// Returns the server's start-check-in response as received, with no transformation.
		/// </summary>
		public async Task<Application.StartCheckinActionGetResponse> Run()
		{
			var apiUri = await _input.Connection.Directory()
				.GetServiceAddress(DocumentsApi.WellKnownServiceName, _input.CancellationToken);

			// The client is scoped to this one call and disposed as soon as the response is
			// returned.
			using (var documentApi = new DocumentsApi(apiUri, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation))
			{
				var response = await documentApi.GetStartCheckinAction(_input.Item.InstanceId, _input.Item.ChildId,
					_input.Item.ChildTaskId, _input.CancellationToken);
				return response;
			}
		}
	}
}
