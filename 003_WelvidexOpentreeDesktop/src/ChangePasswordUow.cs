/*
 * Changes the current user's password as a single unit of work. Run asks the connection's
 * directory for the address of the user-account service. It then builds a UserAccountApi from that
 * address, the connection's identity and the core model's SSL-validation setting, sends the old
 * and new passwords, and disposes the client. Its input refuses blank passwords and a null
 * connection.
 */
namespace Welvidex.Opentree.Desktop
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using Autofac.Extras.Bootstrap;
    using Core.Service.Identity;

    public class ChangePasswordUowInput
    {
        /// <summary>
        /// Gets the users old password.
        /// </summary>
        public string OldPassword { get; }

        /// <summary>
        /// Gets the users new password.
        /// </summary>
        public string NewPassword { get; }

        public IClusterModel Connection { get; }

        public CancellationToken CancellationToken { get; }

        public ChangePasswordUowInput(string oldPassword, string newPassword, IClusterModel connection, CancellationToken cancellationToken)
        {
            // Whitespace-only values are rejected too, so callers should check both passwords
            // before constructing the input, or handle the ArgumentNullException.
            if (string.IsNullOrWhiteSpace(oldPassword))
            {
                throw new ArgumentNullException(nameof(oldPassword));
            }

            if (string.IsNullOrWhiteSpace(newPassword))
            {
                throw new ArgumentNullException(nameof(newPassword));
            }

            this.OldPassword = oldPassword;
            this.NewPassword = newPassword;
            this.Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            this.CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class ChangePasswordUow : IChangePasswordUow
    {
        private readonly IChangePasswordUowAggregateService _ioc;
        private readonly ChangePasswordUowInput _input;

        public ChangePasswordUow(IChangePasswordUowAggregateService ioc, ChangePasswordUowInput input)
        {
            this._ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            this._input = input ?? throw new ArgumentNullException(nameof(input));
        }

        /// <summary>
        /// Both the address lookup and the API call observe the same token. Any failure or
        /// cancellation propagates to the caller unchanged.
        /// </summary>
        public async Task Run()
        {
            var uri  = await this._input.Connection.Directory().GetServiceAddress(UserAccountApi.WellKnownServiceName, this._input.CancellationToken);
            var api = new UserAccountApi(uri, this._input.Connection.Identity(), this._ioc.CoreModel.Service().DisableSSLValidation);

            // The using block disposes the client even when ChangePassword throws.
            using (api)
            {
                await api.ChangePassword(this._input.OldPassword, this._input.NewPassword, this._input.CancellationToken);
            }
        }
    }
}
