/*
 * Clears the process-wide default claim filter and claim-type maps of JwtSecurityTokenHandler,
 * then records in IsInitialized that this ran, which GetClientIdentityCommand checks.
 */
using System.IdentityModel.Tokens.Jwt;
using Serilog;

namespace Welvidex.Opentree.WebApi
{
    /// <summary>
    /// Jwt security token handler bootstrap
    /// </summary>
    public static class JwtSecurityTokenHandlerBootstrap
    {
        internal static bool IsInitialized { get; private set; }

        /// <summary>
        /// Initialize the JwtSecurityTokenHandler
        /// </summary>
        public static void Initialize()
        {
            Log.Verbose($"{nameof(JwtSecurityTokenHandlerBootstrap)}: Initialize");

            JwtSecurityTokenHandler.DefaultInboundClaimFilter.Clear();
            // An empty inbound map keeps claim types such as "sub" and "client_id" exactly as they
            // appear in the token.
            JwtSecurityTokenHandler.DefaultInboundClaimTypeMap.Clear();
            JwtSecurityTokenHandler.DefaultOutboundClaimTypeMap.Clear();

            IsInitialized = true;
        }
    }
}
