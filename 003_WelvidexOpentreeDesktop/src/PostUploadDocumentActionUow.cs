using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core.Service.Application;

using System;
using System.Threading.Tasks;


namespace Welvidex.Opentree.Desktop
{
	/// <summary>
	/// Request data for reporting the upload outcome. Successful is true only on completion; both
	/// failure and cancellation send false.
	/// </summary>
	public class PostUploadDocumentActionUowInput
	{
		public ActionInformation ActionInformation { get; }
		public ActionTaskItem Item { get; }
		public bool Successful { get; }
		public IClusterModel Connection { get; }
		public System.Threading.CancellationToken CancellationToken { get; }

		public PostUploadDocumentActionUowInput(ActionInformation actionInformation, ActionTaskItem item, bool successful, IClusterModel connection, System.Threading.CancellationToken cancellationToken)
		{
			ActionInformation = actionInformation ?? throw new ArgumentNullException(nameof(actionInformation));
			Item = item ?? throw new ArgumentNullException(nameof(item));
			Successful = successful;
			Connection = connection ?? throw new ArgumentNullException(nameof(connection));
			CancellationToken = cancellationToken;
		}
	}

	[IocType]
	internal class PostUploadDocumentActionUow : IPostUploadDocumentActionUow
	{
		private readonly IPostUploadDocumentActionUowAggregateService _ioc;
		private readonly PostUploadDocumentActionUowInput _input;

		public PostUploadDocumentActionUow(IPostUploadDocumentActionUowAggregateService ioc, PostUploadDocumentActionUowInput input)
		{
			_ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
			_input = input ?? throw new ArgumentNullException(nameof(input));
		}

		public async Task Run()
		{
			var apiUri = await _input.Connection.Directory()
				.GetServiceAddress(DocumentsApi.WellKnownServiceName, _input.CancellationToken);

			using (var documentApi = new DocumentsApi(apiUri, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation))
			{
				// The outcome is reported against the same instance, child and task ids the upload
				// was fetched for.
				await documentApi.PostUploadDocumentAction(_input.Item.InstanceId, _input.Item.ChildId,
					_input.Item.ChildTaskId, _input.Successful, _input.CancellationToken);
			}
		}
	}
}
