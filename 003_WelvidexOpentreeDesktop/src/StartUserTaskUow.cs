/*
 * Unit of work that creates a user task from a task definition and the selected rows: Run looks up
 * the user service address through the connection's directory, opens a UserApi with the
 * connection's identity and the SSL validation setting, and sends a CreateUserTaskRequest.
 */
namespace Welvidex.Opentree.Desktop
{
	using System;
	using System.Linq;
	using System.Threading;
	using System.Threading.Tasks;
	using Autofac.Extras.Bootstrap;
	using Application;
	using Core.Service.Application;

	[IocType]
	class StartUserTaskUow : IStartUserTaskUow
	{
		private readonly IStartUserTaskUowAggregateService _ioc;
		private readonly StartUserTaskUowInput _input;

		public StartUserTaskUow(IStartUserTaskUowAggregateService ioc, StartUserTaskUowInput input)
		{
			_ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
			_input = input ?? throw new ArgumentNullException(nameof(input));
		}

		public async Task<CreateUserTaskResponse> Run()
		{
			using UserApi userApi = new UserApi(await _input.Connection.Directory().GetServiceAddress(UserApi.WellKnownServiceName, _input.CancellationToken), _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation);

			// Unlike GetAvailableTasksUow, instances are sent as instance id plus child id pairs
			// like the other kinds, and the lists are always built, so an empty selection gives
			// four empty lists. Items with any other ObjectType are left out.
			return await userApi.CreateTask(new CreateUserTaskRequest() { TaskDefinitionId = _input.TaskDefinitionId, SelectedInstances = _input.SelectedItems.Where(i => i.ObjectType == ObjectType.Instance).Select(i => new SelectedObjectDto { InstanceId = i.InstanceId, SelectedObjectId = i.ChildId }).ToList(), SelectedDocuments = _input.SelectedItems.Where(i => i.ObjectType == ObjectType.Document).Select(i => new SelectedObjectDto { InstanceId = i.InstanceId, SelectedObjectId = i.ChildId }).ToList(), SelectedFolders = _input.SelectedItems.Where(i => i.ObjectType == ObjectType.Folder).Select(i => new SelectedObjectDto() { InstanceId = i.InstanceId, SelectedObjectId = i.ChildId }).ToList(), SelectedSets = _input.SelectedItems.Where(i => i.ObjectType == ObjectType.Set).Select(i => new SelectedObjectDto() { InstanceId = i.InstanceId, SelectedObjectId = i.ChildId }).ToList() }, _input.CancellationToken);
		}
	}
}
