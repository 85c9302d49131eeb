/*
 * Unit of work that fetches user tasks: Run looks up the user service address through the
 * connection's directory, opens a UserApi with the connection's identity and the SSL validation
 * setting from the core model, and returns the GetTasks response, disposing the client when done.
 */
namespace Welvidex.Opentree.Desktop
{
	using System;
	using System.Threading;
	using System.Threading.Tasks;
	using Autofac.Extras.Bootstrap;
	using Application;
	using Core.Service.Application;

	[IocType]
	class GetActiveTasksUow : IGetActiveTasksUow
	{
		private readonly IGetActiveTasksUowAggregateService _ioc;
		private readonly GetActiveTasksUowInput _input;

		public GetActiveTasksUow(IGetActiveTasksUowAggregateService ioc, GetActiveTasksUowInput input)
		{
			_ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
			_input = input ?? throw new ArgumentNullException(nameof(input));
		}

		public async Task<GetUserTasksResponse> Run()
		{
			using UserApi userApi = new UserApi(await _input.Connection.Directory().GetServiceAddress(UserApi.WellKnownServiceName, _input.CancellationToken), _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation);
			return await userApi.GetTasks(_input.CancellationToken);
		}
	}
}
