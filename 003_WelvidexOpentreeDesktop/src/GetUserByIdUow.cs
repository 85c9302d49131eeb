/*
 * Loads one user from the server by numeric id. GetUserByIdUowInput holds the id, connection and
 * token. GetUserByIdUow.Run resolves the user-account service through the connection's directory,
 * opens a UserAccountApi client with the connection's identity and the core model's
 * DisableSSLValidation flag, and returns the GetUserResponse.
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
    public class GetUserByIdUowInput
    {
        public long UserId { get; }
        public IClusterModel Connection { get; }

        public System.Threading.CancellationToken CancellationToken { get; }

        /// <summary>
        /// The id is not range-checked, so zero or a negative value reaches the server unchanged.
        /// Only the connection is rejected when null.
        /// </summary>
        public GetUserByIdUowInput(long userId, IClusterModel connection, System.Threading.CancellationToken cancellationToken)
        {
            this.UserId = userId;
            this.Connection = connection ?? throw new ArgumentNullException("connection");
            this.CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class GetUserByIdUow : IGetUserByIdUow
    {
        private readonly IGetUserByIdUowAggregateService _ioc;

        private readonly GetUserByIdUowInput _input;

        public GetUserByIdUow(IGetUserByIdUowAggregateService ioc, GetUserByIdUowInput input)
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
        /// The client lives only for this call. The response is awaited inside the using block, so
        /// disposal happens after the reply has been received.
        /// </summary>
        public async Task<GetUserResponse> Run()
        {
            Uri serviceAddress = await this._input.Connection.Directory().GetServiceAddress(UserAccountApi.WellKnownServiceName, this._input.CancellationToken);
            using (UserAccountApi api = new UserAccountApi(serviceAddress, this._input.Connection.Identity(), this._ioc.CoreModel.Service().DisableSSLValidation))
            {
                return await api.GetUserById(this._input.UserId, this._input.CancellationToken);
            }
        }
    }
}
