/*
 * Fetches the user list from the server. GetUsersUowInput carries just the cluster connection and
 * a cancellation token. GetUsersUow.Run looks up the user-account service address, creates a
 * UserAccountApi client bound to the connection's identity, calls GetUsers and returns its
 * response.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree;
using Welvidex.Opentree.Desktop.Core;
using Welvidex.Opentree.Desktop.Core.Service.Identity;
using Welvidex.Opentree.Identity;
using Welvidex.Opentree.WebApi;
using System;
using System.Threading.Tasks;

namespace Welvidex.Opentree.Desktop
{
    public class GetUsersUowInput
    {
        public IClusterModel Connection { get; }
        public System.Threading.CancellationToken CancellationToken { get; }
        
        /// <summary>
        /// No filter or paging values are taken, so every call sends the same parameterless
        /// GetUsers request.
        /// </summary>
        public GetUsersUowInput(IClusterModel connection, System.Threading.CancellationToken cancellationToken)
        {
            this.Connection = connection ?? throw new ArgumentNullException("connection");
            this.CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class GetUsersUow : IGetUsersUow
    {
        private readonly IGetUsersUowAggregateService _ioc;

        private readonly GetUsersUowInput _input;

        public GetUsersUow(IGetUsersUowAggregateService ioc, GetUsersUowInput input)
        {
            if (ioc == null)
            {
                throw new ArgumentNullException("ioc");
            }

            if (input == null)
            {
                throw new ArgumentNullException("input");
            }

            this._ioc = ioc;
            this._input = input;
        }

        /// <summary>
        /// The api client is created and disposed on each run, and the service address is looked up
        /// again each time rather than kept here.
        /// </summary>
        public async Task<GetUsersResponse> Run()
        {
            Uri serviceAddress = await this._input.Connection.Directory().GetServiceAddress(UserAccountApi.WellKnownServiceName, this._input.CancellationToken);
            using (UserAccountApi api = new UserAccountApi(serviceAddress, this._input.Connection.Identity(), this._ioc.CoreModel.Service().DisableSSLValidation))
            {
                return await api.GetUsers(this._input.CancellationToken);
            }
        }
    }
}
