/*
 * Asks the server whether an email address is already registered. EmailExistsUowInput carries the
 * address, the cluster connection and a cancellation token. EmailExistsUow.Run resolves the
 * user-account service address from the connection's directory, opens a UserAccountApi client for
 * that one call, and returns the server's yes or no.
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
    public class EmailExistsUowInput
    {
        public string Email { get; }

        public IClusterModel Connection { get; }

        public System.Threading.CancellationToken CancellationToken { get; }

        /// <summary>
        /// Email and connection must be non-null. The token is a struct, so a default token, which
        /// never cancels, is accepted. An empty string also passes.
        /// </summary>
        public EmailExistsUowInput(string email, IClusterModel connection, System.Threading.CancellationToken cancellationToken)
        {
            this.Email = email ?? throw new ArgumentNullException("email");
            this.Connection = connection ?? throw new ArgumentNullException("connection");
            this.CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class EmailExistsUow : IEmailExistsUow
    {
        private readonly IEmailExistsUowAggregateService _ioc;

        private readonly EmailExistsUowInput _input;

        public EmailExistsUow(IEmailExistsUowAggregateService ioc, EmailExistsUowInput input)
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
        /// No local checks are made: the address goes to the server exactly as stored in the input,
        /// untrimmed and in its original case, and the server's answer is returned.
        /// </summary>
        public async Task<bool> Run()
        {
            Uri serviceAddress = await this._input.Connection.Directory().GetServiceAddress(UserAccountApi.WellKnownServiceName, this._input.CancellationToken);
            using (UserAccountApi api = new UserAccountApi(serviceAddress, this._input.Connection.Identity(), this._ioc.CoreModel.Service().DisableSSLValidation))
            {
                return await api.EmailExists(this._input.Email, this._input.CancellationToken);
            }
        }
    }
}
