/*
 * Deletes one user account on the server: Run looks up the user-account service address through
 * the connection's directory, opens a UserAccountApi client with the connection's identity and the
 * core model's DisableSSLValidation setting, and sends the delete for the input's user id.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree;
using Welvidex.Opentree.Desktop.Core;
using Welvidex.Opentree.Desktop.Core.Service.Identity;
using Welvidex.Opentree.WebApi;
using System;
using System.Threading.Tasks;

namespace Welvidex.Opentree.Desktop
{
    [IocType]
    internal class DeleteUserUow : IDeleteUserUow
    {
        private readonly IDeleteUserUowAggregateService _ioc;

        private readonly DeleteUserUowInput _input;

        public DeleteUserUow(IDeleteUserUowAggregateService ioc, DeleteUserUowInput input)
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
        /// The client is disposed when the using block ends, whether the delete completes or
        /// throws; the same token can cancel both the address lookup and the request.
        /// </summary>
        public async Task Run()
        {
            Uri serviceAddress = await this._input.Connection.Directory().GetServiceAddress(UserAccountApi.WellKnownServiceName, this._input.CancellationToken);
            using (UserAccountApi api = new UserAccountApi(serviceAddress, this._input.Connection.Identity(), this._ioc.CoreModel.Service().DisableSSLValidation))
            {
                await api.DeletrUser(this._input.UserId, this._input.CancellationToken);
            }
        }
    }
}
