/*
 * Unit of work that asks the view service which tasks apply to the selected rows. Run looks up the
 * view service address, splits the selected items by ObjectType into four request lists, logs each
 * non-empty list at debug level, and sends the request for the input's view id.
 */
namespace Welvidex.Opentree.Desktop
{
	using System;
	using System.Linq;
	using System.Threading;
	using System.Threading.Tasks;
	using Serilog;
	using Autofac.Extras.Bootstrap;
	using Application;
	using Core.Service.Application;

	[IocType]
	class GetAvailableTasksUow : IGetAvailableTasksUow
	{
		private readonly IGetAvailableTasksUowAggregateService _ioc;
		private readonly GetAvailableTasksUowInput _input;

		public GetAvailableTasksUow(IGetAvailableTasksUowAggregateService ioc, GetAvailableTasksUowInput input)
		{
			_ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
			_input = input ?? throw new ArgumentNullException(nameof(input));
		}

		public async Task<GetAvailableTasksForSelectedObjectsResponse> Run()
		{
			using ViewApi viewApi = new ViewApi(await _input.Connection.Directory().GetServiceAddress(ViewApi.WellKnownServiceName, _input.CancellationToken), _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation);

			// Instances are sent as bare instance ids, while documents, folders and sets are sent
			// as instance id plus child id pairs; null entries and items of any other ObjectType
			// are dropped. If SelectedItems is null, all four lists stay null rather than empty.
			// Example: one instance row and two document rows give one id in SelectedInstanceIds
			// and two pairs in SelectedDocuments, with SelectedFolders and SelectedSets empty.
			var request = new GetAvailableTasksForSelectedObjectsRequest { SelectedInstanceIds = _input.SelectedItems?.Where(i => i != null && i.ObjectType == ObjectType.Instance).Select(i => i.InstanceId).ToList(), SelectedDocuments = _input.SelectedItems?.Where(i => i != null && i.ObjectType == ObjectType.Document).Select(i => new SelectedObjectDto { InstanceId = i.InstanceId, SelectedObjectId = i.ChildId }).ToList(), SelectedFolders = _input.SelectedItems?.Where(i => i != null && i.ObjectType == ObjectType.Folder).Select(i => new SelectedObjectDto() { InstanceId = i.InstanceId, SelectedObjectId = i.ChildId }).ToList(), SelectedSets = _input.SelectedItems?.Where(i => i != null && i.ObjectType == ObjectType.Set).Select(i => new SelectedObjectDto() { InstanceId = i.InstanceId, SelectedObjectId = i.ChildId }).ToList() };
			// The null-conditional comparison skips logging for both null and empty lists.
			if (request.SelectedInstanceIds?.Any() == true)
			{
				Log.Debug($"{this}: Get available tasks for instances {string.Join(",", request.SelectedInstanceIds)}");
			}
			if (request.SelectedDocuments?.Any() == true)
			{
				Log.Debug($"{this}: Get available tasks for documents {string.Join(",", request.SelectedDocuments.Select(i => $"InstanceId: {i.InstanceId} Id:  {i.SelectedObjectId}"))}");
			}
			if (request.SelectedFolders?.Any() == true)
			{
				Log.Debug($"{this}: Get available tasks for folders {string.Join(",", request.SelectedFolders.Select(i => $"InstanceId: {i.InstanceId} Id:  {i.SelectedObjectId}"))}");
			}
			if (request.SelectedSets?.Any() == true)
			{
				Log.Debug($"{this}: Get available tasks for sets {string.Join(",", request.SelectedSets.Select(i => $"InstanceId: {i.InstanceId} Id:  {i.SelectedObjectId}"))}");
			}
			return await viewApi.GetAvailableTasksForSelectedRows(_input.ViewId, request, _input.CancellationToken);
		}
	}
}
