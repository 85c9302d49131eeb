namespace Welvidex.Opentree.WebApi
{
    /// <summary>
    /// Service suffix constants
    /// </summary>
    public static class ServiceSuffixConstants
    {
        /// <summary>
        /// Website suffix
        /// </summary>
        public const string Www = "www";

        /// <summary>
        /// Api suffix
        /// </summary>
        public const string Api = "api";

        /// <summary>
        /// Admin suffix
        /// </summary>
        public const string Admin = "admin";

        /// <summary>
        /// Data suffix
        /// </summary>
        public const string Data = "data";

        /// <summary>
        /// Signin suffix
        /// </summary>
        public const string Signin = "signin";

        /// <summary>
        /// Signup suffix
        /// </summary>
        public const string Signup = "signup";

        /// <summary>
        /// Gets a String representing a web service address
        /// </summary>
        /// <param name="suffix">Service type suffix</param>
        /// <param name="domainName">Domain name</param>
        /// <param name="port">Port number</param>
        /// <param name="includePort">Include the port in the output</param>
        /// <returns>A String representing a web service address</returns>
        public static string GetFqdn(ServiceTypeSuffix suffix, string domainName, ushort port, bool includePort)
        {
            // No scheme is added; the result is host, optional port, then a path suffix. For
            // example, Api with "host", port 8080 and includePort true gives "host:8080/api". The
            // same call with includePort false gives "host/api".
            string result;

            switch (suffix)
            {
                case ServiceTypeSuffix.Api:
                    result = domainName + GetPortPart(port, includePort) + "/" + Api;
                    break;
                case ServiceTypeSuffix.Www:
                    result = domainName + GetPortPart(port, includePort) + "/" + Www;
                    break;
                case ServiceTypeSuffix.Data:
                    result = domainName + GetPortPart(port, includePort) + "/" + Data;
                    break;
                case ServiceTypeSuffix.Admin:
                    result = domainName + GetPortPart(port, includePort) + "/" + Admin;
                    break;
                case ServiceTypeSuffix.Signin:
                    result = domainName + GetPortPart(port, includePort) + "/" + Signin;
                    break;
                case ServiceTypeSuffix.Signup:
                    result = domainName + GetPortPart(port, includePort) + "/" + Signup;
                    break;
                // None, and any value outside the enum, give the host and port with no suffix.
                default:
                    result = domainName + GetPortPart(port, includePort);
                    break;
            }

            return result;
        }

        /// <summary>
        /// Gets the port part.
        /// </summary>
        /// <param name="port">The port.</param>
        /// <param name="includePort">if set to <c>true</c> [include port].</param>
        /// <returns>System.String.</returns>
        private static string GetPortPart(ushort port, bool includePort)
        {
            // With includePort false, the port value is ignored.
            return includePort
                ? $":{port}"
                : string.Empty;
        }
    }
}
