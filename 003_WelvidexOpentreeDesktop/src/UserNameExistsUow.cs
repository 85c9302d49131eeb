/*
 * Asks the server whether a username is already taken. UserNameExistsUowInput holds the name,
 * connection and token. UserNameExistsUow.Run resolves the user-account service address through
 * the connection's directory, calls UsernameExists with a short-lived UserAccountApi client, and
 * returns the flag.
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
    public class UserNameExistsUowInput
    {
        public string Username { get; }

        public IClusterModel Connection { get; }

        public System.Threading.CancellationToken CancellationToken { get; }

        /// <summary>
        /// Username and connection must be non-null. An empty or blank name is not rejected here
        /// and goes to the server as given.
        /// </summary>
        public UserNameExistsUowInput(string username, IClusterModel connection, System.Threading.CancellationToken cancellationToken)
        {
            this.Username = username ?? throw new ArgumentNullException("username");
            this.Connection = connection ?? throw new ArgumentNullException("connection");
            this.CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class UserNameExistsUow : IUserNameExistsUow
    {
        private readonly IUserNameExistsUowAggregateService _ioc;

        private readonly UserNameExistsUowInput _input;

        public UserNameExistsUow(IUserNameExistsUowAggregateService ioc, UserNameExistsUowInput input)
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
        /// Nothing is caught here: a failure of either the address lookup or the query reaches the
        /// caller, and no fallback value is returned.
        /// </summary>
        public async Task<bool> Run()
        {
            Uri serviceAddress = await this._input.Connection.Directory().GetServiceAddress(UserAccountApi.WellKnownServiceName, this._input.CancellationToken);
            using (UserAccountApi api = new UserAccountApi(serviceAddress, this._input.Connection.Identity(), this._ioc.CoreModel.Service().DisableSSLValidation))
            {
                bool exists = await api.UsernameExists(this._input.Username, this._input.CancellationToken);
                return exists;
            }
        }
    }
}
