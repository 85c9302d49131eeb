using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core.Service.Application;

using System;
using System.Threading.Tasks;


namespace Welvidex.Opentree.Desktop
{
	/// <summary>
	/// Immutable request data for reading the upload details of a task. The action information,
	/// item and connection are required. A default cancellation token is accepted.
	/// </summary>
	public class GetUploadDocumentActionUowInput
	{
		public ActionInformation ActionInformation { get; }
		public ActionTaskItem Item { get; }
		public IClusterModel Connection { get; }
		public System.Threading.CancellationToken CancellationToken { get; }

		public GetUploadDocumentActionUowInput(ActionInformation actionInformation, ActionTaskItem item, IClusterModel connection, System.Threading.CancellationToken cancellationToken)
		{
			ActionInformation = actionInformation ?? throw new ArgumentNullException(nameof(actionInformation));
			Item = item ?? throw new ArgumentNullException(nameof(item));
			Connection = connection ?? throw new ArgumentNullException(nameof(connection));
			CancellationToken = cancellationToken;
		}
	}

	/// <summary>
	/// Created per call by the container. It reads where the local file is and which transfer
	/// ticket to use for the upload.
	/// </summary>
	[IocType]
	internal class GetUploadDocumentActionUow : IGetUploadDocumentActionUow
	{
		private readonly IGetUploadDocumentActionUowAggregateService _ioc;
		private readonly GetUploadDocumentActionUowInput _input;

		public GetUploadDocumentActionUow(IGetUploadDocumentActionUowAggregateService ioc, GetUploadDocumentActionUowInput input)
		{
			_ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
			_input = input ?? throw new ArgumentNullException(nameof(input));
		}

		/// <summary>
		/// Returns the server response unchanged. The caller reads LocalPath and
		/// FileTransferTicketId from it.
		/// </summary>
		public async Task<Application.UploadDocumentActionGetResponse> Run()
		{
			var apiUri = await _input.Connection.Directory()
				.GetServiceAddress(DocumentsApi.WellKnownServiceName, _input.CancellationToken);

			using (var documentApi = new DocumentsApi(apiUri, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation))
			{
				var response = await documentApi.GetUploadDocumentAction(_input.Item.InstanceId, _input.Item.ChildId,
					_input.Item.ChildTaskId, _input.CancellationToken);
				return response;
			}
		}
	}
}
