using System;
using System.Threading;
using System.Threading.Tasks;

using Welvidex.Opentree.Identity;
using Welvidex.Opentree;
using Welvidex.Opentree.WebApi;
using Polly;

namespace Welvidex.Opentree.Desktop.Core.Service.Identity
{

    /// <summary>
    /// Provides access to the Identity api.
    /// </summary>
    public class UserAccountApi : AbstractApi
    {
        /// <summary>
        /// Service path that names this api on the server. It is public and static so callers can
        /// read it without an instance.
        /// </summary>
        public static readonly string WellKnownServiceName = "/Identity/Secured";

        /// <summary>
        /// Default constructor accepting a <see cref="Uri"/> for the api server.
        /// </summary>
        /// <param name="basePath">The <see cref="Uri"/> to the api server.</param>
        public UserAccountApi(Uri basePath, IUserToken userToken, bool allowUntrustedSSL) : base(basePath, userToken, allowUntrustedSSL)
        {
        }

        /// <summary>
        /// Default constructor accepting a <see cref="string"/> for the api server.
        /// </summary>
        /// <param name="basePath">The <see cref="string"/> to the api server.</param>
        public UserAccountApi(string basePath, IUserToken userToken, bool allowUntrustedSSL) : base(basePath, userToken, allowUntrustedSSL)
        {
        }

        /// <summary>
        /// Gets the users asynchronously.
        /// </summary>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <exception cref="ApiException">Thrown when fails to make API call</exception>
        /// <returns>The response.</returns>
        public async Task<GetUsersResponse> GetUsers(CancellationToken cancellationToken)
        {
            // The policy and the request both get the same token, so cancelling stops the retries
            // and the call in flight.
            var result = await this._client.GetAsync<GetUsersResponse>("UserAccounts", WebAppPolicy.Default(cancellationToken), cancellationToken);
            return result;
        }

        /// <summary>
        /// Gets the profile asynchronously.
        /// </summary>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <exception cref="ApiException">Thrown when fails to make API call</exception>
        /// <returns>The response.</returns>
        public async Task<CurrentUserDto> GetUserProfile(CancellationToken cancellationToken)
        {
            // Returns the profile for the user the token belongs to. No id is passed.
            var result = await this._client.GetAsync<CurrentUserDto>("UserAccounts/Profile", WebAppPolicy.Default(cancellationToken), cancellationToken);
            return result;
        }

        /// <summary>
        /// Gets the user by id asynchronously.
        /// </summary>
        /// <param name="userId">The user id.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <exception cref="ApiException">Thrown when fails to make API call</exception>
        /// <returns>The response.</returns>
        public async Task<GetUserResponse> GetUserById(long userId, CancellationToken cancellationToken)
        {
            // The id is placed in the path as a plain number. No range check is made here, so zero
            // or negative ids go to the server.
            var result = await this._client.GetAsync<GetUserResponse>($"UserAccounts/GetUserById/{userId}", WebAppPolicy.Default(cancellationToken), cancellationToken);
            return result;
        }

        /// <summary>
        /// Deletrs the user asynchronously.
        /// </summary>
        /// <param name="userId">The user id.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <exception cref="ApiException">Thrown when fails to make API call</exception>
        /// <returns>The response.</returns>
        public async Task<Microsoft.AspNetCore.Mvc.ActionResult> DeletrUser(long userId, CancellationToken cancellationToken)
        {
            // The id goes in the path, and the verb alone selects deletion. The server's answer is
            // read back as an ActionResult.
            var result = await this._client.DeleteAsync<Microsoft.AspNetCore.Mvc.ActionResult>($"UserAccounts/{userId}", WebAppPolicy.Default(cancellationToken), cancellationToken);
            return result;
        }

        /// <summary>
        /// Check if an email exists asynchronously.
        /// </summary>
        /// <param name="email">The email address.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <exception cref="ApiException">Thrown when fails to make API call</exception>
        /// <returns>A <see cref="bool"/> representing if the email exists.</returns>
        public async Task<bool> EmailExists(string email, CancellationToken cancellationToken)
        {
            // Null, empty or whitespace-only input throws ArgumentNullException before any request
            // is sent. This holds for the whitespace case too, not only for null.
            if (string.IsNullOrWhiteSpace(email))
                throw new ArgumentNullException(nameof(email));

            // The address is appended to the path exactly as given, so its characters become part
            // of the request URL.
            var result = await this._client.GetAsync<bool>("UserAccounts/emailExists/" + email, WebAppPolicy.Default(cancellationToken), cancellationToken);
            return result;
        }

