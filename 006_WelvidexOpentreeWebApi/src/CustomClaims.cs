namespace Welvidex.Opentree.WebApi
{
    /// <summary>
    /// CustomClaims for Identity
    /// </summary>
    public static class CustomClaims
    {
        /// <summary>
        /// Session
        /// </summary>
        public const string Session = "http://schemas.welvidex.com/opentree/identity/session";

        /// <summary>
        /// Initials
        /// </summary>
        public const string Initials = "http://schemas.welvidex.com/opentree/identity/initials";

        /// <summary>
        /// Machine name
        /// </summary>
        public const string MachineName = "http://schemas.welvidex.com/opentree/identity/machineName";

        /// <summary>
        /// Signature
        /// </summary>
        public const string Signature = "http://schemas.welvidex.com/opentree/identity/signature";

        /// <summary>
        /// Subject Claim Type - http://schemas.microsoft.com/ws/2008/06/identity/claims/primarysid
        /// </summary>
        public const string Subject = "sub";

        /// <summary>
        /// Client id
        /// </summary>
        public const string ClientId = "client_id";
    }
}
