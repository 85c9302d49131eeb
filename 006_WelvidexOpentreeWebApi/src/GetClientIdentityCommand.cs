/*
 * Builds a UserClientIdentity for the authenticated user of a request by reading named claims one
 * at a time from the request's ClaimsIdentity. GetIdentity gets the identity from
 * HttpContext.User, and Execute copies each claim into the result in a fixed order, stopping at
 * the first one that is missing or empty. The result is kept in _identity, so a later Execute call
 * on the same instance hands back that object without reading claims again. Subject, client id,
 * name, given name, surname and initials failures throw an IdentityNotFoundFault. Email,
 * signature, thumbprint and session failures throw UnauthorizedAccessException, and the machine
 * name is optional.
 */
using System;
using System.Linq;
using System.Security.Claims;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Microsoft.AspNetCore.Http;
using Serilog;

namespace Welvidex.Opentree.WebApi
{
    /// <summary>
    /// Get client identity command
    /// </summary>
    [IocType]
    internal class GetClientIdentityCommand : IGetClientIdentityCommand
    {
        /// <summary>
        /// UserClientIdentity instance
        /// </summary>
        private UserClientIdentity _identity;

        /// <summary>
        /// Ioc aggregate service
        /// </summary>
        private readonly IGetClientIdentityCommandAggregateService _ioc;

        /// <summary>
        /// GetClientIdentity input
        /// </summary>
        private readonly GetClientIdentityInput _input;

