/*
 * Deletes one user file by its Guid. Run resolves the user service address through the
 * connection's directory, opens a short-lived UserApi client with the connection's identity and
 * the core model's SSL validation flag, and awaits the delete call.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core.Service.Application;

namespace Welvidex.Opentree.Desktop.Core
{
    [IocType]
    internal class DeleteUserFileUow : IDeleteUserFileUow
    {
        #region Private Members

        private readonly IDeleteUserFileUowAggregateService _ioc;
        private readonly DeleteUserFileUowInput _input;

        #endregion Private Members

        #region Constructor(s)

        public DeleteUserFileUow(IDeleteUserFileUowAggregateService ioc, DeleteUserFileUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        #endregion Constructor(s)

        #region IDeleteUserFileUow Implementation

        public async Task Run()
        {
            // Disposing the client at the end of the using block ties its lifetime to this single
            // request. The token is shared by the lookup and the delete.
            using (var userApi = new UserApi(await _input.Connection.Directory().GetServiceAddress(UserApi.WellKnownServiceName, _input.CancellationToken), _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation))
            {
                await userApi.DeleteUserFile(_input.FileId, _input.CancellationToken);
            }
        }

        #endregion IDeleteUserFileUow Implementation
    }
}
