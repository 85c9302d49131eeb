using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core.Service.Application;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;


namespace Welvidex.Opentree.Desktop
{
	/// <summary>
	/// Request data for starting check-in on several task items in one post. The list is required
	/// but may be empty. Duplicates are passed through as given.
	/// </summary>
	public class PostStartCheckinActionUowInput
	{
		public ActionInformation ActionInformation { get; }
		/// <summary>
		/// Each tuple identifies one task: instance, child and child task.
		/// </summary>
		public IList<(long InstanceId, long ChildId, Guid ChildTaskId)> Items { get; }
		public IClusterModel Connection { get; }
		public System.Threading.CancellationToken CancellationToken { get; }

		public PostStartCheckinActionUowInput(ActionInformation actionInformation,
			IList<(long InstanceId, long ChildId, Guid ChildTaskId)> items,
			IClusterModel connection,
			System.Threading.CancellationToken cancellationToken)
		{
			ActionInformation = actionInformation ?? throw new ArgumentNullException(nameof(actionInformation));
			Items = items ?? throw new ArgumentNullException(nameof(items));
			Connection = connection ?? throw new ArgumentNullException(nameof(connection));
			CancellationToken = cancellationToken;
		}
	}

	[IocType]
	internal class PostStartCheckinActionUow : IPostStartCheckinActionUow
	{
		private readonly IPostStartCheckinActionUowAggregateService _ioc;
		private readonly PostStartCheckinActionUowInput _input;

		public PostStartCheckinActionUow(IPostStartCheckinActionUowAggregateService ioc, PostStartCheckinActionUowInput input)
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
				// The list is copied with ToList, so later changes to the caller's list after this
				// point do not change the request.
				await documentApi.PostStartCheckinAction(_input.Items.ToList(), _input.CancellationToken);
			}
		}
	}
}