        /// <summary>
        /// Initializes a new instance of the <see cref="GetClientIdentityCommand"/> class.
        /// </summary>
        /// <param name="input">GetClientIdentity input</param>
        /// <param name="ioc">Ioc aggregate services</param>
        public GetClientIdentityCommand(
            GetClientIdentityInput input,
            IGetClientIdentityCommandAggregateService ioc)
        {
            // Both dependencies are checked here, so a null argument fails when the command is
            // built rather than when Execute runs.
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <returns>UserClientIdentity</returns>
        public Task<UserClientIdentity> Execute()
        {
            // Returns the object an earlier call built, so the claim parsing below is skipped on
            // repeat calls.
            if (_identity != null)
            {
                return Task.FromResult(_identity);
            }

            // This check only logs. If the handler's default claim maps were not cleared, short
            // JWT claim names such as "sub" may arrive renamed, and the lookups below can miss
            // them.
            if (!JwtSecurityTokenHandlerBootstrap.IsInitialized)
            {
                Log.Error($"{nameof(GetClientIdentityCommand)}: Jwt token handler has not been initialized properly");
            }

            _identity = new UserClientIdentity();

            var hostIdentity = GetIdentity(_input.HttpContext);

            // The PrimarySid claim is tried first and the raw "sub" claim is the fallback, so
            // either naming works. When both are present, PrimarySid wins.
            var subClaim = hostIdentity.Claims.FirstOrDefault(c => c.Type == ClaimTypes.PrimarySid) ??
                           hostIdentity.Claims.FirstOrDefault(c => c.Type == CustomClaims.Subject);

            // A missing claim and an empty value are treated alike. The claim count in the log
            // message only helps diagnosis.
            if (subClaim == null || string.IsNullOrEmpty(subClaim.Value))
            {
                Log.Error($"{nameof(GetClientIdentityCommand)}: Identity has {hostIdentity.Claims.Count()} claims, '{CustomClaims.Subject}' claim is required");
                throw WebApiFault.Create(new IdentityNotFoundFault());
            }

            // int.Parse turns a value of "42" into UserId 42. A non-numeric subject throws
            // FormatException, and a value outside the Int32 range throws OverflowException.
            _identity.UserId = int.Parse(subClaim.Value);

            var clientIdClaim = hostIdentity.Claims.FirstOrDefault(c => c.Type == CustomClaims.ClientId);

            if (clientIdClaim == null || string.IsNullOrEmpty(clientIdClaim.Value))
            {
                Log.Error($"{nameof(GetClientIdentityCommand)}: Identity has {hostIdentity.Claims.Count()} claims, '{CustomClaims.ClientId}' claim is required");
                throw WebApiFault.Create(new IdentityNotFoundFault());
            }

            _identity.ClientId = clientIdClaim.Value;

            // Each claim from here on follows the same steps: take the first claim whose type
            // string matches exactly, reject it if null or empty, then copy its value.
            var displayNameClaim = hostIdentity.Claims.FirstOrDefault(c => c.Type == ClaimTypes.Name);

            if (displayNameClaim == null || string.IsNullOrEmpty(displayNameClaim.Value))
            {
                Log.Error($"{nameof(GetClientIdentityCommand)}: Identity has {hostIdentity.Claims.Count()} claims, '{ClaimTypes.Name}' claim is required");
                throw WebApiFault.Create(new IdentityNotFoundFault());
            }

            _identity.UserDisplayName = displayNameClaim.Value;

            var forenameClaim = hostIdentity.Claims.FirstOrDefault(c => c.Type == ClaimTypes.GivenName);

            if (forenameClaim == null || string.IsNullOrEmpty(forenameClaim.Value))
            {
                Log.Error($"{nameof(GetClientIdentityCommand)}: Identity has {hostIdentity.Claims.Count()} claims, '{ClaimTypes.GivenName}' claim is required");
                throw WebApiFault.Create(new IdentityNotFoundFault());
            }

            _identity.Forename = forenameClaim.Value;

            var surnameClaim = hostIdentity.Claims.FirstOrDefault(c => c.Type == ClaimTypes.Surname);

            if (surnameClaim == null || string.IsNullOrEmpty(surnameClaim.Value))
            {
                Log.Error($"{nameof(GetClientIdentityCommand)}: Identity has {hostIdentity.Claims.Count()} claims, '{ClaimTypes.Surname}' claim is required");
                throw WebApiFault.Create(new IdentityNotFoundFault());
            }

            _identity.Surname = surnameClaim.Value;

            var initialsClaim = hostIdentity.Claims.FirstOrDefault(c => c.Type == CustomClaims.Initials);

            if (initialsClaim == null || string.IsNullOrEmpty(initialsClaim.Value))
            {
                Log.Error($"{nameof(GetClientIdentityCommand)}: Identity has {hostIdentity.Claims.Count()} claims, '{CustomClaims.Initials}' claim is required");
                throw WebApiFault.Create(new IdentityNotFoundFault());
            }

            _identity.Initials = initialsClaim.Value;

            var emailClaim = hostIdentity.Claims.FirstOrDefault(c => c.Type == ClaimTypes.Email);

            if (emailClaim == null || string.IsNullOrEmpty(emailClaim.Value))
            {
                Log.Error($"{nameof(GetClientIdentityCommand)}: Identity has {hostIdentity.Claims.Count()} claims, '{ClaimTypes.Email}' claim was not found");
                throw new UnauthorizedAccessException();
            }

            _identity.Email = emailClaim.Value;

            var signatureClaim = hostIdentity.Claims.FirstOrDefault(c => c.Type == CustomClaims.Signature);

            if (signatureClaim == null || string.IsNullOrEmpty(signatureClaim.Value))
            {
                Log.Error($"{nameof(GetClientIdentityCommand)}: Identity has {hostIdentity.Claims.Count()} claims, '{CustomClaims.Signature}' claim was not found");
                throw new UnauthorizedAccessException();
            }

            _identity.Signature = signatureClaim.Value;

            var thumbprintClaim = hostIdentity.Claims.FirstOrDefault(c => c.Type == ClaimTypes.Thumbprint);

            if (thumbprintClaim == null || string.IsNullOrEmpty(thumbprintClaim.Value))
            {
                Log.Error($"{nameof(GetClientIdentityCommand)}: Identity has {hostIdentity.Claims.Count()} claims, '{ClaimTypes.Thumbprint}' claim was not found");
                throw new UnauthorizedAccessException();
            }

            _identity.Thumbprint = thumbprintClaim.Value;

            var sessionIdClaim = hostIdentity.Claims.FirstOrDefault(c => c.Type == CustomClaims.Session);

            if (sessionIdClaim == null || string.IsNullOrEmpty(sessionIdClaim.Value))
            {
                Log.Error($"{nameof(GetClientIdentityCommand)}: Identity has {hostIdentity.Claims.Count()} claims, '{CustomClaims.Session}' claim was not found");
                throw new UnauthorizedAccessException();
            }

            _identity.SessionId = sessionIdClaim.Value;

            var machineClaim = hostIdentity.Claims.FirstOrDefault(c => c.Type == CustomClaims.MachineName);

            if (machineClaim == null || string.IsNullOrEmpty(machineClaim.Value))
            {
                Log.Error($"{nameof(GetClientIdentityCommand)}: Identity has {hostIdentity.Claims.Count()} claims, '{CustomClaims.MachineName}' claim was not found");
            }

            // A missing machine claim was only logged above, so the null-conditional leaves
            // Machine null instead of failing the call.
            _identity.Machine = machineClaim?.Value;

            // All the work is synchronous, so the result goes back as an already completed task.
            return Task.FromResult(_identity);
        }

        /// <summary>
        /// Gets the host identity.
        /// </summary>
        /// <param name="context">HttpContext</param>
        /// <returns>ClaimsIdentity</returns>
        /// <exception cref="UnauthorizedAccessException" />
        private ClaimsIdentity GetIdentity(HttpContext context)
        {
            // A null User fails fast with UnauthorizedAccessException before any claim is looked
            // up.
            if (context.User == null)
            {
                Log.Warning($"{this}: HttpContext.User is null");
                throw new UnauthorizedAccessException();
            }

            try
            {
                // The as cast gives null instead of throwing when Identity is not a
                // ClaimsIdentity.
                var identity = context.User.Identity as ClaimsIdentity;
                return identity;
            }
            catch (Exception exception)
            {
                Log.Error(exception.ToString());
                throw new UnauthorizedAccessException();
            }
        }
    }
}