        /// <summary>
        /// Check if a username exists asynchronously.
        /// </summary>
        /// <param name="username">The username.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <exception cref="ApiException">Thrown when fails to make API call</exception>
        /// <returns>A <see cref="bool"/> representing if the username exists.</returns>
        public async Task<bool> UsernameExists(string username, CancellationToken cancellationToken)
        {
            // Same rule as for the e-mail check: blank names are rejected locally and never reach
            // the server.
            if (string.IsNullOrWhiteSpace(username))
                throw new ArgumentNullException(nameof(username));

            // The name is appended to the path as given. The server's true or false is returned
            // unchanged.
            var result = await this._client.GetAsync<bool>("UserAccounts/userNameExists/" + username, WebAppPolicy.Default(cancellationToken), cancellationToken);
            return result;
        }

        /// <summary>
        /// Change the logged in user's password asynchronously.
        /// </summary>
        /// <param name="oldPassword">The old password.</param>
        /// <param name="newPassword">The new password.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <exception cref="ApiException">Thrown when fails to make API call</exception>
        /// <returns>
        /// An awaitable task
        /// </returns>
        public async Task ChangePassword(string oldPassword, string newPassword, CancellationToken cancellationToken)
        {
            // Both passwords are checked before the body is built, so a blank value never gets
            // serialised or sent.
            if (string.IsNullOrWhiteSpace(oldPassword))
                throw new ArgumentNullException(nameof(oldPassword));

            if (string.IsNullOrWhiteSpace(newPassword))
                throw new ArgumentNullException(nameof(newPassword));

            // The using block disposes the content once the post completes or throws.
            using (var content = JsonSerialiserExtensions.GetContent(JsonSerializerConstants.Communication.WithAutoName, new UserAccountChangePasswordRequest
            {
                OldPassword = oldPassword,
                NewPassword = newPassword
            }))
            {
                // Nothing is read from the response. Success means only that the call did not
                // throw.
                await this._client.PostAsync("/useraccounts/changepassword", content, this.DefaultPolicy(cancellationToken), cancellationToken);
            }
        }

        /// <summary>
        /// Creates the user.
        /// </summary>
        /// <param name="request">The create user request.</param>        
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <exception cref="ApiException">Thrown when fails to make API call</exception>
        /// <returns></returns>
        public async Task<CreateUserResponse> CreateUser(CreateUserRequest request, CancellationToken cancellationToken)
        {
            // A null request throws here rather than being sent as an empty body.
            if (request == null)
                throw new ArgumentNullException(nameof(request));

            using (var content = JsonSerialiserExtensions.GetContent(JsonSerializerConstants.Communication.WithAutoName, request))
            {
                // Creation uses PUT on the collection path. The response body is deserialised into
                // the new user's details.
                var result = await this._client.PutAsync<CreateUserResponse>("UserAccounts", content, WebAppPolicy.Default(cancellationToken), cancellationToken);
                return result;
            }
        }

        /// <summary>
        /// Updates the user.
        /// </summary>
        /// <param name="request">The update user request.</param> 
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <exception cref="ApiException">Thrown when fails to make API call</exception>
        /// <returns></returns>
        public async Task<Microsoft.AspNetCore.Mvc.ActionResult> UpdateUser(UpdateUserRequest request, CancellationToken cancellationToken)
        {
            if (request == null)
                throw new ArgumentNullException(nameof(request));

            // The content is disposed when the block exits, after the response has been read.
            using (var content = JsonSerialiserExtensions.GetContent(JsonSerializerConstants.Communication.WithAutoName, request))
            {
                // Updates go by POST to a separate updateuser path, not by PUT, which this class
                // uses for creation.
                var result = await this._client.PostAsync<Microsoft.AspNetCore.Mvc.ActionResult>("UserAccounts/updateuser", content, WebAppPolicy.Default(cancellationToken), cancellationToken);
                return result;
            }
        }

    }
}
