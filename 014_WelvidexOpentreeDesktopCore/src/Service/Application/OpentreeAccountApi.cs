/*
 * Typed client for team and role administration calls, each method building a relative route under
 * opentreeAccount/teams from its Guid arguments and sending it through the inherited _client.
 * Arguments are checked first, so a null request or an empty Guid throws ArgumentNullException
 * before any network call. Bodies are serialised with the shared WithAutoName JSON setting into
 * HttpContent that is disposed when the method returns. PUT and DELETE calls pass the
 * DefaultPolicy built from the cancellation token, while PATCH calls pass only the token. Methods
 * either return the typed response from the call or complete without a result.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Welvidex.Opentree.WebApi;
using Welvidex.Opentree.CommandLine;
using System.Net.Http;
using Welvidex.Opentree.Identity;

namespace Welvidex.Opentree.Desktop.Core.Service.Application
{
    public class OpentreeAccountApi : AbstractApi
    {
        public static readonly string WellKnownServiceName = "/Identity/Secured";

        /// <summary>
        /// Both constructors hand the base path, user token and SSL flag to AbstractApi unchanged;
        /// this one takes the path as a Uri, the next one as a string.
        /// </summary>
        public OpentreeAccountApi(Uri basePath, IUserToken userToken, bool allowUntrustedSSL) : base(basePath, userToken, allowUntrustedSSL)
        {
        }

        public OpentreeAccountApi(string basePath, IUserToken userToken, bool allowUntrustedSSL) : base(basePath, userToken, allowUntrustedSSL)
        {
        }

        #region Teams
        /// <summary>
        /// Sends a GET to the teams collection with the default policy and returns the deserialised
        /// response as is, with no further checks.
        /// </summary>
        public async Task<GetTeamsResponse> GetTeams(CancellationToken cancellationToken)
        {
            GetTeamsResponse response = await _client.GetAsync<GetTeamsResponse>("opentreeAccount/teams",
                                                                                  DefaultPolicy(cancellationToken),
                                                                                  cancellationToken);

            return response;
        }

        /// <summary>
        /// Creates a team by a PUT to the teams collection, with the serialised request as the
        /// body; a null request throws before anything is sent.
        /// </summary>
        public async Task<CreateTeamResponse> CreateTeam(CreateTeamRequest request, CancellationToken cancellationToken)
        {
            if (request == null)
            {
                throw new ArgumentNullException(nameof(request));
            }

            // The using declaration keeps the content alive until the awaited PUT finishes and
            // disposes it when the method exits.
            using var content = JsonSerializerConstants.Communication.WithAutoName.GetContent(request);

            CreateTeamResponse response = await _client.PutAsync<CreateTeamResponse>("opentreeAccount/teams",
                                                                                 content,
                                                                                 DefaultPolicy(cancellationToken),
                                                                                 cancellationToken);

            return response;
        }

        /// <summary>
        /// Deletes one team by id; Guid.Empty is treated like a missing argument and raises
        /// ArgumentNullException, so no request is sent for an empty id.
        /// </summary>
        public async Task DeleteTeam(Guid teamId, CancellationToken cancellationToken)
        {
            if (teamId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(teamId));
            }

            await _client.DeleteAsync($"opentreeAccount/teams/{teamId}",
                                      DefaultPolicy(cancellationToken),
                                      cancellationToken);
        }

        /// <summary>
        /// Renames a team with a PATCH to its name sub-route; the id and the rename request are
        /// both validated first.
        /// </summary>
        public async Task SetTeamName(Guid teamId, RenameTeamRequest request, CancellationToken cancellationToken)
        {
            if (teamId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(teamId));
            }

            if (request == null)
            {
                throw new ArgumentNullException(nameof(request));
            }

            using var content = JsonSerializerConstants.Communication.WithAutoName.GetContent(request);

            // The PATCH is sent with the cancellation token only, without the DefaultPolicy that
            // the PUT and DELETE calls use.
            await _client.PatchAsync($"opentreeAccount/teams/{teamId}/name",
                                     content,
                                     cancellationToken);
        }

        /// <summary>
        /// Wraps the plain description string in an UpdateTeamDescriptionRequest before
        /// serialising; only the team id is validated, so the description is wrapped as given, null
        /// included.
        /// </summary>
        public async Task SetTeamDescription(Guid teamId, string description, CancellationToken cancellationToken)
        {
            if (teamId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(teamId));
            }

            using var content = JsonSerializerConstants.Communication.WithAutoName.GetContent(new UpdateTeamDescriptionRequest { Description = description });

            await _client.PatchAsync($"opentreeAccount/teams/{teamId}/description",
                                     content,
                                     cancellationToken);
        }

        #endregion

        #region Roles

        /// <summary>
        /// Creates a role inside a team by a PUT to the team's roles collection and returns the
        /// typed response; the team id and the request are checked first.
        /// </summary>
        public async Task<CreateRoleResponse> CreateRole(Guid teamId, CreateRoleRequest request, CancellationToken cancellationToken)
        {
            if (teamId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(teamId));
            }

            if (request == null)
            {
                throw new ArgumentNullException(nameof(request));
            }

            using var content = JsonSerializerConstants.Communication.WithAutoName.GetContent(request);

            CreateRoleResponse response = await _client.PutAsync<CreateRoleResponse>($"opentreeAccount/teams/{teamId}/roles",
                                                                                     content,
                                                                                     DefaultPolicy(cancellationToken),
                                                                                     cancellationToken);
            return response;
        }

        /// <summary>
        /// Deletes a role; both Guids must be non-empty, and they fill the team and role segments
        /// of the route in that order.
        /// </summary>
        public async Task DeleteRole(Guid teamId, Guid roleId, CancellationToken cancellationToken)
        {
            if (teamId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(teamId));
            }

            if (roleId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(roleId));
            }

            await _client.DeleteAsync($"opentreeAccount/teams/{teamId}/roles/{roleId}",
                                      DefaultPolicy(cancellationToken),
                                      cancellationToken);
        }

        /// <summary>
        /// Renames a role through a PATCH to its name sub-route after checking both ids and the
        /// request.
        /// </summary>
        public async Task SetRoleName(Guid teamId, Guid roleId, RenameRoleRequest request, CancellationToken cancellationToken)
        {
            if (teamId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(teamId));
            }

            if (roleId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(roleId));
            }

            if (request == null)
            {
                throw new ArgumentNullException(nameof(request));
            }

            using var content = JsonSerializerConstants.Communication.WithAutoName.GetContent(request);

            await _client.PatchAsync($"opentreeAccount/teams/{teamId}/roles/{roleId}/name",
                                     content,
                                     cancellationToken);
        }

        /// <summary>
        /// Sends the description request by PATCH to the role's description sub-route after the
        /// team id and request checks.
        /// </summary>
        public async Task SetRoleDescription(Guid teamId, Guid roleId, UpdateRoleDescriptionRequest request, CancellationToken cancellationToken)
        {
            if (teamId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(teamId));
            }

            if (request == null)
            {
                throw new ArgumentNullException(nameof(request));
            }

            if (request == null)
            {
                throw new ArgumentNullException(nameof(request));
            }

            using var content = JsonSerializerConstants.Communication.WithAutoName.GetContent(request);

            await _client.PatchAsync($"opentreeAccount/teams/{teamId}/roles/{roleId}/description",
                                     content,
                                     cancellationToken);
        }

        #endregion

        #region Role Members

        /// <summary>
        /// The user id is cast to int for the request body. A value outside the int range throws
        /// an OverflowException instead of wrapping.
        /// </summary>
        public async Task AddRoleMember(Guid teamId, Guid roleId, long userId, CancellationToken cancellationToken)
        {
            if (teamId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(teamId));
            }

            if (roleId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(roleId));
            }

            // The body is built from the id alone; for example, userId 42 serialises as UserId 42,
            // while 3000000000 is above int.MaxValue and throws before any content exists.
            using var content = JsonSerializerConstants.Communication.WithAutoName.GetContent(new AddRoleMemberRequest { UserId = checked((int)userId) });

            // This PUT returns no typed response, so the method completes once the call finishes.
            await _client.PutAsync($"opentreeAccount/teams/{teamId}/roles/{roleId}/members",
                                   content,
                                   DefaultPolicy(cancellationToken),
                                   cancellationToken);
        }

        /// <summary>
        /// Removes a member by putting the long account id straight into the route, so unlike
        /// AddRoleMember no int conversion or range check applies.
        /// </summary>
        public async Task RemoveRoleMember(Guid teamId, Guid roleId, long userAccountId, CancellationToken cancellationToken)
        {
            if (teamId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(teamId));
            }

            if (roleId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(roleId));
            }

            await _client.DeleteAsync($"opentreeAccount/teams/{teamId}/roles/{roleId}/members/{userAccountId}",
                                      DefaultPolicy(cancellationToken),
                                      cancellationToken);
        }


        #endregion

        #region Role Rights

        /// <summary>
        /// Grants a right by a PUT to the role's rights collection, with the serialised request as
        /// the body; both ids and the request are validated first.
        /// </summary>
        public async Task AddRoleRight(Guid teamId, Guid roleId, AddRoleRightRequest request, CancellationToken cancellationToken)
        {
            if (teamId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(teamId));
            }

            if (roleId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(roleId));
            }

            if (request == null)
            {
                throw new ArgumentNullException(nameof(request));
            }

            using var content = JsonSerializerConstants.Communication.WithAutoName.GetContent(request);

            await _client.PutAsync($"opentreeAccount/teams/{teamId}/roles/{roleId}/rights",
                                    content,
                                    DefaultPolicy(cancellationToken),
                                    cancellationToken);
        }

        /// <summary>
        /// Revokes a right named by its URI rather than by an id, so the URI has to be turned into
        /// a single route segment.
        /// </summary>
        public async Task RemoveRoleRight(Guid teamId, Guid roleId, string rightUri, CancellationToken cancellationToken)
        {
            if (teamId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(teamId));
            }

            if (roleId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(roleId));
            }

            // Null and empty URIs both throw ArgumentNullException, since an empty string would
            // leave the final route segment blank.
            if (string.IsNullOrEmpty(rightUri))
            {
                throw new ArgumentNullException(nameof(rightUri));
            }

            // The right URI is Base64-encoded from its UTF-8 bytes so that it fits in one route
            // segment. For example, "a/b" becomes "YS9i". Standard Base64 can still contain '/'
            // and '+', so the result is escaped.
            var bytes = System.Text.Encoding.UTF8.GetBytes(rightUri);
            // Example with padding: "ab" encodes to "YWI=", and escaping turns the '=' into %3D,
            // which puts YWI%3D in the route.
            string rightUriB64 = Uri.EscapeDataString(Convert.ToBase64String(bytes));
            await _client.DeleteAsync($"opentreeAccount/teams/{teamId}/roles/{roleId}/rights/{rightUriB64}",
                                      DefaultPolicy(cancellationToken),
                                      cancellationToken);
        }
        #endregion
    }
}
