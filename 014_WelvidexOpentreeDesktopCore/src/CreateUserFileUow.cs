/*
 * Registers a new file with the user service. Run looks up the service address through the
 * connection, opens a UserApi client with the connection's identity and the core model's SSL
 * validation flag, and forwards the instance, folder, name, size and checksum from the input.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core.Service.Application;

namespace Welvidex.Opentree.Desktop.Core
{
    [IocType]
    internal class CreateUserFileUow : ICreateUserFileUow
    {
        #region Private Members

        private readonly ICreateUserFileUowAggregateService _ioc;
        private readonly CreateUserFileUowInput _input;

        #endregion Private Members

        #region Constructor(s)

        public CreateUserFileUow(ICreateUserFileUowAggregateService ioc, CreateUserFileUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        #endregion Constructor(s)

        #region ICreateUserFileUow Implementation

        public async Task<CreateUserFileResponse> Run()
        {
            using (var userApi = new UserApi(await _input.Connection.Directory().GetServiceAddress(UserApi.WellKnownServiceName, _input.CancellationToken), _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation))
            {
                // The response is passed back unchanged and its content is not checked here. Any
                // exception from the call propagates to the caller once the using block has
                // disposed the client.
                var result = await userApi.CreateUserFile(_input.InstanceId, _input.FolderId, _input.Filename, _input.Filesize, _input.Md5, _input.CancellationToken);

                return result;
            }
        }

        #endregion ICreateUserFileUow Implementation
    }
}
