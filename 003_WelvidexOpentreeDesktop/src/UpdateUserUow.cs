/*
 * Sends an edit of one user's account details to the server. UpdateUserUowInput bundles the target
 * user id, a UserDto with the new values, the connection and a token. UpdateUserUow.Run resolves
 * the user-account service, copies the DTO's fields into an UpdateUserRequest, and returns the
 * ActionResult the api gives back.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree;
using Welvidex.Opentree.Desktop.Core;
using Welvidex.Opentree.Desktop.Core.Service.Identity;
using Welvidex.Opentree.Identity;
using Welvidex.Opentree.WebApi;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Welvidex.Opentree.Desktop
{
    public class UpdateUserUowInput
    {
        public long UserId { get; }
        public UserDto UserDto { get; }
        public IClusterModel Connection { get; }
        public CancellationToken CancellationToken { get; }

        /// <summary>
        /// The dto and connection must be non-null. The user id is taken as given, and the
        /// request's UserId always comes from this value, not from the dto.
        /// </summary>
        public UpdateUserUowInput(long userId, UserDto userDto, IClusterModel connection, System.Threading.CancellationToken cancellationToken)
        {
            this.UserId = userId;
            this.UserDto = userDto ?? throw new ArgumentNullException("userDto");
            this.Connection = connection ?? throw new ArgumentNullException("connection");
            this.CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class UpdateUserUow : IUpdateUserUow
    {
        private readonly IUpdateUserUowAggregateService _ioc;

        private readonly UpdateUserUowInput _input;

        public UpdateUserUow(IUpdateUserUowAggregateService ioc, UpdateUserUowInput input)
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

        public async Task<ActionResult> Run()
        {
            Uri serviceAddress = await this._input.Connection.Directory().GetServiceAddress(UserAccountApi.WellKnownServiceName, this._input.CancellationToken);
            using (UserAccountApi api = new UserAccountApi(serviceAddress, this._input.Connection.Identity(), this._ioc.CoreModel.Service().DisableSSLValidation))
            {
                // Every field except UserId is copied from the dto as is, with no trimming or null
                // checks, so a null dto field becomes a null request field. A dto field not listed
                // here is never sent in the request.
                ActionResult response = await api.UpdateUser(
                    new UpdateUserRequest()
                    {
                        UserId = this._input.UserId,
                        Username = this._input.UserDto.Username,
                        Forename = this._input.UserDto.Forename,
                        Surname = this._input.UserDto.Surname,
                        Initials = this._input.UserDto.Initials,
                        Signature = this._input.UserDto.Signature,
                        Email = this._input.UserDto.Email,
                        SecurityType = this._input.UserDto.SecurityType,
                        Location = this._input.UserDto.Location,
                        LocalPath = this._input.UserDto.LocalPath,
                        DomainId = this._input.UserDto.DomainId
                    }, 
                    this._input.CancellationToken);
                // The result is returned from inside the using block, so the client is disposed
                // only after the update call has completed.
                return response;
            }
        }
    }
}
